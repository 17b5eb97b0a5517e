/*
 * Shows a recorded report as an on-screen preview and can replay the same recording into a Word
 * document. The form receives a WordFileForForm whose listMethod and listParams are parallel
 * lists: entry i names a step and holds its arguments, and the number of arguments picks which
 * variant of the step was recorded. During construction InitForm loads the language pack, then
 * InitInterface creates the ExportReport helper, sets the texts and lays out labels, empty input
 * boxes and pictures on pnlContent. The toolbar passes the input boxes' text to the preview,
 * prints, or walks the whole recording again against a new WordFile at a path the user picks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ReportOpenXml.UI
{
    /// <summary>
    /// 报表form
    /// </summary>
    public partial class ReportForm : Form
    {
        /// <summary>
        /// 报表图片总宽度
        /// </summary>
        private int totalImgWidth;
        /// <summary>
        /// 导出文档预备
        /// </summary>
        private WordFileForForm wordForForm;
        /// <summary>
        /// 导出Word文档对象
        /// </summary>
        private ReportOpenXml.Methods.ExportReport rpt;
        /// <summary>
        /// Word文档对象
        /// </summary>
        private WordFile word;
        /// <summary>
        /// 语言包
        /// </summary>
        private ValneVo.Language.SysLanguage lan;
        /// <summary>
        /// 窗体边框
        /// </summary>
        private int borderWidth;
        /// <summary>
        /// 窗体控件最大宽度
        /// </summary>
        private int maxCtrlWidth;
        /// <summary>
        /// 默认的Word文件名
        /// </summary>
        private string docFileName = "Report";
        /// <summary>
        /// 报表图片宽度
        /// </summary>
        private int reportDataImgWidth = 600;
        /// <summary>
        /// 报表图片高度
        /// </summary>
        private int reportDataImgHeight = 400;
        
        /// <summary>
        /// Word的导出位置
        /// </summary>
        private string exportWordPath = System.Windows.Forms.Application.StartupPath;
        /// <summary>
        /// 界面语言代码
        /// </summary>
        private string LanguageCode = "en-US";
        /// <summary>
        /// 生成时间
        /// </summary>
        private string StrGenerateTime;
        /// <summary>
        /// Office提示信息
        /// </summary>
        private string MsgOffice;
        /// <summary>
        /// 文档生成失败提示信息
        /// </summary>
        private string MsgDocCreateFailed;
        /// <summary>
        /// 文档导出失败提示信息
        /// </summary>
        private string MsgDocExportFailed;
        /// <summary>
        /// 提示框标题
        /// </summary>
        private string MsgTitle;
        /// <summary>
        /// 窗体标题
        /// </summary>
        private string strFormTitle;
        /// <summary>
        /// 窗体标题(属性)
        /// </summary>
        public string StrFormTitle
        {
            get { return strFormTitle; }
            // The Word export also uses this title for its default file name, placing it after the
            // timestamp.
            set { strFormTitle = value; }
        }
        /// <summary>
        /// Word文档的页头
        /// </summary>
        private DocumentFormat.OpenXml.Packaging.HeaderPart docHeader;
        /// <summary>
        /// 如果窗体最小宽度
        /// </summary>
        private int minFormWidth = 0;
        /// <summary>
        /// 窗体最小高度
        /// </summary>
        private int minFormHeight = 0;
        /// <summary>
        /// 窗体最大宽度
        /// </summary>
        private int maxFormWidth = 800;
        /// <summary>
        /// 窗体最大高度
        /// </summary>
        private int maxFormHeight = 900;
        /// <summary>
        /// 窗体最小宽度(属性)
        /// </summary>
        private int MinFormWidth
        {
            get { return minFormWidth; }
            set
            {
                // Values above the maximum are cut down to it, so the minimum can never exceed
                // maxFormWidth. Setting 1000 stores 800.
                if (value > maxFormWidth)
                {
                    minFormWidth = maxFormWidth;
                }
                else
                {
                    minFormWidth = value;
                }
            }
        }
        /// <summary>
        /// 窗体最小高度(属性)
        /// </summary>
        private int MinFormHeight
        {
            get { return minFormHeight; }
            set
            {
                // As with the width, a minimum above maxFormHeight is cut down to it. Setting 1000
                // stores 900.
                if (value > maxFormHeight)
                {
                    minFormHeight = maxFormHeight;
                }
                else
                {
                    minFormHeight = value;
                }
            }
        }
        /// <summary>
        /// 窗体宽度(属性)
        /// </summary>
        private int FormWidth
        {
            // The getter returns the real current width; only the setter applies the fixed size
            // and the limits.
            get { return this.Width; }
            set
            {
                // When the size is fixed the requested value is ignored and the form always gets
                // fixedFormWidth, which starts at 660.
                if (isSizeFixed)
                {
                    this.Width = fixedFormWidth;
                }
                else
                {
                    // Otherwise the value is clamped between MinFormWidth and maxFormWidth. With a
                    // minimum of 300, a request of 200 gives 300, 500 stays 500 and 900 becomes
                    // 800.
                    if (value < MinFormWidth)
                    {
                        this.Width = MinFormWidth;
                    }
                    else if (value <= maxFormWidth)
                    {
                        this.Width = value;
                    }
                    else
                    {
                        this.Width = maxFormWidth;
                    }
                }
            }
        }
        /// <summary>
        /// 窗体高度(属性)
        /// </summary>
        private int FormHeight
        {
            get { return this.Height; }
            set
            {
                // A fixed size ignores the request and applies fixedFormHeight, which starts at
                // 700.
                if (isSizeFixed)
                {
                    this.Height = fixedFormHeight;
                }
                else
                {
                    // The value is clamped between MinFormHeight and maxFormHeight. With the
                    // initial minimum of 0, a request of 1000 becomes 900 and 600 stays 600.
                    if (value < MinFormHeight)
                    {
                        this.Height = MinFormHeight;
                    }
                    else if (value <= maxFormHeight)
                    {
                        this.Height = value;
                    }
                    else
                    {
                        this.Height = maxFormHeight;
                    }
                }
            }
        }
        /// <summary>
        /// 窗体大小是否固定
        /// </summary>
        private bool isSizeFixed = true;
        /// <summary>
        /// 窗体大小固定宽度
        /// </summary>
        private int fixedFormWidth = 660;
        /// <summary>
        /// 窗体大小固定高度
        /// </summary>
        private int fixedFormHeight = 700;
        /// <summary>
        /// 窗体属性：判断窗体大小是否固定
        /// </summary>
        private bool isFormSizeFixed = false;
        /// <summary>
        /// 窗体属性：判断窗体大小是否固定
        /// </summary>
        public bool IsFormSizeFixed
        {
            get { return isFormSizeFixed; }
            // InitForm copies this value into isSizeFixed while the constructor is still running.
            // An object initializer only sets the property after the constructor has returned, so
            // the copy has already been taken by then.
            set { this.isFormSizeFixed = value; }
        }
        /// <summary>
        /// 窗体左右两侧的间隔
        /// </summary>
        private int formSpaceLeftRight = 35;
        /// <summary>
        /// 窗体底部的间隔
        /// </summary>
        private int formSpaceBottom = 10;
        /// <summary>
        /// 图片之间的间隔
        /// </summary>
        private int imageSpace = 5;
        /// <summary>
        /// 每个控件下方的space
        /// </summary>
        private int ctrlBottomSpace = 10;
        /// <summary>
        /// 是否为其他语种(疑问句为长句)
        /// </summary>
        private bool isLongLanguage = false;
        /// <summary>
        /// Word与窗体的比例
        /// </summary>
        private double doubleDocToForm = 17;
        /// <summary>
        /// 左右补偿距离
        /// </summary>
        private int leftRightMargin = 10;
        /// <summary>
        /// 存储表格内TextBox列表
        /// </summary>
        private List<TextBox> listTextBox = new List<TextBox>();

        /// <summary>
        /// Holds the assembly's embedded resources. toolStripReverseColor_Click loads the button's
        /// two toggle images from it by name, and each lookup happens when GetObject is called.
        /// </summary>
        System.Resources.ResourceManager res = new System.Resources.ResourceManager(
               "ReportOpenXml.Resources.Resource",
               System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// 图片颜色是否已反转
        /// </summary>
        private bool hasReversed = false;

        /// <summary>
        /// 报表窗体
        /// </summary>
        /// <param name="wordFile">所要调用的报表方法wordFile</param>
        public ReportForm(WordFileForForm wordFile)
        {
            // Any exception thrown while the layout is built is shown in a message box. The form
            // is still returned to the caller, holding whatever controls were added before the
            // failure.
            try
            {
                InitializeComponent();
                // Without a recording, the form keeps only its designer layout. rpt, lan and the
                // panel content are never set up, and the rest of the constructor is skipped.
                if (wordFile == null)
                {
                    return;
                }
                this.wordForForm = wordFile;
                // This overload never shows the reverse-colour button. LanguageCode keeps en-US,
                // so isLongLanguage stays false.
                this.toolStripReverseColor.Visible = false;
                // InitForm has to run after wordForForm is assigned, because SetReport and
                // InitFormCtrl both read the recording.
                InitForm();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 报表窗体
        /// </summary>
        /// <param name="wordFile">所要调用的报表方法wordFile</param>
        /// <param name="languageCode">语言包标识</param>
        public ReportForm(WordFileForForm wordFile, string languageCode)
        {
            try
            {
                InitializeComponent();
                if (wordFile == null)
                {
                    return;
                }
                this.wordForForm = wordFile; 
                // The code is stored before InitForm runs, because InitForm passes LanguageCode to
                // the language pack.
                this.LanguageCode = languageCode;
                this.toolStripReverseColor.Visible = false;
                // Only these three codes count as short languages. Any other code, including an
                // empty one, sets isLongLanguage, and SetReport then gives the report its wider
                // layout values.
                if (languageCode == "en-US" || languageCode == "zh-CN" || languageCode == "zh-TW")
                {
                    this.isLongLanguage = false;
                }
                else
                {
                    this.isLongLanguage = true;
                }
                InitForm();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 报表窗体
        /// </summary>
        /// <param name="wordFile">所要调用的报表方法wordFile</param>
        public ReportForm(WordFileForForm wordFile, bool isUseReverseColor)
        {
            try
            {
                InitializeComponent();
                if (wordFile == null)
                {
                    return;
                }
                this.wordForForm = wordFile;
                // Here the caller decides whether the reverse-colour button appears; the language
                // stays en-US.
                this.toolStripReverseColor.Visible = isUseReverseColor;
                InitForm();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 报表窗体
        /// </summary>
        /// <param name="languageCode">语言包标识</param>
        /// <param name="wordFile">所要调用的报表方法wordFile</param>
        public ReportForm(WordFileForForm wordFile, string languageCode, bool isUseReverseColor)
        {
            try
            {
                InitializeComponent();
                if (wordFile == null)
                {
                    return;
                }
                this.wordForForm = wordFile;
                this.LanguageCode = languageCode;
                this.toolStripReverseColor.Visible = isUseReverseColor;
                // The same short-language rule as in the two-argument constructor applies: any
                // code other than the three listed selects the wider report layout.
                if (languageCode == "en-US" || languageCode == "zh-CN" || languageCode == "zh-TW")
                {
                    this.isLongLanguage = false;
                }
                else
                {
                    this.isLongLanguage = true;
                }
                InitForm();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitForm()
        {
            try
            {
                // During construction IsFormSizeFixed still holds its initial false, so
                // isSizeFixed becomes false here. This overrides the field's own initial true, and
                // from then on the FormWidth and FormHeight setters clamp instead of fixing the
                // size.
                isSizeFixed = this.IsFormSizeFixed;
                lan = new ValneVo.Language.SysLanguage(System.Windows.Forms.Application.StartupPath);
                lan.SetLanguage(LanguageCode);
                // The border is half the difference between the outer width and the client width.
                // For example, an outer width of 650 with a client width of 634 gives 8.
                borderWidth = (this.Width - this.ClientRectangle.Width) / 2;
                if (isSizeFixed)
                {
                    maxCtrlWidth = this.Width - (formSpaceLeftRight + borderWidth) * 2;
                }
                else
                {
                    // With a border of 8, the widest control may be 800 - (35 + 8) * 2 = 714
                    // pixels. For a fixed size, the form's current width is used in place of 800.
                    maxCtrlWidth = maxFormWidth - (formSpaceLeftRight + borderWidth) * 2;
                }
                
                // StrFormTitle can be set only after the constructor has returned, so within the
                // constructors this is reached only if the title already has a value; a title set
                // later is applied when the form loads.
                if (this.StrFormTitle != null && this.StrFormTitle != string.Empty)
                {
                    this.Text = StrFormTitle;
                }
                SetFormSize();
                // InitInterface needs lan, which is created above; SetLanguage reads every text
                // through it.
                InitInterface();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 报表表格赋值
        /// </summary>
        private void InitInterface()
        {
            try
            {
                // SetReport must run before SetLanguage, because DefaultLanguage and SetLanguage
                // write their texts into properties of rpt, which SetReport creates.
                SetReport();
                SetWord();
                SetLanguage();
                // This path always asks for bordered input boxes. Only the four-argument
                // constructor can pass false.
                InitFormCtrl(true);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        /// <summary>
        /// 报表窗体
        /// </summary>
        /// <param name="languageCode">语言包标识</param>
        /// <param name="wordFile">所要调用的报表方法wordFile</param>
        /// <param name="isUseReverseColor">是否启用反转图片颜色</param>
        /// <param name="isShowEmptyTxt">对空文本的控件，是否显示边框</param>
        public ReportForm(WordFileForForm wordFile, string languageCode, bool isUseReverseColor, bool isShowEmptyTxt)
        {
            try
            {
                InitializeComponent();
                if (wordFile == null)
                {
                    return;
                }
                this.wordForForm = wordFile;
                this.LanguageCode = languageCode;
                this.toolStripReverseColor.Visible = isUseReverseColor;
                if (languageCode == "en-US" || languageCode == "zh-CN" || languageCode == "zh-TW")
                {
                    this.isLongLanguage = false;
                }
                else
                {
                    this.isLongLanguage = true;
                }
                // Unlike the other constructors, this one passes isShowEmptyTxt down, so
                // InitFormCtrl can draw empty input boxes without a border.
                InitForm(isShowEmptyTxt);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitForm(bool isShowEmptyTxt)
        {
            try
            {
                // This does the same work as InitForm(); the only difference is the flag handed on
                // to InitInterface and then to InitFormCtrl.
                isSizeFixed = this.IsFormSizeFixed;
                lan = new ValneVo.Language.SysLanguage(System.Windows.Forms.Application.StartupPath);
                lan.SetLanguage(LanguageCode);
                borderWidth = (this.Width - this.ClientRectangle.Width) / 2;
                if (isSizeFixed)
                {
                    maxCtrlWidth = this.Width - (formSpaceLeftRight + borderWidth) * 2;
                }
                else
                {
                    maxCtrlWidth = maxFormWidth - (formSpaceLeftRight + borderWidth) * 2;
                }

                if (this.StrFormTitle != null && this.StrFormTitle != string.Empty)
                {
                    this.Text = StrFormTitle;
                }
                SetFormSize();
                InitInterface(isShowEmptyTxt);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 设置Word相关按钮显示与否
        /// </summary>
        /// <param name="isVisible">Word相关按钮显示为True，反之为False</param>
        public void SetWordBtnVisible(bool isVisible)
        {
            try
            {
                // Only the Word export button changes. The save and PDF buttons keep the hidden
                // state set in the designer.
                toolStripExport.Visible = isVisible;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 设置Report相关按钮显示与否
        /// </summary>
        /// <param name="isPreViewVisible">预览按钮是否显示为True，反之为False</param>
        /// <param name="isPrintVisible">打印按钮是否显示为True，反之为False</param>
        public void SetReportBtnVisible(bool isPreViewVisible, bool isPrintVisible)
        {
            try
            {
                // The preview button is the only toolbar path that passes the input boxes' text to
                // the report; the print handler does not read them.
                toolStripPreview.Visible = isPreViewVisible;
                toolStripPrint.Visible = isPrintVisible;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 报表表格赋值
        /// </summary>
        private void InitInterface(bool isShowEmptyTxt)
        {
            try
            {
                SetReport();
                SetWord();
                SetLanguage();
                // The flag reaches only the final border loop of InitFormCtrl; the layout itself
                // is the same either way.
                InitFormCtrl(isShowEmptyTxt);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        /// <summary>
        /// 设置窗体的大小
        /// </summary>
        private void SetFormSize()
        {
        }
        /// <summary>
        /// 初始化问题查看界面的控件
        /// </summary>
        private void InitFormCtrl(bool isShowEmptyTxt)
        {
            try
            {
                #region 初始化窗体

                #region 初始化flowLayoutPnlContent
                
                // The content flows top to bottom without wrapping, so pnlContent sits in one
                // column inside the scrolling flow panel. The scroll maximum is changed only while
                // AutoScroll is off, and AutoScroll is then switched back on.
                this.flowLayoutPnlContent.AutoScroll = false;
                this.flowLayoutPnlContent.FlowDirection = FlowDirection.TopDown;
                this.flowLayoutPnlContent.WrapContents = false;
                this.flowLayoutPnlContent.HorizontalScroll.Maximum = 0;
                this.flowLayoutPnlContent.AutoScroll = true;
                // DoubleBuffered is a protected member of Control, so it cannot be set from
                // outside the panel's own class. Reflection with NonPublic and Instance binding
                // flags reaches it and turns on buffered painting for the scrolling panel.
                this.flowLayoutPnlContent.GetType().GetProperty("DoubleBuffered",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(this.flowLayoutPnlContent, true, null);
                // pnlContent is kept 10 pixels narrower than its host; a 634-pixel flow panel
                // gives 624. Headings, paragraphs and table centring all measure against this
                // width.
                this.pnlContent.Width = this.flowLayoutPnlContent.Width - 10;
                #endregion

                #endregion
                // A layout is built only from a well-formed recording: both lists present and
                // non-empty, of equal length, and containing a WordFile step. Otherwise the method
                // returns at once, leaving the panel empty and at its designer height.
                if (this.wordForForm.listMethod == null)
                {
                    return;
                }
                if (this.wordForForm.listMethod.Count <= 0)
                {
                    return;
                }
                if (this.wordForForm.listParams == null)
                {
                    return;
                }
                if (this.wordForForm.listParams.Count <= 0)
                {
                    return;
                }
                if (this.wordForForm.listMethod.Count != this.wordForForm.listParams.Count)
                {
                    return;
                }
                if (!this.wordForForm.listMethod.Contains(ReportOpenXml.Methods.ListMethod.WordFile))
                {
                    return;
                }
                // The list is cleared so that it holds only the boxes from this layout, in the
                // order they were created. btnReport_Click reads their texts in exactly that
                // order.
                listTextBox.Clear();
                List<int> columnWidths = new List<int>();
                List<int> rowHeights = new List<int>();
                DocumentFormat.OpenXml.Wordprocessing.JustificationValues justifVal;
                DocumentFormat.OpenXml.Wordprocessing.TableRowAlignmentValues rowVal;
                bool isCenter;
                // posBottom is the top of the row being filled, rowHeight that row's height and
                // posLeft the left edge of the next cell. A row step adds the previous rowHeight
                // plus vSpace to posBottom, and a cell step adds the cell width to posLeft.
                int rowHeight = 0;
                int posBottom = 10;
                int posLeft = leftRightMargin;
                int vSpace = 5;
                int tableTop = 0;
                bool isBold;

                // Each step is matched first by its name and then, for cells and images, by how
                // many arguments it carries. Steps that have no visual form here, such as page
                // settings, fall to the outer default and are skipped.
                for (int i = 0; i < this.wordForForm.listMethod.Count; i++)
                {
                    switch (this.wordForForm.listMethod[i])
                    {
                        #region 表格
                        case ReportOpenXml.Methods.ListMethod.InitTable:
                            #region 语句(初始化表格)
                            // An InitTable step must carry three values: the table object, the
                            // column widths in document units and the row alignment. Only the last
                            // two are used in the preview, and any other count ignores the step.
                            if (this.wordForForm.listParams[i].Count != 3)
                            {
                                break;
                            }
                            // In this form, columnWidths holds one value per column of the table
                            // being built. Its entries are summed below as the table's total
                            // width, and the image steps use them to find a column's horizontal
                            // offset. It is a copy, so the recorded widths stay for the export.
                            columnWidths = new List<int>((List<int>)this.wordForForm.listParams[i][1]);
                            for (int j = 0; j < columnWidths.Count; j++)
                            {
                                // The values are scaled in the copy, turning document units into
                                // pixels at a ratio of 17 to 1. For example, 1700 becomes 100 and
                                // 850 becomes 50; the integer cast drops any remainder, so 1710
                                // also becomes 100.
                                columnWidths[j] = (int)(columnWidths[j] / doubleDocToForm);
                            }
                            // Remember where the first row of this table starts: the first row
                            // step moves the cursor past the height carried over from the step
                            // before and vSpace. Images placed into a cell are positioned from it.
                            tableTop = posBottom + rowHeight + vSpace;
                            // Row heights belong to a single table, so the list starts empty again
                            // for each new table.
                            rowHeights.Clear();
                            rowVal = (DocumentFormat.OpenXml.Wordprocessing.TableRowAlignmentValues)this.wordForForm.listParams[i][2];
                            // Centre and right alignment move the table by widening
                            // leftRightMargin, and row and image steps then start from that
                            // margin. Any other alignment leaves the table at the current margin.
                            switch (rowVal)
                            {
                                case DocumentFormat.OpenXml.Wordprocessing.TableRowAlignmentValues.Center:
                                    int totalWidth = 0;
                                    for (int j = 0; j < columnWidths.Count; j++)
                                    {
                                        totalWidth = totalWidth + columnWidths[j];
                                    }
                                    int maxWidth = this.pnlContent.Width - leftRightMargin * 2;
                                    if (totalWidth < maxWidth)
                                    {
                                        // For example, two 200-pixel columns on a 624-pixel panel
                                        // give totalWidth 400 and maxWidth 604. The margin becomes
                                        // 10 + (604 - 400) / 2 = 112. A table as wide as maxWidth
                                        // or wider is not moved.
                                        leftRightMargin = leftRightMargin + (maxWidth - totalWidth) / 2;
                                    }
                                    break;
                                case DocumentFormat.OpenXml.Wordprocessing.TableRowAlignmentValues.Right:
                                    int totalWidth1 = 0;
                                    for (int j = 0; j < columnWidths.Count; j++)
                                    {
                                        totalWidth1 = totalWidth1 + columnWidths[j];
                                    }
                                    int maxWidth1 = this.pnlContent.Width - leftRightMargin * 2;
                                    if (totalWidth1 < maxWidth1)
                                    {
                                        // With the same 400 pixels of columns the margin becomes
                                        // 10 + 204 = 214, so the table ends at the right margin.
                                        // The shift stays in the field until an InsertTable step
                                        // restores 10, so a second InitTable before that adds to
                                        // it.
                                        leftRightMargin = leftRightMargin + (maxWidth1 - totalWidth1);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            #endregion
                            break;
                        case ReportOpenXml.Methods.ListMethod.InsertTableRow:
                            #region 语句(增加表格行)
                            // A row before any InitTable step, or after InsertTable has cleared
                            // the columns, draws nothing. rowHeight is reset to 0 so the next step
                            // does not move down for it.
                            if (columnWidths.Count == 0)
                            {
                                rowHeight = 0;
                                break;
                            }
                            if (this.wordForForm.listParams[i].Count != 2)
                            {
                                break;
                            }
                            // Trace: posBottom starts at 10 and rowHeight at 0. A first row at
                            // 340.0 units moves the cursor to 15 with a height of 20. A second row
                            // at 510.0 moves it to 15 + 20 + 5 = 40 with a height of 30.
                            posBottom = posBottom + rowHeight + vSpace;
                            // Position 1 must be a boxed double; unboxing a stored int throws.
                            // That exception goes to the catch at the end of the method and stops
                            // the rest of the layout. Because of the 17-to-1 ratio, 340.0 becomes
                            // 20.
                            rowHeight = (int)((double)(this.wordForForm.listParams[i][1]) / doubleDocToForm);
                            posLeft = leftRightMargin;
                            // rowHeights collects one height per row in insertion order; the image
                            // steps index it by row number to compute vertical offsets.
                            rowHeights.Add(rowHeight);
                            #endregion
                            break;
                        case ReportOpenXml.Methods.ListMethod.InsertCell:
                            #region 语句(增加表格单元格)
                            // A cell draws only inside a table that has columns; otherwise the
                            // step is skipped and the cursor stays where it is.
                            if (columnWidths.Count == 0)
                            {
                                break;
                            }
                            // The argument count selects the cell layout. In all forms, position 2
                            // is the text and position 3 the width in document units. Five values
                            // add a flag or a justification, six a justification and a
                            // vertical-centring flag, seven a font size and eight a bold flag.
                            // Fourteen values carry the same data with the bold flag shifted to
                            // position 8.
                            switch (this.wordForForm.listParams[i].Count)
                            {
                                case 4:
                                    // Three cases follow from the text. Non-blank text becomes a
                                    // read-only label. Text of only spaces draws nothing but still
                                    // takes up its width. Empty text becomes an input box whose
                                    // value the user can type before previewing.
                                    if ((string)this.wordForForm.listParams[i][2] != string.Empty)
                                    {
                                        if (((string)this.wordForForm.listParams[i][2]).Trim() != string.Empty)
                                        {
                                            Label label = new Label();
                                            // The boxed int width is converted like the column
                                            // widths, so 1700 gives a label 100 pixels wide. The
                                            // height is that of the current row.
                                            label.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                            label.Height = rowHeight;
                                            label.Left = posLeft;
                                            label.Text = (string)this.wordForForm.listParams[i][2];
                                            label.Top = posBottom;
                                            this.pnlContent.Controls.Add(label);
                                        }
                                        // posLeft moves by the cell width even when nothing is
                                        // drawn, so a blank cell keeps the following cells in
                                        // their columns.
                                        posLeft = posLeft + (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                    }
                                    else
                                    {
                                        // An input box replaces the empty cell, with the same
                                        // width, row height and position as a label would have.
                                        TextBox tb = new TextBox();
                                        tb.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                        tb.Height = rowHeight;
                                        tb.Left = posLeft;
                                        tb.Top = posBottom;
                                        this.pnlContent.Controls.Add(tb);
                                        posLeft = posLeft + tb.Width;

                                        // Every input box is recorded here. The order of this list
                                        // is the only link between a typed value and its cell when
                                        // the values are handed to the preview.
                                        listTextBox.Add(tb);
                                    }
                                    break;
                                case 5:
                                    try
                                    {
                                        // Position 4 holds either a vertical-centring flag or a
                                        // justification value. Unboxing a justification as bool
                                        // throws, and that sends the step to the catch branch
                                        // below, which reads it as a justification.
                                        isCenter = (bool)this.wordForForm.listParams[i][4];
                                        if ((string)this.wordForForm.listParams[i][2] != string.Empty)
                                        {
                                            if (((string)this.wordForForm.listParams[i][2]).Trim() != string.Empty)
                                            {
                                                Label label = new Label();
                                                label.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                                label.Height = rowHeight;
                                                label.Left = posLeft;
                                                label.Text = (string)this.wordForForm.listParams[i][2];
                                                // Here the flag only chooses the vertical placement:
                                                // MiddleLeft when set, TopLeft when not. The text
                                                // stays left-aligned either way.
                                                if (isCenter)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleLeft;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.TopLeft;
                                                }
                                                label.Top = posBottom;
                                                this.pnlContent.Controls.Add(label);
                                            }
                                            posLeft = posLeft + (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                        }
                                        else
                                        {
                                            TextBox tb = new TextBox();
                                            tb.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                            tb.Height = rowHeight;
                                            tb.Left = posLeft;
                                            tb.Top = posBottom;
                                            this.pnlContent.Controls.Add(tb);
                                            posLeft = posLeft + tb.Width;

                                            listTextBox.Add(tb);
                                        }
                                    }
                                    catch
                                    {
                                        // In this branch the five values are read as a
                                        // justification. Centre and right map to the matching top
                                        // alignment, and anything else falls back to left.
                                        justifVal = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)this.wordForForm.listParams[i][4];
                                        if ((string)this.wordForForm.listParams[i][2] != string.Empty)
                                        {
                                            if (((string)this.wordForForm.listParams[i][2]).Trim() != string.Empty)
                                            {
                                                Label label = new Label();
                                                label.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                                label.Height = rowHeight;
                                                label.Text = (string)this.wordForForm.listParams[i][2];
                                                label.Top = posBottom;
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.TopCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.TopRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.TopLeft;
                                                }
                                                label.Left = posLeft;
                                                this.pnlContent.Controls.Add(label);
                                            }
                                            posLeft = posLeft + (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                        }
                                        else
                                        {
                                            TextBox tb = new TextBox();
                                            tb.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                            tb.Height = rowHeight;
                                            tb.Top = posBottom;
                                            if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                            {
                                                // An input box has only horizontal alignment, so it
                                                // takes the justification and nothing else.
                                                tb.TextAlign = HorizontalAlignment.Center;
                                            }
                                            else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                            {
                                                tb.TextAlign = HorizontalAlignment.Right;
                                            }
                                            else
                                            {
                                                tb.TextAlign = HorizontalAlignment.Left;
                                            }
                                            tb.Left = posLeft;
                                            this.pnlContent.Controls.Add(tb);
                                            posLeft = posLeft + tb.Width;

                                            listTextBox.Add(tb);
                                        }
                                    }
                                    break;
                                case 6:
                                    // With six values, position 4 is always a justification and
                                    // position 5 the vertical-centring flag, so no fallback is
                                    // needed.
                                    justifVal = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)this.wordForForm.listParams[i][4];
                                    isCenter = (bool)this.wordForForm.listParams[i][5];
                                    if ((string)this.wordForForm.listParams[i][2] != string.Empty)
                                    {
                                        if (((string)this.wordForForm.listParams[i][2]).Trim() != string.Empty)
                                        {
                                            Label label = new Label();
                                            label.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                            label.Height = rowHeight;
                                            label.Left = posLeft;
                                            label.Text = (string)this.wordForForm.listParams[i][2];
                                            // The label's alignment combines the two values. The
                                            // flag picks the middle or the top row, and the
                                            // justification picks left, centre or right within it.
                                            // For example, Right with the flag set gives
                                            // MiddleRight.
                                            if (isCenter)
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleLeft;
                                                }
                                            }
                                            else
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.TopCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.TopRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.TopLeft;
                                                }
                                            }
                                            label.Top = posBottom;
                                            this.pnlContent.Controls.Add(label);
                                        }
                                        posLeft = posLeft + (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                    }
                                    else
                                    {
                                        TextBox tb = new TextBox();
                                        tb.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                        tb.Height = rowHeight;
                                        tb.Left = posLeft;
                                        tb.Top = posBottom;
                                        // The centring flag does not apply to input boxes; only
                                        // the justification sets their text alignment.
                                        if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Center;
                                        }
                                        else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Right;
                                        }
                                        else
                                        {
                                            tb.TextAlign = HorizontalAlignment.Left;
                                        }
                                        this.pnlContent.Controls.Add(tb);
                                        posLeft = posLeft + tb.Width;

                                        listTextBox.Add(tb);
                                    }
                                    break;
                                case 7:
                                    // The seven-value form reads the same justification and flag
                                    // as six values, and adds a font size at position 6.
                                    justifVal = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)this.wordForForm.listParams[i][4];
                                    isCenter = (bool)this.wordForForm.listParams[i][5];
                                    if ((string)this.wordForForm.listParams[i][2] != string.Empty)
                                    {
                                        if (((string)this.wordForForm.listParams[i][2]).Trim() != string.Empty)
                                        {
                                            Label label = new Label();
                                            label.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                            label.Height = rowHeight;
                                            label.Left = posLeft;
                                            label.Top = posBottom;
                                            label.Text = (string)this.wordForForm.listParams[i][2];
                                            // The font keeps the control's default family and
                                            // takes the size from position 6, which must be a
                                            // boxed int. It is passed on as the point size.
                                            label.Font = new Font(label.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6]);
                                            if (isCenter)
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleLeft;
                                                }
                                            }
                                            else
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.TopCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.TopRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.TopLeft;
                                                }
                                            }
                                            this.pnlContent.Controls.Add(label);
                                        }
                                        posLeft = posLeft + (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                    }
                                    else
                                    {
                                        TextBox tb = new TextBox();
                                        tb.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                        tb.Height = rowHeight;
                                        tb.Left = posLeft;
                                        tb.Top = posBottom;
                                        // The input box uses the same size as a label would, so
                                        // typed text matches the size of the surrounding cells.
                                        tb.Font = new Font(tb.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6]);
                                        if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Center;
                                        }
                                        else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Right;
                                        }
                                        else
                                        {
                                            tb.TextAlign = HorizontalAlignment.Left;
                                        }
                                        this.pnlContent.Controls.Add(tb);
                                        posLeft = posLeft + tb.Width;

                                        listTextBox.Add(tb);
                                    }
                                    break;
                                case 8:
                                    justifVal = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)this.wordForForm.listParams[i][4];
                                    isCenter = (bool)this.wordForForm.listParams[i][5];
                                    // Eight values add a bold flag at position 7. It chooses the
                                    // bold or regular style for both labels and input boxes.
                                    isBold = (bool)this.wordForForm.listParams[i][7];
                                    if ((string)this.wordForForm.listParams[i][2] != string.Empty)
                                    {
                                        if (((string)this.wordForForm.listParams[i][2]).Trim() != string.Empty)
                                        {
                                            Label label = new Label();
                                            label.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                            label.Height = rowHeight;
                                            label.Left = posLeft;
                                            label.Text = (string)this.wordForForm.listParams[i][2];
                                            label.Top = posBottom;
                                            if (isBold)
                                            {
                                                // A new Font is built from the default family, the
                                                // size at position 6 and the chosen style.
                                                label.Font = new Font(label.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6], FontStyle.Bold);
                                            }
                                            else
                                            {
                                                label.Font = new Font(label.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6], FontStyle.Regular);
                                            }
                                            if (isCenter)
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleLeft;
                                                }
                                            }
                                            else
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.TopCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.TopRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.TopLeft;
                                                }
                                            }
                                            this.pnlContent.Controls.Add(label);
                                        }
                                        posLeft = posLeft + (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                    }
                                    else
                                    {
                                        TextBox tb = new TextBox();
                                        tb.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                        tb.Height = rowHeight;
                                        tb.Left = posLeft;
                                        tb.Top = posBottom;
                                        if (isBold)
                                        {
                                            tb.Font = new Font(tb.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6], FontStyle.Bold);
                                        }
                                        else
                                        {
                                            tb.Font = new Font(tb.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6], FontStyle.Regular);
                                        }
                                        if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Center;
                                        }
                                        else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Right;
                                        }
                                        else
                                        {
                                            tb.TextAlign = HorizontalAlignment.Left;
                                        }
                                        this.pnlContent.Controls.Add(tb);
                                        posLeft = posLeft + tb.Width;

                                        listTextBox.Add(tb);
                                    }
                                    break;
                                // These counts are accepted but draw nothing here, and posLeft
                                // does not move for them.
                                case 9:
                                    break;
                                case 10:
                                    break;
                                case 12:
                                    break;
                                case 13:
                                    break;
                                case 14:
                                    justifVal = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)this.wordForForm.listParams[i][4];
                                    isCenter = (bool)this.wordForForm.listParams[i][5];
                                    // In the fourteen-argument form position 7 holds a font type
                                    // hint, so the bold flag is read from position 8; the size
                                    // stays at position 6.
                                    isBold = (bool)this.wordForForm.listParams[i][8];
                                    if ((string)this.wordForForm.listParams[i][2] != string.Empty)
                                    {
                                        if (((string)this.wordForForm.listParams[i][2]).Trim() != string.Empty)
                                        {
                                            Label label = new Label();
                                            label.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                            label.Height = rowHeight;
                                            label.Left = posLeft;
                                            label.Top = posBottom;
                                            label.Text = (string)this.wordForForm.listParams[i][2];
                                            // The fourteen-argument form always draws in the
                                            // regular style; only the size from position 6 is
                                            // applied.
                                            label.Font = new Font(label.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6], FontStyle.Regular);
                                            if (isCenter)
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.MiddleLeft;
                                                }
                                            }
                                            else
                                            {
                                                if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    label.TextAlign = ContentAlignment.TopCenter;
                                                }
                                                else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    label.TextAlign = ContentAlignment.TopRight;
                                                }
                                                else
                                                {
                                                    label.TextAlign = ContentAlignment.TopLeft;
                                                }
                                            }
                                            this.pnlContent.Controls.Add(label);
                                        }
                                        posLeft = posLeft + (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                    }
                                    else
                                    {
                                        TextBox tb = new TextBox();
                                        tb.Width = (int)((int)this.wordForForm.listParams[i][3] / doubleDocToForm);
                                        tb.Height = rowHeight;
                                        tb.Left = posLeft;
                                        tb.Top = posBottom;
                                        tb.Font = new Font(tb.Font.FontFamily.Name, (int)this.wordForForm.listParams[i][6], FontStyle.Regular);
                                        if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Center;
                                        }
                                        else if (justifVal == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                        {
                                            tb.TextAlign = HorizontalAlignment.Right;
                                        }
                                        else
                                        {
                                            tb.TextAlign = HorizontalAlignment.Left;
                                        }
                                        this.pnlContent.Controls.Add(tb);
                                        posLeft = posLeft + tb.Width;

                                        listTextBox.Add(tb);
                                    }
                                    break;
                                // Any other cell count ends the whole layout at once. The return
                                // also skips the pnlContent height assignment and the border loop
                                // after the catch.
                                default:
                                    return;
                            }
                            #endregion
                            break;
                        case ReportOpenXml.Methods.ListMethod.InsertTable:
                            #region 语句(增加表格)
                            // InsertTable must carry exactly one value; with any other count the
                            // table is left open and the cursor stays on its last row.
                            if (this.wordForForm.listParams[i].Count != 1)
                            {
                                break;
                            }
                            // Clearing the columns makes any later row or cell step be ignored
                            // until the next InitTable.
                            columnWidths.Clear();
                            rowHeights.Clear();
                            posLeft = leftRightMargin;
                            // The cursor moves below the last row without adding vSpace. Because
                            // rowHeight is then zeroed, the next table's first row step adds only
                            // vSpace.
                            posBottom = posBottom + rowHeight;
                            rowHeight = 0;

                            // The margin goes back to its initial 10, undoing any shift that
                            // centre or right alignment added for this table.
                            leftRightMargin = 10;
                            #endregion
                            break;
                        #endregion
                        #region 图片
                        case ReportOpenXml.Methods.ListMethod.InsertImage:
                            // The argument count selects the image form. Nine values place an
                            // image file in a table cell, and eleven add a requested width and
                            // height. The shorter and longer forms are not drawn, and any other
                            // count ends the layout.
                            switch (this.wordForForm.listParams[i].Count)
                            {
                                case 9:
                                    try
                                    {
                                        // In the nine-argument form position 0 is a file path. The
                                        // Image object stays attached to the PictureBox for as
                                        // long as the form lives; it is read from the file's bytes,
                                        // so the file itself is not kept locked.
                                        System.Drawing.Image image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes((string)this.wordForForm.listParams[i][0])));
                                        // Positions 2 and 3 are the zero-based row and column of
                                        // the target cell. They must be boxed ints, and they index
                                        // the row and column lists of the current table.
                                        int rowIndex = (int)this.wordForForm.listParams[i][2];
                                        int colIndex = (int)this.wordForForm.listParams[i][3];
                                        int imgWidth = image.Width;
                                        int imgHeight = image.Height;
                                        // Position 4 is unboxed as an int and converted to a
                                        // justification. It positions the picture only when the
                                        // picture is narrower than its column.
                                        DocumentFormat.OpenXml.Wordprocessing.JustificationValues justif = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)((int)this.wordForForm.listParams[i][4]);
                                        int picTop = imageSpace;
                                        int picLeft = leftRightMargin;
                                        // picTop sums the heights of the rows above the target
                                        // row, each with the vSpace the row step adds, starting
                                        // from imageSpace. For example, with row heights 20 and 30
                                        // and a row index of 2, it is 5 + 25 + 35 = 65, which
                                        // becomes the offset below tableTop.
                                        if (rowHeights.Count > rowIndex)
                                        {
                                            for (int j = 0; j < rowIndex; j++)
                                            {
                                                picTop = picTop + rowHeights[j] + vSpace;
                                            }
                                        }
                                        // picLeft sums the column values before the target
                                        // column, starting from the table's left margin. With a
                                        // margin of 10, columns 100 and 150 and a column index of
                                        // 2 it is 260, which becomes the image's left edge.
                                        if (columnWidths.Count > colIndex)
                                        {
                                            for (int j = 0; j < colIndex; j++)
                                            {
                                                picLeft = picLeft + columnWidths[j];
                                            }
                                        }
                                        // For example, a 60-pixel picture in a 100-pixel column
                                        // moves 20 pixels right when centred, or 40 when
                                        // right-aligned. A picture as wide as the column or wider
                                        // is shrunk to the column width.
                                        if (imgWidth < columnWidths[colIndex])
                                        {
                                            if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                            {
                                                picLeft = picLeft + (columnWidths[colIndex] - imgWidth) / 2;
                                            }
                                            else if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                            {
                                                picLeft = picLeft + (columnWidths[colIndex] - imgWidth);
                                            }
                                        }
                                        else
                                        {
                                            imgWidth = columnWidths[colIndex];
                                        }
                                        // The picture keeps imageSpace free above and below, so a
                                        // 30-pixel row allows at most 20 pixels. With the 5-pixel
                                        // top offset, it fits inside the row.
                                        if (imgHeight > rowHeights[rowIndex] - imageSpace * 2)
                                        {
                                            imgHeight = rowHeights[rowIndex] - imageSpace * 2;
                                        }
                                        // StretchImage scales the picture to the clamped box, so a
                                        // shrunk image is squeezed rather than cut off.
                                        PictureBox pictureBox = new PictureBox();
                                        pictureBox.BackColor = Color.Transparent;
                                        pictureBox.Image = image;
                                        pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                                        pictureBox.Width = imgWidth;
                                        pictureBox.Height = imgHeight;
                                        // The horizontal position comes from the column sums and
                                        // the vertical position from the row sums.
                                        pictureBox.Left = picLeft;
                                        pictureBox.Top = tableTop + picTop;
                                        this.pnlContent.Controls.Add(pictureBox);
                                        // A control added later sits behind the earlier ones in
                                        // the panel's z-order. Bringing the picture to the front
                                        // keeps it above any label or input box in the same cell.
                                        pictureBox.BringToFront();
                                    }
                                    catch
                                    {
                                        // The exception is passed on to the method's outer catch.
                                        // That catch shows the message and skips all remaining
                                        // steps and the height assignment.
                                        throw;
                                    }
                                    break;
                                case 11:
                                    try
                                    {
                                        System.Drawing.Image image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes((string)this.wordForForm.listParams[i][0])));
                                        int rowIndex = (int)this.wordForForm.listParams[i][2];
                                        int colIndex = (int)this.wordForForm.listParams[i][3];
                                        // In this form, positions 8 and 9 give the wanted size in
                                        // pixels, and the picture's own width is not used.
                                        int imgWidth = (int)this.wordForForm.listParams[i][8];
                                        int imgHeight = (int)this.wordForForm.listParams[i][9];
                                        // A height of zero or less falls back to the picture's own
                                        // height minus 10. Any result of 15 or less then becomes
                                        // 14. For example, a 12-pixel picture with a requested
                                        // height of 0 gives 2, and then 14.
                                        if (imgHeight <= 0)
                                        {
                                            imgHeight = image.Height - imageSpace * 2;
                                        }
                                        if (imgHeight <= 15)
                                        {
                                            imgHeight = 14;
                                        }
                                        DocumentFormat.OpenXml.Wordprocessing.JustificationValues justif = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)((int)this.wordForForm.listParams[i][4]);
                                        int picTop = imageSpace;
                                        int picLeft = leftRightMargin;
                                        if (rowHeights.Count > rowIndex)
                                        {
                                            for (int j = 0; j < rowIndex; j++)
                                            {
                                                picTop = picTop + rowHeights[j] + vSpace;
                                            }
                                        }
                                        if (columnWidths.Count > colIndex)
                                        {
                                            for (int j = 0; j < colIndex; j++)
                                            {
                                                picLeft = picLeft + columnWidths[j];
                                            }
                                        }
                                        // The same width fitting as the nine-value form follows,
                                        // except that it is applied to the requested width rather
                                        // than the picture's own width.
                                        if (imgWidth < columnWidths[colIndex])
                                        {
                                            if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                            {
                                                picLeft = picLeft + (columnWidths[colIndex] - imgWidth) / 2;
                                            }
                                            else if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                            {
                                                picLeft = picLeft + (columnWidths[colIndex] - imgWidth);
                                            }
                                        }
                                        else
                                        {
                                            imgWidth = columnWidths[colIndex];
                                        }
                                        if (imgHeight > rowHeights[rowIndex] - imageSpace * 2)
                                        {
                                            imgHeight = rowHeights[rowIndex] - imageSpace * 2;
                                        }
                                        PictureBox pictureBox = new PictureBox();
                                        pictureBox.BackColor = Color.Transparent;
                                        pictureBox.Image = image;
                                        pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                                        pictureBox.Width = imgWidth;
                                        pictureBox.Height = imgHeight;
                                        pictureBox.Left = picLeft;
                                        pictureBox.Top = tableTop + picTop;
                                        this.pnlContent.Controls.Add(pictureBox);
                                        pictureBox.BringToFront();
                                    }
                                    catch
                                    {
                                        // This branch is reached when position 0 is not a readable
                                        // file path, for example when it holds an image object.
                                        // The same layout is repeated using that object directly.
                                        try
                                        {
                                            int rowIndex = (int)this.wordForForm.listParams[i][2];
                                            int colIndex = (int)this.wordForForm.listParams[i][3];
                                            int imgWidth = (int)this.wordForForm.listParams[i][8];
                                            int imgHeight = (int)this.wordForForm.listParams[i][9];
                                            if (imgHeight <= 0)
                                            {
                                                // The fallback height comes from the stored bitmap,
                                                // minus the same 10 pixels, and then the minimum of
                                                // 14 applies.
                                                imgHeight = ((System.Drawing.Bitmap)wordForForm.listParams[i][0]).Height - imageSpace * 2;
                                            }
                                            if (imgHeight <= 15)
                                            {
                                                imgHeight = 14;
                                            }
                                            DocumentFormat.OpenXml.Wordprocessing.JustificationValues justif = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)((int)this.wordForForm.listParams[i][4]);
                                            int picTop = imageSpace;
                                            int picLeft = leftRightMargin;
                                            if (rowHeights.Count > rowIndex)
                                            {
                                                for (int j = 0; j < rowIndex; j++)
                                                {
                                                    picTop = picTop + rowHeights[j] + vSpace;
                                                }
                                            }
                                            if (columnWidths.Count > colIndex)
                                            {
                                                for (int j = 0; j < colIndex; j++)
                                                {
                                                    picLeft = picLeft + columnWidths[j];
                                                }
                                            }
                                            if (imgWidth < columnWidths[colIndex])
                                            {
                                                if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                                {
                                                    picLeft = picLeft + (columnWidths[colIndex] - imgWidth) / 2;
                                                }
                                                else if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                                {
                                                    picLeft = picLeft + (columnWidths[colIndex] - imgWidth);
                                                }
                                            }
                                            else
                                            {
                                                imgWidth = columnWidths[colIndex];
                                            }
                                            if (imgHeight > rowHeights[rowIndex] - imageSpace * 2)
                                            {
                                                imgHeight = rowHeights[rowIndex] - imageSpace * 2;
                                            }
                                            PictureBox pictureBox = new PictureBox();
                                            pictureBox.BackColor = Color.Transparent;
                                            // The picture box shows the recorded image object
                                            // itself, not a copy read from a file.
                                            pictureBox.Image = (System.Drawing.Image)this.wordForForm.listParams[i][0];
                                            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                                            pictureBox.Width = imgWidth;
                                            pictureBox.Height = imgHeight;
                                            pictureBox.Left = picLeft;
                                            pictureBox.Top = tableTop + picTop;
                                            this.pnlContent.Controls.Add(pictureBox);
                                            pictureBox.BringToFront();
                                        }
                                        catch (Exception Ex)
                                        {
                                            // If neither form works, a warning is shown and the
                                            // loop continues with the next step, so one failed
                                            // picture does not stop the layout.
                                            MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;
                                // The standalone image forms of five to eight arguments (body
                                // or header pictures) and the fourteen- and sixteen-argument
                                // forms are accepted but are not drawn in the preview.
                                case 5:
                                case 6:
                                case 7:
                                case 8:
                                case 14:
                                case 16:
                                    break;
                                default:
                                    return;
                            }
                            #endregion
                            break;
                        #region ReportOpenXml.Methods.ListMethod.InsertHeading
                        // Each of the six heading levels is drawn the same way; the preview does
                        // not tell them apart.
                        case ReportOpenXml.Methods.ListMethod.InsertHeading1:
                        case ReportOpenXml.Methods.ListMethod.InsertHeading2:
                        case ReportOpenXml.Methods.ListMethod.InsertHeading3:
                        case ReportOpenXml.Methods.ListMethod.InsertHeading4:
                        case ReportOpenXml.Methods.ListMethod.InsertHeading5:
                        case ReportOpenXml.Methods.ListMethod.InsertHeading6:
                            #region 语句(插入标题)
                            // A heading carries two values: the justification at position 0 and
                            // the text at position 1. Any other count is skipped.
                            if (this.wordForForm.listParams[i].Count != 2)
                            {
                                break;
                            }
                            // A heading is a bold label across the panel, aligned as recorded.
                            Label headingLabel = new Label();
                            headingLabel.Font = new Font(headingLabel.Font.FontFamily.Name, 12, FontStyle.Bold);
                            headingLabel.Width = pnlContent.Width - 20;
                            // PreferredHeight gives the height needed for one line of the 12-point
                            // bold text, so the cursor moves by the real text height.
                            headingLabel.Height = headingLabel.PreferredHeight;
                            headingLabel.Left = vSpace;
                            // The heading starts at posBottom, which moves below a table's last
                            // row only when the InsertTable step runs. A heading placed while a
                            // table is still open therefore starts at the top of that row.
                            headingLabel.Top = posBottom;
                            headingLabel.Text = (string)this.wordForForm.listParams[i][1];
                            DocumentFormat.OpenXml.Wordprocessing.JustificationValues headingJustif = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)this.wordForForm.listParams[i][0];
                            headingLabel.TextAlign = headingJustif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center ? ContentAlignment.MiddleCenter
                                : headingJustif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                            this.pnlContent.Controls.Add(headingLabel);
                            posBottom = posBottom + headingLabel.Height + vSpace;
                            #endregion
                            break;
                        #endregion
                        #region ReportOpenXml.Methods.ListMethod.InsertPara
                        case ReportOpenXml.Methods.ListMethod.InsertPara:
                            #region 语句(插入段落)
                            // Only the seven-value paragraph form is drawn. Every other paragraph
                            // form is skipped without moving the cursor.
                            switch (this.wordForForm.listParams[i].Count)
                            {
                                case 7:
                                    // The font size at position 3 is used directly as the pixel
                                    // height of the label, without the document-to-form ratio, and
                                    // it must be a boxed int.
                                    rowHeight = (int)wordForForm.listParams[i][3];
                                    Label label = new Label();
                                    label.Width = pnlContent.Width - 20;
                                    label.Height = rowHeight;
                                    label.Left = vSpace;
                                    label.Text = (string)this.wordForForm.listParams[i][1];
                                    DocumentFormat.OpenXml.Wordprocessing.JustificationValues justif = (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)this.wordForForm.listParams[i][0];
                                    if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center)
                                    {
                                        label.TextAlign = ContentAlignment.MiddleCenter;
                                    }
                                    else if (justif == DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Right)
                                    {
                                        label.TextAlign = ContentAlignment.MiddleRight;
                                    }
                                    else
                                    {
                                        label.TextAlign = ContentAlignment.MiddleLeft;
                                    }
                                    label.Top = posBottom;
                                    this.pnlContent.Controls.Add(label);

                                    // A paragraph pushes the cursor down by its own height plus
                                    // vSpace. rowHeight is then zeroed, so the next row step adds
                                    // only vSpace and not the paragraph height a second time.
                                    posBottom = posBottom + rowHeight + vSpace;
                                    rowHeight = 0;
                                    break;
                            }
                            #endregion
                            break;
                        #endregion
                        default:
                            break;
                    }
                }
                if (word != null)
                {
                    word.DisposeWord();
                }
                // The panel grows to the final cursor position, so the flow panel can scroll over
                // the whole report. For example, after the two rows traced above and an
                // InsertTable step, it is 40 + 30 = 70 pixels tall.
                this.pnlContent.Height = posBottom;
            }
            catch (Exception Ex)
            {
                // Any exception from a step is reported with its own message, and the steps after
                // it are not drawn. The border loop below still runs for the boxes created so far.
                MessageBox.Show(Ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Without isShowEmptyTxt the input boxes have no border.
            foreach (TextBox tb in listTextBox)
            {
                tb.BorderStyle = isShowEmptyTxt ? BorderStyle.Fixed3D : BorderStyle.None;
            }
            
        }
        /// <summary>
        /// 列居中显示时返回X的坐标
        /// </summary>
        /// <param name="width">要居中控件的宽度</param>
        /// <returns>居中显示时，X的值</returns>
        private int GetCenterX(int width)
        {
            // The form's client width is split around the control. A 200-pixel control in a
            // 634-pixel client area gives 217. A control as wide as the client area or wider
            // starts at 0.
            if (this.ClientRectangle.Width > width)
            {
                return (this.ClientRectangle.Width - width) / 2;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 初始化选择语言
        /// </summary>
        private void SetLanguage()
        {
            // The English defaults are set first. Each key then overrides its text only if the
            // language pack has a non-empty value, so a missing key keeps the English text.
            DefaultLanguage();
            this.toolStripPreview.ToolTipText = SetSingleLanguage(this.toolStripPreview.ToolTipText, "toolStripPreview");
            this.toolStripPrint.ToolTipText = SetSingleLanguage(this.toolStripPrint.ToolTipText, "toolStripPrint");
            this.toolStripExport.ToolTipText = SetSingleLanguage(this.toolStripExport.ToolTipText, "toolStripExport");
            MsgTitle = SetSingleLanguage(MsgTitle, "MsgTitle");
            MsgDocExportFailed = SetSingleLanguage(MsgDocExportFailed, "MsgDocExportFailed");
            MsgDocCreateFailed = SetSingleLanguage(MsgDocCreateFailed, "MsgDocCreateFailed");
            MsgOffice = SetSingleLanguage(MsgOffice, "MsgOffice");
            StrGenerateTime = SetSingleLanguage(StrGenerateTime, "StrGenerateTime");
            // These texts belong to the ExportReport helper and are read by its preview and print
            // windows, so rpt must already exist here.
            rpt.StrPageNo = SetSingleLanguage(rpt.StrPageNo, "StrPageNo");
            rpt.ToolStripClose = SetSingleLanguage(rpt.ToolStripClose, "ToolStripClose");
            rpt.ToolStripPrint = SetSingleLanguage(rpt.ToolStripPrint, "ToolStripPrint");
            rpt.ToolStripZoom = SetSingleLanguage(rpt.ToolStripZoom, "ToolStripZoom");
            rpt.ToolStripPage = SetSingleLanguage(rpt.ToolStripPage, "ToolStripPage");
            rpt.PreviewFormText = SetSingleLanguage(rpt.PreviewFormText, "PreviewFormText");
        }
        private string SetSingleLanguage(string str, string key)
        {
            // All values are looked up in the pack's Report section. For example, if MsgTitle is
            // missing or empty, the string passed in, here "Message", is returned unchanged.
            if (lan.GetValue("Report", key) != null)
            {
                if (lan.GetValue("Report", key) != string.Empty)
                {
                    str = lan.GetValue("Report", key);
                }
            }
            return str;
        }
        /// <summary>
        /// 非中文的情况下为默认语言
        /// </summary>
        private void DefaultLanguage()
        {
            try
            {
                // English defaults are written on every call, so a language pack that lacks some
                // keys still leaves readable texts in place.
                this.toolStripPreview.ToolTipText = "Preview";
                this.toolStripPrint.ToolTipText = "Print";
                this.toolStripExport.ToolTipText = "Export";
                StrGenerateTime = "Report generation time: ";
                MsgOffice = "Before using this function, please ensure that your computer has been installed Microsoft Office 2003 or later.";
                MsgDocCreateFailed = "Document generation failure.";
                MsgDocExportFailed = "Export word document failed!";
                MsgTitle = "Message";
                rpt.StrPageNo = "Page ";
                rpt.ToolStripClose = "Close";
                rpt.ToolStripPrint = "Print";
                rpt.ToolStripZoom = "Zoom";
                rpt.ToolStripPage = "Page";
                rpt.PreviewFormText = "Print Preview";
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The size check uses isSizeFixed as copied during construction. For a form
                // without a recording it still holds its initial true, so nothing is resized.
                CheckFormSize();
                if (this.StrFormTitle != null && this.StrFormTitle != string.Empty)
                {
                    this.Text = StrFormTitle;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 检查窗体大小是否符合要求
        /// </summary>
        private void CheckFormSize()
        {
            try
            {
                // Only a form whose size is not fixed is checked. With both minimums at their
                // initial 0, neither branch changes anything.
                if (!isSizeFixed)
                {
                    if (FormWidth < MinFormWidth)
                    {
                        FormWidth = MinFormWidth;
                    }
                    if (FormHeight < MinFormHeight)
                    {
                        FormHeight = MinFormHeight;
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 设置导出Word文档的功能
        /// </summary>
        private void SetReport()
        {
            // The helper is built from the same recording that the panel layout reads. Any earlier
            // helper is replaced, and its texts are set later by SetLanguage.
            rpt = new ReportOpenXml.Methods.ExportReport(this.wordForForm);
            if (isLongLanguage)
            {
                // Long-language codes replace these three layout values on the helper; the short
                // codes keep whatever values the helper starts with.
                rpt.firstColWidth = 270;
                rpt.layoutRowInfoLength = 43;
                rpt.layoutRowNameLength = 18;
            }
        }
        /// <summary>
        /// 初始化或重新生成构建Word/Report
        /// </summary>
        private void SetWord()
        {
        }
        /// <summary>
        /// 报告
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                // The values are gathered in listTextBox order, which follows the order of the
                // empty-text cell steps in the recording. An untouched box contributes an empty
                // string.
                List<string> strList = new List<string>();
                for (int i = 0; i < listTextBox.Count; i++)
                {
                    strList.Add(listTextBox[i].Text);
                }
                // The helper receives only the list of strings, so a value is tied to its cell
                // purely by its position in the list.
                this.rpt.PreviewReport(strList);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing does not pass the typed-in values; only the preview handler reads the input
            // boxes.
            this.rpt.PrintReport();
        }
        /// <summary>
        /// 导出Word文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportWord_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog opens in the application folder, with a single filter for .doc and
                // .docx files, which FilterIndex 1 selects.
                SaveFileDialog dialog = new SaveFileDialog();//创建一个SaveFileDialog 窗体
                dialog.InitialDirectory = exportWordPath;//设置要显示的文件夹目录
                dialog.Filter = "Word|*.doc;*.docx";//增加文件后缀名
                dialog.FilterIndex = 1;
                // The default name is the current time in the pattern yyyyMMdd HHmmss, a space and
                // the form title. With no title set, the null concatenates as nothing and the name
                // ends with the space.
                dialog.FileName = DateTime.Now.ToString("yyyyMMdd HHmmss") + " " + this.StrFormTitle;
                // Cancelling the dialog leaves everything untouched; no document is created.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // These are the same shape checks the preview applies. Each failure shows the
                    // export warning and stops before any document is created.
                    if (wordForForm.listMethod == null)
                    {
                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (wordForForm.listMethod.Count <= 0)
                    {
                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (wordForForm.listParams == null)
                    {
                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (wordForForm.listParams.Count <= 0)
                    {
                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (wordForForm.listMethod.Count != wordForForm.listParams.Count)
                    {
                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // A document left open by an earlier export that stopped part way is
                    // released before the field is replaced.
                    if (word != null)
                    {
                        word.DisposeWord();
                    }
                    string path = dialog.FileName;
                    // The local table is used only to check that an InitTable step has already run
                    // before a row or InsertTable step. The steps themselves pass the table object
                    // stored in their own arguments.
                    ReportOpenXml.TableClass table = null;
                    // Every cast in this loop unboxes, so each stored value must have exactly the
                    // type it is read as. For example, a boxed int where a long or double is
                    // expected throws. Unless a step has a fallback, that exception ends the
                    // export through the outer catch.
                    for (int i = 0; i < wordForForm.listMethod.Count; i++)
                    {
                        switch (wordForForm.listMethod[i])
                        {
                            #region ReportOpenXml.Methods.ListMethod.WordFile
                            // All later steps call methods on word, so the recording has to begin
                            // with this step. The number of stored values picks the WordFile
                            // constructor, and an unknown count stops the export.
                            case ReportOpenXml.Methods.ListMethod.WordFile:
                                switch (wordForForm.listParams[i].Count)
                                {
                                    case 1:
                                        // Position 0 of the WordFile step is never read. The path
                                        // chosen in the dialog takes its place in every
                                        // constructor form.
                                        word = new WordFile(path);
                                        break;
                                    case 2:
                                        word = new WordFile(path, (bool)wordForForm.listParams[i][1]);
                                        break;
                                    case 3:
                                        word = new WordFile(path, (bool)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2]);
                                        break;
                                    case 5:
                                        word = new WordFile(path, (double)wordForForm.listParams[i][1], (double)wordForForm.listParams[i][2], (double)wordForForm.listParams[i][3], (double)wordForForm.listParams[i][4]);
                                        break;
                                    case 6:
                                        word = new WordFile(path, (double)wordForForm.listParams[i][1], (double)wordForForm.listParams[i][2], (double)wordForForm.listParams[i][3], (double)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5]);
                                        break;
                                    // The fifteen-value form passes positions 1 to 14 through
                                    // unchanged, as one bool, seven ints and six bools.
                                    case 15:
                                        word = new WordFile(path, (bool)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6],
                                            (int)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8], (bool)wordForForm.listParams[i][9], (bool)wordForForm.listParams[i][10], (bool)wordForForm.listParams[i][11],
                                            (bool)wordForForm.listParams[i][12], (bool)wordForForm.listParams[i][13], (bool)wordForForm.listParams[i][14]);
                                        break;
                                    default:
                                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                }
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.SetMainDocumentPartAndStartPageNum
                            case ReportOpenXml.Methods.ListMethod.SetMainDocumentPartAndStartPageNum:
                                #region 语句(设置页码开始的号码)
                                // Each fixed-size step below follows the same rule: a wrong count
                                // shows the warning and returns at once. That return also skips
                                // the DisposeWord call after the loop.
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.SetMainDocumentPartAndStartPageNum((bool)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            #endregion
                            #region 表格
                            case ReportOpenXml.Methods.ListMethod.InitTable:
                                #region 语句(初始化表格)
                                if (wordForForm.listParams[i].Count != 3)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                // The table object stored in the InitTable step becomes the
                                // current table, and the row and insert steps are checked against
                                // it.
                                table = (ReportOpenXml.TableClass)wordForForm.listParams[i][0];
                                // The recorded table is emptied first, so a second export builds
                                // it afresh instead of reusing the rows of the first document.
                                table.Table = new DocumentFormat.OpenXml.Wordprocessing.Table();
                                table.Rows.Clear();
                                table.Cells.Clear();
                                table.CellList.Clear();
                                table.CellParagraphList.Clear();
                                table.CellPropertiesList.Clear();
                                // The column widths go to the document unscaled, in document
                                // units; only the preview divides them by 17.
                                word.InitTable(ref table, (List<int>)wordForForm.listParams[i][1], (DocumentFormat.OpenXml.Wordprocessing.TableRowAlignmentValues)wordForForm.listParams[i][2]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertTableRow:
                                #region 语句(增加表格行)
                                // A row before any InitTable step stops the export, because there
                                // is no table to add it to.
                                if (table == null)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                // Position 1 must be a boxed double, matching the row height the
                                // preview reads from the same step.
                                word.InsertTableRow((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (double)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertCell:
                                #region 语句(增加表格单元格)
                                // Each count maps one-to-one onto an InsertCell overload, in the
                                // argument order stored. Unlike rows, cells are not checked
                                // against the current table, so the table object at position 0 is
                                // used as given.
                                switch (wordForForm.listParams[i].Count)
                                {
                                    case 4:
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3]);//增加表格单元格
                                        break;
                                    case 5:
                                        // As in the preview, position 4 may be a flag or a
                                        // justification. A failed bool unboxing moves the step to
                                        // the justification overload.
                                        try
                                        {
                                            word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (bool)wordForForm.listParams[i][4]);//增加表格单元格
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4]);//增加表格单元格
                                            }
                                            catch (Exception Ex)
                                            {
                                                // If both forms fail, a warning is shown but the
                                                // export goes on with the next step, unlike an
                                                // unknown count, which stops it.
                                                MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                        break;
                                    case 6:
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5]);//增加表格单元格
                                        break;
                                    case 7:
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6]);//增加表格单元格
                                        break;
                                    case 8:
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7]);//增加表格单元格
                                        break;
                                    case 9:
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8]);//增加表格单元格
                                        break;
                                    case 10:
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8], (bool)wordForForm.listParams[i][9]);//增加表格单元格
                                        break;
                                    case 12:
                                        // Twelve and thirteen values add two colours at positions
                                        // 10 and 11, and thirteen also adds an int at position 12.
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8], (bool)wordForForm.listParams[i][9], (Color)wordForForm.listParams[i][10], (Color)wordForForm.listParams[i][11]);//增加表格单元格
                                        break;
                                    case 13:
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8], (bool)wordForForm.listParams[i][9], (Color)wordForForm.listParams[i][10], (Color)wordForForm.listParams[i][11], (int)wordForForm.listParams[i][12]);//增加表格单元格
                                        break;
                                    case 14:
                                        // In the fourteen-value form, position 7 is a font type
                                        // hint, so every later value sits one place further on
                                        // than in the shorter forms.
                                        word.InsertCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (string)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][7], (bool)wordForForm.listParams[i][8], (int)wordForForm.listParams[i][9], (bool)wordForForm.listParams[i][10], (Color)wordForForm.listParams[i][11], (Color)wordForForm.listParams[i][12], (int)wordForForm.listParams[i][13]);//增加表格单元格
                                        break;
                                    default:
                                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                }
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertVerticalMergeCell:
                                #region 语句(垂直合并)
                                if (wordForForm.listParams[i].Count != 4)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                // The merge steps carry four values, the table object and three
                                // ints, passed through in that order.
                                word.InsertVerticalMergeCell((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.MergeCellsHorizontal:
                                #region 语句(水平合并)
                                if (wordForForm.listParams[i].Count != 4)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.MergeCellsHorizontal((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.AddCellContent:
                                #region 语句(增加单元格内容)
                                // AddCellContent forms differ in length; counts 10 and over 11 are
                                // not recognised and stop the export.
                                switch (wordForForm.listParams[i].Count)
                                {
                                    case 4:
                                        word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3]);//增加单元格内容
                                        break;
                                    case 5:
                                        word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4]);//增加单元格内容
                                        break;
                                    case 6:
                                        word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5]);//增加单元格内容
                                        break;
                                    case 7:
                                        word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (bool)wordForForm.listParams[i][6]);//增加单元格内容
                                        break;
                                    case 8:
                                        word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (bool)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7]);//增加单元格内容
                                        break;
                                    case 9:
                                        // Two nine-value forms exist. The first reads a bool at
                                        // position 5 and a colour at position 7. If it fails to
                                        // unbox, the second, which reads an int at position 5 and
                                        // a colour at position 8, is tried.
                                        try
                                        {
                                            word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (bool)wordForForm.listParams[i][6], (Color)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8]);//增加单元格内容
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (bool)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7], (Color)wordForForm.listParams[i][8]);//增加单元格内容
                                            }
                                            catch (Exception Ex)
                                            {
                                                MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                        break;
                                    case 11:
                                        word.AddCellContent((ReportOpenXml.TableClass)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (string)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][6], (bool)wordForForm.listParams[i][7], (bool)wordForForm.listParams[i][8], (Color)wordForForm.listParams[i][9], (string)wordForForm.listParams[i][10]);//增加单元格内容
                                        break;
                                    default:
                                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                }
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertTable:
                                #region 语句(增加表格)
                                // An InsertTable step before any InitTable also stops the export.
                                if (table == null)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                if (wordForForm.listParams[i].Count != 1)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertTable((ReportOpenXml.TableClass)wordForForm.listParams[i][0]);
                                #endregion
                                break;
                            #endregion
                            #region 图片
                            case ReportOpenXml.Methods.ListMethod.InsertImage:
                                // The image count selects the overload. Five and seven values are
                                // body pictures, six and eight header pictures, nine and eleven
                                // cell pictures, and fourteen and sixteen pictures with extra
                                // sizing values.
                                switch (wordForForm.listParams[i].Count)
                                {
                                    case 5:
                                        // Position 3 must be a boxed long; the same holds for the
                                        // long read in every other image form.
                                        word.InsertImage((string)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (bool)wordForForm.listParams[i][2], (long)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4]);//插入指定图片
                                        break;
                                    case 6:
                                        // Position 1 is not read here. The header part returned by
                                        // the latest InsertHeader step is passed in its place, so
                                        // a header must have been inserted earlier in the
                                        // recording.
                                        word.InsertImage((string)wordForForm.listParams[i][0], docHeader, (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][2], (bool)wordForForm.listParams[i][3], (long)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5]);//插入指定图片
                                        break;
                                    case 7:
                                        // Position 0 is tried first as a file path. If that fails,
                                        // it is treated as an in-memory Image, which stays owned by
                                        // the recording.
                                        try
                                        {
                                            word.InsertImage((string)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (bool)wordForForm.listParams[i][2], (long)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6]);//插入指定图片
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                word.InsertImage((System.Drawing.Image)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (bool)wordForForm.listParams[i][2], (long)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6]);//插入指定图片
                                            }
                                            catch (Exception Ex)
                                            {
                                                MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                        break;
                                    case 8:
                                        try
                                        {
                                            word.InsertImage((string)wordForForm.listParams[i][0], docHeader, (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][2], (bool)wordForForm.listParams[i][3], (long)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (int)wordForForm.listParams[i][7]);//插入指定图片
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                word.InsertImage((System.Drawing.Image)wordForForm.listParams[i][0], docHeader, (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][2], (bool)wordForForm.listParams[i][3], (long)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (int)wordForForm.listParams[i][7]);//插入指定图片
                                            }
                                            catch (Exception Ex)
                                            {
                                                MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                        break;
                                    case 9:
                                        // Position 1 is passed on as a plain object, without a
                                        // cast; the overload decides how to use it.
                                        word.InsertImage((string)wordForForm.listParams[i][0], wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (long)wordForForm.listParams[i][6], (int)wordForForm.listParams[i][7], (bool)wordForForm.listParams[i][8]);//捕捉图片
                                        break;
                                    case 11:
                                        try
                                        {
                                            word.InsertImage((string)wordForForm.listParams[i][0], wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (long)wordForForm.listParams[i][6], (int)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8], (int)wordForForm.listParams[i][9], (bool)wordForForm.listParams[i][10]);//捕捉图片
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                word.InsertImage((System.Drawing.Image)wordForForm.listParams[i][0], wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (long)wordForForm.listParams[i][6], (int)wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8], (int)wordForForm.listParams[i][9], (bool)wordForForm.listParams[i][10]);//捕捉图片
                                            }
                                            catch (Exception Ex)
                                            {
                                                MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                        break;
                                    case 14:
                                        // The fourteen-value form starts with a file path and the
                                        // sixteen-value form with an image object. Their remaining
                                        // values follow in the order stored.
                                        word.InsertImage((string)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (bool)wordForForm.listParams[i][2], (long)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4], (string[])wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (int)wordForForm.listParams[i][7], (bool)wordForForm.listParams[i][8], (Color)wordForForm.listParams[i][9], (int)wordForForm.listParams[i][10], (double)wordForForm.listParams[i][11], (double)wordForForm.listParams[i][12], (bool)wordForForm.listParams[i][13]);//插入指定图片,固定图片的w,h,可调wh表格，追加3个参数：透明度，缩放比例
                                        break;
                                    case 16:
                                        word.InsertImage((System.Drawing.Image)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (bool)wordForForm.listParams[i][2], (long)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6], (string[])wordForForm.listParams[i][7], (int)wordForForm.listParams[i][8], (int)wordForForm.listParams[i][9], (bool)wordForForm.listParams[i][10], (Color)wordForForm.listParams[i][11], (int)wordForForm.listParams[i][12], (double)wordForForm.listParams[i][13], (double)wordForForm.listParams[i][14], (bool)wordForForm.listParams[i][15]);//插入指定图片,固定图片的w,h,可调wh表格，追加3个参数：透明度，缩放比例
                                        break;
                                    default:
                                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                }
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.InsertPara
                            case ReportOpenXml.Methods.ListMethod.InsertPara:
                                #region 语句(插入段落)
                                switch (wordForForm.listParams[i].Count)
                                {
                                    // Paragraphs take two to seven values, each count adding one
                                    // more argument. Seven values end with a colour, and this same
                                    // step is the one the preview draws.
                                    case 2:
                                        word.InsertPara((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1]);
                                        break;
                                    case 3:
                                        word.InsertPara((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2]);
                                        break;
                                    case 4:
                                        word.InsertPara((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3]);
                                        break;
                                    case 5:
                                        word.InsertPara((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][4]);
                                        break;
                                    case 6:
                                        word.InsertPara((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5]);
                                        break;
                                    case 7:
                                        word.InsertPara((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5], (Color)wordForForm.listParams[i][6]);
                                        break;
                                    default:
                                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                }
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.InsertHeading
                            case ReportOpenXml.Methods.ListMethod.InsertHeading1:
                                #region 语句(插入标题1)
                                // Each heading level maps to its own InsertHeading method, and
                                // each needs exactly a justification and a text.
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertHeading1((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertHeading2:
                                #region 语句(插入标题2)
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertHeading2((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertHeading3:
                                #region 语句(插入标题3)
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertHeading3((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertHeading4:
                                #region 语句(插入标题4)
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertHeading4((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertHeading5:
                                #region 语句(插入标题5)
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertHeading5((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            case ReportOpenXml.Methods.ListMethod.InsertHeading6:
                                #region 语句(插入标题6)
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertHeading6((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (string)wordForForm.listParams[i][1]);
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.InsertNewRow
                            case ReportOpenXml.Methods.ListMethod.InsertNewRow:
                                #region 语句(插入新行)
                                // Steps with no arguments must carry an empty list; any stored
                                // value stops the export.
                                if (wordForForm.listParams[i].Count != 0)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertNewRow();
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.InsertBreak
                            case ReportOpenXml.Methods.ListMethod.InsertBreak:
                                #region 语句(插入换页)
                                if (wordForForm.listParams[i].Count != 0)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertBreak();//插入换页
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.InsertHeader
                            case ReportOpenXml.Methods.ListMethod.InsertHeader:
                                #region 语句(插入页头)
                                switch (wordForForm.listParams[i].Count)
                                {
                                    case 5:
                                        // Two header forms have five values. The first reads
                                        // position 2 as an int font size for a text header. If
                                        // that unboxing fails, position 2 is read as a bool for
                                        // the picture form.
                                        try
                                        {
                                            // The returned header part is kept in docHeader; the
                                            // header image and header text steps that follow write
                                            // into it.
                                            docHeader = word.InsertHeader((string)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][3], (bool)wordForForm.listParams[i][4]);//插入页头
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                docHeader = word.InsertHeader((string)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (bool)wordForForm.listParams[i][2], (long)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4]);//插入页头
                                            }
                                            catch (Exception Ex)
                                            {
                                                MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                        break;
                                    case 7:
                                        // Seven values always mean a header built from an image
                                        // object.
                                        docHeader = word.InsertHeader((System.Drawing.Image)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (bool)wordForForm.listParams[i][2], (long)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4], (int)wordForForm.listParams[i][5], (int)wordForForm.listParams[i][6]);//插入页头
                                        break;                                    
                                    default:
                                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                }
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.AddHeaderText
                            case ReportOpenXml.Methods.ListMethod.AddHeaderText:
                                #region 语句(增加页头字符串)
                                // Header text needs a header created earlier. When none exists,
                                // the warning is shown but the export continues, unlike the count
                                // check below, which stops it.
                                if (docHeader == null)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }
                                if (wordForForm.listParams[i].Count != 6)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                // Position 1 is not read; the stored docHeader takes its place, as
                                // it does for the header image forms.
                                word.AddHeaderText((string)wordForForm.listParams[i][0], docHeader, (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][2], (int)wordForForm.listParams[i][3], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][4], (bool)wordForForm.listParams[i][5]);//插入页头字符串
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.InsertFooter
                            case ReportOpenXml.Methods.ListMethod.InsertFooter:
                                #region 语句(插入页脚)
                                if (wordForForm.listParams[i].Count != 5)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.InsertFooter((string)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1], (int)wordForForm.listParams[i][2], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][3], (bool)wordForForm.listParams[i][4]);//插入页脚
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.InsertFooterPageNumber
                            case ReportOpenXml.Methods.ListMethod.InsertFooterPageNumber:
                                #region 语句(插入页脚页码)
                                // A page number footer takes four values, or five with an extra
                                // int at the end.
                                switch (wordForForm.listParams[i].Count)
                                {
                                    case 4:
                                        word.InsertFooterPageNumber((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][2], (bool)wordForForm.listParams[i][3]);//插入页脚页码
                                        break;
                                    case 5:
                                        word.InsertFooterPageNumber((DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][0], (int)wordForForm.listParams[i][1], (DocumentFormat.OpenXml.Wordprocessing.FontTypeHintValues)wordForForm.listParams[i][2], (bool)wordForForm.listParams[i][3], (int)wordForForm.listParams[i][4]);//插入页脚页码
                                        break;
                                    default:
                                        MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                }
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.StartOrStopPageNum
                            case ReportOpenXml.Methods.ListMethod.StartOrStopPageNum:
                                #region 语句(开始/停止页码)
                                if (wordForForm.listParams[i].Count != 3)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.StartOrStopPageNum((bool)wordForForm.listParams[i][0], (bool)wordForForm.listParams[i][1], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][2]);//开始/停止页码
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.EndPageNum
                            case ReportOpenXml.Methods.ListMethod.EndPageNum:
                                #region 语句(结束当前的页码)
                                if (wordForForm.listParams[i].Count != 2)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.EndPageNum((bool)wordForForm.listParams[i][0], (DocumentFormat.OpenXml.Wordprocessing.JustificationValues)wordForForm.listParams[i][1]);//结束当前的页码
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.SetPageOrientation
                            case ReportOpenXml.Methods.ListMethod.SetPageOrientation:
                                #region 语句(设置横竖向)
                                if (wordForForm.listParams[i].Count != 1)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.SetPageOrientation((bool)wordForForm.listParams[i][0]);//设置横竖向
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.DisposeWord
                            case ReportOpenXml.Methods.ListMethod.DisposeWord:
                                #region 语句(释放资源)
                                // A recorded DisposeWord step releases the document in the middle
                                // of the run. The loop still calls DisposeWord again after the
                                // last step.
                                if (wordForForm.listParams[i].Count != 0)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.DisposeWord();//释放资源
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.SetPageMargin
                            case ReportOpenXml.Methods.ListMethod.SetPageMargin:
                                #region 语句(设置边距)
                                if (wordForForm.listParams[i].Count != 1)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                word.SetPageMargin((bool)wordForForm.listParams[i][0]);//设置边距
                                #endregion
                                break;
                            #endregion
                            #region ReportOpenXml.Methods.ListMethod.RecordPageMarginForPageNum
                            case ReportOpenXml.Methods.ListMethod.RecordPageMarginForPageNum:
                                #region 语句(存储页码位置边距)
                                if (wordForForm.listParams[i].Count != 5)
                                {
                                    MessageBox.Show(MsgDocExportFailed, MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                // The four margins must be boxed doubles, followed by a bool.
                                word.RecordPageMarginForPageNum((double)wordForForm.listParams[i][0], (double)wordForForm.listParams[i][1], (double)wordForForm.listParams[i][2], (double)wordForForm.listParams[i][3], (bool)wordForForm.listParams[i][4]);//存储页码位置边距
                                #endregion
                                break;
                            #endregion
                            default:
                                break;
                        }
                    }
                    // DisposeWord is called only when the loop finishes. An unknown count or
                    // failed check returns earlier, and the document is then left for the next
                    // export or the closing form to release.
                    if (word != null)
                    {
                        word.DisposeWord();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception not handled by a step's own fallback ends the export here, and the
                // exception's own message is shown.
                MessageBox.Show(Ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Click handler for the PDF button, which the designer creates hidden.
        /// </summary>
        private void toolStripExportPdf_Click(object sender, EventArgs e)
        {
            try
            {

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 反转颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripReverseColor_Click(object sender, EventArgs e)
        {
            // hasReversed records the current state. Each click swaps the button image between the
            // two resource pictures and flips the flag, so the first click shows ReverseColorBack.
            if (hasReversed)
            {
                toolStripReverseColor.Image = (System.Drawing.Bitmap)res.GetObject("ReverseColor");
                hasReversed = false;
            }
            else
            {
                toolStripReverseColor.Image = (System.Drawing.Bitmap)res.GetObject("ReverseColorBack");
                hasReversed = true;
            }
            // Only direct children of pnlContent are visited, which includes every picture the
            // layout adds. Labels and input boxes are skipped.
            foreach (Control ctrl in this.pnlContent.Controls)
            {
                if (ctrl is System.Windows.Forms.PictureBox)
                {
                    System.Windows.Forms.PictureBox pic = (ctrl as System.Windows.Forms.PictureBox);
                    // The current image is cast to Bitmap and handed to ImageProcess.ReverseColor,
                    // and the bitmap it returns replaces the image in the picture box.
                    Bitmap newPic = ReportOpenXml.Methods.ImageProcess.ReverseColor((Bitmap)(pic.Image));
                    pic.Image = newPic;
                }
            }
        }

        private void ReportForm_Activated(object sender, EventArgs e)
        {
            // Each activation moves the focus to one zero-sized input box on the panel, added on
            // the first activation (adding it again leaves the panel as it is), so that none of
            // the report's input boxes is focused when the window is shown again.
            TextBox tb = this.pnlContent.Controls["focusBox"] as TextBox ?? new TextBox();
            tb.Name = "focusBox";
            tb.Height = 0;
            tb.Width = 0;
            tb.Top = 0;
            tb.Left = 0;
            // The focus box is not put into listTextBox, so it never adds a value to the preview
            // and is not touched by the border loop.
            this.pnlContent.Controls.Add(tb);
            tb.Focus();
        }

        private void ReportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The references to the recording, the export helper and the language pack are
            // dropped, and an open Word document is released.
            wordForForm = null;
            rpt = null;
            if (word != null)
            {
                word.DisposeWord();
            }
            lan = null;
            // The form disposes itself inside its own closing event and then asks the garbage
            // collector to run.
            this.Dispose();
            GC.Collect();
        }

        private void ReportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
