namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    partial class frmFaceForecaseInfo
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFaceForecaseInfo));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbOpenSheet = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrintSet = new System.Windows.Forms.ToolStripButton();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbPreview = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExit = new System.Windows.Forms.ToolStripButton();
            this.gridForecastInfo = new FlexCell.Grid();
            this.tscMain = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip.SuspendLayout();
            this.tscMain.ContentPanel.SuspendLayout();
            this.tscMain.TopToolStripPanel.SuspendLayout();
            this.tscMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOpenSheet,
            this.tsbSave,
            this.tsbRefresh,
            this.toolStripSeparator1,
            this.tsbPrintSet,
            this.tsbPrint,
            this.tsbPreview,
            this.tsbExport,
            this.toolStripSeparator2,
            this.tsbExit});
            this.toolStrip.Location = new System.Drawing.Point(3, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(464, 25);
            this.toolStrip.TabIndex = 2;
            // 
            // tsbOpenSheet
            // 
            this.tsbOpenSheet.Image = global::MsrpAdvManage.AdvManage.打开;
            this.tsbOpenSheet.ImageTransparentColor = System.Drawing.Color.Silver;
            this.tsbOpenSheet.Name = "tsbOpenSheet";
            this.tsbOpenSheet.Size = new System.Drawing.Size(49, 22);
            this.tsbOpenSheet.Text = "打开";
            this.tsbOpenSheet.Click += new System.EventHandler(this.tsbOpenSheet_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.Image = global::MsrpAdvManage.AdvManage.保存1;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(49, 22);
            this.tsbSave.Text = "保存";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = global::MsrpAdvManage.AdvManage.刷新;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Silver;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(49, 22);
            this.tsbRefresh.Text = "刷新";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbPrintSet
            // 
            this.tsbPrintSet.Image = global::MsrpAdvManage.AdvManage.打印设置;
            this.tsbPrintSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrintSet.Name = "tsbPrintSet";
            this.tsbPrintSet.Size = new System.Drawing.Size(73, 22);
            this.tsbPrintSet.Text = "打印设置";
            this.tsbPrintSet.Click += new System.EventHandler(this.tsbPrintSet_Click);
            // 
            // tsbPrint
            // 
            this.tsbPrint.Image = global::MsrpAdvManage.AdvManage.打印;
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(49, 22);
            this.tsbPrint.Text = "打印";
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // tsbPreview
            // 
            this.tsbPreview.Image = global::MsrpAdvManage.AdvManage.打印预览;
            this.tsbPreview.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbPreview.Name = "tsbPreview";
            this.tsbPreview.Size = new System.Drawing.Size(73, 22);
            this.tsbPreview.Text = "打印预览";
            this.tsbPreview.Click += new System.EventHandler(this.tsbPreview_Click);
            // 
            // tsbExport
            // 
            this.tsbExport.Image = global::MsrpAdvManage.AdvManage.导出;
            this.tsbExport.ImageTransparentColor = System.Drawing.Color.Silver;
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Size = new System.Drawing.Size(49, 22);
            this.tsbExport.Text = "导出";
            this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbExit
            // 
            this.tsbExit.Image = global::MsrpAdvManage.AdvManage.退出;
            this.tsbExit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tsbExit.Name = "tsbExit";
            this.tsbExit.Size = new System.Drawing.Size(49, 22);
            this.tsbExit.Text = "退出";
            this.tsbExit.Click += new System.EventHandler(this.tsbExit_Click);
            // 
            // gridForecastInfo
            // 
            this.gridForecastInfo.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("gridForecastInfo.CheckedImage")));
            this.gridForecastInfo.Cols = 8;
            this.gridForecastInfo.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.gridForecastInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridForecastInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.gridForecastInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gridForecastInfo.Location = new System.Drawing.Point(0, 0);
            this.gridForecastInfo.Name = "gridForecastInfo";
            this.gridForecastInfo.Rows = 34;
            this.gridForecastInfo.Size = new System.Drawing.Size(858, 427);
            this.gridForecastInfo.TabIndex = 3;
            this.gridForecastInfo.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("gridForecastInfo.UncheckedImage")));
            this.gridForecastInfo.ComboDropDown += new FlexCell.Grid.ComboDropDownEventHandler(this.gridForecastInfo_ComboDropDown);
            // 
            // tscMain
            // 
            // 
            // tscMain.ContentPanel
            // 
            this.tscMain.ContentPanel.Controls.Add(this.gridForecastInfo);
            this.tscMain.ContentPanel.Size = new System.Drawing.Size(858, 427);
            this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscMain.Location = new System.Drawing.Point(0, 0);
            this.tscMain.Name = "tscMain";
            this.tscMain.Size = new System.Drawing.Size(858, 452);
            this.tscMain.TabIndex = 4;
            this.tscMain.Text = "toolStripContainer1";
            // 
            // tscMain.TopToolStripPanel
            // 
            this.tscMain.TopToolStripPanel.Controls.Add(this.toolStrip);
            // 
            // frmFaceForecaseInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(858, 452);
            this.Controls.Add(this.tscMain);
            this.Name = "frmFaceForecaseInfo";
            this.TabText = "连队地质预测预报";
            this.Text = "连队地质预测预报";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.frmFaceForecaseInfo_Resize);
            this.Load += new System.EventHandler(this.frmFaceForecaseInfo_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tscMain.ContentPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.PerformLayout();
            this.tscMain.ResumeLayout(false);
            this.tscMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsbOpenSheet;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbPrintSet;
        private System.Windows.Forms.ToolStripButton tsbPrint;
        private System.Windows.Forms.ToolStripButton tsbPreview;
        private System.Windows.Forms.ToolStripButton tsbExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbExit;
        private FlexCell.Grid gridForecastInfo;
        private System.Windows.Forms.ToolStripButton tsbRefresh;
        private System.Windows.Forms.ToolStripContainer tscMain;
    }
}
