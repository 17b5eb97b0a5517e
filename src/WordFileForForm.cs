using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using ReportOpenXml.Methods;
using System;
using System.Collections.Generic;
using System.Drawing;

using Color = System.Drawing.Color;
using Image = System.Drawing.Image;

namespace ReportOpenXml
{
    /// <summary>
    /// Records report-building steps instead of writing a document directly. Each public method
    /// appends one ListMethod value to listMethod and one argument list to listParams. The two
    /// lists stay the same length, and entry i of one matches entry i of the other.
    /// </summary>
    public class WordFileForForm
    {
        #region 欄位

        /// <summary>
        /// 檔案路徑
        /// </summary>
        string filePath;
        /// <summary>
        /// Word 檔
        /// </summary>
        WordprocessingDocument wordDoc;
        /// <summary>
        /// MainDocumentPart
        /// </summary>
        MainDocumentPart mainPart;
        /// <summary>
        /// Body
        /// </summary>
        Body body;
        /// <summary>
        /// Document
        /// </summary>
        Document document;
        /// <summary>
        /// SectionProperties
        /// </summary>
        SectionProperties sectionProperties;
        /// <summary>
        /// StyleDefinitionsPart
        /// </summary>
        StyleDefinitionsPart styleDefinitionsPart1;
        /// <summary>
        /// paragraphForPage
        /// </summary>
        Paragraph paragraphForPage;
        /// <summary>
        /// 圖片的iamgeIndex
        /// </summary>
        int imageIndex = 0;
        /// <summary>
        /// 執行方法集合
        /// </summary>
        protected internal List<ListMethod> listMethod = new List<ListMethod>();
        /// <summary>
        /// 執行方法參數集合
        /// </summary>
        protected internal List<List<object>> listParams = new List<List<object>>();

        /// <summary>
        /// 頁面上頁拉開出術候距離大小
        /// </summary>
        Int32Value marginTop = (Int32Value)0;
        /// <summary>
        /// 頁面下頁拉開出術候距離大小
        /// </summary>
        Int32Value marginBottom = (Int32Value)0;
        /// <summary>
        /// 頁面下頁面向左側拉開出術候距離大小
        /// </summary>
        UInt32Value marginLeft = (UInt32Value)0;
        /// <summary>
        /// 頁面下頁面向又側拉開出術候距離大小
        /// </summary>
        UInt32Value marginRight = (UInt32Value)0;
        /// <summary>
        /// 記錄StyleId
        /// </summary>
        List<String> listStyleId = new List<string>();
        /// <summary>
        /// 是否宣告頁數(預設不宣告)
        /// </summary>
        bool hasPageNum = false;
        /// <summary>
        /// 舊版頁尾中紀錄頁數的FooterPart(用以取代頁尾中舊紀錄頁數的)-> 新增PageNum時,指派給新生的currentFooterPart替換掉舊版中的FooterPart
        /// </summary>
        FooterPart currentFooterPart = null;
        #endregion

        #region 功能

        /// <summary>
        /// 解構出新檔
        /// </summary>
        public WordFileForForm()
        {
            // Both lists are cleared so that the WordFile step is always entry 0, paired with its
            // argument list at index 0 of listParams.
            this.listMethod.Clear();
            this.listParams.Clear();
            this.listMethod.Add(ListMethod.WordFile);
            List<object> arrPara = new List<object> { };
            // The first argument is always an empty string in every constructor, so constructor
            // arguments start at position 1.
            arrPara.Add(string.Empty);//繼承類別是反射執行函式的類別名空間
            // Only one argument is added here, which is what distinguishes this constructor's
            // entry from the other WordFile entries.
            listParams.Add(arrPara);
        }

