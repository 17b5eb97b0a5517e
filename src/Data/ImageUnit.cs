/*
 * Holds one picture with the first and last grid row and column it covers.
 */
using System.Drawing;

namespace ReportOpenXml.Data
{
    public class ImageUnit
    {
        public System.Drawing.Image DataImage;
        public int StartRowNum =-1;
        public int StartColNum =-1;
        public int EndRowNum=-1;
        public int EndColNum=-1;
    }
}
