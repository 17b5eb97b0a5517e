/*
 * Gathers the inputs for a report: title texts, a logo, a list of name and value items and a grid
 * of pictures. SetValue appends DataUnit items keyed by their position. SetImage captures a
 * control or takes an image through ImageProcess and places it in the open last row of the grid.
 * AddImageRow closes that row, and the two merge methods stretch a picture over following rows or
 * columns by inserting null slots. CombinAllData is called afterwards to drop an empty last row
 * and work out ListRowHeight and ListColWidth from the picture sizes. Length limits and two flags
 * are static, so every instance shares them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ReportOpenXml.Methods;

namespace ReportOpenXml.Data
{
    public class ReportData
    {
        /// <summary>
        /// 报表标题内容
        /// </summary>
        private string formTitle;
        /// <summary>
        /// 报表主标题
        /// </summary>
        private string reportTitle;
        /// <summary>
        /// 报表副标题
        /// </summary>
        private string reportSubTitle;
        /// <summary>
        /// 标题图片
        /// </summary>
        private Image logoImg;
        /// <summary>
        /// 报表内容数据项
        /// </summary>
        private List<DataUnit> dataInfo;


        /// <summary>
        /// Grid of pictures indexed by row and then by slot. A null slot is a place covered by a
        /// merged cell from another row or column. ImgRowList is always the last row, and new
        /// pictures are added to it. A merge down into a shorter row pads its gap with nulls too.
        /// </summary>
        internal List<List<ImageUnit>> ImgCollection;
        /// <summary>
        /// Holds the same list object as the last entry of ImgCollection, so adding to it changes
        /// the grid without touching ImgCollection.
        /// </summary>
        internal List<ImageUnit> ImgRowList;

        /// <summary>
        /// Row heights and column widths in pixels, filled only by GetImageSituation; they stay
        /// null until CombinAllData has run on a grid with at least one row.
        /// </summary>
        internal int[] ListRowHeight;
        internal int[] ListColWidth;
        /// <summary>
        /// Largest slot count seen in any row: raised when AddImageRow closes a row, by merges, and
        /// for the last row in GetImageSituation. It sizes ListColWidth and bounds
        /// MergeFollowingCols.
        /// </summary>
        internal int MaxColNum;
        /// <summary>
        /// Three width and height pairs, [n, 0] being a width and [n, 1] a height; for example [1,
        /// 0] is 230 and [1, 1] is 100.
        /// </summary>
        internal int[,] MaxLogoSize = { { 100, 50 }, { 230, 100 }, { 400, 200 } }; //最大的宽和高
        #region 可调属性
        /// <summary>
        /// 报表标题内容
        /// </summary>
        public string FormTitle { get { return formTitle; } set { formTitle = value; } }
        /// <summary>
        /// 报表主标题
        /// </summary>
        public string ReportTitle { get { return reportTitle; } set { reportTitle = value; } }
        /// <summary>
        /// 报表副标题
        /// </summary>
        public string ReportSubTitle { get { return reportSubTitle; } set { reportSubTitle = value; } }
        /// <summary>
        /// 标题图片
        /// </summary>
        public System.Drawing.Image LogoImg { get { return logoImg; } set { logoImg = value; } }
        /// <summary>
        /// 报表内容数据项
        /// </summary>
        public List<DataUnit> DataInfo { get { return dataInfo; } set { dataInfo = value; } }
        /// <summary>
        /// 更改要插入报表的图片宽度
        /// </summary>
        private int ctrlWidth = 560;
        /// <summary>
        /// the width of the control
        /// </summary>
        public int CtrlWidth { get { return ctrlWidth; } set { ctrlWidth = value; } }
        /// <summary>
        /// Image Fixed
        /// </summary>
        internal bool IsSizeFixed = true;
        /// <summary>
        /// Image Img Zoomed
        /// </summary>
        internal bool IsImgZoomed = true;
        /// <summary>
        /// Reads and writes the static dataValueChangeable, so setting it on one ReportData changes
        /// it for every instance; each DataUnit keeps its own flag, set through SetValue.
        /// </summary>
        public bool DataValueChangeable { get { return dataValueChangeable; } set { dataValueChangeable = value; } }

        /// <summary>
        /// the defautl width of the image
        /// </summary>
        protected internal int DefaultImgWidth = 500;
        /// <summary>
        /// the default height of the image
        /// </summary>
        protected internal int DefaultImgHeight = 300;
        #endregion




        #region 获得数据
        /// <summary>
        /// These statics are shared by every ReportData, and DataUnit reads the two lengths in its
        /// setters.
        /// </summary>
        internal static int DataNameLength = 100;
        internal static int DataValueLength = 300;
        internal static bool dataValueChangeable = true;
        internal static bool ImgAlignRowCenter = true;

        /// <summary>
        /// 控制数值长度
        /// </summary>
        private const int maxDataValueLength = 10000;
        private const int minDataValueLength = 1;
        /// <summary>
        /// Clamps to 1 through 10000: 0 is stored as 1 and 20000 as 10000. Since DataValueLength is
        /// static, the new limit applies to values assigned afterwards on any instance; values
        /// already stored are not cut again.
        /// </summary>
        public int MaxValueLength
        {
            get { return DataValueLength; }
            set
            {
                if (value < minDataValueLength)
                {
                    DataValueLength = minDataValueLength;
                }
                else if (value > maxDataValueLength)
                {
                    DataValueLength = maxDataValueLength;
                }
                else
                {
                    DataValueLength = value;
                }
            }
        }

        /// <summary>
        /// set the property of ImageAlignRowCenter
        /// </summary>
        public bool ImageAlignRowCenter { get { return ImgAlignRowCenter; } set { ImgAlignRowCenter = value; } }

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportData()
        {
            // The grid starts with one empty open row, which ImgRowList points to, so SetImage can
            // place a picture before any AddImageRow call.
            DataInfo = new List<DataUnit>();
            ImgCollection = new List<List<ImageUnit>>();
            ImgRowList = new List<ImageUnit>();
            ImgCollection.Add(ImgRowList);
            // These assignments run after the field initializers, so IsImgZoomed ends up false
            // although it is declared true.
            IsImgZoomed = false;
            IsSizeFixed = true;
        }

        #endregion

        #region 增加Key
        /// <summary>
        /// 设置填写的数据项
        /// </summary>
        public void SetValue(string name, string value)
        {
            // A null or empty name adds nothing and raises no error. The key is the item count
            // before adding, so keys run "0", "1", "2" in order and restart at "0" after
            // ClearValue.
            if (name != null && name != string.Empty)
            {
                DataUnit du = new DataUnit();
                du.DataKey = DataInfo.Count.ToString();
                du.DataName = name;
                du.DataValue = value;
                DataInfo.Add(du);
            }
        }
        /// <summary>
        /// 设置填写的数据项
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="value">数值</param>
        /// <param name="rowNum">行数</param>
        public void SetValue(string name, string value, int rowNum)
        {
            if (name != null && name != string.Empty)
            {
                DataUnit du = new DataUnit();
                du.DataKey = DataInfo.Count.ToString();
                du.DataName = name;
                du.DataValue = value;
                // Clamped by DataUnit.RowNum into 1 to 10, so 0 is stored as 1.
                du.RowNum = rowNum;
                DataInfo.Add(du);
            }
        }
        /// <summary>
        /// 设置填写的数据项
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="value">数值</param>
        /// <param name="valueChangeable">数值是否可变</param>
        public void SetValue(string name, string value, bool valueChangeable)
        {
            if (name != null && name != string.Empty)
            {
                DataUnit du = new DataUnit();
                du.DataKey = DataInfo.Count.ToString();
                du.DataName = name;
                du.DataValue = value;
                // Sets only this item's flag; the static DataValueChangeable is not consulted.
                du.DataValueChangeable = valueChangeable;
                DataInfo.Add(du);
            }
        }
        /// <summary>
        /// 设置填写的数据项
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="value">数值</param>
        /// <param name="rowNum">行数</param>
        /// <param name="valueChangeable">数值是否可变</param>
        public void SetValue(string name, string value, int rowNum, bool valueChangeable)
        {
            if (name != null && name != string.Empty)
            {
                DataUnit du = new DataUnit();
                du.DataKey = DataInfo.Count.ToString();
                du.DataName = name;
                du.DataValue = value;
                du.RowNum = rowNum;
                du.DataValueChangeable = valueChangeable;
                DataInfo.Add(du);
            }
        }
        #region 清除数据的方法
        /// <summary>
        /// 清除已设定的数据项
        /// </summary>
        public void ClearValue()
        {
            // Clears only the name and value items; pictures and the grid stay as they are.
            DataInfo.Clear();
        }
        #endregion
        #endregion

        #region 插入控件作为报表的图片
        /// <summary>
        /// 设置报表中的图片
        /// </summary>
        /// <param name="img">图片</param>
        public void SetImage(Image img)
        {
            // The caller's Image is stored itself, not a copy, so disposing it afterwards leaves
            // the grid holding a disposed image.
            AddImageUnit(img);
        }
        /// <summary>
        /// 设置报表中的图片
        /// </summary>
        /// <param name="ctrl">需要插入报表的控件</param>
        public void SetImage(Control ctrl)
        {
            // Captures the control at DefaultImgWidth by DefaultImgHeight, 500 by 300 unless
            // changed, with a still picture of the parent laid over it during the capture.
            AddImageUnit(ImageProcess.GetImage(ctrl, DefaultImgWidth, DefaultImgHeight, false, true));
        }
        /// <summary>
        /// 设置报表中的图片
        /// </summary>
        /// <param name="img">图片</param>
        /// <param name="title">图片标题</param>
        public void SetImage(Image img, string title)
        {
            // The stored picture is a new bitmap with a 16-pixel title band above img, so a 400 by
            // 200 image becomes 400 by 216.
            AddImageUnit(ImageProcess.GetImage(img, title));
        }
        /// <summary>
        /// 设置报表中的图片
        /// </summary>
        /// <param name="ctrl">需要插入报表的控件</param>
        /// <param name="title">图片标题</param>
        public void SetImage(Control ctrl, string title)
        {
            // With the defaults the result is 500 by 316: the 300-pixel capture sits under the
            // 16-pixel title band.
            AddImageUnit(ImageProcess.GetImage(ctrl, DefaultImgWidth, DefaultImgHeight, false, title, true));
        }
        /// <summary>
        /// 设置报表中的图片
        /// </summary>
        /// <param name="ctrl">需要插入报表的控件</param>
        /// <param name="width">插入的宽度</param>
        /// <param name="height">插入的高度</param>
        public void SetImage(Control ctrl, int width, int height)
        {
            AddImageUnit(ImageProcess.GetImage(ctrl, width, height, false, true));
        }
        /// <summary>
        /// 设置报表中的图片
        /// </summary>
        /// <param name="ctrl">需要插入报表的控件</param>
        /// <param name="width">插入的宽度</param>
        /// <param name="height">插入的高度</param>
        /// <param name="title">图片标题</param>
        public void SetImage(Control ctrl, int width, int height, string title)
        {
            AddImageUnit(ImageProcess.GetImage(ctrl, width, height, false, title, true));
        }

        /// <summary>
        /// Get Image for the controls build by OpenGL
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="title"></param>
        public void SetImageOpenGL(Control ctrl, int width, int height, string title)
        {
            // The OpenGL path copies pixels from the screen, so the control must be visible and
            // not covered when this runs.
            AddImageUnit(ImageProcess.GetImageForOpenGL(ctrl, width, height, title, true));
        }
        #endregion


        #region 添加图片单元
        /// <summary>
        /// Places a unit with no picture at the next slot of the open row; GetImageSituation skips
        /// such units, so it occupies a column without giving it any size.
        /// </summary>
        private void AddImageUnit(Control ctrl, int width, int height)
        {
            ImageUnit iu = new ImageUnit();
            iu.StartRowNum = ImgCollection.Count - 1;
            iu.StartColNum = ImgRowList.Count;
            iu.EndRowNum = ImgCollection.Count - 1;
            iu.EndColNum = ImgRowList.Count;
            ImgRowList.Add(iu);
        }
        /// <summary>
        /// Row is the open row's index and column is its current slot count, nulls included.
        /// Example: with rows 0 and 1 closed and the open row holding [null, A], the new picture
        /// gets row 2, column 2 as both start and end.
        /// </summary>
        private void AddImageUnit(Image img)
        {
            ImageUnit iu = new ImageUnit();
            iu.DataImage = img;
            iu.StartRowNum = ImgCollection.Count - 1;
            iu.StartColNum = ImgRowList.Count;
            iu.EndRowNum = ImgCollection.Count - 1;
            iu.EndColNum = ImgRowList.Count;
            ImgRowList.Add(iu);
        }
        #endregion
        #region 变更行的方法
        /// <summary>
        /// 增加行
        /// </summary>
        public void AddImageRow()
        {
            // An empty open row is never closed, so repeated calls add no blank rows.
            if (ImgRowList.Count == 0)
            {
                return;
            }

            // The closing row's width is recorded here because MaxColNum is not recomputed from
            // earlier rows later.
            if (ImgRowList.Count > MaxColNum)
            {
                MaxColNum = ImgRowList.Count;
            }

            ImgRowList = new List<ImageUnit>();
            ImgCollection.Add(ImgRowList);
        }


        /// <summary>
        /// 在当前行往下合并行
        /// </summary>
        /// <param name="rowNo">从第几行往下</param>
        /// <param name="colNo">指定第几个</param>
        /// <param name="count">合并的数量</param>
        public bool MergeFollowingRows(int rowNo, int colNo, int count)
        {
            try
            {
                if (count < 1)
                {
                    return false;
                }
                else if (rowNo >= ImgCollection.Count || colNo >= ImgCollection[rowNo].Count || ImgCollection[rowNo][colNo] == null)
                {
                    return false;
                }
                // A cell already merged down goes on from its last row.
                int lastRow = ImgCollection[rowNo][colNo].EndRowNum;
                // Example: 3 rows with rowNo 0 allow count 1 or 2; count 3 is refused, and so is
                // a merge into the empty open row.
                if (ImgCollection.Count > lastRow + count && ImgCollection[lastRow + count].Count > 0)
                {
                    // countCol is how many columns the cell spans; a cell covering columns 1 to 2
                    // gives 2.
                    int startCol = ImgCollection[rowNo][colNo].StartColNum;
                    int endCol = ImgCollection[rowNo][colNo].EndColNum;
                    int countCol = endCol - startCol + 1;

                    ImgCollection[rowNo][colNo].EndRowNum = ImgCollection[rowNo][colNo].EndRowNum + count;

                    // Each newly covered row gets room for the cell: pieces from startCol
                    // rightwards move right by countCol, then countCol nulls go in at startCol.
                    // Example: a one-column cell at column 0 merged down into row [B, C] turns it
                    // into [null, B, C], with B at column 1 and C at column 2.
                    for (int i = lastRow + 1; i <= lastRow + count; i++)
                    {
                        // Works on slot positions; units left of startCol keep their columns.
                        for (int s = startCol; s < ImgCollection[i].Count; s++)
                        {
                            if (ImgCollection[i][s] != null)
                            {
                                ImgCollection[i][s].StartColNum = ImgCollection[i][s].StartColNum + countCol;
                                ImgCollection[i][s].EndColNum = ImgCollection[i][s].EndColNum + countCol;
                            }
                        }
                        // MaxColNum is measured from the row's slots, nulls included, and the
                        // columns about to be inserted.
                        int endColNum = ImgCollection[i].Count + countCol;
                        if (endColNum > MaxColNum)
                        {
                            MaxColNum = endColNum;
                        }
                        // Inserting at j in rising order puts the nulls exactly at startCol
                        // through endCol.
                        for (int j = startCol; j <= endCol; j++)
                        {
                            if (j < ImgCollection[i].Count)
                            {
                                ImgCollection[i].Insert(j, null);
                            }
                            else
                            {
                                // A shorter row is padded with nulls so that slot j stays column j.
                                while (ImgCollection[i].Count <= j)
                                {
                                    ImgCollection[i].Add(null);
                                }
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 在当前列往右合并列
        /// </summary>
        /// <param name="rowNo">从第几行</param>
        /// <param name="colNo">从第几列往右</param>
        /// <param name="count">合并的数量</param>
        public bool MergeFollowingCols(int rowNo, int colNo, int count)
        {
            try
            {
                if (count < 1)
                {
                    return false;
                }
                else if (rowNo >= ImgCollection.Count || colNo >= ImgCollection[rowNo].Count || ImgCollection[rowNo][colNo] == null)
                {
                    return false;
                }

                // MaxColNum counts closed rows, so before any AddImageRow it is 0 and every column
                // merge is refused. With MaxColNum 3 and colNo 0, count 2 is accepted and count 3
                // is not.
                if (MaxColNum > colNo + count)
                {
                    //当前数据的最后列号变化
                    ImgCollection[rowNo][colNo].EndColNum = ImgCollection[rowNo][colNo].EndColNum + count;
                    //被合并的行查看前面行的最后列号是否要变化
                    int startRow = ImgCollection[rowNo][colNo].StartRowNum;
                    int endRow = ImgCollection[rowNo][colNo].EndRowNum;
                    // Every row the cell spans gets the same shift and padding, so a cell merged
                    // both down and right leaves a rectangle of nulls.
                    for (int j = startRow; j <= endRow; j++)
                    {
                        for (int s = colNo + 1; s < ImgCollection[j].Count; s++)
                        {
                            if (ImgCollection[j][s] != null)
                            {
                                ImgCollection[j][s].StartColNum = ImgCollection[j][s].StartColNum + count;
                                ImgCollection[j][s].EndColNum = ImgCollection[j][s].EndColNum + count;
                            }
                        }
                        int endColNum = ImgCollection[j].Count + count;
                        if (endColNum > MaxColNum)
                        {
                            MaxColNum = endColNum;
                        }
                        // Nulls go in right after colNo. Example: row [A, B, C] with A merged
                        // right by 1 becomes [A, null, B, C], with A ending at column 1, B at 2
                        // and C at 3.
                        for (int i = colNo + 1; i <= colNo + count; i++)
                        {
                            ImgCollection[j].Insert(i, null);
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        #endregion
        #region 中间数据
        /// <summary>
        /// One picture's span: first and last row or column index, and the pixels the picture needs
        /// across it.
        /// </summary>
        internal class LineLength
        {
            public int StartNum;
            public int EndNum;
            public int Value;
        }
        #endregion
        #region 合并数据

        /// <summary>
        /// 合并数据，列表型的
        /// </summary>
        public void CombinAllData()
        {
            //首先去掉最后一行空行
            if (ImgCollection.Count > 0)
            {
                try
                {
                    // Exceptions from the size pass reach the caller unchanged.
                    this.GetImageSituation();
                }
                catch
                {
                    throw;
                }
            }
            else
            {
                // With no rows the grid is set to null, and ListRowHeight and ListColWidth are
                // left as they were.
                ImgCollection = null;
            }
        }

        /// <summary>
        /// 获得行列样式
        /// </summary>
        private void GetImageSituation()
        {
            if (ImgCollection == null)
            {
                return;
            };
            // Removes the last row only when it is empty, as it is after AddImageRow with no
            // picture added since; at most one row goes.
            if (ImgCollection[ImgCollection.Count - 1] == null || ImgCollection[ImgCollection.Count - 1].Count == 0)
            {
                ImgCollection.RemoveAt(ImgCollection.Count - 1);
            }
            if (ImgCollection.Count < 1)
            {
                return;
            }
            // The last row never went through AddImageRow, so its width is counted here.
            if (ImgCollection[ImgCollection.Count - 1].Count > MaxColNum)
            {
                MaxColNum = ImgCollection[ImgCollection.Count - 1].Count;
            }
            ListRowHeight = new int[ImgCollection.Count];
            ListColWidth = new int[MaxColNum];

            List<LineLength> colSpans = new List<LineLength>();
            List<LineLength> rowSpans = new List<LineLength>();
            LineLength colSpan, rowSpan;
            int lineWidth, lineHeight;


            // First pass: each row's height is its tallest picture covering only that row, and
            // each single-column picture widens its column. Pictures spanning rows or columns are
            // set aside as spans.
            for (int i = 0; i < this.ImgCollection.Count; i++)
            {
                if (ImgCollection[i].Count == 0)
                {
                    continue;
                }
                int rowHeight = 0;
                for (int j = 0; j < MaxColNum; j++)
                {
                    if (j >= ImgCollection[i].Count)
                    {
                        continue;
                    }
                    // Null slots from merges and units without a picture add no size.
                    if (ImgCollection[i][j] == null || ImgCollection[i][j].DataImage == null)
                    {
                        continue;
                    }
                    else
                    {
                        // A span whose end lies past the last row is cut back to the last row.
                        if (ImgCollection[i][j].EndRowNum >= ImgCollection.Count)
                        {
                            ImgCollection[i][j].EndRowNum = ImgCollection.Count - 1;
                        }

                        if (ImgCollection[i][j].StartColNum != ImgCollection[i][j].EndColNum)
                        {
                            colSpan = new LineLength();
                            colSpan.StartNum = ImgCollection[i][j].StartColNum;
                            colSpan.EndNum = ImgCollection[i][j].EndColNum;
                            colSpan.Value = ImgCollection[i][j].DataImage.Width;
                            colSpans.Add(colSpan);
                        }
                        else
                        {
                            if (ImgCollection[i][j].DataImage.Width > ListColWidth[j])
                            {
                                ListColWidth[ImgCollection[i][j].StartColNum] = ImgCollection[i][j].DataImage.Width;
                            }
                        }
                        if (ImgCollection[i][j].StartRowNum != ImgCollection[i][j].EndRowNum)
                        {
                            rowSpan = new LineLength();
                            rowSpan.StartNum = ImgCollection[i][j].StartRowNum;
                            rowSpan.EndNum = ImgCollection[i][j].EndRowNum;
                            rowSpan.Value = ImgCollection[i][j].DataImage.Height;
                            rowSpans.Add(rowSpan);
                        }
                        else
                        {
                            if (ImgCollection[i][j].DataImage.Height > rowHeight)
                            {
                                rowHeight = ImgCollection[i][j].DataImage.Height;
                            }
                        }
                    }
                }
                // A row holding only spanning pictures gets 0 here and is sized in the span pass.
                ListRowHeight[i] = rowHeight;
            }

            // Second pass, after all single cells: when a spanning picture is wider than its
            // columns together, the shortfall goes to the span's last column. Example: columns of
            // 100 and 150 under a 300-pixel picture make the second column 200. Spans run in the
            // order found, so one widening counts toward later spans.
            for (int i = 0; i < colSpans.Count; i++)
            {
                lineWidth = 0;
                for (int s = colSpans[i].StartNum; s <= colSpans[i].EndNum; s++)
                {
                    lineWidth += ListColWidth[s];
                }
                if (lineWidth < colSpans[i].Value)
                {
                    ListColWidth[colSpans[i].EndNum] += colSpans[i].Value - lineWidth;
                }
            }
            // Rows work the same way: rows of 80 and 0 under a 200-pixel picture give the second
            // row 120 more.
            for (int i = 0; i < rowSpans.Count; i++)
            {
                lineHeight = 0;
                for (int s = rowSpans[i].StartNum; s <= rowSpans[i].EndNum; s++)
                {
                    lineHeight += ListRowHeight[s];
                }
                if (lineHeight < rowSpans[i].Value)
                {
                    ListRowHeight[rowSpans[i].EndNum] += rowSpans[i].Value - lineHeight;
                }
            }
        }
        #endregion
        #region 设置语言
        /// <summary>
        /// 需要在界面中设置
        /// </summary>
        public virtual void SetLanguage()
        {
        }
        #endregion
    }
}
