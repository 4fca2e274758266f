namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    partial class frmDugDailySheet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDugDailySheet));
            this.tscMain = new System.Windows.Forms.ToolStripContainer();
            this.InputGrid = new FlexCell.Grid();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.tsbOpenSheet = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrintSet = new System.Windows.Forms.ToolStripButton();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbPreview = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExit = new System.Windows.Forms.ToolStripButton();
            this.tscMain.ContentPanel.SuspendLayout();
            this.tscMain.TopToolStripPanel.SuspendLayout();
            this.tscMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tscMain.ContentPanel
            // 
            this.tscMain.ContentPanel.Controls.Add(this.InputGrid);
            this.tscMain.ContentPanel.Size = new System.Drawing.Size(1021, 381);
            this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscMain.LeftToolStripPanelVisible = false;
            this.tscMain.Location = new System.Drawing.Point(0, 0);
            this.tscMain.Name = "tscMain";
            this.tscMain.RightToolStripPanelVisible = false;
            this.tscMain.Size = new System.Drawing.Size(1021, 406);
            this.tscMain.TabIndex = 0;
            this.tscMain.Text = "toolStripContainer1";
            // 
            // tscMain.TopToolStripPanel
            // 
            this.tscMain.TopToolStripPanel.Controls.Add(this.toolStripMain);
            // 
            // InputGrid
            // 
            this.InputGrid.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("InputGrid.CheckedImage")));
            this.InputGrid.DefaultFont = new System.Drawing.Font("宋体", 9F);
            this.InputGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputGrid.Font = new System.Drawing.Font("宋体", 9F);
            this.InputGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.InputGrid.Location = new System.Drawing.Point(0, 0);
            this.InputGrid.Name = "InputGrid";
            this.InputGrid.Size = new System.Drawing.Size(1021, 381);
            this.InputGrid.TabIndex = 1;
            this.InputGrid.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("InputGrid.UncheckedImage")));
            this.InputGrid.CellChange += new FlexCell.Grid.CellChangeEventHandler(this.InputGrid_CellChange);
            // 
            // toolStripMain
            // 
            this.toolStripMain.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOpenSheet,
            this.tsbSave,
            this.toolStripSeparator1,
            this.tsbPrintSet,
            this.tsbPrint,
            this.tsbPreview,
            this.tsbExport,
            this.toolStripSeparator2,
            this.tsbExit});
            this.toolStripMain.Location = new System.Drawing.Point(3, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(446, 25);
            this.toolStripMain.TabIndex = 1;
            this.toolStripMain.Text = "toolStrip1";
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
            this.tsbPreview.ImageTransparentColor = System.Drawing.Color.Transparent;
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
            // frmDugDailySheet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1021, 406);
            this.Controls.Add(this.tscMain);
            this.Name = "frmDugDailySheet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "录入掘进进尺";
            this.Text = "录入掘进进尺";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmDugDailySheet_Load);
            this.tscMain.ContentPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.PerformLayout();
            this.tscMain.ResumeLayout(false);
            this.tscMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #region 声明UI

        //---------------------------------------------------------------------
        //非可视的组件
        private System.ComponentModel.IContainer components = null;

        //---------------------------------------------------------------------
        //可视的对象 

        private System.Windows.Forms.ToolStripContainer tscMain;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton tsbOpenSheet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbPrintSet;
        private System.Windows.Forms.ToolStripButton tsbPrint;
        private System.Windows.Forms.ToolStripButton tsbPreview;
        private System.Windows.Forms.ToolStripButton tsbExport;
        private System.Windows.Forms.ToolStripButton tsbExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private FlexCell.Grid InputGrid;


        //===============================================
        private bool m_IsSave = false;
        private bool m_IsLoadFinish = false;
        //===============================================
        #endregion
    }
}