        /// <summary>
        /// 解構出新檔
        /// </summary>
        /// <param name="pageHorizontal">是否為橫向列印</param>
        public WordFileForForm(bool pageHorizontal)
        {
            try
            {
                this.listMethod.Clear();
                this.listParams.Clear();
                this.listMethod.Add(ListMethod.WordFile);
                List<object> arrPara = new List<object> { };
                arrPara.Add(string.Empty);//繼承類別是反射執行函式的類別名空間
                // This entry holds two arguments: the empty string, then the bool.
                arrPara.Add(pageHorizontal);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// 解構出新檔
        /// </summary>
        /// <param name="topMargin">預設頁面上頁向內縮排</param>
        /// <param name="bottomMargin">預設頁面下頁向內縮排</param>
        /// <param name="leftMargin">預設頁面左側向內縮排</param>
        /// <param name="rightMargin">預設頁面右側向內縮排</param>
        public WordFileForForm(double topMargin, double bottomMargin, double leftMargin, double rightMargin)
        {
            try
            {
                this.listMethod.Clear();
                this.listParams.Clear();
                this.listMethod.Add(ListMethod.WordFile);
                List<object> arrPara = new List<object> { };
                arrPara.Add(string.Empty);//繼承類別是反射執行函式的類別名空間
                // The four margins are stored in top, bottom, left, right order. The entry is told
                // apart from the other WordFile entries by its five arguments, all doubles after
                // the string.
                arrPara.Add(topMargin);
                arrPara.Add(bottomMargin);
                arrPara.Add(leftMargin);
                arrPara.Add(rightMargin);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// 解構出新檔
        /// </summary>
        /// <param name="topMargin">預設頁面上頁向內縮排</param>
        /// <param name="bottomMargin">預設頁面下頁向內縮排</param>
        /// <param name="leftMargin">預設頁面左側向內縮排</param>
        /// <param name="rightMargin">預設頁面右側向內縮排</param>
        /// <param name="pageHorizontal">是否為橫向列印</param>
        public WordFileForForm(double topMargin, double bottomMargin, double leftMargin, double rightMargin, bool pageHorizontal)
        {
            try
            {
                this.listMethod.Clear();
                this.listParams.Clear();
                this.listMethod.Add(ListMethod.WordFile);
                List<object> arrPara = new List<object> { };
                arrPara.Add(string.Empty);//繼承類別是反射執行函式的類別名空間
                arrPara.Add(topMargin);
                arrPara.Add(bottomMargin);
                arrPara.Add(leftMargin);
                arrPara.Add(rightMargin);
                // The orientation flag goes after the four margins, giving six arguments in all.
                arrPara.Add(pageHorizontal);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// 解構出新檔
        /// </summary>
        /// <param name="pageHorizontal">是否為橫向列印</param>
        /// <param name="defaultPageStartNum">設定初始頁數</param>
        public WordFileForForm(bool pageHorizontal, int defaultPageStartNum)
        {
            try
            {
                this.listMethod.Clear();
                this.listParams.Clear();
                this.listMethod.Add(ListMethod.WordFile);
                List<object> arrPara = new List<object> { };
                arrPara.Add(string.Empty);//繼承類別是反射執行函式的類別名空間
                // This entry holds three arguments: the string, the bool, then the int start page.
                arrPara.Add(pageHorizontal);
                arrPara.Add(defaultPageStartNum);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun WordFile

        /// <summary>
        /// 解構出新檔
        /// </summary>
        /// <param name="pageHorizontal">是否為橫向列印</param>
        /// <param name="defaultPageStartNum">設定初始頁數</param>
        /// <param name="fontSize1">預設 H1 字體大小</param>
        /// <param name="fontSize2">預設 H2 字體大小</param>
        /// <param name="fontSize3">預設 H3 字體大小</param>
        /// <param name="fontSize4">預設 H4 字體大小</param>
        /// <param name="fontSize5">預設 H5 字體大小</param>
        /// <param name="fontSize6">預設 H6 字體大小</param>
        /// <param name="isBold1"> H1 是否為粗體</param>
        /// <param name="isBold2"> H2 是否為粗體</param>
        /// <param name="isBold3"> H3 是否為粗體</param>
        /// <param name="isBold4"> H4 是否為粗體</param>
        /// <param name="isBold5"> H5 是否為粗體</param>
        /// <param name="isBold6"> H6 是否為粗體</param>
        public WordFileForForm(bool pageHorizontal, int defaultPageStartNum,
            int fontSize1, int fontSize2, int fontSize3, int fontSize4, int fontSize5, int fontSize6,
            bool isBold1, bool isBold2, bool isBold3, bool isBold4, bool isBold5, bool isBold6)
        {
            try
            {
                this.listMethod.Clear();
                this.listParams.Clear();
                this.listMethod.Add(ListMethod.WordFile);
                List<object> arrPara = new List<object> { };
                arrPara.Add(string.Empty);//繼承類別是反射執行函式的類別名空間
                arrPara.Add(pageHorizontal);
                arrPara.Add(defaultPageStartNum);
                // The six heading font sizes follow in H1 to H6 order, at positions 3 through 8.
                arrPara.Add(fontSize1); arrPara.Add(fontSize2); arrPara.Add(fontSize3); arrPara.Add(fontSize4); arrPara.Add(fontSize5); arrPara.Add(fontSize6);
                // The six bold flags follow in H1 to H6 order, at positions 9 through 14, for 15
                // arguments in all.
                arrPara.Add(isBold1); arrPara.Add(isBold2); arrPara.Add(isBold3); arrPara.Add(isBold4); arrPara.Add(isBold5); arrPara.Add(isBold6);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun WordFile


        /// <summary>
        /// 設置MainDocumentPart、頁首
        /// </summary>
        /// <param name="pageHorizontal">是否為橫向列印</param>
        /// <param name="defaultPageStartNum">設定初始頁數</param>
        public void SetMainDocumentPartAndStartPageNum(bool pageHorizontal, int defaultPageStartNum)
        {
            try
            {
                // This method only appends a step, so it can be called any number of times and
                // each call adds another entry.
                this.listMethod.Add(ListMethod.SetMainDocumentPartAndStartPageNum);
                List<object> arrPara = new List<object> { };
                arrPara.Add(pageHorizontal);
                arrPara.Add(defaultPageStartNum);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun SetMainDocumentPartAndStartPageNum

        /// <summary>
        /// 插入表格
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        public void InsertTable(TableClass tableClass)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertTable);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertTable

        /// <summary>
        /// 初始化表格
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="colWidth">設定欄寬</param>
        /// <param name="align">設置表格整體對齊方式</param>
        public void InitTable(ref TableClass tableClass, List<int> colWidth, TableRowAlignmentValues align)
        {
            try
            {
                this.listMethod.Add(ListMethod.InitTable);
                List<object> arrPara = new List<object> { };
                // The list stores the reference held by tableClass at the time of this call. If
                // the caller later assigns a different object to its variable, the stored entry
                // does not change.
                arrPara.Add(tableClass);
                arrPara.Add(colWidth);
                arrPara.Add(align);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InitTable

        /// <summary>
        /// 插入一列到表格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowHeight">列高度</param>
        public void InsertTableRow(TableClass tableClass, double rowHeight)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertTableRow);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                // Row height is kept as a double, unlike cell width, which is an int.
                arrPara.Add(rowHeight);//列高度
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertTableRow

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width)
        {
            try
            {
                // Every InsertCell overload queues the same ListMethod.InsertCell value. The
                // overloads are told apart only by how many arguments the entry holds and their
                // types, so the Add order below must not change.
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                // The fifth argument is a JustificationValues here, but a bool in the next
                // overload, even though both entries have five arguments.
                arrPara.Add(justificationValues);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, bool isVerticalCenter)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                // The fifth argument is a bool, so a five-argument InsertCell entry can hold
                // either type at that position.
                arrPara.Add(isVerticalCenter);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width,
            JustificationValues justificationValues, bool isVerticalCenter)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        /// <param name="fontSize">字體大小</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter,
            int fontSize)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                arrPara.Add(fontSize);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter,
            int fontSize, bool isBold)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="colSpan">橫向(水平)是否有跨欄(不可等於0)</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter,
            int fontSize, bool isBold, int colSpan)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                // colSpan is stored as given, with no check here. A value of 0 is passed straight
                // through.
                arrPara.Add(colSpan);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="colSpan">橫向(水平)是否有跨欄(不可等於0)</param>
        /// <param name="isRowSpan">縱向(垂直)是否有跨列(目前測試不可串接在 textHorizontalAlignment 後面，否則會壞檔)</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter,
            int fontSize, bool isBold, int colSpan, bool isRowSpan)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                arrPara.Add(colSpan);
                // isRowSpan goes after colSpan, at position 9.
                arrPara.Add(isRowSpan);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="colSpan">橫向(水平)是否有跨欄(不可等於0)</param>
        /// <param name="isRowSpan">縱向(垂直)是否有跨列(目前測試不可串接在 textHorizontalAlignment 後面，否則會壞檔)</param>
        /// <param name="backColor">背景顏色</param>
        /// <param name="foreColor">前景顏色</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter,
            int fontSize, bool isBold, int colSpan, bool isRowSpan, Color backColor, Color foreColor)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                arrPara.Add(colSpan);
                arrPara.Add(isRowSpan);
                // Background colour comes before foreground colour, at positions 10 and 11.
                arrPara.Add(backColor);
                arrPara.Add(foreColor);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="colSpan">橫向(水平)是否有跨欄(不可等於0)</param>
        /// <param name="isRowSpan">縱向(垂直)是否有跨列(目前測試不可串接在 textHorizontalAlignment 後面，否則會壞檔)</param>
        /// <param name="backColor">背景顏色</param>
        /// <param name="foreColor">前景顏色</param>
        /// <param name="styleId">設定表格樣式</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width, JustificationValues justificationValues, bool isVerticalCenter,
            int fontSize, bool isBold, int colSpan, bool isRowSpan, Color backColor, Color foreColor, int styleId)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                arrPara.Add(colSpan);
                arrPara.Add(isRowSpan);
                arrPara.Add(backColor);
                arrPara.Add(foreColor);
                // styleId is an int in this overload.
                arrPara.Add(styleId);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="txtCell">要放到單元格中的段落文本</param>
        /// <param name="width">寬</param>
        /// <param name="justificationValues">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isVerticalCenter">是否垂直置中</param>
        /// <param name="intFontSize">字體大小</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="colSpan">橫向(水平)是否有跨欄(不可等於0)</param>
        /// <param name="isRowSpan">縱向(垂直)是否有跨列(目前測試不可串接在 textHorizontalAlignment 後面，否則會壞檔)</param>
        /// <param name="backColor">背景顏色</param>
        /// <param name="foreColor">前景顏色</param>
        /// <param name="intStyleId">設定表格樣式</param>
        public void InsertCell(TableClass tableClass, int rowIndex, string txtCell, int width,
            JustificationValues justificationValues, bool isVerticalCenter,
            int intFontSize, FontTypeHintValues fontType, bool isBold, int colSpan, bool isRowSpan, Color backColor, Color foreColor, int intStyleId)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(txtCell);
                arrPara.Add(width);
                arrPara.Add(justificationValues);
                arrPara.Add(isVerticalCenter);
                // This overload adds fontType right after the font size. Every argument after it
                // therefore moves one position later than in the 13-argument overload: colSpan is
                // at 9 here versus 8 there, and the entry has 14 arguments.
                arrPara.Add(intFontSize);
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                arrPara.Add(colSpan);
                arrPara.Add(isRowSpan);
                arrPara.Add(backColor);
                arrPara.Add(foreColor);
                arrPara.Add(intStyleId);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertCell

        /// <summary>
        /// 插入欄高度到指定列的單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="width">寬</param>
        /// <param name="colSpan">橫向(水平)是否有跨欄(最少2，否則會壞檔)</param>
        public void InsertVerticalMergeCell(TableClass tableClass, int rowIndex, int width,
            int colSpan)
        {
            try
            {
                // InsertVerticalMergeCell keeps no text, only the table, the row index, the width
                // and colSpan. colSpan is stored unchecked, even though the parameter doc states a
                // minimum of 2.
                this.listMethod.Add(ListMethod.InsertVerticalMergeCell);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(width);
                arrPara.Add(colSpan);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertVerticalMergeCell

        /// <summary>
        /// 設置該列中有跨欄需求存放的位置
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="span">跨欄數</param>
        public void MergeCellsHorizontal(TableClass tableClass, int rowIndex, int colIndex, int span)
        {
            try
            {
                // MergeCellsHorizontal stores the target by row and column index plus a span
                // count. It must be queued before any AddCellContent step for that cell, because
                // the steps are stored in call order.
                this.listMethod.Add(ListMethod.MergeCellsHorizontal);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(span);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun MergeCellsHorizontal

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">跨欄文字</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText)
        {
            try
            {
                // Every AddCellContent overload shares ListMethod.AddCellContent. The argument
                // count and types are all that distinguish them.
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">欄文字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText,
            JustificationValues justificationValue)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                arrPara.Add(justificationValue);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">跨欄文字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體大小</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText,
            JustificationValues justificationValue, int fontSize)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                arrPara.Add(justificationValue);
                arrPara.Add(fontSize);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">跨欄文字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText,
            JustificationValues justificationValue, int fontSize, bool isBold)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                arrPara.Add(justificationValue);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">跨欄文字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="hasNewLine">是否下列一行(使得有多個)</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText,
            JustificationValues justificationValue, int fontSize, bool isBold, bool hasNewLine)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                arrPara.Add(justificationValue);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                arrPara.Add(hasNewLine);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">跨欄文字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="hasNewLine">是否下列一行(使得有多個)</param>
        /// <param name="foreColor">前景顏色</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText,
            JustificationValues justificationValue, int fontSize, bool isBold, bool hasNewLine, Color foreColor)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                arrPara.Add(justificationValue);
                arrPara.Add(fontSize);
                arrPara.Add(isBold);
                arrPara.Add(hasNewLine);
                arrPara.Add(foreColor);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">跨欄文字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="hasNewLine">是否下列一行(使得有多個)</param>
        /// <param name="foreColor">前景顏色</param>
        /// <param name="styleId">字型Id</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText,
            JustificationValues justificationValue, bool isBold, bool hasNewLine, Color foreColor, int styleId)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                arrPara.Add(justificationValue);
                // This overload has no font size. isBold sits at position 5 here, where the other
                // overloads hold an int font size at that position.
                arrPara.Add(isBold);
                arrPara.Add(hasNewLine);
                arrPara.Add(foreColor);
                // styleId is an int here, but a string in the overload below.
                arrPara.Add(styleId);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 將文字新增至跨欄單元格中
        /// </summary>
        /// <param name="tableClass">表格類別</param>
        /// <param name="rowIndex">列Index</param>
        /// <param name="colIndex">欄Index</param>
        /// <param name="cellText">跨欄文字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="intFontSize">字體大小</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="hasNewLine">是否下列一行(使得有多個)</param>
        /// <param name="foreColor">前景顏色</param>
        /// <param name="styleId">字型Id</param>
        public void AddCellContent(TableClass tableClass, int rowIndex, int colIndex, string cellText,
            JustificationValues justificationValue, int intFontSize, FontTypeHintValues fontType, bool isBold, bool hasNewLine, Color foreColor,
            string styleId)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddCellContent);
                List<object> arrPara = new List<object> { };
                arrPara.Add(tableClass);
                arrPara.Add(rowIndex);
                arrPara.Add(colIndex);
                arrPara.Add(cellText);
                arrPara.Add(justificationValue);
                arrPara.Add(intFontSize);
                // fontType is placed between the font size and isBold, so isBold moves to position
                // 7.
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                arrPara.Add(hasNewLine);
                arrPara.Add(foreColor);
                // styleId is stored as a string in this overload.
                arrPara.Add(styleId);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddCellContent

        /// <summary>
        /// 插入圖片到表頭
        /// </summary>
        /// <param name="imagePath">圖片路徑</param>
        /// <param name="parent">插入圖檔所屬的父表頭</param>
        /// <param name="justification">圖片位置(置左、置中、置右)</param>
        /// <param name="isCompress">判斷是否需要對圖片進行壓縮</param>
        /// <param name="quality">壓縮指數</param>
        /// <param name="multiple">壓縮的百分比</param>
        public void InsertImage(string imagePath, HeaderPart parent, JustificationValues justification, bool isCompress, long quality, int multiple)
        {
            try
            {
                // Every InsertImage overload shares ListMethod.InsertImage. Position 0 holds
                // either a path string or an Image object, depending on the overload.
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(imagePath);
                // parent is typed HeaderPart in these overloads. The table overloads further down
                // take an Object at the same position.
                arrPara.Add(parent);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                // quality is a long, while multiple is an int. The entry keeps these boxed types.
                arrPara.Add(quality);
                arrPara.Add(multiple);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage


        /// <summary>
        /// 插入圖片到表頭
        /// </summary>
        /// <param name="imagePath">圖片路徑</param>
        /// <param name="parent">插入圖檔所屬的父表頭</param>
        /// <param name="justification">圖片位置(置左、置中、置右)</param>
        /// <param name="isCompress">判斷是否需要對圖片進行壓縮</param>
        /// <param name="quality">壓縮指數</param>
        /// <param name="multiple">壓縮的百分比</param>
        /// <param name="imgWidth">指定圖片寬</param>
        /// <param name="imgHeight">指定圖片高</param>
        public void InsertImage(string imagePath, HeaderPart parent, JustificationValues justification, bool isCompress, long quality, int multiple, int imgWidth, int imgHeight)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(imagePath);
                arrPara.Add(parent);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片到表頭
        /// </summary>
        /// <param name="image">圖片物件</param>
        /// <param name="parent">插入圖檔所屬的父表頭</param>
        /// <param name="justification">圖片位置(置左、置中、置右)</param>
        /// <param name="isCompress">判斷是否需要對圖片進行壓縮</param>
        /// <param name="quality">壓縮指數</param>
        /// <param name="multiple">壓縮的百分比</param>
        /// <param name="imgWidth">指定圖片寬</param>
        /// <param name="imgHeight">指定圖片高</param>
        public void InsertImage(Image image, HeaderPart parent, JustificationValues justification, bool isCompress, long quality, int multiple,
            int imgWidth, int imgHeight)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                // The Image instance itself is stored, not a copy of it. It has to stay undisposed
                // until the queued steps are played back.
                arrPara.Add(image);
                arrPara.Add(parent);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片到表格
        /// </summary>
        /// <param name="imagePath"> 圖片路徑</param>
        /// <param name="parent"> 該行的表格實體</param>
        /// <param name="tableRowIndex">該表格中，行Index</param>
        /// <param name="tableColIndex">該表格中，欄Index</param>
        /// <param name="justification">居中靠左  靠右 </param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        /// <param name="hasNewLine">圖片下緣是否換入新段落行(否則會一路串下來，無法清楚區分)</param>
        public void InsertImage(string imagePath, Object parent, int tableRowIndex, int tableColIndex, JustificationValues justification,
            bool isCompress, long quality, int multiple, bool hasNewLine)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(imagePath);
                // parent is typed Object, so anything can be queued at this position. Row and
                // column indexes follow it at positions 2 and 3.
                arrPara.Add(parent);
                arrPara.Add(tableRowIndex);
                arrPara.Add(tableColIndex);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                // hasNewLine is the last argument, after the compression settings.
                arrPara.Add(hasNewLine);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片到表格
        /// </summary>
        /// <param name="imagePath"> 圖片路徑</param>
        /// <param name="parent"> 該行的表格實體</param>
        /// <param name="tableRowIndex">該表格中，行Index</param>
        /// <param name="tableColIndex">該表格中，欄Index</param>
        /// <param name="justification">居中靠左  靠右 </param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        /// <param name="imgWidth">圖片寬指定度</param>
        /// <param name="imgHeight">圖片高指定度</param>
        /// <param name="hasNewLine">圖片下緣是否換入新段落行(否則會一路串下來，無法清楚區分)</param>
        public void InsertImage(string imagePath, Object parent, int tableRowIndex, int tableColIndex, JustificationValues justification,
            bool isCompress, long quality, int multiple, int imgWidth, int imgHeight, bool hasNewLine)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(imagePath);
                arrPara.Add(parent);
                arrPara.Add(tableRowIndex);
                arrPara.Add(tableColIndex);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                // Width and height go between multiple and hasNewLine, giving 11 arguments.
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                arrPara.Add(hasNewLine);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片到表格
        /// </summary>
        /// <param name="image">圖片物件</param>
        /// <param name="parent"> 插入圖檔所屬的父表格中的行列Index</param>
        /// <param name="tableRowIndex">該表格中，行Index</param>
        /// <param name="tableColIndex">該表格中，欄Index</param>
        /// <param name="justification">圖片位置(置左、置中、置右)</param>
        /// <param name="isCompress">判斷是否需要對圖片進行壓縮</param>
        /// <param name="quality">壓縮指數</param>
        /// <param name="multiple">壓縮的百分比</param>
        /// <param name="imgWidth">指定圖片寬</param>
        /// <param name="imgHeight">指定圖片高</param>
        /// <param name="hasNewLine">圖片下緣是否換入新段落行(否則會一路串下來，無法清楚區分)</param>
        public void InsertImage(Image image, Object parent, int tableRowIndex, int tableColIndex, JustificationValues justification,
            bool isCompress, long quality, int multiple, int imgWidth, int imgHeight, bool hasNewLine)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(image);
                arrPara.Add(parent);
                arrPara.Add(tableRowIndex);
                arrPara.Add(tableColIndex);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                arrPara.Add(hasNewLine);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片
        /// </summary>
        /// <param name="imagePath">圖片路徑</param>
        /// <param name="justification">居中靠左  靠右 </param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        public void InsertImage(string imagePath, JustificationValues justification, bool isCompress, long quality, int multiple)
        {
            try
            {
                // These overloads have no parent, so justification moves up to position 1.
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(imagePath);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage


        /// <summary>
        /// 插入圖片
        /// </summary>
        /// <param name="imagePath"> 圖片路徑</param>
        /// <param name="justification">居中靠左  靠右 </param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        /// <param name="imgWidth">圖片寬指定度</param>
        /// <param name="imgHeight">圖片高指定度</param>
        public void InsertImage(string imagePath, JustificationValues justification, bool isCompress, long quality,
            int multiple, int imgWidth, int imgHeight)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(imagePath);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                // Width and height follow multiple at positions 5 and 6.
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片
        /// </summary>
        /// <param name="image">圖片物件</param>
        /// <param name="justification">居中靠左  靠右 </param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        /// <param name="imgWidth">圖片寬指定度</param>
        /// <param name="imgHeight">圖片高指定度</param>
        public void InsertImage(Image image, JustificationValues justification, bool isCompress, long quality,
            int multiple, int imgWidth, int imgHeight)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(image);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片
        /// </summary>
        /// <param name="imagePath">圖片路徑</param>
        /// <param name="justification">居中靠左  靠右 </param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        /// <param name="text">浮水印文件</param>
        /// <param name="rowHeight">列高度</param>
        /// <param name="intFontSize"> 字體大小</param>
        /// <param name="isBold"> 是否粗體</param>
        /// <param name="fontColor">字體颜色</param>
        /// <param name="textMarginTop"> 字串距離圖片上緣多少距離</param>
        /// <param name="textWidth">浮水印文字寬</param>
        /// <param name="textHeight">浮水印文字高</param>
        /// <param name="isIgnorePageMerge">是否忽略於已置入的Textbox中的頁寬度變化做調整</param>
        public void InsertImage(string imagePath,
            JustificationValues justification, bool isCompress, long quality, int multiple
            , string[] text, int rowHeight, int intFontSize, bool isBold, Color fontColor,
            int textMarginTop, double textWidth, double textHeight, bool isIgnorePageMerge)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(imagePath);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                // text is an array stored as a reference. Changing its elements after this call
                // changes what the queued step holds.
                arrPara.Add(text);
                arrPara.Add(rowHeight);
                arrPara.Add(intFontSize);
                arrPara.Add(isBold);
                // fontColor is stored as a System.Drawing.Color value.
                arrPara.Add(fontColor);
                arrPara.Add(textMarginTop);
                arrPara.Add(textWidth);
                arrPara.Add(textHeight);
                // isIgnorePageMerge is the last of 14 arguments in this overload.
                arrPara.Add(isIgnorePageMerge);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入圖片
        /// </summary>
        /// <param name="image">圖片物件</param>
        /// <param name="justification">居中靠左  靠右 </param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        /// <param name="imgWidth">圖片寬指定度</param>
        /// <param name="imgHeight">圖片高指定度</param>
        /// <param name="text">浮水印文件</param>
        /// <param name="rowHeight">列高度</param>
        /// <param name="intFontSize">字體大小</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="fontColor">字體颜色</param>
        /// <param name="textMarginTop">字串距離圖片上緣多少距離</param>
        /// <param name="textWidth">浮水印文字寬</param>
        /// <param name="textHeight">浮水印文字高</param>
        /// <param name="isIgnorePageMerge">是否忽略於已置入的Textbox中的頁寬度變化做調整</param>
        public void InsertImage(Image image,
            JustificationValues justification, bool isCompress, long quality, int multiple,
            int imgWidth, int imgHeight, string[] text, int rowHeight, int intFontSize, bool isBold, Color fontColor,
            int textMarginTop, double textWidth, double textHeight, bool isIgnorePageMerge)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertImage);
                List<object> arrPara = new List<object> { };
                arrPara.Add(image);
                arrPara.Add(justification);
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                // In the Image form, imgWidth and imgHeight come before text. This shifts every
                // later argument by two positions compared with the path-based form above.
                arrPara.Add(text);
                arrPara.Add(rowHeight);
                arrPara.Add(intFontSize);
                arrPara.Add(isBold);
                arrPara.Add(fontColor);
                arrPara.Add(textMarginTop);
                arrPara.Add(textWidth);
                arrPara.Add(textHeight);
                // This entry holds 16 arguments.
                arrPara.Add(isIgnorePageMerge);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertImage

        /// <summary>
        /// 插入段落
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        public void InsertPara(JustificationValues justificationValue, string text)
        {
            try
            {
                // Every InsertPara overload shares ListMethod.InsertPara and differs only in its
                // argument count, from 2 up to 7.
                this.listMethod.Add(ListMethod.InsertPara);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertPara

        /// <summary>
        /// 插入段落
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        /// <param name="firstLineChars">段首缩 font 字型size個寬</param>
        public void InsertPara(JustificationValues justificationValue, string text, int firstLineChars)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertPara);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                // firstLineChars is stored as an int, right after the text.
                arrPara.Add(firstLineChars);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertPara

        /// <summary>
        /// 插入段落
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        /// <param name="firstLineChars">段首缩 font 字型size個寬</param>
        /// <param name="intFontSize">字體大小</param>
        public void InsertPara(JustificationValues justificationValue, string text, int firstLineChars, int intFontSize)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertPara);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                arrPara.Add(firstLineChars);
                arrPara.Add(intFontSize);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertPara

        /// <summary>
        /// 插入段落
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        /// <param name="firstLineChars">段首缩 font 字型size個寬</param>
        /// <param name="intFontSize">字體大小</param>
        /// <param name="fontType">字型類別</param>
        public void InsertPara(JustificationValues justificationValue, string text, int firstLineChars, int intFontSize, FontTypeHintValues fontType)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertPara);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                arrPara.Add(firstLineChars);
                arrPara.Add(intFontSize);
                // fontType follows intFontSize at position 4.
                arrPara.Add(fontType);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertPara

        /// <summary>
        /// 插入段落
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        /// <param name="firstLineChars">段首缩 font 字型size個寬</param>
        /// <param name="intFontSize">字體大小</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        public void InsertPara(JustificationValues justificationValue, string text, int firstLineChars, int intFontSize,
            FontTypeHintValues fontType, bool isBold)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertPara);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                arrPara.Add(firstLineChars);
                arrPara.Add(intFontSize);
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertPara

        /// <summary>
        /// 插入段落
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        /// <param name="firstLineChars">段首缩 font 字型size個寬</param>
        /// <param name="intFontSize">字體大小</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="foreColor">前景顏色</param>
        public void InsertPara(JustificationValues justificationValue, string text, int firstLineChars, int intFontSize,
            FontTypeHintValues fontType, bool isBold, Color foreColor)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertPara);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                arrPara.Add(firstLineChars);
                arrPara.Add(intFontSize);
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                // foreColor is the last argument, at position 6.
                arrPara.Add(foreColor);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertPara

        /// <summary>
        /// 插入標題H1
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        public void InsertHeading1(JustificationValues justificationValue, string text)
        {
            try
            {
                // Each heading level has its own ListMethod value. All six store the same two
                // arguments: justification, then text.
                this.listMethod.Add(ListMethod.InsertHeading1);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeading1

        /// <summary>
        /// 插入標題H2
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        public void InsertHeading2(JustificationValues justificationValue, string text)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertHeading2);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeading2

        /// <summary>
        /// 插入標題H3
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        public void InsertHeading3(JustificationValues justificationValue, string text)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertHeading3);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeading3

        /// <summary>
        /// 插入標題H4
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        public void InsertHeading4(JustificationValues justificationValue, string text)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertHeading4);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeading4

        /// <summary>
        /// 插入標題H5
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        public void InsertHeading5(JustificationValues justificationValue, string text)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertHeading5);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeading5

        /// <summary>
        /// 插入標題H6
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="text">段落文字</param>
        public void InsertHeading6(JustificationValues justificationValue, string text)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertHeading6);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);
                arrPara.Add(text);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeading6

