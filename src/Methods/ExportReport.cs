/*
 * Prints and previews a report page through one shared PrintDocument that is wired to the page
 * setup, print and preview dialogs. Each print or preview run raises BeginPrint, then PrintPage,
 * then EndPrint. BeginPrint resets per-run state and copies strInfo and strName into static
 * arrays. OnPrintPage reads the parallel listMethod and listParams lists from the WordFileForForm
 * passed to the constructor. From them it draws a page number and an optional text or logo header.
 * CountTotalPageNo estimates the page total from the copied rows by counting character widths, and
 * EndPrint clears the counters so the next run starts again from page zero.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using ReportOpenXml.Data;
using ReportOpenXml.UI;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace ReportOpenXml.Methods
{
    /// <summary>
    /// 导出报表基类
    /// </summary>
    /// <remarks>
    /// 用于生成报表的Word文档和打印预览的公共类和属性。
    /// </remarks>
    internal class ExportReport
    {
        #region 属性字段

        /// <summary>
        /// Source of the parallel listMethod and listParams lists that OnPrintPage reads; the entry
        /// at an index in listMethod is described by the parameter list at the same index in
        /// listParams.
        /// </summary>
        WordFileForForm wordForForm;

        /// <summary>
        /// Row contents; BeginPrint clones this array into tempStrInfo, and only the clone is read
        /// and edited during page counting.
        /// </summary>
        public string[] strInfo = null;
        /// <summary>
        /// Static, so the copy is shared by every ExportReport instance; CountTotalPageNo may
        /// replace its null entries with empty strings.
        /// </summary>
        static private string[] tempStrInfo = null;
        /// <summary>
        /// Static copy of strName taken in BeginPrint; a row is counted only when its entry here is
        /// non-empty.
        /// </summary>
        static private string[] tempStrName = null;
        private string[] strName = null;
        private string printerName;
        private int[,] maxLogoSize;

        //To fix image size, when image position is not at first of the table , 2006-02-17
        private int logoWidth = 0;
        /// <summary>
        /// Logo size is computed only when pageNo is 1, and later pages of the same run reuse these
        /// values for the drawing rectangle.
        /// </summary>
        private int logoHeight = 0;

        private int dataImgWidth = 0; //数据图像宽度
        private int dataImgHeight = 0; //数据图像高度
        private int multiDataImgWidth = 0;
        private int zoomedImgHeight = 0; //缩小到100%后高度

        private float zoomRate; //图片缩小比例
        private int totalImgWidth = 0;

        private bool checkImage;
        private int[] listRowsHeight;

        private int linesPrinted = 0;
        private int rowsPrinted = 0;
        private int explanIndex = 0;

        #region Layout

        #region 标题

        /// <summary>
        /// Bounds handed to LimitSize for the header logo, in the same units as the DPI-adjusted
        /// logo size.
        /// </summary>
        private int maxLogoWidth = 300;
        private int maxLogoHeight = 100;
        /// <summary>
        /// Reset to 0 and then set to the logo height plus imageSpace on the first page;
        /// CountTotalPageNo subtracts it from the usable page height.
        /// </summary>
        private int titleTopSpace = 10;
        private float titleFloatRight = 0;
        private int imageSpace = 3;
        private int imageTopSpace = 10;

        private bool isImgZoomed = true;//fasle:不缩小图片
        private float fixedZoomRate = 1f;
        /// <summary>
        /// Setting a value above maxDataImgWidth stores the cap instead; setting 600 stores 573.
        /// </summary>
        public int DataImgWidth
        {
            get { return dataImgWidth; }
            set
            {
                if (value > maxDataImgWidth)
                {
                    dataImgWidth = maxDataImgWidth;
                }
                else
                    dataImgWidth = value;
            }
        }
        /// <summary>
        /// Clamped against maxDataImgHeight, which the first page can lower by the logo's room, so
        /// the stored value depends on when it is set.
        /// </summary>
        public int DataImgHeight
        {
            get { return dataImgHeight; }
            set
            {
                if (value > maxDataImgHeight)
                    dataImgHeight = maxDataImgHeight;
                else
                    dataImgHeight = value;
            }
        }//数据图像高度
        /// <summary>
        /// Uses the same width cap as DataImgWidth.
        /// </summary>
        public int MultiDataImgWidth//第2、3级报表的图片宽度
        {
            get { return multiDataImgWidth; }
            set
            {
                if (value > maxDataImgWidth)
                {
                    multiDataImgWidth = maxDataImgWidth;
                }
                else
                    multiDataImgWidth = value;
            }
        }
        #endregion 标题

        #region 页面

        private int maxDataImgWidth = 573;
        /// <summary>
        /// Restored to 800 in BeginPrint and lowered on the first page by the space the logo takes.
        /// </summary>
        private int maxDataImgHeight = 800; //跟图像分页有关

        public string StrGenerateTime = string.Empty; //报表生成日期
        /// <summary>
        /// Prefix for the page number text; with "Page " on page 2 of 5, DrawPageNo draws "Page 2 /
        /// 5".
        /// </summary>
        public string StrPageNo = string.Empty; //页码
        private int multiImgFlag = 0;

        /// <summary>
        /// Used for the page number font and, through a local copy, for the header text font.
        /// </summary>
        private string fontName = System.Drawing.SystemFonts.DefaultFont.Name;
        private int fontSizeTitle = 12;
        private int fontSizeGenerateTime = 10;
        private int fontSizeData = 10;
        private int fontSizePageNo = 8;
        #endregion 页面

        #region RTF
        /// <summary>
        /// Width budget per content line for GetStrRows, where each CJK character counts as two
        /// units and any other character as one.
        /// </summary>
        public int layoutRowInfoLength = 51; //内容宽度， 当为横纸的时候 为： 23
        /// <summary>
        /// Width budget per name line, measured the same way as layoutRowInfoLength.
        /// </summary>
        internal int layoutRowNameLength = 20; //标题的宽度，当为横纸的时候 为： 20
        public int firstColWidth = 190;
        /// <summary>
        /// Height added per wrapped line in CountTotalPageNo; layoutGapHeight is added before each
        /// counted row and after a page break that leaves height over.
        /// </summary>
        private int layoutRowHeight = 20;
        private int layoutGapHeight = 10;
        /// <summary>
        /// Added to the left margin to give the logo's x position; layoutTableRight pulls the page
        /// number in from the right.
        /// </summary>
        private int layoutTableLeft = 30;
        private int layoutTableRight = 30;

        #endregion RTF

        #region Excel
        //the layout for Excel
        internal bool IsLayoutRowName = true;
        #region EXcel

        /// <summary>
        /// PreviewReport copies these texts onto the preview toolbar items it finds by name.
        /// </summary>
        public string ToolStripClose = string.Empty;
        public string ToolStripPrint = string.Empty;
        public string ToolStripZoom = string.Empty;
        public string ToolStripPage = string.Empty;
        /// <summary>
        /// Title of the preview window.
        /// </summary>
        public string PreviewFormText = string.Empty;

        #endregion
        #endregion Excel

        #endregion

        #endregion 属性字段

        #region Construction

        /// <summary>
        /// One document is shared by all the dialogs, so page setup changes apply to both print and
        /// preview; PreviewReport attaches it to each new preview dialog.
        /// </summary>
        private PrintDocument pdDocument = new PrintDocument();
        //设置打印内容和控制属性的 PrintDocument 对象。
        private PageSetupDialog dlgPageSetup = new PageSetupDialog();
        //显示页面设置对话框并允许用户编辑页面设置（页设定对话框会修改 DefaultPageSettings 对象的属性值）。
        private PrintDialog dlgPrint = new PrintDialog();
        //允许用户选择打印机并设置打印相关的参数。
        private PrintPreviewDialog dlgPrintPreview = new PrintPreviewDialog();
        //指定用来显示打印预览的对话框(格式化打印输出)

        private bool hasMorePages = false;
        private bool hasPicPrinted = false;
        /// <summary>
        /// DrawPageNo increments this before drawing, and EndPrint resets it to 0; a value of 0
        /// tells OnPrintPage that it is on the first page of a run.
        /// </summary>
        private int pageNo = 0;
        /// <summary>
        /// Computed once per run, on the first page, and shown after the slash in the page number.
        /// </summary>
        private int totalPageNo = 0;
        private int rowNo = 0;
        private int subStrNo = 0;
        /// <summary>
        /// When false, rows with null or empty content are skipped during page counting.
        /// </summary>
        private bool isShowEmptyTxt = true;

        /// <summary>
        /// Handlers are wired before wordForForm is stored; printing cannot start until the caller
        /// opens a dialog, so the field is set by then.
        /// </summary>
        public ExportReport(WordFileForForm wordForForm)
        {
            SetPrint();
            this.wordForForm = wordForForm;
        }

        /// <summary>
        /// Subscribes the three print events and attaches the document to the page setup, print and
        /// preview dialogs; exceptions are swallowed.
        /// </summary>
        private void SetPrint()
        {

            try
            {
                pdDocument.BeginPrint += new PrintEventHandler(pdDocument_BeginPrint);
                pdDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
                pdDocument.EndPrint += new PrintEventHandler(pdDocument_EndPrint);
                dlgPageSetup.Document = pdDocument;
                dlgPrint.Document = pdDocument;
                dlgPrintPreview.Document = pdDocument;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Runs at the start of every print or preview run, before any PrintPage call.
        /// </summary>
        private void pdDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            hasMorePages = false;
            hasPicPrinted = false;
            multiImgFlag = 0;

            if (strInfo != null)
            {
                // The clone is a separate array, so setting entries in tempStrInfo to empty
                // strings leaves strInfo unchanged.
                tempStrInfo = (string[])strInfo.Clone();
            }
            if (strName != null)
            {
                tempStrName = (string[])strName.Clone();
            }

            explanIndex = 0;
            // The logo's room is taken off the image height limit again on the run's first page.
            maxDataImgHeight = 800;

            // checkImage decides whether CountTotalPageNo adds pages for image rows;
            // SetImgZoomRate here always gives true. The pages draw no image rows.
            checkImage = SetImgZoomRate();
            // An empty list leaves the image-row loop in CountTotalPageNo without effect.
            listRowsHeight = new int[0];
        }


        //限制图片尺寸
        private bool LimitSize(ref int width, ref int height, int limitWidth, int limitHeight)
        {
            // Scales both sides by the smaller of the two ratios so the shape is kept and both
            // sides fit; 250x150 against 300x100 uses the ratio 100/150 and gives 166x100. It
            // returns false and leaves the sizes untouched when they already fit.
            if (width > limitWidth || height > limitHeight)
            {
                float xZoomRate = (float)limitWidth / width;
                float yZoomRate = (float)limitHeight / height;

                float imgZoomedRate = (xZoomRate > yZoomRate) ? yZoomRate : xZoomRate;

                // Floor keeps the result at or below the limits.
                width = (int)Math.Floor(width * imgZoomedRate);
                height = (int)Math.Floor(height * imgZoomedRate);

                return true;
            }
            else
                return false;
        }

        //根据图像实际宽高和纸张大小配置缩放比例
        private bool SetImgZoomRate()
        {
            return true;
        }

        /// <summary>
        /// Draws only the page number and the header described by the InsertHeader entry; without
        /// that entry the page stays blank.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                // Both lists must be non-empty and of equal length, because an index found in
                // listMethod is used to index listParams.
                if (wordForForm.listMethod == null || wordForForm.listMethod.Count <= 0)
                    return;
                if (wordForForm.listParams == null || wordForForm.listParams.Count <= 0)
                    return;
                if (wordForForm.listMethod.Count != wordForForm.listParams.Count)
                    return;
                #region 变量的声明

                int left = e.MarginBounds.Left;
                //页边的x坐标
                int top = e.MarginBounds.Top;
                //页边的y坐标

                Pen pen = Pens.Black;
                // 设置绘制边框的画笔

                //表格左边界
                int tableLeftX = left + layoutTableLeft;
                TableClass rootTable = null;
                #endregion

                #region
                #region 打印头
                //页眉
                if (wordForForm.listMethod.Contains(Methods.ListMethod.InsertHeader))
                {
                    // IndexOf finds only the first InsertHeader entry.
                    int headerIndex = wordForForm.listMethod.IndexOf(Methods.ListMethod.InsertHeader);
                    // The page number is drawn before the header, so it is counted even when the
                    // header's parameters turn out to be invalid. The total is counted on the
                    // first page of the run.
                    if (pageNo == 0)
                        totalPageNo = CountTotalPageNo(e);
                    // DrawPageNo increments pageNo, so the pageNo == 1 checks below are true on
                    // the first page.
                    DrawPageNo(e, top);//页码
                    // The parameter count selects the header kind: 5 items are text (text,
                    // alignment, size, font hint, bold) and 7 items are an image with its width
                    // and height at indexes 5 and 6. Any other count ends the page after the page
                    // number.
                    switch (wordForForm.listParams[headerIndex].Count)
                    {
                        case 5://text
                            try
                            {
                                // If any cast fails, the catch below treats item 0 as a logo file
                                // path instead.
                                string text = (string)wordForForm.listParams[headerIndex][0];
                                DocumentFormat.OpenXml.Wordprocessing.JustificationValues paraAlign = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[headerIndex][1];
                                string fontName = this.fontName;
                                int size = (int)wordForForm.listParams[headerIndex][2];
                                DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues fontType = (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[headerIndex][3];
                                bool isBold = (bool)wordForForm.listParams[headerIndex][4];
                                // The width is measured with the bold font but the text is drawn
                                // with the regular one, so centering and right alignment use the
                                // bold width.
                                System.Drawing.Font boldFont = new System.Drawing.Font(fontName, size, FontStyle.Bold);
                                System.Drawing.Font textFont = new System.Drawing.Font(fontName, size);

                                if (paraAlign == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Left)
                                {
                                    // Left alignment draws at x = 0, which is the page edge and
                                    // not the margin.
                                    SizeF sizef = e.Graphics.MeasureString(text, boldFont);
                                    e.Graphics.DrawString(text, textFont
                                     , Brushes.Black, 0, top);
                                    top += 30;
                                }
                                else if (paraAlign == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                {
                                    SizeF sizef = e.Graphics.MeasureString(text, boldFont);
                                    // Centers on the full page width; a page 850 wide with text
                                    // 200 wide gives x = 325.
                                    e.Graphics.DrawString(text, textFont
                                     , Brushes.Black, 0 + (e.PageBounds.Width - sizef.Width) / 2, top);
                                    top += 30;
                                }
                                else if (paraAlign == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                {
                                    // Places the text flush against the page's right edge.
                                    SizeF sizef = e.Graphics.MeasureString(text, boldFont);
                                    e.Graphics.DrawString(text, textFont
                                     , Brushes.Black, 0 + e.PageBounds.Width - sizef.Width, top);
                                    top += 30;
                                }
                                boldFont.Dispose();
                                textFont.Dispose();
                            }
                            catch
                            {
                                // Second attempt: item 0 is read as the path of an image file.
                                try
                                {
                                    System.Drawing.Image image;
                                    Rectangle rect;

                                    string logoFile = (string)wordForForm.listParams[headerIndex][0];
                                    // A missing or unreadable file throws here; the empty catch
                                    // then skips the logo for that page.
                                    image = System.Drawing.Image.FromFile(logoFile);
                                    //第一页，加载图像，计算图像相对数据和边界的相对位置
                                    if (pageNo == 1)
                                    {
                                        // The logo's size and reserved space are computed once, on
                                        // the first page.
                                        titleTopSpace = 0;
                                        logoWidth = 0;
                                        logoHeight = 0;
                                        //为了排列数据时，图像不被权限字符串遮住,转换为１００％比例
                                        logoWidth = (int)Math.Round(image.Width * ImageProcess.GetDpiYRate());
                                        logoHeight = (int)Math.Round(image.Height * ImageProcess.GetDpiYRate());

                                        // A 250x150 logo is reduced to 166x100.
                                        LimitSize(ref logoWidth, ref logoHeight, maxLogoWidth, maxLogoHeight);

                                        // Because titleTopSpace was just set to 0, this equals
                                        // logoHeight plus imageSpace; a logo 100 high gives 103.
                                        int oneTimeTopSpace = (logoHeight - titleTopSpace) > 0 ? (logoHeight - titleTopSpace) : 0;
                                        oneTimeTopSpace = oneTimeTopSpace + imageSpace;
                                        //当乘系数转换为大于100%比例时，控制图片那边出现无限分页。
                                        titleTopSpace = titleTopSpace + oneTimeTopSpace;
                                        // With that logo, maxDataImgHeight drops from 800 to 697
                                        // for the rest of the run.
                                        maxDataImgHeight -= oneTimeTopSpace;
                                    }
                                    // The y value is half of the total vertical margin; a page
                                    // 1100 high with margin bounds 900 high gives 100.
                                    rect = new Rectangle(tableLeftX, (e.PageBounds.Height - e.MarginBounds.Height) / 2, logoWidth, logoHeight);
                                    e.Graphics.DrawImage(image, rect);
                                    // The file is loaded and released again on every page.
                                    image.Dispose();
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            break;
                        case 7://image
                            System.Drawing.Image image2;
                            Rectangle rect2;

                            // The image object comes from the caller and is not disposed here.
                            image2 = (System.Drawing.Image)wordForForm.listParams[headerIndex][0];
                            //第一页，加载图像，计算图像相对数据和边界的相对位置
                            if (pageNo == 1)
                            {
                                titleTopSpace = 0;
                                logoWidth = 0;
                                logoHeight = 0;
                                //为了排列数据时，图像不被权限字符串遮住,转换为１００％比例
                                logoWidth = (int)Math.Round((int)wordForForm.listParams[headerIndex][5] * ImageProcess.GetDpiYRate());
                                logoHeight = (int)Math.Round((int)wordForForm.listParams[headerIndex][6] * ImageProcess.GetDpiYRate());

                                LimitSize(ref logoWidth, ref logoHeight, maxLogoWidth, maxLogoHeight);

                                int oneTimeTopSpace = (logoHeight - titleTopSpace) > 0 ? (logoHeight - titleTopSpace) : 0;
                                oneTimeTopSpace = oneTimeTopSpace + imageSpace;
                                //当乘系数转换为大于100%比例时，控制图片那边出现无限分页。
                                titleTopSpace = titleTopSpace + oneTimeTopSpace;
                                maxDataImgHeight -= oneTimeTopSpace;
                            }
                            rect2 = new Rectangle(tableLeftX, (e.PageBounds.Height - e.MarginBounds.Height) / 2, logoWidth, logoHeight);
                            e.Graphics.DrawImage(image2, rect2);
                            break;
                        default:
                            // The page keeps only the page number already drawn.
                            return;
                    }
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Any error on the page is reported in a warning message box.
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //计算页数
        private int CountTotalPageNo(PrintPageEventArgs e)
        {
            // Simulates laying out the copied rows: their heights are accumulated and a page is
            // added each time the running height fills the usable page height.
            int totalPageNo = 1;
            // Usable height; a margin height of 900 with titleTopSpace 10 gives 800, and 780 when
            // IsLayoutRowName is set.
            int pageHeight = e.MarginBounds.Height - 90 - titleTopSpace;
            if (IsLayoutRowName)
                pageHeight -= 20; // 除标题栏的页面高度
            int spanHeight = 0;
            //已用的行内容高度 

            if (tempStrName != null && tempStrInfo != null)
            {
                // Rows with an empty or null name add nothing to the height.
                for (int i = 0; i < tempStrInfo.Length; i++)
                {
                    //如果不为多行显示(显示空行)时，跳过空行
                    if (!isShowEmptyTxt && (tempStrInfo[i] == null || tempStrInfo[i] == string.Empty))
                    {
                        continue;
                    }

                    if (tempStrName[i] != null && tempStrName[i] != string.Empty)
                    {
                        if (tempStrInfo[i] == null)
                        {
                            // Only the copy in tempStrInfo is changed.
                            tempStrInfo[i] = string.Empty;
                        }
                        spanHeight += layoutGapHeight;
                        // Only CRLF starts a new line; each part is wrapped separately.
                        string[] lineStr = tempStrInfo[i].Split(new string[] { "\r\n" }, StringSplitOptions.None);

                        int strInfoRows = 0;
                        int strNameRows = 0;
                        int rows = 0;

                        //考虑\r\n情况
                        for (int j = 0; j < lineStr.Length; j++)
                        {
                            // A result of -1 happens only when the width budget is below 1, and
                            // that part is then ignored.
                            int rowCount = GetStrRows(lineStr[j], layoutRowInfoLength);
                            if (rowCount == -1)
                                continue;
                            strInfoRows += rowCount;
                        }

                        int nameRowCount = GetStrRows(tempStrName[i], layoutRowNameLength);
                        if (nameRowCount != -1)
                            strNameRows = nameRowCount;

                        // A row is as tall as the larger of its wrapped name and its wrapped
                        // content.
                        rows = (strNameRows > strInfoRows) ? strNameRows : strInfoRows;
                        spanHeight += rows * layoutRowHeight;
                        // Carries the overflow onto following pages; with pageHeight 780 and
                        // spanHeight 800 this leaves 20, adds 10 of gap to give 30, and counts one
                        // more page.
                        while (spanHeight >= pageHeight)
                        {
                            spanHeight -= pageHeight;
                            totalPageNo++;
                            if (spanHeight != 0)
                                spanHeight += layoutGapHeight;
                        }
                    }
                }

                // A trailing allowance added after all rows.
                spanHeight += 10;
            }
            if (checkImage)
            {
                for (int i = 0; i < listRowsHeight.Length; i++)
                {
                    // Moves an image row to a new page when the space left is smaller than the
                    // row.
                    if (pageHeight - spanHeight < listRowsHeight[i])
                    {
                        totalPageNo++;
                        spanHeight = 0;
                    }
                    spanHeight += listRowsHeight[i];

                    spanHeight += imageTopSpace;
                }
            }
            return totalPageNo;
        }
        /// <summary>
        /// 取字符串的行数
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="length">规定宽度 (汉字为2，英文字母为1)</param>
        /// <returns>行数</returns>
        private int GetStrRows(string str, int length)
        {
            // Counts CJK characters in the range U+4E00 to U+9FA5 as two units by replacing each
            // with two letters before measuring.
            string temp = str;
            // A budget below 1 returns -1, which callers treat as "no rows".
            if (length < 1)
                return -1;
            // A string that fits, including an empty one, counts as one line.
            if (Regex.Replace(temp, "[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length <= length) // 如果长度满足要求， 返回原字符串
                return 1;

            int lines = 0;
            string subStr = string.Empty;

            // Greedy wrap that takes the longest prefix that fits, counts it as a line, cuts it
            // off and starts again on the rest. With a budget of 4, "abcdef" gives "abcd" and then
            // "ef", so 2 lines; a lone CJK character under a budget of 1 never fits and is not
            // counted.
            for (int i = temp.Length; i > 0; i--)
            {
                subStr = temp.Substring(0, i);
                if (Regex.Replace(subStr, "[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length <= length)
                {
                    lines++;
                    if (temp.Length > subStr.Length)
                    {
                        temp = temp.Substring(subStr.Length);
                        // After the loop's decrement, the next prefix tried is the whole remaining
                        // string.
                        i = temp.Length + 1;
                    }
                    else
                        break;
                }
            }
            return lines;
        }
        //绘制页数
        private void DrawPageNo(PrintPageEventArgs e, int y)
        {
            // The pre-increment makes the first page show 1, as in "1 / 3".
            string pageNoStr = StrPageNo + (++pageNo).ToString() + " / " + totalPageNo.ToString();
            Font font = new Font(fontName, fontSizePageNo);
            SizeF nSize = e.Graphics.MeasureString(pageNoStr, font);
            // A page 850 wide with a left margin of 100 and text 40 wide gives x = 850 - 100 - 40
            // - 30 = 680.
            int nLeft = e.PageBounds.Width - e.MarginBounds.Left - (int)nSize.Width - layoutTableRight;
            e.Graphics.DrawString(pageNoStr, font,
                                    Brushes.Black, nLeft, y + 60);
            font.Dispose();
        }

        /// <summary>
        /// 取一定宽度的字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="length">规定宽度 (汉字为2，英文字母为1)</param>
        /// <returns>取得的字符串</returns>
        private static string GetSubStrByLength(string str, int length)
        {
            // Returns the longest prefix that fits the width budget, with CJK characters counted
            // as two; with a budget of 3, "中文" gives "中".
            string temp = str;
            if (Regex.Replace(temp, "[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length <= length) // 如果长度满足要求， 返回原字符串
            {
                return temp;
            }
            // The empty prefix at i = 0 fits any budget of zero or more, so "" is returned only
            // when the budget is negative.
            for (int i = temp.Length; i >= 0; i--)
            {
                temp = temp.Substring(0, i);
                if (Regex.Replace(temp, "[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length <= length)
                    return temp;
            }
            return "";
        }

        // 英寸转象素
        private float InchesTopixels(float inches, Graphics g)
        {
            // Multiplies by the vertical resolution of the Graphics object.
            return inches * g.DpiY;
        }

        /// <summary>
        /// Counts matches that do not overlap: "aa" occurs twice in "aaaa". A null or empty search
        /// string throws.
        /// </summary>
        private static int CountSubString(string WithinString, string search)
        {
            if (string.IsNullOrEmpty(search)) throw new ArgumentNullException("search");
            int count = 0;
            for (int i = WithinString.IndexOf(search, 0); i >= 0 && i < WithinString.Length; i = WithinString.IndexOf(search, i + search.Length))
                count++;
            return count;
        }

        #endregion Construction

        #region Method

        /// <summary>
        /// 打印完成
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">A <see cref="PrintEventArgs" /> that contains the event data</param>
        private void pdDocument_EndPrint(object sender, PrintEventArgs e)
        {
            // Resetting pageNo to 0 makes the next run count the total pages again.
            subStrNo = 0;
            pageNo = 0;
            rowNo = 0;
            hasMorePages = false;
            hasPicPrinted = false;
            explanIndex = 0;
        }

        /// <summary>
        ///预览报表
        /// </summary>
        /// <param name="listValue"></param>
        /// <remarks>Word文档所要生成的内容</remarks>
        public void PreviewReport(System.Collections.Generic.List<string> listValue)
        {
            // A new preview dialog is built on each call, and pdDocument is reattached to it.
            dlgPrintPreview.Dispose();
            dlgPrintPreview = new PrintPreviewDialog();
            dlgPrintPreview.Document = pdDocument;
            dlgPrintPreview.PrintPreviewControl.Zoom = 1.0;
            dlgPrintPreview.Width = 900;
            dlgPrintPreview.Height = 600;
            // The window icon is the "preview" object from the assembly's resource file.
            ResourceManager rm = new ResourceManager("ReportOpenXml.Resources.Resource", Assembly.GetExecutingAssembly());
            dlgPrintPreview.Icon = (System.Drawing.Icon)rm.GetObject("preview");
            dlgPrintPreview.Text = PreviewFormText;
            dlgPrintPreview.StartPosition = FormStartPosition.CenterParent;
            // Toolbar items are looked up by their names in the standard PrintPreviewDialog; each
            // name is checked first, so an item that is not found is skipped.
            if (dlgPrintPreview.Controls.ContainsKey("toolStrip1"))
            {
                ToolStrip tool = dlgPrintPreview.Controls["toolStrip1"] as ToolStrip;
                if (tool.Items.ContainsKey("onepageToolStripButton"))
                    tool.Items["onepageToolStripButton"].Visible = false;
                if (tool.Items.ContainsKey("twopagesToolStripButton"))
                    tool.Items["twopagesToolStripButton"].Visible = false;
                if (tool.Items.ContainsKey("threepagesToolStripButton"))
                    tool.Items["threepagesToolStripButton"].Visible = false;
                if (tool.Items.ContainsKey("fourpagesToolStripButton"))
                    tool.Items["fourpagesToolStripButton"].Visible = false;
                if (tool.Items.ContainsKey("sixpagesToolStripButton"))
                    tool.Items["sixpagesToolStripButton"].Visible = false;
                if (tool.Items.ContainsKey("separatorToolStripSeparator1"))
                    tool.Items["separatorToolStripSeparator1"].Visible = false;
                if (tool.Items.ContainsKey("closeToolStripButton"))
                    tool.Items["closeToolStripButton"].Text = ToolStripClose;
                if (tool.Items.ContainsKey("zoomToolStripSplitButton"))
                    tool.Items["zoomToolStripSplitButton"].ToolTipText = ToolStripZoom;
                if (tool.Items.ContainsKey("printToolStripButton"))
                    tool.Items["printToolStripButton"].ToolTipText = ToolStripPrint;
                if (tool.Items.ContainsKey("pageToolStripLabel"))
                    tool.Items["pageToolStripLabel"].Text = ToolStripPage;
            }
            // Rendering the preview raises BeginPrint, PrintPage and EndPrint on pdDocument.
            dlgPrintPreview.ShowDialog();
        }

        /// <summary>
        /// 打印报表文件
        /// </summary>
        /// <remarks>Word文档所要生成的内容</remarks>
        public void PrintReport()
        {
            try
            {
                dlgPrint.AllowSelection = true;
                dlgPrint.UseEXDialog = true;
                if (dlgPrint.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Runs the same event sequence as the preview, sending the output to the
                    // chosen printer.
                    pdDocument.Print();
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog or from printing are shown in a warning box instead of
                // being thrown.
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion Method
    }
}
