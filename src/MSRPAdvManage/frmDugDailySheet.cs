/*
 * Runs a docked daily sheet for tunnelling footage. It loads an XML grid template and writes one
 * row per face, grouped under its team. The user enters each shift's crew count, footage, current
 * task and next task, and changed or new shift logs are saved to the database. LoadDugLogSheetInfo
 * is the central path: it rebuilds the report info for a date, reloads and reshapes the template
 * when needed, fills data and lock state, then recomputes totals and button state. The shared
 * flags m_IsSave and m_IsLoadFinish decide whether the template is reloaded and whether
 * InputGrid_CellChange reacts to cell writes. Saving first runs ValidateUIData, which turns grid
 * cells into pending entries on each face's NewDailyLogList, and then SaveAndUploadDugLog writes
 * those entries and reloads the same date.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using IXVOTEC.MSRP.ExcMetadataLib;
using IXVOTEC.MSRP.MetadataLib;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    public partial class frmDugDailySheet : DockContent
    {
        #region 属性
        /// <summary>
        /// Date text format used by the date cell at (2,7), the footer date, the default export
        /// file name and validation messages: a four-digit year, two-digit month and two-digit day
        /// joined by hyphens.
        /// </summary>
        private const string C_DATE_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// LoadInputSheetTemplet looks for this file in the SheetTemplet folder under the
        /// application base directory and shows an error when it is absent.
        /// </summary>
        private const string C_TEMPLET_NAME = "掘进进尺日报.xml";
        // 班次最大数
        private const int C_MAX_CLASS_COUNT = 3;
        
        // 掘进记录数据填写的行索引 从第5行开始
        private const int C_FILL_DATA_ROWIDX = 5;
        // 掘进队名称列索引
        private const int C_TEAMNAME_COLIDX = 1;
        // 班次开始列索引
        private const int C_FIRST_CLASS_COLIDX = 3;
        // 工作面名称列索引
        private const int C_FACENAME_COLIDX = 2;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmDugDailySheet(UserBaseInfo CurUserInfo)
        {
            InitializeComponent();

            // The user is kept for the footer name cell and for the login ID passed to SaveToDB
            // when logs are saved.
            m_CurUserInfo = CurUserInfo;
        }
        #endregion

        #region UI事件
        /// <summary>
        /// 窗口加载
        /// </summary>
        private void frmDugDailySheet_Load(object sender, EventArgs e)
        {
            try
            {
                // A default-constructed report info is used here only to get an initial
                // SelectDate; LoadDugLogSheetInfo then replaces m_CurDailyRptInfo with one built
                // for that date. m_IsSave is cleared so the template is loaded and shaped. Any
                // exception is swallowed, leaving the form as far as loading got.
                m_CurDailyRptInfo = new DugFaceLogDailyRptInfo();
                m_IsSave = false;
                LoadDugLogSheetInfo(m_CurDailyRptInfo.SelectDate);

                InputGrid.Cell(1, 1).SetFocus();
                // The flag is raised only after filling, so InputGrid_CellChange ignores every
                // cell written during the load and CalcSheetStatValue takes month totals from the
                // database values.
                m_IsLoadFinish = true;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 打开日志
        /// </summary>
        private void tsbOpenSheet_Click(object sender, EventArgs e)
        {
            try
            {
                // The date picker defaults to server time when no report exists yet; otherwise it
                // defaults to the date currently shown.
                DateTime tmDay = WFMDBUtil.GetServerDateTime();
                if (m_CurDailyRptInfo != null) { tmDay = m_CurDailyRptInfo.SelectDate; }

                using (frmDateSelector theDateSelector = new frmDateSelector(tmDay))
                {
                    // Cancelling returns before any flag changes, so the current sheet and
                    // m_IsLoadFinish stay as they were.
                    if (theDateSelector.ShowDialog() != DialogResult.OK) { return; }

                    // Clearing m_IsSave makes LoadDugLogSheetInfo reload and reshape the template
                    // for the new date. Lowering m_IsLoadFinish keeps CellChange from recomputing
                    // totals during the fill and makes CalcSheetStatValue read month totals from
                    // the report data.
                    m_IsSave = false;
                    m_IsLoadFinish = false;
                    LoadDugLogSheetInfo(theDateSelector.SelectDate);
                }

                m_IsLoadFinish = true;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 保存日志
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            // Setting m_IsSave before saving means the reload after a successful upload keeps the
            // current template and row layout and rewrites only cell contents and lock state.
            m_IsSave = true;
            SaveAndUploadDugLog();
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// 打印设置
        /// </summary>
        private void tsbPrintSet_Click(object sender, EventArgs e)
        {
            InputGrid.ShowPageSetupDialog();
        }
        /// <summary>
        /// 打印
        /// </summary>
        private void tsbPrint_Click(object sender, EventArgs e)
        {
            // Tracked input and non-input ranges are painted white for the printout, and their
            // screen colors are restored after Print returns.
            ProcessGridPrintCtrl(0, true);

            InputGrid.Print();

            ProcessGridPrintCtrl(0, false);
        }
        /// <summary>
        /// 打印预览
        /// </summary>
        private void tsbPreview_Click(object sender, EventArgs e)
        {
            try
            {
                ProcessGridPrintCtrl(0, true);

                // Preview sets landscape, no horizontal centering and margins of 0.5 on every side
                // in the grid's PageSetup each time it opens.
                InputGrid.PageSetup.Landscape = true;
                InputGrid.PageSetup.CenterHorizontally = false;
                InputGrid.PageSetup.TopMargin = 0.5F;
                InputGrid.PageSetup.BottomMargin = 0.5F;
                InputGrid.PageSetup.LeftMargin = 0.5F;
                InputGrid.PageSetup.RightMargin = 0.5F;
                InputGrid.PrintPreview();

                ProcessGridPrintCtrl(0, false);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 导出
        /// </summary>
        private void tsbExport_Click(object sender, EventArgs e)
        {
            try
            {
                int curSheetIdx = 0;

                FlexCell.Cell curCell = InputGrid.Cell(1, 1);
                // The default file name is the title cell text, a hyphen and the report date.
                // After a load the title cell holds the fixed title that LoadDugLogSheetInfo
                // writes.
                string defFileName = curCell.Text + "-" + m_CurDailyRptInfo.SelectDate.ToString(C_DATE_FORMAT);

                SaveFileDialog theSaveDialog = new SaveFileDialog();
                theSaveDialog.CheckFileExists = false;
                theSaveDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                theSaveDialog.Filter = "Excel文件(*.xls)|*.xls|Adobe PDF文件(*.pdf)|*.pdf";
                theSaveDialog.FilterIndex = 1;
                theSaveDialog.FileName = defFileName;
                theSaveDialog.Title = "导出" + this.Text;
                if (theSaveDialog.ShowDialog() != DialogResult.OK) { return; }

                ProcessGridPrintCtrl(curSheetIdx, true);

                // FilterIndex is 1-based and follows the order of the Filter string, so 1 is the
                // Excel entry and any other choice is written as PDF.
                if (theSaveDialog.FilterIndex == 1)
                {
                    InputGrid.ExportToExcel(theSaveDialog.FileName, false, false);
                }
                else
                    InputGrid.ExportToPDF(theSaveDialog.FileName);

                ProcessGridPrintCtrl(curSheetIdx, false);
            }
            catch (Exception Err)
            {
                // Colors are also restored here, so a failed export does not leave the sheet in
                // print colors.
                ProcessGridPrintCtrl(0, false);
                MessageBox.Show(Err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// 退出
        /// </summary>
        private void tsbExit_Click(object sender, EventArgs e)
        {
            bool aSheetUpdated = false;
            // Validation runs silently. Only its SheetHasUpdated output decides whether to prompt,
            // so a cell that differs from the loaded logs triggers the question even if the data
            // would not pass validation.
            ValidateUIData(true, out aSheetUpdated);

            if (aSheetUpdated)
            {
                string tmpMessage = "掘进施工进尺已经修改，是否保存?";
                DialogResult tmpResult = MessageBox.Show(tmpMessage, Application.ProductName,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                // Yes closes only when the save succeeds, so a validation or database error keeps
                // the form open. No closes without saving, and Cancel matches neither branch and
                // leaves the form open.
                if (tmpResult == DialogResult.Yes)
                {
                    if (SaveAndUploadDugLog()) this.Close();
                }
                else if (tmpResult == DialogResult.No)
                {
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// 单元格内容改变事件
        /// </summary>
        private void InputGrid_CellChange(object Sender, FlexCell.Grid.CellChangeEventArgs e)
        {
            // 各班出勤人数列改变后更新人数合计
            if ((m_IsLoadFinish)
                && ((e.Col == C_FIRST_CLASS_COLIDX)
                || (e.Col == C_FIRST_CLASS_COLIDX + 4)
                || (e.Col == C_FIRST_CLASS_COLIDX + 8)))// 班出勤人数合计
            {
                // Crew-count columns are the first column of each shift block (3, 7, 11). A zero
                // or negative entry is blanked. The column is then summed over face rows
                // C_FILL_DATA_ROWIDX..m_EndFaceRowIdx, skipping blank cells, and written to the
                // total row just below, which is blanked when the sum is not positive. Example: 8,
                // blank and 12 in rows 5 to 7 give 20.
                int sumTmp = 0;
                FlexCell.Cell curCell = InputGrid.Cell(e.Row, e.Col);
                if (curCell != null) if (curCell.IntegerValue <= 0) curCell.Text = string.Empty;

                for (int idx = C_FILL_DATA_ROWIDX; idx <= m_EndFaceRowIdx; idx++)
                {
                    curCell = InputGrid.Cell(idx, e.Col);
                    if ((curCell != null) && curCell.Text != string.Empty)
                    {
                        sumTmp += curCell.IntegerValue;
                    }
                }

                curCell = InputGrid.Cell(m_EndFaceRowIdx + 1, e.Col);
                if (curCell != null) if (sumTmp <= 0) curCell.Text = string.Empty;
                if ((curCell != null) && (sumTmp > 0)) { curCell.Text = sumTmp.ToString(); }
            }

            // 各班进尺列改变后更新行合计(第15列)和月累计(第16列)
            if ((m_IsLoadFinish)
                && ((e.Col == (C_FIRST_CLASS_COLIDX + 1))
                || (e.Col == (C_FIRST_CLASS_COLIDX + 1) + 4)
                || (e.Col == (C_FIRST_CLASS_COLIDX + 1) + 8)))
            {
                // Footage columns are the second column of each shift block (4, 8, 12).
                // Non-positive entries are blanked first, so the sums below skip them.
                FlexCell.Cell curCell = InputGrid.Cell(e.Row, e.Col);
                if (curCell != null) if (curCell.DoubleValue <= 0.0) curCell.Text = string.Empty;

                double rowTotal = 0.0;
                // The row total adds columns 4, 8 and 12 directly. These literals equal
                // C_FIRST_CLASS_COLIDX + 1 stepped by 4 for three shifts and must change along
                // with those column positions.
                for (int idx = 4; idx <= 12; idx += 4)
                {
                    curCell = InputGrid.Cell(e.Row, idx);
                    if ((curCell != null) && (curCell.Text != string.Empty))
                    {
                        rowTotal += curCell.DoubleValue;
                    }
                }

                // 进尺改变后同步到合计和月累计
                curCell = InputGrid.Cell(e.Row, 15);
                if (curCell != null)
                {
                    // The old row total is read before column 15 is rewritten, so the month column
                    // can be shifted by the difference instead of being recomputed from stored
                    // data.
                    double oldSumVal = curCell.DoubleValue;
                    if (rowTotal > 0.0)
                    {
                        curCell.Text = rowTotal.ToString("0.00");
                    }
                    else if (rowTotal <= 0.0)
                    {
                        curCell.Text = string.Empty;
                    }

                    // Re-reading the cell makes the difference use the value as stored after
                    // two-decimal formatting, or 0 when the cell was blanked.
                    rowTotal = curCell.DoubleValue;
                    curCell = InputGrid.Cell(e.Row, 16);
                    if (curCell != null)
                    {
                        // Example: old total 3.50 and month 40.00. If an edit brings the shift
                        // footages to 5.00, the difference is 1.50 and the month becomes 41.50. A
                        // month value that falls to zero or below is blanked.
                        double diffVal = rowTotal - oldSumVal;
                        double newMonth = curCell.DoubleValue + diffVal;
                        curCell.Text = newMonth.ToString("0.00");

                        if (curCell.DoubleValue <= 0.0) curCell.Text = string.Empty;
                    }
                }
            }

            // A second pass over the same footage columns recomputes that shift's column total and
            // the total of the month column. Both sums skip blank cells and stop at
            // m_EndFaceRowIdx, and both are written to the row below it, blank when not positive.
            if ((m_IsLoadFinish)
                && ((e.Col == (C_FIRST_CLASS_COLIDX + 1))
                || (e.Col == (C_FIRST_CLASS_COLIDX + 1) + 4)
                || (e.Col == (C_FIRST_CLASS_COLIDX + 1) + 8)))// 合计
            {
                double colTotal = 0.0;
                double monthTotal = 0.0;
                for (int idx = 0; idx <= m_EndFaceRowIdx; idx++)
                {
                    FlexCell.Cell curCell = InputGrid.Cell(idx, e.Col);
                    if ((curCell != null) && (curCell.Text != string.Empty))
                    {
                        colTotal += curCell.DoubleValue;
                    }

                    curCell = InputGrid.Cell(idx, 16);
                    if ((curCell != null) && (curCell.Text != string.Empty))
                    {
                        monthTotal += curCell.DoubleValue;
                    }
                }

                FlexCell.Cell totalCell = InputGrid.Cell(m_EndFaceRowIdx + 1, e.Col);
                if (totalCell != null)
                {
                    if (colTotal <= 0.0)
                    {
                        totalCell.Text = string.Empty;
                    }
                    else if (colTotal > 0.0)
                    {
                        totalCell.Text = colTotal.ToString("0.00");
                    }
                }

                totalCell = InputGrid.Cell(m_EndFaceRowIdx + 1, 16);
                if (totalCell != null)
                {
                    if (monthTotal <= 0.0)
                    {
                        totalCell.Text = string.Empty;
                    }
                    else if (monthTotal > 0.0)
                    {
                        totalCell.Text = monthTotal.ToString("0.00");
                    }
                }
            }
        }
        #endregion

        #region 处理掘进任务类型
        /// <summary>
        /// 根据枚举返回文本
        /// </summary>
        private string GetTaskText(EnumDugTaskType CurTaskType)
        {
            // Maps a task type to the text shown in the current-task and next-task cells; any
            // value outside the listed cases, WFM_DUGTASK_UNKOWN included, gets the default text.
            // ValidateUIData converts text back through m_DugTaskList, not through this method, so
            // displayed text that is missing from that list reads back as WFM_DUGTASK_UNKOWN.
            string rtValue = "未知";

            if (CurTaskType == EnumDugTaskType.WFM_DUGTASK_TUNNELING) rtValue = "掘进";
            else if (CurTaskType == EnumDugTaskType.WFM_DUGTASK_RECOVERYROOM) rtValue = "检修";
            else if (CurTaskType == EnumDugTaskType.WFM_DUGTASK_DRILL) rtValue = "打钻";
            else if (CurTaskType == EnumDugTaskType.WFM_DUGTASK_SUPPORT) rtValue = "支护";
            else if (CurTaskType == EnumDugTaskType.WFM_DUGTASK_OUTCOAL) rtValue = "出煤出矸";
            else if (CurTaskType == EnumDugTaskType.WFM_DUGTASK_STOPWORK) rtValue = "停工";
            else if (CurTaskType == EnumDugTaskType.WFM_DUGTASK_OTHER) rtValue = "其它";

            return rtValue;
        }
        #endregion

        #region 表单初始化相关的函数
        /// <summary>
        /// 初始化掘进队、工序及班次列信息
        /// </summary>
        private void InitFormBaseInfo()
        {
            try
            {
                // Team and task lists are fetched again on every template load. m_DugTeamNameList
                // drives the team rows, and m_DugTaskList turns task text back into types during
                // validation. Exceptions are swallowed, leaving these fields as they were, which
                // is null before the first successful call.
                m_DugTeamNameList = WFMDBUtil.GetDugTeamIDNameList();
                m_DugTaskList = WFMDBUtil.GetDugTaskTypeList();

                // Each shift gets a four-column block (crew, footage, current task, next task).
                // The first shift in key order starts at column 3 and each later one 4 columns
                // further, e.g. 3, 7 and 11 for three shifts. The map stores the start column and
                // the shift name.
                int colIdxTmp = C_FIRST_CLASS_COLIDX;
                SortedList<int, string> dugClassNameList = DugFaceLogDailyRptInfo.GetDugClassNameList();
                m_ClassIdxColIdxList = new SortedList<int, KeyValuePair<int, string>>();

                foreach (int classIdx in dugClassNameList.Keys)
                {
                    KeyValuePair<int, string> tmpValue = new KeyValuePair<int, string>(colIdxTmp, dugClassNameList[classIdx]);
                    m_ClassIdxColIdxList.Add(classIdx, tmpValue);
                    colIdxTmp += 4;
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 加载掘进施工日志的表单模板
        /// </summary>
        private bool LoadInputSheetTemplet()
        {
            try
            {
                string msrpMainPath = AppDomain.CurrentDomain.BaseDirectory;
                string templetPath = msrpMainPath + @"SheetTemplet/" + C_TEMPLET_NAME;
                // Both failure cases throw with a message that the catch block shows in an error
                // box before returning false.
                if (!File.Exists(templetPath)) { throw new Exception("未找到掘进工作面突出预测表单模板文件,请重新安装本产品"); }

                bool lodFlag = InputGrid.LoadFromXML(templetPath);
                if (!lodFlag) { throw new Exception("从掘进工作面突出预测表单模板加载到用户界面失败,请与开发商联系"); }

                return true;
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// 初始化表格的基本数据(个性部分)
        /// </summary>
        private void InitSheetBaseInfo(DugFaceLogDailyRptInfo CurReportInfo)
        {
            try
            {
                // Collects each distinct team that owns at least one face. The SortedList serves
                // as a set: its key is only an insertion counter and its values are the team IDs.
                SortedList<int, int> tmpDugTeamList = new SortedList<int, int>();
                foreach (string dgFaceCode in m_CurDailyRptInfo.AllDailyRptItemList.Keys)
                {
                    DugFaceLogDailyRptItemInfo dgLogRptItem = m_CurDailyRptInfo.AllDailyRptItemList[dgFaceCode];
                    WFMDugFaceInfo dgFaceInfo = dgLogRptItem.DugFaceInfo;

                    if (!tmpDugTeamList.Values.Contains(dgFaceInfo.DugTeamID))
                    {
                        tmpDugTeamList.Add(tmpDugTeamList.Count + 1, dgFaceInfo.DugTeamID);
                    }
                }

                // The rows needed are the face count plus one placeholder row for every listed
                // team without a face, matching the one-row block that LoadWorkFaceAndLogToSheet
                // gives an empty team. The template's spare data rows run from C_FILL_DATA_ROWIDX
                // up to, but not including, the last two rows (total and footer).
                int teamBlankCount = m_DugTeamNameList.Count - tmpDugTeamList.Count;
                int sheetBlankRowCount = InputGrid.Rows - C_FILL_DATA_ROWIDX - 2;

                // 如果实际工作面比表格原有空行要少就删除多余的预留行，工作面比预留行要多则补充
                if (m_CurDailyRptInfo.AllDailyRptItemList.Count + teamBlankCount < sheetBlankRowCount)
                {
                    // Example: 5 faces over 3 of 4 teams need 6 rows. With 10 spare rows (5 to 14,
                    // total at 15, footer at 16), 4 deletions at row 11 remove rows 11 to 14,
                    // because each deletion shifts the rows below it up.
                    int delBlankCount = sheetBlankRowCount - m_CurDailyRptInfo.AllDailyRptItemList.Count - teamBlankCount;
                    int delStartRow = C_FILL_DATA_ROWIDX + m_CurDailyRptInfo.AllDailyRptItemList.Count + teamBlankCount;
                    for (int idx = 0; idx < delBlankCount; idx++)
                    {
                        InputGrid.Row(delStartRow).Delete();
                    }
                }
                else
                {
                    if (m_CurDailyRptInfo.AllDailyRptItemList.Count + teamBlankCount >= sheetBlankRowCount)
                    {
                        // When more rows are needed, the shortfall is inserted at index Rows - 2,
                        // the total row's position. With exactly enough rows, newAddLine is 0 and
                        // nothing is inserted.
                        int newAddLine = m_CurDailyRptInfo.AllDailyRptItemList.Count + teamBlankCount - sheetBlankRowCount;
                        if (newAddLine > 0) InputGrid.InsertRow(InputGrid.Rows - 2, newAddLine);
                    }
                }

                // Index of the last face row. In the example above it is 5 + 6 - 1 = 10, and the
                // total row used by CellChange and CalcSheetStatValue is 11.
                m_EndFaceRowIdx = C_FILL_DATA_ROWIDX + m_CurDailyRptInfo.AllDailyRptItemList.Count + teamBlankCount - 1;
                FlexCell.Cell curCell = null;
                // The footer row gets the server date in column 16 and the current user's name in
                // column 2.
                curCell = InputGrid.Cell(InputGrid.Rows - 1, 16);
                if (curCell != null) curCell.Text = WFMDBUtil.GetServerDateTime().ToString(C_DATE_FORMAT);
                curCell = InputGrid.Cell(InputGrid.Rows - 1, 2);
                if (curCell != null) curCell.Text = m_CurUserInfo.UserName;
            }
            catch (Exception)
            { }
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// 加载指定日期的掘进面施工日志填写情况到表单模板
        /// </summary>
        /// <param name="CurRptInfo">指定日期的掘进日志信息</param>
        /// <param name="SheetAllowUpdate"></param>
        /// <returns>加载成功否</returns>
        private bool LoadWorkFaceAndLogToSheet(DugFaceLogDailyRptInfo CurRptInfo, out bool SheetAllowUpdate)
        {
            // The tracked ranges and the face-row map are rebuilt on every load, so ranges from an
            // earlier date are never recolored later.
            if (m_InputRangeList.Count != 0) m_InputRangeList.Clear();
            if (m_DugFaceRowIdxList.Count != 0) m_DugFaceRowIdxList.Clear();
            if (m_NoInputRangeList.Count != 0) m_NoInputRangeList.Clear();

            // SheetAllowUpdate starts false. It is raised by any face that leaves a shift open for
            // entry, and by the per-team check below while no face with HasNewLog has been met.
            SheetAllowUpdate = false;
            try
            {
                // 按掘进队建立工作面列表
                SortedList<string, WFMDugFaceInfo> tmpDugFaceList = new SortedList<string, WFMDugFaceInfo>();
                // Every listed team gets a bucket even when it has no faces, so it still receives
                // a row. Faces whose team ID is not in m_DugTeamNameList are left out of the
                // sheet.
                SortedList<int, Dictionary<string, WFMDugFaceInfo>> dugTeamFaceList = new SortedList<int, Dictionary<string, WFMDugFaceInfo>>();
                foreach (int dugTeamIdx in m_DugTeamNameList.Keys)
                {
                    dugTeamFaceList.Add(dugTeamIdx, new Dictionary<string, WFMDugFaceInfo>());
                }

                // 再将掘进面信息按组织到对应的区队
                foreach (string dgFaceCode in CurRptInfo.AllDailyRptItemList.Keys)
                {
                    DugFaceLogDailyRptItemInfo rptItemInfo = CurRptInfo.AllDailyRptItemList[dgFaceCode];
                    WFMDugFaceInfo dgFaceInfo = rptItemInfo.DugFaceInfo;

                    if (dugTeamFaceList.ContainsKey(dgFaceInfo.DugTeamID))
                    {
                        dugTeamFaceList[dgFaceInfo.DugTeamID].Add(dgFaceCode, dgFaceInfo);
                    }
                }

                // 将掘进工作面信息保存到表格
                int[] dugTeamIDList = new int[m_DugTeamNameList.Count];
                // Teams are laid out in the key order of m_DugTeamNameList. Each team block starts
                // at rowIdxTmp, and the team name is written in its first row.
                m_DugTeamNameList.Keys.CopyTo(dugTeamIDList, 0);

                FlexCell.Range fillRange = null;
                int rowIdxTmp = C_FILL_DATA_ROWIDX;
                bool isBlankLog = true;
                for (int teamIdx = 0; teamIdx < dugTeamIDList.Length; teamIdx++)// 按照区队遍历掘进面
                {
                    int dugTeamIdx = dugTeamIDList[teamIdx];
                    FlexCell.Cell curCell = InputGrid.Cell(rowIdxTmp, C_TEAMNAME_COLIDX);
                    if (curCell != null) curCell.Text = m_DugTeamNameList[dugTeamIdx];

                    Dictionary<string, WFMDugFaceInfo> dugFaceList = dugTeamFaceList[dugTeamIdx];
                    string[] dugFaceCodeList = new string[dugFaceList.Keys.Count];
                    dugFaceList.Keys.CopyTo(dugFaceCodeList, 0);
                    for (int facIdx = 0; facIdx < dugFaceList.Count; facIdx++)// 遍历区队下的掘进面
                    {
                        // A team's faces take consecutive rows starting at the team's first row,
                        // in the key order of the team bucket.
                        int curRowIndx = rowIdxTmp + facIdx;
                        string dugFaceCode = dugFaceCodeList[facIdx];
                        DugFaceLogDailyRptItemInfo comDugFace = CurRptInfo.AllDailyRptItemList[dugFaceCode];

                        curCell = InputGrid.Cell(curRowIndx, C_FACENAME_COLIDX);
                        if (curCell != null) curCell.Text = dugFaceList[dugFaceCode].WorkFaceName;

                        // classHasLogList is keyed by shift start column (3, 7, 11), so its Values
                        // come in shift order. True marks a shift that already had a log at load
                        // time, which ValidateUIData later treats as an edit rather than a new
                        // entry.
                        SortedList<int, bool> classHasLogList = new SortedList<int, bool>();
                        double rowTotal = 0.0;
                        foreach (int classIdx in m_ClassIdxColIdxList.Keys)
                        {
                            int classLgCol = m_ClassIdxColIdxList[classIdx].Key;

                            if (!comDugFace.DayDugInfoList.ContainsKey(classIdx))
                            {
                                classHasLogList.Add(classLgCol, false);
                            }
                            else
                            {
                                WFMDugLogInfo classDugLog = comDugFace.DayDugInfoList[classIdx];
                                curCell = InputGrid.Cell(curRowIndx, classLgCol);
                                // A logged shift's cells are filled only when its crew count is
                                // positive, and footage is written only when positive. The shift
                                // still counts as logged, and its footage still goes into the row
                                // total.
                                if ((curCell != null) && (classDugLog.WorkPerson > 0))
                                {
                                    curCell.Text = classDugLog.WorkPerson.ToString();

                                    curCell = InputGrid.Cell(curRowIndx, classLgCol + 1);
                                    if (curCell != null)
                                    {
                                        if (classDugLog.DugLength > 0.0)
                                        {
                                            curCell.Text = classDugLog.DugLength.ToString("0.00");
                                        }
                                    }

                                    curCell = InputGrid.Cell(curRowIndx, classLgCol + 2);
                                    if (curCell != null)
                                    {
                                        curCell.Text = GetTaskText(classDugLog.CurTaskType);
                                    }

                                    curCell = InputGrid.Cell(curRowIndx, classLgCol + 3);
                                    if (curCell != null)
                                    {
                                        curCell.Text = GetTaskText(classDugLog.NextTaskType);
                                    }
                                }

                                rowTotal += classDugLog.DugLength;
                                classHasLogList.Add(classLgCol, true);
                            }
                        }

                        // The row total (column 15) and the month cumulative (column 16) are
                        // written only when positive; otherwise the cell keeps the template's
                        // content.
                        curCell = InputGrid.Cell(curRowIndx, 15);
                        if (curCell != null)
                        {
                            if (rowTotal > 0.0)
                            {
                                curCell.Text = rowTotal.ToString("0.00");
                            }
                        }

                        curCell = InputGrid.Cell(curRowIndx, 16);
                        if (curCell != null)
                        {
                            if (comDugFace.MonthDugLength > 0.0)
                            {
                                curCell.Text = comDugFace.MonthDugLength.ToString("0.00");
                            }
                        }

                        // One map entry per face code, holding its row and the per-shift logged
                        // flags. ValidateUIData and SaveAndUploadDugLog reach every face through
                        // this map.
                        KeyValuePair<int, SortedList<int, bool>> tmpRowList = new KeyValuePair<int, SortedList<int, bool>>(curRowIndx, classHasLogList);
                        m_DugFaceRowIdxList.Add(comDugFace.DugFaceInfo.WorkFaceCode, tmpRowList);

                        // 当天还没有新日志时，锁定已填写的班次，放开后续班次
                        if (!comDugFace.HasNewLog)
                        {
                            // For a face without a new log, the latest logged shift is found by
                            // scanning the flags from the last shift back to the first.
                            FlexCell.Range classRange = null;
                            int findLockClassIdx = -1;
                            bool isAllBlank = true;
                            for (int nCnt = classHasLogList.Count - 1; nCnt >= 0; nCnt--)
                            {
                                bool isEdit = classHasLogList.Values[nCnt];
                                if (isEdit)
                                {
                                    isAllBlank = false;
                                    findLockClassIdx = nCnt;
                                    break;
                                }
                            }

                            // Example: flags false,true,false give index 1, so columns 7 to 10
                            // (shift 2) are unlocked and white and columns 3 to 6 (shift 1) are
                            // locked and grey. Index 2 locks columns 3 to 10 and leaves shift 3 as
                            // the template set it. Either way the latest logged shift stays
                            // editable.
                            if (findLockClassIdx > 0)
                            {
                                if (findLockClassIdx == 2)
                                    classRange = InputGrid.Range(tmpRowList.Key, C_FIRST_CLASS_COLIDX, tmpRowList.Key, 10);
                                else
                                {
                                    if (findLockClassIdx == 1)
                                    {
                                        classRange = InputGrid.Range(tmpRowList.Key, 7, tmpRowList.Key, 10);
                                        classRange.Locked = false;
                                        classRange.BackColor = CEditInputRangeColor;
                                        classRange = InputGrid.Range(tmpRowList.Key, C_FIRST_CLASS_COLIDX, tmpRowList.Key, 6);
                                    }
                                }

                                classRange.Locked = true;
                                classRange.BackColor = CNoInputRangeColor;
                                m_NoInputRangeList.Add(classRange);
                                SheetAllowUpdate = true; // 允许编辑标志
                            }
                            else
                            {
                                // Index 0 unlocks shift 1 (columns 3 to 6) and adds it to the
                                // input ranges. With no logged shift nothing is changed. In both
                                // cases entry is allowed.
                                if ((findLockClassIdx == 0) || (isAllBlank == true))
                                {
                                    if (findLockClassIdx == 0)
                                    {
                                        classRange = InputGrid.Range(tmpRowList.Key, C_FIRST_CLASS_COLIDX, tmpRowList.Key, 6);
                                        classRange.Locked = false;
                                        classRange.BackColor = CEditInputRangeColor;

                                        m_InputRangeList.Add(classRange);
                                    }

                                    SheetAllowUpdate = true; // 允许编辑标志
                                }
                            }
                        }
                        else
                        {
                            // For a face with HasNewLog, all three shift blocks, columns 3 to 14,
                            // are locked and grey.
                            FlexCell.Range classRange = InputGrid.Range(curRowIndx, C_FIRST_CLASS_COLIDX, curRowIndx, 14);
                            classRange.Locked = true;
                            classRange.BackColor = CNoInputRangeColor;
                            m_NoInputRangeList.Add(classRange);

                            isBlankLog = false;
                        }
                    }

                    // isBlankLog is not reset for each team, so after the first face with
                    // HasNewLog this line stops raising the flag for later teams.
                    if (isBlankLog) SheetAllowUpdate = true; // 允许填写的标志

                    // A team without faces still takes one row. Its shift columns join the
                    // non-input list for print coloring but are not locked here.
                    int mergeRowCnt = dugFaceList.Count == 0 ? 1 : dugFaceList.Count;
                    if (dugFaceList.Count == 0)// 区队下没有有效的掘进面就不能填写数据了
                    {
                        FlexCell.Range classRange = InputGrid.Range(rowIdxTmp, C_FIRST_CLASS_COLIDX, rowIdxTmp, 14);
                        m_NoInputRangeList.Add(classRange);
                    }

                    // The team-name column is merged over the team's rows. Locked is cleared
                    // around Merge and set again afterwards, so the merged cell stays read-only.
                    fillRange = InputGrid.Range(rowIdxTmp, C_TEAMNAME_COLIDX, rowIdxTmp + mergeRowCnt - 1, C_TEAMNAME_COLIDX);
                    fillRange.Locked = false;
                    fillRange.Merge(); // 区队合并
                    fillRange.Locked = true;

                    rowIdxTmp += mergeRowCnt;
                }


                // rowIdxTmp now points just past the last filled row. Rows from there to Rows - 2,
                // columns 1 to 17, are greyed and locked; this happens only when fewer rows were
                // filled than InitSheetBaseInfo reserved.
                if (rowIdxTmp < (InputGrid.Rows - 2))
                {
                    fillRange = InputGrid.Range(rowIdxTmp, 1, (InputGrid.Rows - 2), 17);
                    fillRange.Locked = true;
                    fillRange.BackColor = Color.Gray;
                    m_NoInputRangeList.Add(fillRange);
                }

                // 适当改变Range对象的就行了，随着行数的增减而自动变更的
                fillRange = InputGrid.Range(C_FILL_DATA_ROWIDX, C_FIRST_CLASS_COLIDX, rowIdxTmp - 1, 14);
                // The full data area is tracked for print coloring: shift columns 3 to 14 and
                // column 17 across all filled rows.
                m_InputRangeList.Add(fillRange);
                fillRange = InputGrid.Range(C_FILL_DATA_ROWIDX, 17, rowIdxTmp - 1, 17);
                m_InputRangeList.Add(fillRange);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// 装载指定日期的掘进施工日志表
        /// </summary>
        private void LoadDugLogSheetInfo(DateTime SelectDate)
        {
            try
            {
                // m_SheetAllowUpdated is reset so only this load's data decides whether Save is
                // enabled. The report info is rebuilt for the date, with C_MAX_CLASS_COUNT passed
                // as the shift count.
                m_SheetAllowUpdated = false;
                m_CurDailyRptInfo = new DugFaceLogDailyRptInfo(SelectDate, C_MAX_CLASS_COUNT);
                // The template is reloaded and its rows reshaped only when m_IsSave is false.
                // After a save, the existing layout, row count and class map from the earlier load
                // are reused, which relies on the same teams and faces being present.
                if (!m_IsSave)
                {
                    LoadInputSheetTemplet();

                    FlexCell.Cell curCell = InputGrid.Cell(1, 1);
                    if (curCell != null) curCell.Text = "生产掘进日报";

                    // The date cell (2,7) is made editable with a digital mask and set to the
                    // selected date.
                    curCell = InputGrid.Cell(2, 7);
                    if (curCell != null)
                    {
                        curCell.Mask = FlexCell.MaskEnum.Digital;
                        curCell.Locked = false;
                        curCell.Text = SelectDate.Date.ToString(C_DATE_FORMAT);
                    }

                    InitFormBaseInfo();
                    InitSheetBaseInfo(m_CurDailyRptInfo);
                }

                // Filling comes first, then totals, then button state. CalcSheetStatValue needs
                // m_EndFaceRowIdx and the filled cells, and UpdateUICtrlStatus reads the flag this
                // call sets.
                LoadWorkFaceAndLogToSheet(m_CurDailyRptInfo, out m_SheetAllowUpdated);

                CalcSheetStatValue();
                UpdateUICtrlStatus();
            }
            catch (Exception)
            { }
        }
        #endregion

        #region 表单交互操作相关函数
        /// <summary>
        /// 计算日报表合计值
        /// </summary>
        private bool CalcSheetStatValue()
        {
            try
            {
                FlexCell.Cell curCell = null;
                double totDgTotal = 0.0;
                // columnSum maps a shift index to (crew total, footage total) over all face rows.
                // Cells whose text fails to parse count as 0.
                SortedList<int, KeyValuePair<int, double>> columnSum = new SortedList<int, KeyValuePair<int, double>>();

                //单工作面合计
                for (int rowIdx = C_FILL_DATA_ROWIDX; rowIdx <= m_EndFaceRowIdx; rowIdx++)
                {
                    // For each face row, the footage of every shift is added up and written to
                    // column 15 with two decimals, or blank when not positive.
                    double rowTotal = 0.0;

                    for (int cntIndx = 0; cntIndx < m_ClassIdxColIdxList.Count; cntIndx++)
                    {
                        int classIdx = m_ClassIdxColIdxList.Keys[cntIndx];
                        int classStCol = m_ClassIdxColIdxList.Values[cntIndx].Key;

                        int workPerson = 0;
                        curCell = InputGrid.Cell(rowIdx, classStCol);
                        if (curCell != null) int.TryParse(curCell.Text, out workPerson);

                        curCell = InputGrid.Cell(rowIdx, classStCol + 1);
                        double dugLength = 0.0;
                        if (curCell != null) double.TryParse(curCell.Text, out dugLength);
                        rowTotal += dugLength;

                        if (!columnSum.ContainsKey(classIdx))
                        {
                            KeyValuePair<int, double> cellTmp = new KeyValuePair<int, double>(workPerson, dugLength);
                            columnSum.Add(classIdx, cellTmp);
                        }
                        else
                        {
                            KeyValuePair<int, double> curValue = columnSum[classIdx];
                            KeyValuePair<int, double> cellTmp = new KeyValuePair<int, double>(curValue.Key + workPerson, curValue.Value + dugLength);
                            columnSum[classIdx] = cellTmp;
                        }
                    }

                    curCell = InputGrid.Cell(rowIdx, 15);
                    if (curCell != null)
                    {
                        if (rowTotal > 0.0)
                        {
                            curCell.Text = rowTotal.ToString("0.00");
                        }
                        else if (rowTotal <= 0.0)
                        {
                            curCell.Text = string.Empty;
                        }
                    }

                    totDgTotal += rowTotal;
                }

                // The day's grand footage total goes to the total row, column 15.
                curCell = InputGrid.Cell(m_EndFaceRowIdx + 1, 15);
                if ((curCell != null) && (totDgTotal > 0.0))
                {
                    curCell.Text = totDgTotal.ToString("0.00");
                }
                else if ((curCell != null) && (totDgTotal <= 0.0))
                {
                    curCell.Text = string.Empty;
                }

                //月累计合计
                double sumOfMonth = 0.0;
                // During loading the month total comes from the report data. After loading it is
                // summed from column 16, so edits that CellChange made there are included.
                // Example: faces with 40.00 and 12.50 give 52.50.
                if (!m_IsLoadFinish)// 装载时取数据库中的月累计
                {
                    foreach (DugFaceLogDailyRptItemInfo dgLogRptItem in m_CurDailyRptInfo.AllDailyRptItemList.Values)
                    {
                        sumOfMonth += dgLogRptItem.MonthDugLength;
                    }
                }
                else if (m_IsLoadFinish) // 表格已经初始化完成
                {
                    for (int idx = C_FILL_DATA_ROWIDX; idx <= m_EndFaceRowIdx; idx++)
                    {
                        curCell = InputGrid.Cell(idx, 16);
                        if (curCell != null) sumOfMonth += curCell.DoubleValue;
                    }
                }

                curCell = InputGrid.Cell(m_EndFaceRowIdx + 1, 16);
                if ((curCell != null) && (sumOfMonth > 0.0))
                {
                    curCell.Text = sumOfMonth.ToString("0.00");
                }
                else if ((curCell != null) && (sumOfMonth <= 0.0))
                {
                    curCell.Text = string.Empty;
                }

                //每个班合计-每班的进尺合计
                for (int cntIndx = 0; cntIndx < m_ClassIdxColIdxList.Count; cntIndx++)
                {
                    // Shift totals go into the total row under each shift's crew and footage
                    // columns, blank when not positive.
                    int classIdx = m_ClassIdxColIdxList.Keys[cntIndx];
                    int classStCol = m_ClassIdxColIdxList.Values[cntIndx].Key;

                    if (!columnSum.ContainsKey(classIdx)) continue;

                    curCell = InputGrid.Cell(m_EndFaceRowIdx + 1, classStCol);
                    int workPerson = columnSum[classIdx].Key;
                    if ((curCell != null) && (workPerson > 0))
                    {
                        curCell.Text = workPerson.ToString();
                    }
                    else if ((curCell != null) && (workPerson <= 0))
                    {
                        curCell.Text = string.Empty;
                    }

                    double dugLength = columnSum[classIdx].Value;
                    curCell = InputGrid.Cell(m_EndFaceRowIdx + 1, classStCol + 1);
                    if ((curCell != null) && (dugLength > 0.0))
                    {
                        curCell.Text = dugLength.ToString("0.00");
                    }
                    else if ((curCell != null) && (dugLength <= 0.0))
                    {
                        curCell.Text = string.Empty;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 检查界面的状态
        /// </summary>
        private void UpdateUICtrlStatus()
        {
            // Open stays enabled in both cases; Save follows m_SheetAllowUpdated from the last
            // load.
            if (m_SheetAllowUpdated)
            {
                tsbOpenSheet.Enabled = true;
                tsbSave.Enabled = true;
            }
            else
            {
                tsbOpenSheet.Enabled = true;
                tsbSave.Enabled = false;
            }
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// 验证表单界面数据的一致性和完整性
        /// </summary>
        private bool ValidateUIData(bool ValidateButNoNotify, out bool SheetHasUpdated)
        {
            // 字符串声明
            string errorMessage = string.Empty;
            // Each face's NewDailyLogList is rebuilt from the grid on every call, so repeated
            // calls do not stack entries. SheetHasUpdated becomes true once at least one entry is
            // queued.
            SheetHasUpdated = false;

            try
            {
                FlexCell.Cell curCell = null;
                // 遍历所有的工作面
                foreach (string dgFaceCode in m_DugFaceRowIdxList.Keys)
                {
                    int dugFaceRow = m_DugFaceRowIdxList[dgFaceCode].Key;
                    SortedList<int, bool> classModifyList = m_DugFaceRowIdxList[dgFaceCode].Value;

                    DugFaceLogDailyRptItemInfo curFaceLogInfo = m_CurDailyRptInfo.AllDailyRptItemList[dgFaceCode];
                    WFMDugFaceInfo curDugFaceInfo = curFaceLogInfo.DugFaceInfo;

                    curFaceLogInfo.NewDailyLogList.Clear();
                    // 遍历班次及单元格
                    foreach (int classStCol in classModifyList.Keys)
                    {
                        // 取得班次编号索引和工作面的起始列
                        int classIdx = 0;
                        string className = string.Empty;
                        bool isCellModify = false;
                        // The shift index and name are recovered by matching the block start
                        // column against m_ClassIdxColIdxList. isCellModify is that shift's logged
                        // flag from load time.
                        foreach (int classKey in m_ClassIdxColIdxList.Keys)
                        {
                            KeyValuePair<int, string> colClassInfo = m_ClassIdxColIdxList[classKey];
                            if (colClassInfo.Key == classStCol)
                            {
                                classIdx = classKey;
                                className = colClassInfo.Value;

                                isCellModify = classModifyList[classStCol];
                                break;
                            }
                        }

                        // 读取数据 - 班内出勤人数施工长度当前工序下一工序
                        int taskIdx = 0;
                        // Cells are read in block order: crew count, footage (unparsable text
                        // gives 0), current task and next task. Task text is mapped to its type
                        // through m_DugTaskList, and text not found there leaves
                        // WFM_DUGTASK_UNKOWN.
                        int dugWorkPerson = 0;
                        curCell = InputGrid.Cell(dugFaceRow, classStCol);
                        if (curCell != null)
                            dugWorkPerson = curCell.IntegerValue;

                        curCell = InputGrid.Cell(dugFaceRow, classStCol + 1);
                        double dugClassLength = 0.0;
                        if ((curCell != null) && (curCell.Text != ""))
                            double.TryParse(curCell.Text, out dugClassLength);

                        EnumDugTaskType curTaskType = EnumDugTaskType.WFM_DUGTASK_UNKOWN;
                        curCell = InputGrid.Cell(dugFaceRow, classStCol + 2);
                        if ((curCell != null) && (curCell.Text != ""))
                        {
                            taskIdx = m_DugTaskList.IndexOfValue(curCell.Text);
                            if (taskIdx != -1)
                                curTaskType = (EnumDugTaskType)m_DugTaskList.Keys[taskIdx];
                        }

                        EnumDugTaskType nextTaskType = EnumDugTaskType.WFM_DUGTASK_UNKOWN;
                        curCell = InputGrid.Cell(dugFaceRow, classStCol + 3);
                        if ((curCell != null) && (curCell.Text != ""))
                        {
                            taskIdx = m_DugTaskList.IndexOfValue(curCell.Text);
                            if (taskIdx != -1)
                                nextTaskType = (EnumDugTaskType)m_DugTaskList.Keys[taskIdx];
                        }
                        string remarkText = string.Empty;
                        // The remark comes from the grid's last column and is the same for every
                        // shift of the row.
                        curCell = InputGrid.Cell(dugFaceRow, InputGrid.Cols - 1);
                        if ((curCell != null) && (curCell.Text != ""))
                            remarkText = curCell.Text;

                        DugLogTempInfo tmpDugLogInfo = new DugLogTempInfo(curDugFaceInfo, m_CurDailyRptInfo.SelectDate, classIdx, dugClassLength, curTaskType, remarkText);
                        tmpDugLogInfo.WorkPerson = dugWorkPerson;
                        tmpDugLogInfo.NextTaskType = nextTaskType;
                        // A shift logged at load time counts as changed when its footage differs
                        // and is above 0.00001, or when its crew, current task or next task
                        // differs; the remark is not compared. A footage cleared to 0 therefore
                        // counts only together with another change. A log with IsChecked set adds
                        // an error message instead.
                        if (isCellModify) // 修改原有数据
                        {
                            WFMDugLogInfo changeDugLogInfo = curFaceLogInfo.DayDugInfoList[classIdx];
                            if (changeDugLogInfo.IsChecked)
                            {
                                errorMessage += "\"" + curDugFaceInfo.WorkFaceName + m_CurDailyRptInfo.SelectDate.ToString(C_DATE_FORMAT) + className + "的施工记录已经被地测部门测量校验,不能再修改,";
                            }
                            else
                            {
                                if ((tmpDugLogInfo.DugLength != changeDugLogInfo.DugLength) && (tmpDugLogInfo.DugLength > 0.00001))
                                {
                                    tmpDugLogInfo.IsNewDugLog = false;
                                    SheetHasUpdated = true;
                                    curFaceLogInfo.NewDailyLogList.Add(classIdx, tmpDugLogInfo);
                                }
                                else if (tmpDugLogInfo.WorkPerson != changeDugLogInfo.WorkPerson)
                                {
                                    tmpDugLogInfo.IsNewDugLog = false;
                                    SheetHasUpdated = true;
                                    curFaceLogInfo.NewDailyLogList.Add(classIdx, tmpDugLogInfo);
                                }
                                else if (tmpDugLogInfo.CurTaskType != changeDugLogInfo.CurTaskType)
                                {
                                    tmpDugLogInfo.IsNewDugLog = false;
                                    SheetHasUpdated = true;
                                    curFaceLogInfo.NewDailyLogList.Add(classIdx, tmpDugLogInfo);
                                }
                                else if (tmpDugLogInfo.NextTaskType != changeDugLogInfo.NextTaskType)
                                {
                                    tmpDugLogInfo.IsNewDugLog = false;
                                    SheetHasUpdated = true;
                                    curFaceLogInfo.NewDailyLogList.Add(classIdx, tmpDugLogInfo);
                                }
                            }
                        }
                        else // 新增日志信息
                        {
                            // A shift not logged at load time is queued as new only when its crew
                            // count is non-zero; footage alone does not create an entry.
                            if (tmpDugLogInfo.WorkPerson != 0)
                            {
                                tmpDugLogInfo.IsNewDugLog = true;
                                SheetHasUpdated = true;
                                curFaceLogInfo.NewDailyLogList.Add(classIdx, tmpDugLogInfo);
                            }
                        }
                    }

                    // 验证单个工作面是否同时录入了多个班
                    int maxLogClsCount = 0;
                    string fndNewClassDug = string.Empty;
                    // Only new entries are counted. More than one new shift for the same face in
                    // one save is an error naming those shifts, while edits to existing shifts
                    // have no such limit.
                    foreach (DugLogTempInfo newDugLog in curFaceLogInfo.NewDailyLogList.Values)
                    {
                        if (newDugLog.IsNewDugLog)
                        {
                            maxLogClsCount += 1;
                            fndNewClassDug += m_ClassIdxColIdxList[newDugLog.DugClassIndex].Value + ",";
                        }
                    }

                    if (maxLogClsCount >= 2) // 两个班以上就记录错误
                    {
                        errorMessage += "\"" + curDugFaceInfo.WorkFaceName + "\"一次不能同时录入多个班进尺:" + fndNewClassDug + ",";
                    }

                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        // Each message part ends in a comma. The trailing commas are swapped for a
                        // full stop and a carriage return, so parts from several faces read as
                        // separate sentences. Example: "…:A,B,," becomes "…:A,B。\r".
                        if (errorMessage.Substring(errorMessage.Length - 1) == ",")
                        {
                            errorMessage = errorMessage.TrimEnd(',') + "。\r";
                        }
                    }
                }

                if (string.IsNullOrEmpty(errorMessage)) return true; // UI没有数据异常的问题
                if (!ValidateButNoNotify)
                {
                    // The final carriage return is cut before display. With ValidateButNoNotify
                    // true nothing is shown, and only the false result reports the error.
                    MessageBox.Show(errorMessage.Substring(0, errorMessage.Length - 1),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 保存并且上传日志信息
        /// </summary>
        private bool SaveAndUploadDugLog()
        {
            bool execState = false;

            // 最后一个掘进日志信息
            WFMDugLogInfo dugFaceLogInfo = null;

            // 最近一个验证过的掘进面信息
            WFMDugFaceInfo validDugFaceInfo = null;

            try
            {
                // UI数据的验证
                bool sheetHasUpdate = false;
                // Validation shows its own errors here. Invalid data aborts, and a sheet with no
                // pending entries counts as a successful save without touching the database.
                bool vldResult = ValidateUIData(false, out sheetHasUpdate);
                if (!vldResult) return false;
                if (!sheetHasUpdate) return true;

                int uploadCount = 0;
                foreach (string dgFaceCode in m_DugFaceRowIdxList.Keys)
                {
                    DugFaceLogDailyRptItemInfo curFaceLogInfo = m_CurDailyRptInfo.AllDailyRptItemList[dgFaceCode];
                    if (curFaceLogInfo.NewDailyLogList.Count == 0) continue;
                    validDugFaceInfo = curFaceLogInfo.DugFaceInfo;

                    foreach (int classIdx in curFaceLogInfo.NewDailyLogList.Keys)
                    {
                        uploadCount += 1;
                        DugLogTempInfo dugLogTempInfo = curFaceLogInfo.NewDailyLogList[classIdx];
                        string className = m_ClassIdxColIdxList[classIdx].Value;
                        // An edit updates, in place, the log object loaded for that shift: it
                        // copies the date, footage, crew and both task types, then saves it.
                        if (!dugLogTempInfo.IsNewDugLog)
                        {
                            // 修改日志信息
                            dugFaceLogInfo = curFaceLogInfo.DayDugInfoList[dugLogTempInfo.DugClassIndex];
                            dugFaceLogInfo.DugDate = curFaceLogInfo.SelectDate;
                            dugFaceLogInfo.DugLength = dugLogTempInfo.DugLength;
                            dugFaceLogInfo.WorkPerson = dugLogTempInfo.WorkPerson;
                            dugFaceLogInfo.CurTaskType = dugLogTempInfo.CurTaskType;
                            dugFaceLogInfo.NextTaskType = dugLogTempInfo.NextTaskType;
                            execState = dugFaceLogInfo.SaveToDB(m_CurUserInfo.UserLoginID);
                            // A failed save throws with the face and shift name for the catch
                            // block to show. Logs saved earlier in the loop stay saved.
                            if (!execState) throw new Exception("修改\"" + validDugFaceInfo.WorkFaceName +
                                "\"" + className + "的施工日志失败");
                        }
                        else
                        {
                            // 新增日志信息
                            int dugClassID = curFaceLogInfo.GetDugClassIDbyClassIndex(classIdx);
                            // A new log needs the shift ID, looked up from the shift index, and is
                            // built for the face code with the entry's date, footage, current task
                            // and the user's login ID.
                            dugFaceLogInfo = new WFMDugLogInfo(dugLogTempInfo.DugDate, dugClassID, dgFaceCode, dugLogTempInfo.DugLength, dugLogTempInfo.CurTaskType, m_CurUserInfo.UserLoginID);
                            dugFaceLogInfo.WorkPerson = dugLogTempInfo.WorkPerson;
                            dugFaceLogInfo.NextTaskType = dugLogTempInfo.NextTaskType;

                            execState = dugFaceLogInfo.SaveToDB(m_CurUserInfo.UserLoginID);
                            if (!execState) { throw new Exception("保存掘进面施工日志失败"); }
                        }

                    }
                }

                if (uploadCount > 0)
                {
                    // After any upload the same date is reloaded, so the logged-shift flags and
                    // lock state match the saved data. When m_IsSave is true, as after the Save
                    // button, the template is not reloaded.
                    LoadDugLogSheetInfo(m_CurDailyRptInfo.SelectDate);
                }

                return true;
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        //---------------------------------------------------------------------
        private void ProcessGridPrintCtrl(int SheetGridIdx, bool WillPrintPreview)
        {
            // Print mode paints every tracked range white. Screen mode paints input ranges with
            // CEditInputRangeColor and non-input ranges with CNoInputRangeColor; this also turns
            // the grey leftover rows to the control color.
            if (WillPrintPreview)
            {
                foreach (FlexCell.Range range in m_InputRangeList)
                { range.BackColor = CPrintInputRangeColor; }
                foreach (FlexCell.Range range in m_NoInputRangeList)
                { range.BackColor = CPrintInputRangeColor; }
            }
            else
            {
                foreach (FlexCell.Range range in m_InputRangeList)
                { range.BackColor = CEditInputRangeColor; }
                foreach (FlexCell.Range range in m_NoInputRangeList)
                { range.BackColor = CNoInputRangeColor; }
            }
        }
        #endregion

        //==========================================================
        //==========================================================
        // 打印时的底色
        private static System.Drawing.Color CPrintInputRangeColor = System.Drawing.Color.White;
        // 不能填写的Range背景色
        private static System.Drawing.Color CNoInputRangeColor = System.Drawing.SystemColors.Control;
        // 应填写Range背景色
        private static System.Drawing.Color CEditInputRangeColor = Color.White;

        private UserBaseInfo m_CurUserInfo = null;
        /// <summary>
        /// Index of the last face row; the total row is the one after it. Set by InitSheetBaseInfo.
        /// </summary>
        private int m_EndFaceRowIdx = 0;
        private DugFaceLogDailyRptInfo m_CurDailyRptInfo = null;
        private Dictionary<int, string> m_DugTeamNameList = null;
        /// <summary>
        /// Shift index to (block start column, shift name), built by InitFormBaseInfo.
        /// </summary>
        private SortedList<int, KeyValuePair<int, string>> m_ClassIdxColIdxList = null;
        /// <summary>
        /// Face code to (row, block start column to logged-at-load flag), rebuilt by each
        /// LoadWorkFaceAndLogToSheet call.
        /// </summary>
        private SortedList<string, KeyValuePair<int, SortedList<int, bool>>> m_DugFaceRowIdxList = new SortedList<string, KeyValuePair<int, SortedList<int, bool>>>();
        /// <summary>
        /// Task type value to display text, used to turn task cells back into types.
        /// </summary>
        private SortedList<short, string> m_DugTaskList = null;
        /// <summary>
        /// Ranges shown as not for entry; ProcessGridPrintCtrl recolors them and each load rebuilds
        /// the list.
        /// </summary>
        private List<FlexCell.Range> m_NoInputRangeList = new List<FlexCell.Range>();
        /// <summary>
        /// Ranges shown as for entry; ProcessGridPrintCtrl recolors them and each load rebuilds the
        /// list.
        /// </summary>
        private List<FlexCell.Range> m_InputRangeList = new List<FlexCell.Range>();
        /// <summary>
        /// Set by LoadWorkFaceAndLogToSheet and read by UpdateUICtrlStatus to enable Save.
        /// </summary>
        private bool m_SheetAllowUpdated = false;
    }
}