        /// <summary>
        /// 插入表格中欄位範例寫法
        /// </summary>
        public void InsertNewRow()
        {
            try
            {
                // An empty argument list is still added so that listParams stays the same length
                // as listMethod.
                this.listMethod.Add(ListMethod.InsertNewRow);
                List<object> arrPara = new List<object> { };
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertNewRow

        /// <summary>
        /// 插入分頁符號
        /// </summary>
        public void InsertBreak()
        {
            try
            {
                // This step also takes no arguments. The empty list keeps the two lists aligned.
                this.listMethod.Add(ListMethod.InsertBreak);
                List<object> arrPara = new List<object> { };
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertBreak

        /// <summary>
        /// 插入表頭
        /// </summary>
        /// <param name="text">表頭位置上要寫的字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        public void InsertHeader(string text, JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold)
        {
            try
            {
                // InsertHeader has a text overload and an image-path overload, both with five
                // arguments and both starting with a string. Only the types from position 2 onward
                // tell them apart: an int and a FontTypeHintValues in one, a bool and a long in
                // the other.
                this.listMethod.Add(ListMethod.InsertHeader);
                List<object> arrPara = new List<object> { };
                arrPara.Add(text);
                arrPara.Add(justificationValue);//get by parameter
                arrPara.Add(fontSize);//get by parameter
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeader

        /// <summary>
        /// 插入表頭圖片
        /// </summary>
        /// <param name="imagePath">圖片路徑</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        public void InsertHeader(string imagePath, JustificationValues justificationValue, bool isCompress, long quality, int multiple)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertHeader);
                List<object> arrPara = new List<object> { };
                // Position 0 holds the image path here, a string just like the text in the
                // overload above.
                arrPara.Add(imagePath);
                arrPara.Add(justificationValue);//get by parameter
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeader

        /// <summary>
        /// 插入表頭圖片
        /// </summary>
        /// <param name="image">圖片物件</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="isCompress">是否要壓縮</param> 
        /// <param name="quality">壓縮品質</param>
        /// <param name="multiple">壓縮倍數</param>
        /// <param name="imgWidth">圖片寬指定度</param>
        /// <param name="imgHeight">圖片高指定度</param>
        public void InsertHeader(Image image, JustificationValues justificationValue, bool isCompress, long quality, int multiple,
            int imgWidth, int imgHeight)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertHeader);
                List<object> arrPara = new List<object> { };
                // This overload stores an Image object at position 0 and has seven arguments.
                arrPara.Add(image);
                arrPara.Add(justificationValue);//get by parameter
                arrPara.Add(isCompress);
                arrPara.Add(quality);
                arrPara.Add(multiple);
                arrPara.Add(imgWidth);
                arrPara.Add(imgHeight);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertHeader

        /// <summary>
        /// 插入文字到表頭
        /// </summary>
        /// <param name="text">表頭位置上要寫的字</param>
        /// <param name="justification">段落對齊方式(預設 Left 置左)</param>
        /// <param name="intFontSize">字體大小</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        public void AddHeaderText(string text, JustificationValues justification, int intFontSize, FontTypeHintValues fontType, bool isBold)
        {
            try
            {
                this.listMethod.Add(ListMethod.AddHeaderText);
                List<object> arrPara = new List<object> { };
                arrPara.Add(text);
                // Position 1 is always null, so justification sits at position 2 and the entry
                // holds six arguments.
                arrPara.Add(null);
                arrPara.Add(justification);//段落對齊方式(預設 Left 置左)
                arrPara.Add(intFontSize);//欲增加有的文字大小與格式

                arrPara.Add(fontType);
                arrPara.Add(isBold);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun AddHeaderText

        /// <summary>
        /// 插入表尾
        /// </summary>
        /// <param name="text">表頭位置上要寫的字</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        public void InsertFooter(string text, JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold)
        {
            try
            {
                // InsertFooter stores its arguments in the same order as the text form of
                // InsertHeader.
                this.listMethod.Add(ListMethod.InsertFooter);
                List<object> arrPara = new List<object> { };
                arrPara.Add(text);
                arrPara.Add(justificationValue);//get by parameter
                arrPara.Add(fontSize);//get by parameter
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertFooter

        /// <summary>
        /// 插入頁尾;  並在文件中插入 FldChar 欄位, 產生頁碼，要搭配 EndPageNum 一起使用
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        public void InsertFooterPageNumber(JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold)
        {
            try
            {
                // There are no footer text arguments, so justification comes first.
                this.listMethod.Add(ListMethod.InsertFooterPageNumber);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);//get by parameter
                arrPara.Add(fontSize);//get by parameter
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertFooterPageNumber

        /// <summary>
        /// 插入頁尾;  並在文件中插入 FldChar 欄位, 產生頁碼，要搭配 EndPageNum 一起使用
        /// </summary>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        /// <param name="fontSize">字體</param>
        /// <param name="fontType">字型類別</param>
        /// <param name="isBold">是否粗體</param>
        /// <param name="startPageNum">頁償初始頁</param>
        public void InsertFooterPageNumber(JustificationValues justificationValue, int fontSize, FontTypeHintValues fontType, bool isBold, int startPageNum)
        {
            try
            {
                this.listMethod.Add(ListMethod.InsertFooterPageNumber);
                List<object> arrPara = new List<object> { };
                arrPara.Add(justificationValue);//get by parameter
                arrPara.Add(fontSize);//get by parameter
                arrPara.Add(fontType);
                arrPara.Add(isBold);
                // startPageNum is the fifth argument. The shorter overload leaves it out.
                arrPara.Add(startPageNum);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun InsertFooterPageNumber

        /// <summary>
        /// 設定開始或停止頁碼
        /// </summary>
        /// <param name="pageHorizontal">是否為橫式報表，要在指引字母之上再加上一層起始頁定義</param>
        /// <param name="isStartPage">將由哪一頁碼開始啟動</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        public void StartOrStopPageNum(bool pageHorizontal, bool isStartPage, JustificationValues justificationValue)
        {
            try
            {
                // The entry stores orientation first, then the start flag, then justification.
                this.listMethod.Add(ListMethod.StartOrStopPageNum);
                List<object> arrPara = new List<object> { };
                arrPara.Add(pageHorizontal);
                arrPara.Add(isStartPage);
                arrPara.Add(justificationValue);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun StartOrStopPageNum

        /// <summary>
        /// 將頁碼置於尾端
        /// </summary>
        /// <param name="pageHorizontal">是否為橫式報表，要在指引字母之上再加上一層起始頁定義</param>
        /// <param name="justificationValue">段落對齊方式(預設 Left 置左)</param>
        public void EndPageNum(bool pageHorizontal, JustificationValues justificationValue)
        {
            try
            {
                // This is meant to be queued after InsertFooterPageNumber, as the doc comment on
                // that method states.
                this.listMethod.Add(ListMethod.EndPageNum);
                List<object> arrPara = new List<object> { };
                arrPara.Add(pageHorizontal);
                arrPara.Add(justificationValue);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun EndPageNum

        /// <summary>
        /// 設定為橫式報表
        /// </summary>
        /// <param name="pageHorizontal">是否為橫式報表，要在指引字母之上再加上一層起始頁定義</param>
        public void SetPageOrientation(bool pageHorizontal)
        {
            try
            {
                this.listMethod.Add(ListMethod.SetPageOrientation);
                List<object> arrPara = new List<object> { };
                arrPara.Add(pageHorizontal);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun SetPageOrientation

        /// <summary>
        /// 銷毀掉Word
        /// </summary>
        public void DisposeWord()
        {
            try
            {
                // This queues a dispose step rather than disposing anything now. Steps can still
                // be added after it.
                this.listMethod.Add(ListMethod.DisposeWord);
                List<object> arrPara = new List<object> { };
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun DisposeWord

        /// <summary>
        /// 設定頁面縮排
        /// </summary>
        /// <param name="pageHorizontal">是否為橫式報表，要在指引字母之上再加上一層起始頁定義</param>
        public void SetPageMargin(bool pageHorizontal)
        {
            try
            {
                this.listMethod.Add(ListMethod.SetPageMargin);
                List<object> arrPara = new List<object> { };
                arrPara.Add(pageHorizontal);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun SetPageMargin

        /// <summary>
        /// 為了配合頁尾酌增換頁數㘞步驟所做的設定
        /// </summary>
        /// <param name="topMargin">預設頁面上頁向內縮排</param>
        /// <param name="bottomMargin">預設頁面下頁向內縮排</param>
        /// <param name="leftMargin">預設頁面左側向內縮排</param>
        /// <param name="rightMargin">預設頁面右側向內縮排</param>
        /// <param name="pageHorizontal">是否為橫式報表，要在指引字母之上再加上一層起始頁定義</param>
        public void RecordPageMarginForPageNum(double topMargin, double bottomMargin, double leftMargin, double rightMargin, bool pageHorizontal)
        {
            try
            {
                // The margins are stored in top, bottom, left, right order, then orientation. This
                // matches the order used by the five-argument constructor, but after no leading
                // empty string.
                this.listMethod.Add(ListMethod.RecordPageMarginForPageNum);
                List<object> arrPara = new List<object> { };
                arrPara.Add(topMargin);
                arrPara.Add(bottomMargin);
                arrPara.Add(leftMargin);
                arrPara.Add(rightMargin);
                arrPara.Add(pageHorizontal);
                listParams.Add(arrPara);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }//end fun RecordPageMarginForPageNum

        #endregion
    }//end class WordFileForForm
}
