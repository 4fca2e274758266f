namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    partial class frmQueryDugLog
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQueryDugLog));
            this.bdNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.btnQry = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnPrintView = new System.Windows.Forms.ToolStripButton();
            this.btnColHeader = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExit = new System.Windows.Forms.ToolStripButton();
            this.tscMain = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvDugLog = new System.Windows.Forms.DataGridView();
            this.cboDugType = new System.Windows.Forms.ComboBox();
            this.chkDugType = new System.Windows.Forms.CheckBox();
            this.chkDugStatus = new System.Windows.Forms.CheckBox();
            this.cboDugStatus = new System.Windows.Forms.ComboBox();
            this.chkDugFaceName = new System.Windows.Forms.CheckBox();
            this.cboDugFaceName = new System.Windows.Forms.ComboBox();
            this.chkIsChecked = new System.Windows.Forms.CheckBox();
            this.cboIsChecked = new System.Windows.Forms.ComboBox();
            this.chkDugTaskType = new System.Windows.Forms.CheckBox();
            this.cboDugTaskType = new System.Windows.Forms.ComboBox();
            this.chkDugDateFrom = new System.Windows.Forms.CheckBox();
            this.dtpDugDateFrom = new System.Windows.Forms.DateTimePicker();
            this.chkDugDateTo = new System.Windows.Forms.CheckBox();
            this.dtpDugDateTo = new System.Windows.Forms.DateTimePicker();
            this.cboDugTeam = new System.Windows.Forms.ComboBox();
            this.chkDugTeam = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.bdNavigator)).BeginInit();
            this.bdNavigator.SuspendLayout();
            this.tscMain.ContentPanel.SuspendLayout();
            this.tscMain.TopToolStripPanel.SuspendLayout();
            this.tscMain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDugLog)).BeginInit();
            this.SuspendLayout();
            // 
            // bdNavigator
            // 
            this.bdNavigator.AddNewItem = null;
            this.bdNavigator.CountItem = null;
            this.bdNavigator.DeleteItem = null;
            this.bdNavigator.Dock = System.Windows.Forms.DockStyle.None;
            this.bdNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnQry,
            this.toolStripSeparator2,
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.btnExport,
            this.btnPrintView,
            this.btnColHeader,
            this.toolStripSeparator1,
            this.tsbExit});
            this.bdNavigator.Location = new System.Drawing.Point(3, 0);
            this.bdNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bdNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bdNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bdNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bdNavigator.Name = "bdNavigator";
            this.bdNavigator.PositionItem = null;
            this.bdNavigator.Size = new System.Drawing.Size(389, 25);
            this.bdNavigator.TabIndex = 2;
            this.bdNavigator.Text = "bindingNavigator1";
            // 
            // btnQry
            // 
            this.btnQry.Image = global::MsrpAdvManage.AdvManage.查询;
            this.btnQry.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnQry.Name = "btnQry";
            this.btnQry.Size = new System.Drawing.Size(49, 22);
            this.btnQry.Text = "查询";
            this.btnQry.Click += new System.EventHandler(this.btnQry_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            //
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::MsrpAdvManage.AdvManage.导出;
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Silver;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(49, 22);
            this.btnExport.Text = "导出";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPrintView
            // 
            this.btnPrintView.Image = global::MsrpAdvManage.AdvManage.打印预览;
            this.btnPrintView.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnPrintView.Name = "btnPrintView";
            this.btnPrintView.Size = new System.Drawing.Size(73, 22);
            this.btnPrintView.Text = "打印预览";
            this.btnPrintView.Click += new System.EventHandler(this.btnPrintView_Click);
            // 
            // btnColHeader
            // 
            this.btnColHeader.Image = global::MsrpAdvManage.AdvManage.表头;
            this.btnColHeader.ImageTransparentColor = System.Drawing.Color.Silver;
            this.btnColHeader.Name = "btnColHeader";
            this.btnColHeader.Size = new System.Drawing.Size(49, 22);
            this.btnColHeader.Text = "表头";
            this.btnColHeader.Click += new System.EventHandler(this.btnColHeader_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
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
            // tscMain
            // 
            // 
            // tscMain.ContentPanel
            // 
            this.tscMain.ContentPanel.Controls.Add(this.splitContainer1);
            this.tscMain.ContentPanel.Size = new System.Drawing.Size(820, 396);
            this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscMain.LeftToolStripPanelVisible = false;
            this.tscMain.Location = new System.Drawing.Point(0, 0);
            this.tscMain.Name = "tscMain";
            this.tscMain.RightToolStripPanelVisible = false;
            this.tscMain.Size = new System.Drawing.Size(820, 421);
            this.tscMain.TabIndex = 3;
            this.tscMain.Text = "toolStripContainer1";
            // 
            // tscMain.TopToolStripPanel
            // 
            this.tscMain.TopToolStripPanel.Controls.Add(this.bdNavigator);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.cboDugTeam);
            this.splitContainer1.Panel1.Controls.Add(this.chkDugTeam);
            this.splitContainer1.Panel1.Controls.Add(this.dtpDugDateTo);
            this.splitContainer1.Panel1.Controls.Add(this.chkDugDateTo);
            this.splitContainer1.Panel1.Controls.Add(this.chkDugDateFrom);
            this.splitContainer1.Panel1.Controls.Add(this.dtpDugDateFrom);
            this.splitContainer1.Panel1.Controls.Add(this.chkDugTaskType);
            this.splitContainer1.Panel1.Controls.Add(this.cboDugTaskType);
            this.splitContainer1.Panel1.Controls.Add(this.chkIsChecked);
            this.splitContainer1.Panel1.Controls.Add(this.cboIsChecked);
            this.splitContainer1.Panel1.Controls.Add(this.chkDugFaceName);
            this.splitContainer1.Panel1.Controls.Add(this.cboDugFaceName);
            this.splitContainer1.Panel1.Controls.Add(this.chkDugStatus);
            this.splitContainer1.Panel1.Controls.Add(this.cboDugStatus);
            this.splitContainer1.Panel1.Controls.Add(this.cboDugType);
            this.splitContainer1.Panel1.Controls.Add(this.chkDugType);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvDugLog);
            this.splitContainer1.Size = new System.Drawing.Size(820, 396);
            this.splitContainer1.SplitterDistance = 55;
            this.splitContainer1.TabIndex = 24;
            // 
            // dgvDugLog
            // 
            this.dgvDugLog.AllowUserToAddRows = false;
            this.dgvDugLog.AllowUserToDeleteRows = false;
            this.dgvDugLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDugLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDugLog.Location = new System.Drawing.Point(0, 0);
            this.dgvDugLog.Name = "dgvDugLog";
            this.dgvDugLog.RowTemplate.Height = 23;
            this.dgvDugLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDugLog.Size = new System.Drawing.Size(818, 335);
            this.dgvDugLog.TabIndex = 0;
            // 
            // cboDugType
            // 
            this.cboDugType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDugType.DropDownWidth = 150;
            this.cboDugType.FormattingEnabled = true;
            this.cboDugType.Items.AddRange(new object[] {
            "煤巷掘进",
            "石门掘进"});
            this.cboDugType.Location = new System.Drawing.Point(91, 5);
            this.cboDugType.Name = "cboDugType";
            this.cboDugType.Size = new System.Drawing.Size(98, 20);
            this.cboDugType.TabIndex = 5;
            // 
            // chkDugType
            // 
            this.chkDugType.AutoSize = true;
            this.chkDugType.Location = new System.Drawing.Point(6, 6);
            this.chkDugType.Name = "chkDugType";
            this.chkDugType.Size = new System.Drawing.Size(84, 16);
            this.chkDugType.TabIndex = 4;
            this.chkDugType.Text = "掘进面类型";
            this.chkDugType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDugType.UseVisualStyleBackColor = true;
            this.chkDugType.CheckedChanged += new System.EventHandler(this.chkDugType_CheckedChanged);
            // 
            // chkDugStatus
            // 
            this.chkDugStatus.AutoSize = true;
            this.chkDugStatus.Location = new System.Drawing.Point(203, 6);
            this.chkDugStatus.Name = "chkDugStatus";
            this.chkDugStatus.Size = new System.Drawing.Size(72, 16);
            this.chkDugStatus.TabIndex = 6;
            this.chkDugStatus.Text = "掘进状态";
            this.chkDugStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDugStatus.UseVisualStyleBackColor = true;
            this.chkDugStatus.CheckedChanged += new System.EventHandler(this.chkDugStatus_CheckedChanged);
            // 
            // cboDugStatus
            // 
            this.cboDugStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDugStatus.DropDownWidth = 150;
            this.cboDugStatus.FormattingEnabled = true;
            this.cboDugStatus.Location = new System.Drawing.Point(281, 5);
            this.cboDugStatus.Name = "cboDugStatus";
            this.cboDugStatus.Size = new System.Drawing.Size(107, 20);
            this.cboDugStatus.TabIndex = 7;
            // 
            // chkDugFaceName
            // 
            this.chkDugFaceName.AutoSize = true;
            this.chkDugFaceName.Location = new System.Drawing.Point(401, 6);
            this.chkDugFaceName.Name = "chkDugFaceName";
            this.chkDugFaceName.Size = new System.Drawing.Size(84, 16);
            this.chkDugFaceName.TabIndex = 8;
            this.chkDugFaceName.Text = "掘进面名称";
            this.chkDugFaceName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDugFaceName.UseVisualStyleBackColor = true;
            this.chkDugFaceName.CheckedChanged += new System.EventHandler(this.chkDugFaceName_CheckedChanged);
            // 
            // cboDugFaceName
            // 
            this.cboDugFaceName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDugFaceName.DropDownWidth = 150;
            this.cboDugFaceName.FormattingEnabled = true;
            this.cboDugFaceName.Location = new System.Drawing.Point(492, 5);
            this.cboDugFaceName.Name = "cboDugFaceName";
            this.cboDugFaceName.Size = new System.Drawing.Size(108, 20);
            this.cboDugFaceName.TabIndex = 9;
            // 
            // chkIsChecked
            // 
            this.chkIsChecked.AutoSize = true;
            this.chkIsChecked.Location = new System.Drawing.Point(619, 6);
            this.chkIsChecked.Name = "chkIsChecked";
            this.chkIsChecked.Size = new System.Drawing.Size(72, 16);
            this.chkIsChecked.TabIndex = 17;
            this.chkIsChecked.Text = "是否校验";
            this.chkIsChecked.UseVisualStyleBackColor = true;
            this.chkIsChecked.CheckedChanged += new System.EventHandler(this.chkIsChecked_CheckedChanged);
            // 
            // cboIsChecked
            // 
            this.cboIsChecked.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboIsChecked.DropDownWidth = 150;
            this.cboIsChecked.FormattingEnabled = true;
            this.cboIsChecked.Location = new System.Drawing.Point(705, 5);
            this.cboIsChecked.Name = "cboIsChecked";
            this.cboIsChecked.Size = new System.Drawing.Size(110, 20);
            this.cboIsChecked.TabIndex = 18;
            // 
            // chkDugTaskType
            // 
            this.chkDugTaskType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkDugTaskType.AutoSize = true;
            this.chkDugTaskType.Location = new System.Drawing.Point(203, 33);
            this.chkDugTaskType.Name = "chkDugTaskType";
            this.chkDugTaskType.Size = new System.Drawing.Size(72, 16);
            this.chkDugTaskType.TabIndex = 19;
            this.chkDugTaskType.Text = "当班作业";
            this.chkDugTaskType.UseVisualStyleBackColor = true;
            this.chkDugTaskType.CheckedChanged += new System.EventHandler(this.chkDugTaskType_CheckedChanged);
            // 
            // cboDugTaskType
            // 
            this.cboDugTaskType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDugTaskType.DropDownWidth = 150;
            this.cboDugTaskType.FormattingEnabled = true;
            this.cboDugTaskType.Location = new System.Drawing.Point(281, 31);
            this.cboDugTaskType.Name = "cboDugTaskType";
            this.cboDugTaskType.Size = new System.Drawing.Size(107, 20);
            this.cboDugTaskType.TabIndex = 20;
            // 
            // chkDugDateFrom
            // 
            this.chkDugDateFrom.AutoSize = true;
            this.chkDugDateFrom.Location = new System.Drawing.Point(401, 35);
            this.chkDugDateFrom.Name = "chkDugDateFrom";
            this.chkDugDateFrom.Size = new System.Drawing.Size(84, 16);
            this.chkDugDateFrom.TabIndex = 22;
            this.chkDugDateFrom.Text = "掘进日期从";
            this.chkDugDateFrom.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkDugDateFrom.UseVisualStyleBackColor = true;
            this.chkDugDateFrom.CheckedChanged += new System.EventHandler(this.chkDugDateFrom_CheckedChanged);
            // 
            // dtpDugDateFrom
            // 
            this.dtpDugDateFrom.Location = new System.Drawing.Point(492, 31);
            this.dtpDugDateFrom.Name = "dtpDugDateFrom";
            this.dtpDugDateFrom.Size = new System.Drawing.Size(108, 21);
            this.dtpDugDateFrom.TabIndex = 21;
            this.dtpDugDateFrom.Value = new System.DateTime(2006, 4, 4, 0, 0, 0, 0);
            // 
            // chkDugDateTo
            // 
            this.chkDugDateTo.AutoSize = true;
            this.chkDugDateTo.Location = new System.Drawing.Point(619, 35);
            this.chkDugDateTo.Name = "chkDugDateTo";
            this.chkDugDateTo.Size = new System.Drawing.Size(84, 16);
            this.chkDugDateTo.TabIndex = 23;
            this.chkDugDateTo.Text = "掘进日期到";
            this.chkDugDateTo.UseVisualStyleBackColor = true;
            this.chkDugDateTo.CheckedChanged += new System.EventHandler(this.chkDugDateTo_CheckedChanged);
            // 
            // dtpDugDateTo
            // 
            this.dtpDugDateTo.Location = new System.Drawing.Point(705, 31);
            this.dtpDugDateTo.Name = "dtpDugDateTo";
            this.dtpDugDateTo.Size = new System.Drawing.Size(109, 21);
            this.dtpDugDateTo.TabIndex = 24;
            // 
            // cboDugTeam
            // 
            this.cboDugTeam.DropDownWidth = 150;
            this.cboDugTeam.FormattingEnabled = true;
            this.cboDugTeam.Location = new System.Drawing.Point(91, 31);
            this.cboDugTeam.Name = "cboDugTeam";
            this.cboDugTeam.Size = new System.Drawing.Size(96, 20);
            this.cboDugTeam.TabIndex = 30;
            // 
            // chkDugTeam
            // 
            this.chkDugTeam.AutoSize = true;
            this.chkDugTeam.Location = new System.Drawing.Point(6, 33);
            this.chkDugTeam.Name = "chkDugTeam";
            this.chkDugTeam.Size = new System.Drawing.Size(84, 16);
            this.chkDugTeam.TabIndex = 29;
            this.chkDugTeam.Text = "掘进队名称";
            this.chkDugTeam.UseVisualStyleBackColor = true;
            this.chkDugTeam.CheckedChanged += new System.EventHandler(this.chkDugTeam_CheckedChanged);
            // 
            // frmQueryDugLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 421);
            this.Controls.Add(this.tscMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmQueryDugLog";
            this.ShowIcon = false;
            this.TabText = "查询掘进工作面进尺";
            this.Text = "查询掘进工作面进尺";
            this.Load += new System.EventHandler(this.frmQueryDugLog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bdNavigator)).EndInit();
            this.bdNavigator.ResumeLayout(false);
            this.bdNavigator.PerformLayout();
            this.tscMain.ContentPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.PerformLayout();
            this.tscMain.ResumeLayout(false);
            this.tscMain.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDugLog)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingNavigator bdNavigator;
        private System.Windows.Forms.ToolStripButton btnQry;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ToolStripButton btnExport;
        private System.Windows.Forms.ToolStripButton btnPrintView;
        private System.Windows.Forms.ToolStripButton btnColHeader;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbExit;
        private System.Windows.Forms.ToolStripContainer tscMain;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.CheckBox chkDugFaceName;
        private System.Windows.Forms.ComboBox cboDugFaceName;
        private System.Windows.Forms.CheckBox chkDugStatus;
        private System.Windows.Forms.ComboBox cboDugStatus;
        private System.Windows.Forms.ComboBox cboDugType;
        private System.Windows.Forms.CheckBox chkDugType;
        private System.Windows.Forms.DataGridView dgvDugLog;
        private System.Windows.Forms.DateTimePicker dtpDugDateTo;
        private System.Windows.Forms.CheckBox chkDugDateTo;
        private System.Windows.Forms.CheckBox chkDugDateFrom;
        private System.Windows.Forms.DateTimePicker dtpDugDateFrom;
        private System.Windows.Forms.CheckBox chkDugTaskType;
        private System.Windows.Forms.ComboBox cboDugTaskType;
        private System.Windows.Forms.CheckBox chkIsChecked;
        private System.Windows.Forms.ComboBox cboIsChecked;
        private System.Windows.Forms.ComboBox cboDugTeam;
        private System.Windows.Forms.CheckBox chkDugTeam;

    }
}
