namespace ReportOpenXml.UI
{
    partial class ReportForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm));
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripExportPdf = new System.Windows.Forms.ToolStripButton();
            this.toolStripReverseColor = new System.Windows.Forms.ToolStripButton();
            this.flowLayoutPnlContent = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.flowLayoutPnlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPreview,
            this.toolStripPrint,
            this.toolStripSave,
            this.toolStripExport,
            this.toolStripExportPdf,
            this.toolStripReverseColor});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(634, 66);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripPreview
            // 
            this.toolStripPreview.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPreview.Image")));
            this.toolStripPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPreview.Name = "toolStripPreview";
            this.toolStripPreview.Size = new System.Drawing.Size(52, 63);
            this.toolStripPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripPreview.ToolTipText = "预览";
            this.toolStripPreview.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // toolStripPrint
            // 
            this.toolStripPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPrint.Image")));
            this.toolStripPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPrint.Name = "toolStripPrint";
            this.toolStripPrint.Size = new System.Drawing.Size(52, 63);
            this.toolStripPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripPrint.ToolTipText = "打印";
            this.toolStripPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // toolStripSave
            // 
            this.toolStripSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSave.Image")));
            this.toolStripSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSave.Name = "toolStripSave";
            this.toolStripSave.Size = new System.Drawing.Size(52, 63);
            this.toolStripSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSave.ToolTipText = "保存";
            this.toolStripSave.Visible = false;
            this.toolStripSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // toolStripExport
            // 
            this.toolStripExport.Image = ((System.Drawing.Image)(resources.GetObject("toolStripExport.Image")));
            this.toolStripExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripExport.Name = "toolStripExport";
            this.toolStripExport.Size = new System.Drawing.Size(52, 63);
            this.toolStripExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripExport.ToolTipText = "导出";
            this.toolStripExport.Click += new System.EventHandler(this.btnExportWord_Click);
            // 
            // toolStripExportPdf
            // 
            this.toolStripExportPdf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripExportPdf.Image = ((System.Drawing.Image)(resources.GetObject("toolStripExportPdf.Image")));
            this.toolStripExportPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripExportPdf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripExportPdf.Name = "toolStripExportPdf";
            this.toolStripExportPdf.Size = new System.Drawing.Size(52, 63);
            this.toolStripExportPdf.Text = "toolStripButton5";
            this.toolStripExportPdf.ToolTipText = "导出PDF";
            this.toolStripExportPdf.Visible = false;
            this.toolStripExportPdf.Click += new System.EventHandler(this.toolStripExportPdf_Click);
            // 
            // toolStripReverseColor
            // 
            this.toolStripReverseColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripReverseColor.Image = ((System.Drawing.Image)(resources.GetObject("toolStripReverseColor.Image")));
            this.toolStripReverseColor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripReverseColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripReverseColor.Name = "toolStripReverseColor";
            this.toolStripReverseColor.Size = new System.Drawing.Size(52, 63);
            this.toolStripReverseColor.Text = "Reverse Color";
            this.toolStripReverseColor.Click += new System.EventHandler(this.toolStripReverseColor_Click);
            // 
            // flowLayoutPnlContent
            // 
            this.flowLayoutPnlContent.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPnlContent.Controls.Add(this.pnlContent);
            this.flowLayoutPnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPnlContent.Location = new System.Drawing.Point(0, 66);
            this.flowLayoutPnlContent.Name = "flowLayoutPnlContent";
            this.flowLayoutPnlContent.Size = new System.Drawing.Size(634, 600);
            this.flowLayoutPnlContent.TabIndex = 21;
            // 
            // pnlContent
            // 
            this.pnlContent.BackColor = System.Drawing.Color.Transparent;
            this.pnlContent.Location = new System.Drawing.Point(3, 3);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(257, 187);
            this.pnlContent.TabIndex = 22;
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 666);
            this.Controls.Add(this.flowLayoutPnlContent);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 26);
            this.Name = "ReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ReportForm";
            this.Load += new System.EventHandler(this.ReportForm_Load);
            this.Activated += new System.EventHandler(this.ReportForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReportForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportForm_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.flowLayoutPnlContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripPreview;
        private System.Windows.Forms.ToolStripButton toolStripPrint;
        private System.Windows.Forms.ToolStripButton toolStripSave;
        private System.Windows.Forms.ToolStripButton toolStripExport;
        private System.Windows.Forms.ToolStripButton toolStripExportPdf;
        private System.Windows.Forms.ToolStripButton toolStripReverseColor;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPnlContent;
        private System.Windows.Forms.Panel pnlContent;
    }
}
