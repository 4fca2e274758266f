/*
 * Shows coal-face advance log records in a dockable window and lets the user filter them by work
 * face, coal team and date range. The constructor builds the controls and fills the two filter
 * combo boxes from the face and team tables, recording each name's ID. It then loads every log row
 * through ExecSql into the shared BindingSource that feeds both the grid and the navigator. The
 * query button rebuilds the same three-table join with parameterised conditions from the checked
 * filters and rebinds the result. Export, print preview and column selection pass the grid to
 * shared report helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using WeifenLuo.WinFormsUI.Docking;

using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.CommonLib.SimpleReport;
using IXVOTEC.MSRP.CommonLib;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// Derives from DockContent so it can be hosted as a docked tab; the TabText set in
    /// InitializeComponent is the tab caption.
    /// </summary>
    public class frmQueryCoalLog :DockContent
    {
        /// <summary>
        /// Owns the BindingNavigator, which is created with this container, so Dispose releases it
        /// through this field.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer spcMain;
        private System.Windows.Forms.DataGridView dgvCoalLog;
        private System.Windows.Forms.BindingNavigator bdNavigator;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ToolStripContainer tscMain;
        private System.Windows.Forms.ToolStripButton btnQry;
        private System.Windows.Forms.ToolStripButton tspExit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripButton tspExport;
        private System.Windows.Forms.ToolStripButton tspPrintView;
        private System.Windows.Forms.ToolStripButton tspFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.CheckBox chkCoalDateTo;
        private System.Windows.Forms.DateTimePicker dtpCoalDateTo;
        private System.Windows.Forms.CheckBox chkCoalDateFrom;
        private System.Windows.Forms.DateTimePicker dtpCoalDateFrom;
        private System.Windows.Forms.CheckBox chkCoalTeam;
        private System.Windows.Forms.ComboBox cmbCoalTeam;
        private System.Windows.Forms.CheckBox chkWorkFace;
        private System.Windows.Forms.ComboBox cboWorkFace;

        //工作面字典
        private SortedList<string, string> m_CoalFaceNameAndID = new SortedList<string, string>();
        //采煤队字典
        private SortedList<string, string> m_CoalTeamNameAndID = new SortedList<string, string>();
        //绑定数据源
        private BindingSource BDS = new BindingSource();
        /// <summary>
        /// Replaced whole by each load in BindDataGrid and btnQry_Click, so it always holds only
        /// the most recent result set, in a table named "CoalLog".
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// Row count of the last loaded "CoalLog" table, refreshed after every successful load.
        /// </summary>
        private int m_rowcount = 0;

        /// <summary>
        /// InitializeComponent must run first because InitFormUI reads and binds the controls it
        /// creates.
        /// </summary>
        public frmQueryCoalLog()
        {
            InitializeComponent();
            InitFormUI();
        }

        /// <summary>
        /// Releases the components container (and with it the navigator); the base call disposes
        /// the child controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Builds the layout: filters in the top split panel, grid in the bottom, and two tool
        /// strips in the container's top panel. The navigator's count, position, add and delete
        /// items are set to null, so only its four move buttons drive BDS.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQueryCoalLog));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnQry = new System.Windows.Forms.ToolStripButton();
            this.spcMain = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgvCoalLog = new System.Windows.Forms.DataGridView();
            this.bdNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tspExport = new System.Windows.Forms.ToolStripButton();
            this.tspPrintView = new System.Windows.Forms.ToolStripButton();
            this.tspFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tspExit = new System.Windows.Forms.ToolStripButton();
            this.tscMain = new System.Windows.Forms.ToolStripContainer();
            this.chkWorkFace = new System.Windows.Forms.CheckBox();
            this.cboWorkFace = new System.Windows.Forms.ComboBox();
            this.chkCoalTeam = new System.Windows.Forms.CheckBox();
            this.cmbCoalTeam = new System.Windows.Forms.ComboBox();
            this.chkCoalDateFrom = new System.Windows.Forms.CheckBox();
            this.dtpCoalDateFrom = new System.Windows.Forms.DateTimePicker();
            this.chkCoalDateTo = new System.Windows.Forms.CheckBox();
            this.dtpCoalDateTo = new System.Windows.Forms.DateTimePicker();
            this.toolStrip1.SuspendLayout();
            this.spcMain.Panel1.SuspendLayout();
            this.spcMain.Panel2.SuspendLayout();
            this.spcMain.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCoalLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdNavigator)).BeginInit();
            this.bdNavigator.SuspendLayout();
            this.tscMain.ContentPanel.SuspendLayout();
            this.tscMain.TopToolStripPanel.SuspendLayout();
            this.tscMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnQry});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(59, 25);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnQry
            // 
            this.btnQry.Image = MsrpAdvManage.AdvManage.查询;
            this.btnQry.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnQry.Name = "btnQry";
            this.btnQry.Size = new System.Drawing.Size(49, 22);
            this.btnQry.Text = "查询";
            this.btnQry.Click += new System.EventHandler(this.btnQry_Click);
            // 
            // spcMain
            // 
            this.spcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spcMain.Location = new System.Drawing.Point(0, 0);
            this.spcMain.Name = "spcMain";
            this.spcMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spcMain.Panel1
            // 
            this.spcMain.Panel1.Controls.Add(this.groupBox1);
            // 
            // spcMain.Panel2
            // 
            this.spcMain.Panel2.Controls.Add(this.dgvCoalLog);
            this.spcMain.Size = new System.Drawing.Size(918, 552);
            this.spcMain.SplitterDistance = 37;
            this.spcMain.TabIndex = 11;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkCoalDateTo);
            this.groupBox1.Controls.Add(this.dtpCoalDateTo);
            this.groupBox1.Controls.Add(this.chkCoalDateFrom);
            this.groupBox1.Controls.Add(this.dtpCoalDateFrom);
            this.groupBox1.Controls.Add(this.chkCoalTeam);
            this.groupBox1.Controls.Add(this.cmbCoalTeam);
            this.groupBox1.Controls.Add(this.chkWorkFace);
            this.groupBox1.Controls.Add(this.cboWorkFace);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(918, 37);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询条件";
            // 
            // dgvCoalLog
            // 
            this.dgvCoalLog.AllowUserToAddRows = false;
            this.dgvCoalLog.AllowUserToDeleteRows = false;
            this.dgvCoalLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCoalLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCoalLog.Location = new System.Drawing.Point(0, 0);
            this.dgvCoalLog.MultiSelect = false;
            this.dgvCoalLog.Name = "dgvCoalLog";
            this.dgvCoalLog.ReadOnly = true;
            this.dgvCoalLog.RowTemplate.Height = 23;
            this.dgvCoalLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCoalLog.Size = new System.Drawing.Size(918, 511);
            this.dgvCoalLog.TabIndex = 0;
            // 
            // bdNavigator
            // 
            this.bdNavigator.AddNewItem = null;
            this.bdNavigator.CountItem = null;
            this.bdNavigator.DeleteItem = null;
            this.bdNavigator.Dock = System.Windows.Forms.DockStyle.None;
            this.bdNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.tspExport,
            this.tspPrintView,
            this.tspFilter,
            this.toolStripSeparator1,
            this.tspExit});
            this.bdNavigator.Location = new System.Drawing.Point(62, 0);
            this.bdNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bdNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bdNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bdNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bdNavigator.Name = "bdNavigator";
            this.bdNavigator.PositionItem = null;
            this.bdNavigator.Size = new System.Drawing.Size(334, 25);
            this.bdNavigator.TabIndex = 12;
            this.bdNavigator.Text = "bindingNavigator1";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "移到第一条记录";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "移到上一条记录";
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "移到下一条记录";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "移到最后一条记录";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tspExport
            // 
            this.tspExport.Image = MsrpAdvManage.AdvManage.导出;
            this.tspExport.ImageTransparentColor = System.Drawing.Color.Silver;
            this.tspExport.Name = "tspExport";
            this.tspExport.Size = new System.Drawing.Size(49, 22);
            this.tspExport.Text = "导出";
            this.tspExport.Click += new System.EventHandler(this.tspExport_Click);
            // 
            // tspPrintView
            // 
            this.tspPrintView.Image = MsrpAdvManage.AdvManage.打印预览;
            this.tspPrintView.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tspPrintView.Name = "tspPrintView";
            this.tspPrintView.Size = new System.Drawing.Size(73, 22);
            this.tspPrintView.Text = "打印预览";
            this.tspPrintView.Click += new System.EventHandler(this.tspPrintView_Click);
            // 
            // tspFilter
            // 
            this.tspFilter.Image = MsrpAdvManage.AdvManage.表头;
            this.tspFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspFilter.Name = "tspFilter";
            this.tspFilter.Size = new System.Drawing.Size(49, 22);
            this.tspFilter.Text = "表头";
            this.tspFilter.Click += new System.EventHandler(this.tspFilter_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tspExit
            // 
            this.tspExit.Image = MsrpAdvManage.AdvManage.退出;
            this.tspExit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tspExit.Name = "tspExit";
            this.tspExit.Size = new System.Drawing.Size(49, 22);
            this.tspExit.Text = "退出";
            this.tspExit.Click += new System.EventHandler(this.tspExit_Click);
            // 
            // tscMain
            // 
            this.tscMain.BottomToolStripPanelVisible = false;
            // 
            // tscMain.ContentPanel
            // 
            this.tscMain.ContentPanel.Controls.Add(this.spcMain);
            this.tscMain.ContentPanel.Size = new System.Drawing.Size(918, 552);
            this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscMain.LeftToolStripPanelVisible = false;
            this.tscMain.Location = new System.Drawing.Point(0, 0);
            this.tscMain.Name = "tscMain";
            this.tscMain.RightToolStripPanelVisible = false;
            this.tscMain.Size = new System.Drawing.Size(918, 577);
            this.tscMain.TabIndex = 13;
            this.tscMain.Text = "toolStripContainer1";
            // 
            // tscMain.TopToolStripPanel
            // 
            this.tscMain.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.tscMain.TopToolStripPanel.Controls.Add(this.bdNavigator);
            // 
            // chkWorkFace
            // 
            this.chkWorkFace.AutoSize = true;
            this.chkWorkFace.Location = new System.Drawing.Point(12, 15);
            this.chkWorkFace.Name = "chkWorkFace";
            this.chkWorkFace.Size = new System.Drawing.Size(84, 16);
            this.chkWorkFace.TabIndex = 16;
            this.chkWorkFace.Text = "所属工作面";
            this.chkWorkFace.UseVisualStyleBackColor = true;
            this.chkWorkFace.CheckedChanged += new System.EventHandler(this.chkWorkFace_CheckedChanged);
            // 
            // cboWorkFace
            // 
            this.cboWorkFace.DropDownWidth = 150;
            this.cboWorkFace.FormattingEnabled = true;
            this.cboWorkFace.Location = new System.Drawing.Point(97, 13);
            this.cboWorkFace.Name = "cboWorkFace";
            this.cboWorkFace.Size = new System.Drawing.Size(99, 20);
            this.cboWorkFace.TabIndex = 17;
            // 
            // chkCoalTeam
            // 
            this.chkCoalTeam.AutoSize = true;
            this.chkCoalTeam.Location = new System.Drawing.Point(212, 15);
            this.chkCoalTeam.Name = "chkCoalTeam";
            this.chkCoalTeam.Size = new System.Drawing.Size(84, 16);
            this.chkCoalTeam.TabIndex = 18;
            this.chkCoalTeam.Text = "所属采煤队";
            this.chkCoalTeam.UseVisualStyleBackColor = true;
            this.chkCoalTeam.CheckedChanged += new System.EventHandler(this.chkCoalTeam_CheckedChanged);
            // 
            // cmbCoalTeam
            // 
            this.cmbCoalTeam.DropDownWidth = 150;
            this.cmbCoalTeam.FormattingEnabled = true;
            this.cmbCoalTeam.Location = new System.Drawing.Point(299, 13);
            this.cmbCoalTeam.Name = "cmbCoalTeam";
            this.cmbCoalTeam.Size = new System.Drawing.Size(114, 20);
            this.cmbCoalTeam.TabIndex = 19;
            // 
            // chkCoalDateFrom
            // 
            this.chkCoalDateFrom.AutoSize = true;
            this.chkCoalDateFrom.Location = new System.Drawing.Point(425, 15);
            this.chkCoalDateFrom.Name = "chkCoalDateFrom";
            this.chkCoalDateFrom.Size = new System.Drawing.Size(84, 16);
            this.chkCoalDateFrom.TabIndex = 21;
            this.chkCoalDateFrom.Text = "回采日期从";
            this.chkCoalDateFrom.UseVisualStyleBackColor = true;
            this.chkCoalDateFrom.CheckedChanged += new System.EventHandler(this.chkCoalDateFrom_CheckedChanged);
            // 
            // dtpCoalDateFrom
            // 
            this.dtpCoalDateFrom.Location = new System.Drawing.Point(513, 13);
            this.dtpCoalDateFrom.Name = "dtpCoalDateFrom";
            this.dtpCoalDateFrom.Size = new System.Drawing.Size(108, 21);
            this.dtpCoalDateFrom.TabIndex = 20;
            this.dtpCoalDateFrom.Value = new System.DateTime(2006, 4, 4, 0, 0, 0, 0);
            // 
            // chkCoalDateTo
            // 
            this.chkCoalDateTo.AutoSize = true;
            this.chkCoalDateTo.Location = new System.Drawing.Point(633, 15);
            this.chkCoalDateTo.Name = "chkCoalDateTo";
            this.chkCoalDateTo.Size = new System.Drawing.Size(84, 16);
            this.chkCoalDateTo.TabIndex = 22;
            this.chkCoalDateTo.Text = "回采日期到";
            this.chkCoalDateTo.UseVisualStyleBackColor = true;
            this.chkCoalDateTo.CheckedChanged += new System.EventHandler(this.chkCoalDateTo_CheckedChanged);
            // 
            // dtpCoalDateTo
            // 
            this.dtpCoalDateTo.Location = new System.Drawing.Point(719, 13);
            this.dtpCoalDateTo.Name = "dtpCoalDateTo";
            this.dtpCoalDateTo.Size = new System.Drawing.Size(122, 21);
            this.dtpCoalDateTo.TabIndex = 23;
            // 
            // frmQueryCoalLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(918, 577);
            this.Controls.Add(this.tscMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmQueryCoalLog";
            this.ShowIcon = false;
            this.TabText = "查询采煤工作面进尺";
            this.Text = "查询采煤工作面进尺";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.spcMain.Panel1.ResumeLayout(false);
            this.spcMain.Panel2.ResumeLayout(false);
            this.spcMain.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCoalLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdNavigator)).EndInit();
            this.bdNavigator.ResumeLayout(false);
            this.bdNavigator.PerformLayout();
            this.tscMain.ContentPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.PerformLayout();
            this.tscMain.ResumeLayout(false);
            this.tscMain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 界面初始化
        /// </summary>
        public void InitFormUI()
        {
            // Each filter input starts disabled to match its unchecked box. BindDataGrid must run
            // before InitDGView because the grid's columns only exist once it is bound. Any
            // exception from these steps ends initialization without a message.
            try
            {
                cboWorkFace.Enabled = false;
                cmbCoalTeam.Enabled = false;
                dtpCoalDateFrom.Enabled = false;
                dtpCoalDateTo.Enabled = false;
                //加载工作面
                bool re = BindCoalFace(cboWorkFace);
                // A failed face load returns at once, so the teams, the default date and the grid
                // are never loaded.
                if (re == false)
                {
                    MessageBox.Show("加载工作面数据出错", "加载工作面", MessageBoxButtons.OK);
                    return;
                }

                // Only reached after the faces loaded; a failure here likewise leaves the grid
                // unbound.
                re = BindCoalTeam(cmbCoalTeam);
                if (re == false)
                {
                    MessageBox.Show("加载采煤队数据出错", "加载采煤队", MessageBoxButtons.OK);
                    return;
                }

                //设为当前日期
                dtpCoalDateFrom.Value = WFMDBUtil.GetServerDateTime();
                //绑定数据格
                BindDataGrid();
                //格式化数据格
                InitDGView();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 绑定工作面
        /// </summary>
        /// <param name="pComboBox"></param>
        /// <returns></returns>
        private bool BindCoalFace(ComboBox pComboBox)
        {
            try
            {
                // Only the combo items are cleared; the name-to-ID dictionary keeps earlier
                // entries, and repeated names are skipped below.
                pComboBox.Items.Clear();
                string strTableName = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalFace);
                string sqlStr = "Select CoalFaceID,CoalFaceName From " + strTableName;

                // Each call opens its own connection, which the using block closes even when
                // reading throws.
                using (SqlConnection myConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    myConn.Open();
                    SqlCommand myCmd = new SqlCommand(sqlStr, myConn);
                    SqlDataReader myRead = myCmd.ExecuteReader();
                    while (myRead.Read())
                    {
                        // The face ID is read as text, so the first column must be a string type
                        // or GetString throws and the method returns false.
                        string strID = myRead.GetString(0);
                        string strName = myRead.GetString(1);
                        pComboBox.Items.Add(strName);
                        // The combo gets every name, but the dictionary keeps only the first ID
                        // per name. For example, rows ("F1","East") and ("F2","East") show "East"
                        // twice, and both map to "F1".
                        if (!m_CoalFaceNameAndID.Keys.Contains(strName))
                        {
                            m_CoalFaceNameAndID.Add(strName, strID);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a column type mismatch, is reported to InitFormUI only as
                // false.
                return false;
            }

        }

        /// <summary>
        /// 绑定采煤队
        /// </summary>
        /// <param name="pComboBox"></param>
        /// <returns></returns>
        private bool BindCoalTeam(ComboBox pComboBox)
        {
            try
            {
                pComboBox.Items.Clear();
                string strTableName = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalTeam);
                string sqlStr = "Select CoalTeamID,CoalTeamName From " + strTableName;

                using (SqlConnection myConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    myConn.Open();
                    SqlCommand myCmd = new SqlCommand(sqlStr, myConn);
                    SqlDataReader myRead = myCmd.ExecuteReader();
                    while (myRead.Read())
                    {
                        // The team ID is read as an int and stored as text; btnQry_Click converts
                        // it back to int for the parameter.
                        string strID = myRead.GetInt32(0).ToString();
                        string strName = myRead.GetString(1);
                        pComboBox.Items.Add(strName);
                        if (!m_CoalTeamNameAndID.Keys.Contains(strName))
                        {
                            m_CoalTeamNameAndID.Add(strName, strID);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 退出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tspExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 条件事件
        private void chkWorkFace_CheckedChanged(object sender, EventArgs e)
        {
            // These handlers only toggle Enabled; btnQry_Click decides which filters apply from
            // each box's Checked state.
            cboWorkFace.Enabled = chkWorkFace.Checked;
        }

        private void chkCoalTeam_CheckedChanged(object sender, EventArgs e)
        {
            cmbCoalTeam.Enabled = chkCoalTeam.Checked;
        }

        private void chkCoalDateFrom_CheckedChanged(object sender, EventArgs e)
        {
            dtpCoalDateFrom.Enabled = chkCoalDateFrom.Checked;
        }

        private void chkCoalDateTo_CheckedChanged(object sender, EventArgs e)
        {
            dtpCoalDateTo.Enabled = chkCoalDateTo.Checked;
        }
        #endregion

        #region 绑定数据格
        /// <summary>
        /// 绑定数据格
        /// </summary>
        private void BindDataGrid()
        {
            try
            {
                // Physical table names come from the layer lookup, so the same query text works
                // for whatever names ZipClassName returns.
                string strCoalLog_Layer = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalLog);
                string strCoalClass_Layer = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalClass);
                string strCoalFace_Layer = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalFace);

                // The inner join drops log rows without a matching class or face, and rows come
                // newest first. MTunLength is converted to float under its own alias, so the grid
                // column keeps the same name.
                string sqlStr = @"SELECT a.CoalLogID,c.CoalFaceName,a.CoalDate,a.CoalClassID,b.CoalClassName,b.CoalTeamID,a.CoalFaceID,Convert(Float,a.MTunLength,0) as MTunLength,a.WTunLength ,a.TotalMLength,a.TotalWLength FROM "
           + strCoalLog_Layer + " a, " + strCoalClass_Layer + " b, " + strCoalFace_Layer + @" c WHERE a.CoalClassID=b.CoalClassID  AND a.CoalFaceID=c.CoalFaceID  ORDER BY a.CoalDate Desc";
                // Uses ExecSql without parameters; the table name "CoalLog" must match the lookups
                // in the next lines.
                ds = ExecSql(sqlStr, "CoalLog");
                // Grid and navigator share one BindingSource, so the move buttons change the
                // grid's current row.
                BDS.DataSource = ds.Tables["CoalLog"];
                dgvCoalLog.DataSource = BDS;
                bdNavigator.BindingSource = BDS;
                m_rowcount = ds.Tables["CoalLog"].Rows.Count;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <param name="tbName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private DataSet ExecSql(string sqlStr, string tbName, params SqlParameter[] parameters)
        {
            // Every query opens a fresh connection from the shared configuration string.
            string connStr = MSRPBaseConfig.Instance.MSRPDBConnString;
            DataSet ds = new DataSet();

            try
            {
                using (SqlConnection myConn = new SqlConnection(connStr))
                {
                    myConn.Open();
                    using (SqlDataAdapter myData = new SqlDataAdapter(sqlStr, myConn))
                    {
                        // A params array is never null when called normally, but it may be empty,
                        // as in BindDataGrid; the check covers both cases.
                        if (parameters != null && parameters.Length > 0)
                        {
                            myData.SelectCommand.Parameters.AddRange(parameters);
                        }
                        // Fill names the new table tbName, which is how callers find it in the
                        // returned DataSet.
                        myData.Fill(ds, tbName);
                    }
                }
                return ds;
            }
            catch
            {
                MessageBox.Show("执行SQL命令出错，请检查后再执行！");
                // The user sees a generic message, and the caller receives null instead of a
                // DataSet.
                return null;
            }
        }
        #endregion
        /// <summary>
        /// 格式化数据格
        /// </summary>
        private void InitDGView()
        {
            // Columns are looked up by the SQL aliases, which exist only because
            // AutoGenerateColumns created them from the bound table; a renamed alias throws here.
            dgvCoalLog.ReadOnly = true;
            // ID columns stay in the bound rows but are hidden from view, export and print.
            dgvCoalLog.Columns["CoalLogID"].Visible = false;
            dgvCoalLog.Columns["CoalLogID"].HeaderText = "日志编号";
            dgvCoalLog.Columns["CoalLogID"].Width = 80;

            dgvCoalLog.Columns["CoalDate"].HeaderText = "回采日期";
            dgvCoalLog.Columns["CoalDate"].Width = 120;

            dgvCoalLog.Columns["CoalClassID"].Visible = false;
            dgvCoalLog.Columns["CoalClassID"].HeaderText = "采煤班编号";
            dgvCoalLog.Columns["CoalClassID"].Width = 100;

            dgvCoalLog.Columns["CoalClassName"].HeaderText = "采煤班次";
            dgvCoalLog.Columns["CoalClassName"].Width = 80;

            dgvCoalLog.Columns["CoalTeamID"].HeaderText = "采煤队编号";
            dgvCoalLog.Columns["CoalTeamID"].Visible = false;
            dgvCoalLog.Columns["CoalTeamID"].Width = 100;

            dgvCoalLog.Columns["CoalFaceID"].HeaderText = "采煤面编码";
            dgvCoalLog.Columns["CoalFaceID"].Visible = false;
            dgvCoalLog.Columns["CoalFaceID"].Width = 100;

            dgvCoalLog.Columns["CoalFaceName"].HeaderText = "采煤工作面名称";
            dgvCoalLog.Columns["CoalFaceName"].Width = 140;

            dgvCoalLog.Columns["MTunLength"].HeaderText = "当班运输巷头推进度";
            dgvCoalLog.Columns["MTunLength"].Width = 140;
            // The "0.00" format applies to numeric cell values; for example, 3.456 displays as
            // 3.46 and 2 as 2.00.
            dgvCoalLog.Columns["MTunLength"].DefaultCellStyle.Format = "0.00";//保留两位小数
            dgvCoalLog.Columns["MTunLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dgvCoalLog.Columns["WTunLength"].HeaderText = "当班回风巷头推进度";
            dgvCoalLog.Columns["WTunLength"].Width = 140;
            dgvCoalLog.Columns["WTunLength"].DefaultCellStyle.Format = "0.00";//保留两位小数
            dgvCoalLog.Columns["WTunLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dgvCoalLog.Columns["TotalWLength"].HeaderText = "回风巷总推进度";
            dgvCoalLog.Columns["TotalWLength"].Width = 140;
            dgvCoalLog.Columns["TotalWLength"].DefaultCellStyle.Format = "0.00";//保留两位小数
            dgvCoalLog.Columns["TotalWLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dgvCoalLog.Columns["TotalMLength"].HeaderText = "运输巷总推进度";
            dgvCoalLog.Columns["TotalMLength"].Width = 140;
            dgvCoalLog.Columns["TotalMLength"].DefaultCellStyle.Format = "0.00";//保留两位小数
            dgvCoalLog.Columns["TotalMLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        #region 查询数据
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQry_Click(object sender, EventArgs e)
        {
            try
            {
                // The base condition is always true for non-empty IDs and lets every optional
                // clause below start with AND.
                string strSqlCondition = "A.CoalFaceID<>''";
                List<SqlParameter> parameters = new List<SqlParameter>();
                // Both a checked box and a selected item are required; checking the box without
                // choosing a team leaves the team filter out.
                if (chkCoalTeam.Checked && cmbCoalTeam.SelectedIndex != -1)
                {
                    string coalTeamName = cmbCoalTeam.Text;
                    // The displayed name is mapped back to the ID recorded in BindCoalTeam, then
                    // converted to int to match the team ID's type.
                    string coalTeamID = m_CoalTeamNameAndID[coalTeamName];
                    int TeamID = Convert.ToInt32(coalTeamID);
                    strSqlCondition += " and B.CoalTeamID = @CoalTeamID";
                    parameters.Add(new SqlParameter("@CoalTeamID", TeamID));
                }
                if (chkCoalDateFrom.Checked)
                {
                    strSqlCondition += " AND A.CoalDate>=@CoalDateFrom";
                    // Date removes the time of day, so From includes the whole chosen day, and To
                    // below compares against midnight of its day.
                    parameters.Add(new SqlParameter("@CoalDateFrom", dtpCoalDateFrom.Value.Date));
                }
                if (chkCoalDateTo.Checked)
                {
                    strSqlCondition += " AND A.CoalDate<=@CoalDateTo";
                    parameters.Add(new SqlParameter("@CoalDateTo", dtpCoalDateTo.Value.Date));
                }
                // The face filter uses the string ID stored by BindCoalFace and needs a selection,
                // just as the team filter does.
                if (chkWorkFace.Checked && cboWorkFace.SelectedIndex != -1)
                {
                    string strFaceName = cboWorkFace.Text;
                    string faceID = m_CoalFaceNameAndID[strFaceName];
                    strSqlCondition += " And A.CoalFaceID=@CoalFaceID";
                    parameters.Add(new SqlParameter("@CoalFaceID", faceID));
                }

                string strCoalLog_Layer = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalLog);
                string strCoalClass_Layer = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalClass);
                string strCoalFace_Layer = ZipClassName.GetLayerFullName(EnumLayerName.E_CoalFace);
                // This is the same join as BindDataGrid plus the built condition; user values
                // enter only through the @ parameters.
                string sqlStr = @"SELECT a.CoalLogID,c.CoalFaceName,a.CoalDate,a.CoalClassID,b.CoalClassName,b.CoalTeamID,a.CoalFaceID,Convert(Float,a.MTunLength,0) as MTunLength,a.WTunLength ,a.TotalMLength,a.TotalWLength FROM "
                    + strCoalLog_Layer + " a, " + strCoalClass_Layer + " b, " + strCoalFace_Layer + @" c WHERE a.CoalClassID=b.CoalClassID  AND a.CoalFaceID=c.CoalFaceID AND  " + strSqlCondition + " ORDER BY a.CoalDate Desc";
                // The parameter list is copied to an array so ExecSql can attach it to the
                // adapter's select command.
                ds = ExecSql(sqlStr, "CoalLog", parameters.ToArray());
                BDS.DataSource = ds.Tables["CoalLog"];
                dgvCoalLog.DataSource = BDS;
                bdNavigator.BindingSource = BDS;
                m_rowcount = ds.Tables["CoalLog"].Rows.Count;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tspExport_Click(object sender, EventArgs e)
        {
            // An empty grid skips the export helper, which receives the grid itself and its title.
            if (dgvCoalLog.RowCount > 0)
            {
                SimpleReport.ExportReport(dgvCoalLog, "工作面日志信息表");
            }
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tspPrintView_Click(object sender, EventArgs e)
        {
            // Preview runs only when the grid has rows, matching export.
            if (dgvCoalLog.RowCount > 0)
            {
                SimpleReport.PreviewReport(dgvCoalLog, "工作面日志信息表");
            }
        }
        /// <summary>
        /// 列显示过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tspFilter_Click(object sender, EventArgs e)
        {
            // The column chooser opens only when there are rows; it gets the grid and this form as
            // its owner.
            if (dgvCoalLog.RowCount > 0)
            {
                frmGrdColSelect.GridColSelect(dgvCoalLog, this);
            }
        }
    }
}
