/*
 * Queries daily dug-face log records from three joined tables and shows them in a read-only grid
 * that is docked in a larger window. The constructor runs InitFormUI, which fills the criteria
 * lists, loads every log row and formats the grid. Each criterion is a check box paired with a
 * list or date picker. btnQry_Click turns the ticked criteria into one SQL condition and passes it
 * to the filtered LoadDugLogToDataGridView overload. Both loaders rebind the shared BindingSource
 * that drives the grid and the navigator toolbar, then run InitDataGridView to set headers, widths
 * and formats again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using IXVOTEC.MSRP.SystemConfig;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.MetadataLib;
using IXVOTEC.MSRP.CommonLib.SimpleReport;
using IXVOTEC.MSRP.CommonLib;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    public partial class frmQueryDugLog : DockContent
    {
        /// <summary>
        /// Team IDs returned by LoadDugTeamToComboBox; btnQry_Click reads this list at cboDugTeam's
        /// selected index, so it must stay in the same order as the combo's items.
        /// </summary>
        private ArrayList m_ArrDugTeamID = new ArrayList();
        /// <summary>
        /// Task-type codes added in step with cboDugTaskType's items, so the combo index picks the
        /// code used in the query filter.
        /// </summary>
        private ArrayList m_ArrDugTaskType = new ArrayList();
        /// <summary>
        /// Shared by the grid and the navigator; each load swaps only its DataSource, so both
        /// controls follow the new rows together.
        /// </summary>
        private BindingSource m_BindingSource = new BindingSource();
        /// <summary>
        /// DugFaceID to name map rebuilt on every LoadDugFaceNameToComb call; the query filter
        /// itself matches on the displayed name text, not on this map.
        /// </summary>
        private SortedList<string, string> m_DugFaceIDAndName;
        //----------------------------------------------------------------------

        /// <summary>
        /// 窗体init
        /// </summary>
        public frmQueryDugLog()
        {
            // Must run before InitFormUI, which reads and fills the controls created here.
            InitializeComponent();
            //---------------------------------
            InitFormUI();
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitFormUI()
        {
            // Any exception is logged and the form stays open with whatever was filled before the
            // failure.
            try
            {
                //禁用搜索条件
                cboDugFaceName.Enabled = false;
                // Lists stay disabled until their check box is ticked; each CheckedChanged handler
                // below copies Checked into Enabled.
                cboDugStatus.Enabled = false;
                cboDugTaskType.Enabled = false;
                cboDugTeam.Enabled = false;
                cboDugType.Enabled = false;
                //---------------------------
                cboIsChecked.Enabled = false;
                // Index 0 is "否", so the default is "not checked"; btnQry_Click compares the Text
                // with "是" rather than using the index.
                cboIsChecked.Items.Add("否");
                cboIsChecked.Items.Add("是");
                cboIsChecked.SelectedIndex = 0;
                //---------------------------                
                dtpDugDateFrom.Enabled = false;
                dtpDugDateTo.Enabled = false;
                // The start date defaults to the server's clock, not the local machine's.
                dtpDugDateFrom.Value = WFMDBUtil.GetServerDateTime();
                //---------------------------
                //加载掘进面类型信息、掘进状态信息
                WFMDBUtil.LoadDugFacePurposeTypeToComboBox(cboDugType);
                // btnQry_Click uses cboDugType's index directly as the DugFaceType value and
                // cboDugStatus index 1 as finished, so the order these loaders produce is
                // significant.
                WFMDBUtil.LoadDugStatusToComboBox(cboDugStatus);
                //---------------------------
                //加载掘进队信息
                this.m_ArrDugTeamID = WFMDBUtil.LoadDugTeamToComboBox(cboDugTeam);
                //---------------------------
                cboDugTaskType.Items.Add("未知");
                // Each code follows the label added just before it, and the codes match the CASE
                // branches in both SQL loaders: for example, index 3 "打钻" maps to 4.
                this.m_ArrDugTaskType.Add(0);
                cboDugTaskType.Items.Add("掘进");
                this.m_ArrDugTaskType.Add(1);
                cboDugTaskType.Items.Add("检修");
                this.m_ArrDugTaskType.Add(2);
                cboDugTaskType.Items.Add("打钻");
                this.m_ArrDugTaskType.Add(4);
                cboDugTaskType.Items.Add("支护");
                this.m_ArrDugTaskType.Add(16);
                cboDugTaskType.Items.Add("出煤出矸");
                this.m_ArrDugTaskType.Add(32);
                cboDugTaskType.Items.Add("停工");
                this.m_ArrDugTaskType.Add(128);
                cboDugTaskType.Items.Add("其它");
                this.m_ArrDugTaskType.Add(256);
                // Index 0 ("未知", code 0) is preselected, because btnQry_Click reads
                // m_ArrDugTaskType at SelectedIndex without checking for -1.
                cboDugTaskType.SelectedIndex = 0;
                //加载掘进面名
                this.LoadDugFaceNameToComb(cboDugFaceName);
                //----------------
                LoadDugLogToDataGridView();//加载掘进日志
                //---------------
                InitDataGridView();//初始化表格
            }
            catch (Exception objEx)
            {
                // Errors are logged, not shown, so a failed load leaves the form partly filled
                // without any message.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(objEx);
            }
        }
        /// <summary>
        /// 加载掘进面名称信息
        /// </summary>
        /// <param name="pComb"></param>
        private bool LoadDugFaceNameToComb(ComboBox pComb)
        {
            try
            {
                // The list and the map are both rebuilt from scratch, so repeated calls do not
                // pile up duplicate entries from earlier loads.
                pComb.Items.Clear(); 
                m_DugFaceIDAndName = new SortedList<string, string>();
                // The physical table name is resolved at run time from the layer enum, never
                // written as a literal.
                string pDugFaceTableName = ZipClassName.GetLayerFullName(EnumLayerName.EnumStructDugFace);
                string pSql = "Select DugFaceID,DugFaceName From  " + pDugFaceTableName;
                using (SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    pConn.Open();
                    SqlCommand pComm = new SqlCommand(pSql, pConn);
                    SqlDataReader pReader = pComm.ExecuteReader();
                    while (pReader.Read())
                    {
                        // GetString needs both columns to be non-null strings; otherwise it
                        // throws, control jumps to the catch and the method returns false with the
                        // combo partly filled.
                        string strID = pReader.GetString(0);
                        string strName = pReader.GetString(1);
                        // If an ID repeats, the map keeps the first name, but the combo still gets
                        // a row for every reader row. Two rows with ID "X" give one map entry and
                        // two combo items.
                        bool bContains = m_DugFaceIDAndName.Keys.Contains(strID);
                        if (!bContains)
                            m_DugFaceIDAndName.Add(strID, strName);
                        pComb.Items.Add(strName);
                    }
                    // The first face is preselected only when rows came back; an empty table
                    // leaves SelectedIndex at -1.
                    if (pComb.Items.Count > 0)
                        pComb.SelectedIndex = 0;
                }
                // The result reports success or a logged failure; InitFormUI ignores it.
                return true;
            }
            catch (System.Exception objEx)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(objEx);
                return false;
            }
        }
        /// <summary>
        /// 查询掘进日志按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQry_Click(object sender, EventArgs e)
        {
            try
            {
                // This base clause is always present, so the filtered loader can append it after
                // its own "and" and every later clause can begin with " AND".
                string strSqlCondition = "A.DugFaceID<>''";
                // The list index itself becomes the type value: index 1 produces
                // "B.DugFaceType=1".
                if (chkDugType.Checked && cboDugType.SelectedIndex != -1)
                    strSqlCondition += " AND B.DugFaceType="+cboDugType.SelectedIndex;
                // Index 1 maps to IsFinish=1, and any other selected index maps to IsFinish=0.
                if (chkDugStatus.Checked && cboDugStatus.SelectedIndex != -1)
                    strSqlCondition += " AND B.IsFinish=" + (cboDugStatus.SelectedIndex==1?1:0);
                // The name is matched by its displayed text, with single quotes doubled inside the
                // SQL literal: "A'1" becomes 'A''1'.
                if (chkDugFaceName.Checked && cboDugFaceName.SelectedIndex != -1)
                    strSqlCondition += " AND B.DugFaceName='" + cboDugFaceName.Text.Replace("'", "''") + "'";
                // The team filter uses the parallel ID list, not the displayed team text.
                if (chkDugTeam.Checked && cboDugTeam.SelectedIndex != -1)
                    strSqlCondition += "  AND C.DugTeamID=" + m_ArrDugTeamID[cboDugTeam.SelectedIndex].ToString();
                if (chkDugDateFrom.Checked )               
                {
                    // Dates go out as yyyyMMdd text, and both bounds are inclusive; the time of
                    // day on the picker is dropped.
                    strSqlCondition += " AND A.DugDate>= '" + dtpDugDateFrom.Value.ToString("yyyyMMdd") + "'";
                }
                if (chkDugDateTo.Checked)
                {
                    strSqlCondition += " AND A.DugDate<='" + dtpDugDateTo.Value.ToString("yyyyMMdd") + "'";
                }
                // No -1 check here; InitFormUI preselects index 0 and the DropDownList style
                // prevents an empty selection.
                if (chkDugTaskType.Checked)
                    strSqlCondition += " AND A.CurTaskType=" + m_ArrDugTaskType[cboDugTaskType.SelectedIndex].ToString();
                // "否" matches both 0 and NULL, so rows whose check flag was never set count as
                // unchecked.
                if (chkIsChecked.Checked)
                {
                    if (cboIsChecked.Text == "是")
                        strSqlCondition += " AND A.IsCheck=1";
                    else
                        strSqlCondition += " AND (A.IsCheck=0 OR A.IsCheck IS NULL)";
                }
                // Load errors are caught and logged inside the loader, so the message box below
                // only covers failures while building the condition.
                LoadDugLogToDataGridView(strSqlCondition);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 加载全部掘进日志到表格
        /// </summary>
        private void LoadDugLogToDataGridView()
        {
            try
            {
                // The three table names feed aliases A (day bill), B (face) and C (class) in the
                // join below.
                string pDugDayBillTableName = ZipClassName.GetLayerFullName(EnumLayerName.EnumStructDugDayBill);
                string pDugFaceTableName = ZipClassName.GetLayerFullName(EnumLayerName.EnumStructDugFace);
                string pDugClassTableName = ZipClassName.GetLayerFullName(EnumLayerName.EnumStructDugClass);
                // Inner join via WHERE: log rows with no matching face or class are left out. The
                // CASE turns the task code into a label; NULL and 0 give "未知", and any code not
                // listed gives NULL. Rows are sorted by face, newest log ID first.
                string pSql = "SELECT A.DugLogID, A.DugDate, A.DugFaceID, B.DugFaceName, B.DugFaceType," +
                              "C.DugTeamID, C.DugClassID, C.DugClassName,A.DugLength,CASE WHEN A.CurTaskType IS NULL THEN '未知' WHEN A.CurTaskType=0 THEN '未知' " +
                              " WHEN A.CurTaskType=1 THEN '掘进' WHEN A.CurTaskType=2 THEN '检修' " +
                              " WHEN A.CurTaskType=4 THEN '打钻' " +
                              " WHEN A.CurTaskType=16 THEN '支护' WHEN A.CurTaskType=32 THEN '出煤出矸' " +
                              " WHEN A.CurTaskType=128 THEN '停工' WHEN A.CurTaskType=256 THEN '其它' END AS CurTaskType,A.TotalLength, A.IsCheck, A.CheckLength,"+
                              "B.IsFinish,A.RcdTime AS RecordTime "+
                              " FROM " + pDugDayBillTableName + " A, " + pDugFaceTableName + " B, " + pDugClassTableName + " C " +
                              " WHERE A.DugFaceID=B.DugFaceID AND A.DugClassID=C.DugClassID " +
                              " ORDER BY A.DugFaceID ASC,A.DugLogID DESC";
                // The table name passed here is the one read back on the next line.
                DataSet pDataSet = WFMDBUtil.ExecSql(pSql, "MSRP_DugLogInfo");
                m_BindingSource.DataSource = pDataSet.Tables["MSRP_DugLogInfo"];
                dgvDugLog.DataSource = m_BindingSource;
                bdNavigator.BindingSource = m_BindingSource;
                // Rebinding can regenerate the grid's columns, so headers and formats are
                // reapplied after every load.
                InitDataGridView();
            }
            catch (System.Exception objEx)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(objEx);
            }
        }
        /// <summary>
        /// 按条件加载掘进日志到表格
        /// </summary>
        /// <param name="pFilter"></param>
        private void LoadDugLogToDataGridView(string pFilter)
        {
            // Same query as the no-argument overload, with pFilter inserted before ORDER BY;
            // pFilter must be a complete boolean expression such as the one btnQry_Click builds.
            try
            {
                string pDugDayBillTableName = ZipClassName.GetLayerFullName(EnumLayerName.EnumStructDugDayBill);
                string pDugFaceTableName = ZipClassName.GetLayerFullName(EnumLayerName.EnumStructDugFace);
                string pDugClassTableName = ZipClassName.GetLayerFullName(EnumLayerName.EnumStructDugClass);
                string pSql = "SELECT A.DugLogID, A.DugDate, A.DugFaceID, B.DugFaceName, B.DugFaceType," +
                              "C.DugTeamID, C.DugClassID, C.DugClassName,A.DugLength,CASE WHEN A.CurTaskType IS NULL THEN '未知' WHEN A.CurTaskType=0 THEN '未知' " +
                              " WHEN A.CurTaskType=1 THEN '掘进' WHEN A.CurTaskType=2 THEN '检修' " +
                              " WHEN A.CurTaskType=4 THEN '打钻' " +
                              " WHEN A.CurTaskType=16 THEN '支护' WHEN A.CurTaskType=32 THEN '出煤出矸' " +
                              " WHEN A.CurTaskType=128 THEN '停工' WHEN A.CurTaskType=256 THEN '其它' END AS CurTaskType,A.TotalLength, A.IsCheck, A.CheckLength," +
                              "B.IsFinish,A.RcdTime AS RecordTime " +
                              " FROM " + pDugDayBillTableName + " A, " + pDugFaceTableName + " B, " + pDugClassTableName + " C " +
                              " WHERE A.DugFaceID=B.DugFaceID AND A.DugClassID=C.DugClassID  and  "+
                              pFilter +
                              " ORDER BY A.DugFaceID ASC,A.DugLogID DESC";
                DataSet pDataSet = WFMDBUtil.ExecSql(pSql, "MSRP_DugLogInfo");
                m_BindingSource.DataSource = pDataSet.Tables["MSRP_DugLogInfo"];
                dgvDugLog.DataSource = m_BindingSource;
                bdNavigator.BindingSource = m_BindingSource;
                InitDataGridView();
            }
            catch (System.Exception objEx)
            {
                // Failures are logged, and the grid keeps its previous rows.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(objEx);
            }
        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitDataGridView()
        {
            // Exceptions are swallowed, so a missing column name stops the remaining settings
            // without any message.
            try
            {
                // The grid is only for viewing; the designer already blocks adding and deleting
                // rows.
                dgvDugLog.ReadOnly=true;
                //--------------------------------
                dgvDugLog.Columns["DugLogID"].HeaderText = "日志编号";
                // Column names must match the SQL output names, including the alias RecordTime.
                dgvDugLog.Columns["DugLogID"].Width = 80;
                //--------------------------------
                dgvDugLog.Columns["DugDate"].HeaderText = "掘进日期";
                dgvDugLog.Columns["DugDate"].Width = 120;
                dgvDugLog.Columns["DugDate"].DefaultCellStyle.Format = "yyyy-MM-dd";
                //--------------------------------
                dgvDugLog.Columns["DugFaceID"].HeaderText   = "掘进面编码";
                // Hidden ID columns remain in the bound data and in the grid, just not on screen.
                dgvDugLog.Columns["DugFaceID"].Visible = false;
                //--------------------------------
                dgvDugLog.Columns["DugFaceName"].HeaderText = "掘进面名称";
                dgvDugLog.Columns["DugFaceName"].Width = 160;
                //--------------------------------
                dgvDugLog.Columns["DugFaceType"].HeaderText = "掘进面类型";
                dgvDugLog.Columns["DugFaceType"].Visible =false;
                //--------------------------------
                dgvDugLog.Columns["DugTeamID"].HeaderText = "掘进队编码";
                dgvDugLog.Columns["DugTeamID"].Visible =false;
                //--------------------------------
                dgvDugLog.Columns["DugClassID"].HeaderText = "掘进班编码";
                dgvDugLog.Columns["DugClassID"].Visible = false;
                //--------------------------------
                dgvDugLog.Columns["DugClassName"].HeaderText = "掘进班次";
                dgvDugLog.Columns["DugClassName"].Width = 80;
                //--------------------------------
                dgvDugLog.Columns["DugLength"].HeaderText ="当班推进度";
                dgvDugLog.Columns["DugLength"].Width = 80;
                // Two decimals: a value of 3.5 shows as 3.50, right-aligned like the other length
                // columns.
                dgvDugLog.Columns["DugLength"].DefaultCellStyle.Format = "0.00";
                dgvDugLog.Columns["DugLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                //---------------------------------
                dgvDugLog.Columns["CurTaskType"].HeaderText ="当班作业";
                dgvDugLog.Columns["CurTaskType"].Width = 130;
                //--------------------------------
                dgvDugLog.Columns["TotalLength"].HeaderText = "总推进度";
                dgvDugLog.Columns["TotalLength"].Width = 100;
                dgvDugLog.Columns["TotalLength"].DefaultCellStyle.Format = "0.00";
                dgvDugLog.Columns["TotalLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                //--------------------------------               
                dgvDugLog.Columns["IsCheck"].HeaderText = "是否校验";
                // IsCheck is shown as returned by the query, with no translation to "是" or "否".
                dgvDugLog.Columns["IsCheck"].Width = 80;
                dgvDugLog.Columns["CheckLength"].HeaderText = "校验总推进度";
                dgvDugLog.Columns["CheckLength"].Width = 100;
                dgvDugLog.Columns["CheckLength"].DefaultCellStyle.Format = "0.00";
                dgvDugLog.Columns["CheckLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                //--------------------------------
                dgvDugLog.Columns["IsFinish"].HeaderText = "是否完成";
                dgvDugLog.Columns["IsFinish"].Visible = false;
                //--------------------------------
                dgvDugLog.Columns["RecordTime"].Visible = false;
                dgvDugLog.Columns["RecordTime"].HeaderText = "记录时间";
                dgvDugLog.Columns["RecordTime"].Width = 100;
                dgvDugLog.Columns["RecordTime"].DefaultCellStyle.Format = "yyyy-MM-dd";
                //---------------------------------------------------------
                dgvDugLog.ColumnHeadersDefaultCellStyle.Alignment = 
                    System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            }
            catch (System.Exception objEx)
            {
            }
        }
        /// <summary>
        /// 使面类型条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDugType_CheckedChanged(object sender, EventArgs e)
        {
            // Only Enabled changes here; btnQry_Click decides whether to filter from Checked.
            cboDugType.Enabled = chkDugType.Checked;
        }
        /// <summary>
        /// 使面名称条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDugFaceName_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the face-name list, whose items come from LoadDugFaceNameToComb.
            cboDugFaceName.Enabled = chkDugFaceName.Checked;
        }
        /// <summary>
        /// 使是否校验条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkIsChecked_CheckedChanged(object sender, EventArgs e)
        {
            // The Yes/No list's index 0 ("否") is already selected, so ticking alone filters for
            // unchecked rows.
            cboIsChecked.Enabled = chkIsChecked.Checked;
        }
        /// <summary>
        /// 使掘进日期条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDugDateFrom_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the start date, which InitFormUI set from the server clock.
            dtpDugDateFrom.Enabled = chkDugDateFrom.Checked;
        }
        /// <summary>
        /// 使掘进状态条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDugStatus_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the status list filled by LoadDugStatusToComboBox.
            cboDugStatus.Enabled = chkDugStatus.Checked;
        }
        /// <summary>
        /// 使掘进队条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDugTeam_CheckedChanged(object sender, EventArgs e)
        {
            // cboDugTeam is not a DropDownList, but the filter reads the ID list by SelectedIndex
            // and ignores typed text.
            cboDugTeam.Enabled = chkDugTeam.Checked;
        }
        /// <summary>
        /// 使当班作业条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDugTaskType_CheckedChanged(object sender, EventArgs e)
        {
            // The task-type list keeps its preselected index 0 until the user picks another entry.
            cboDugTaskType.Enabled = chkDugTaskType.Checked;
        }
        /// <summary>
        /// 使掘进结束日期条件可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDugDateTo_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the end date; like the start date, it is compared inclusively.
            dtpDugDateTo.Enabled = chkDugDateTo.Checked;
        }
        /// <summary>
        /// 导出功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export runs only when the grid has rows, and uses the grid's current columns and
            // contents.
            if (dgvDugLog.RowCount > 0)
            {
                SimpleReport.ExportReport(dgvDugLog, "掘进面日志信息表");
            }
        }
        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintView_Click(object sender, EventArgs e)
        {
            if (dgvDugLog.RowCount > 0)
            {
                // Like export, preview is skipped for an empty grid.
                SimpleReport.PreviewReport(dgvDugLog, "掘进面日志信息表");
            }
        }
        /// <summary>
        /// 列标题设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnColHeader_Click(object sender, EventArgs e)
        {
            if (dgvDugLog.RowCount > 0)
            {
                // Column selection is offered only when rows exist, with this form passed as the
                // owner.
                frmGrdColSelect.GridColSelect(this.dgvDugLog, this);
            }
        }
        /// <summary>
        /// 退出面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbExit_Click(object sender, EventArgs e)
        {
            // Closes this docked panel.
            this.Close();
        }

        /// <summary>
        /// All setup already happened in the constructor, so this handler does nothing.
        /// </summary>
        private void frmQueryDugLog_Load(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            {
            }
        }
    }
}
