/*
 * Holds one named value for a report, with its key, an editable flag and a row count. The name and
 * value setters cut text to the lengths held in static ReportData fields, and the row count is
 * clamped to a fixed range.
 */
namespace ReportOpenXml.Data
{
    public class DataUnit
    {
        private string dataKey = string.Empty;
        private string dataName = string.Empty;
        private string dataValue = string.Empty;
        private bool dataValueChangeable = true;
        private int rowNum = 1;
        private int minRowNum = 1;
        private int maxRowNum = 10;
        public string DataKey { get { return dataKey; } set { dataKey = value; } }
        public string DataName
        {
            get { return dataName; }
            set
            {
                // Null is stored as given; a longer name keeps its first DataNameLength
                // characters, so with the default of 100 a 120-character name loses its last 20.
                if (value == null || value.Length <= ReportData.DataNameLength)
                {
                    dataName = value;
                }
                else
                {
                    dataName = value.Substring(0, ReportData.DataNameLength);
                }
            }
        }
        public string DataValue
        {
            get { return dataValue; }
            set
            {
                // The limit is read at each set, so a later change to ReportData.MaxValueLength
                // affects only values assigned after it.
                if (value == null || value.Length <= ReportData.DataValueLength)
                {
                    dataValue = value;
                }
                else
                {
                    dataValue = value.Substring(0, ReportData.DataValueLength);
                }
            }
        }
        public bool DataValueChangeable { get { return dataValueChangeable; } set { dataValueChangeable = value; } }
        public int RowNum
        {
            get { return rowNum; }
            set
            {
                // Out-of-range numbers are clamped, not refused: 0 becomes 1 and 15 becomes 10.
                if (value < minRowNum)
                {
                    rowNum = minRowNum;
                }
                else if (value > maxRowNum)
                {
                    rowNum = maxRowNum;
                }
                else
                {
                    rowNum = value;
                }
            }
        }
    }
}
