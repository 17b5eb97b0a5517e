/*
 * Finds how far to shift a scaled report image from the left so that it sits centered across the
 * columns it spans.
 */
using System;
using ReportOpenXml.Data;

namespace ReportOpenXml.Methods
{
    /// <summary>
    /// 图片位置
    /// </summary>
    internal class ImageLocationLayout
    {
        #region 版面配置函数
        /// <summary>
        /// 取得图像相对水平中间处的偏移量
        /// </summary>
        /// <param name="reportData">报表数据</param>
        /// <param name="image">图像对象</param>
        /// <param name="zoomRate">数据缩小比率</param>
        /// <returns>靠中的偏移量</returns>
        /// <remarks>reportData.ImageAlignRowCenter为true时，根据合并行宽度相对中间的偏移量</remarks>
        public static int GetLeftOfAlignCenter(ReportData reportData, ImageUnit image, float zoomRate)
        {
            int offset = 0;
            if (image != null)
            {
                // Scaled image width.
                int imageWidth = (int)Math.Floor(image.DataImage.Width * zoomRate);

                // The offset is non-zero only when ImageAlignRowCenter is true; a null image or
                // false alignment gives 0.
                if (reportData.ImageAlignRowCenter == true)
                {
                    int totalWidth = 0;
                    // Columns 100 and 100 at rate 0.5 give 100, an image 120 wide scales to 60,
                    // and the offset is 20; an image wider than the columns gives a negative
                    // offset.
                    for (int i = image.StartColNum; i <= image.EndColNum; i++)
                    {
                        totalWidth += reportData.ListColWidth[i];
                    }
                    //算出以「影像点」为单位的数值
                    totalWidth = (int)Math.Round(totalWidth * zoomRate);
                    //算出靠中的偏移量
                    offset = (totalWidth - imageWidth) / 2;
                }
            }

            return offset;
        }
        #endregion 版面配置函数
    }
}
