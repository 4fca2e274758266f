/*
 * Shows the daily geological forecast sheet for one date and shift in a grid loaded from an XML
 * template, with one row per outburst-prone working face. On load it resizes the template's data
 * area to the face count, then fills the shift and date labels, the face names and the stored
 * forecasts, in that order. Each face-name cell carries the face code in its Tag. Each data cell
 * carries the last loaded value in its Tag, which the exit button compares with the visible text
 * to detect edits. Saving walks the rows and inserts, updates or deletes one forecast record per
 * face through WFMFaceForecaseInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;
using IXVOTEC.MSRP.MetadataLib;
using IXVOTEC.MSRP.ExcMetadataLib;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    public partial class frmFaceForecaseInfo : DockContent
    {
        /// <summary>
        /// Looked up under the SheetTemplet folder beside the executable.
        /// </summary>
        private const string C_TEMPLET_NAME = "连队地质预测日报.xml";//连队地质预测日报模板名称
        /// <summary>
        /// Row index of the first face row; the rows above it hold the title, shift and date labels
        /// and the column headings.
        /// </summary>
        private const int C_START_FILLDATA_ROW = 5;//数据开始填充行
        private const int C_MAX_RECORD_COUNT = 20;//有20个采掘工作面

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shift display name. The same text is stored as the WorkClass value in the database, so
        /// it is what queries match on.
        /// </summary>
        private string m_CurWorkClass = string.Empty;
        /// <summary>
        /// Starts as the server time, but is replaced by the date passed to the main constructor
        /// and by the date chosen when another sheet is opened.
        /// </summary>
        private DateTime m_CurWorkDate = WFMDBUtil.GetServerDateTime();
        private UserBaseInfo m_CurUserInfo = null;
        /// <summary>
        /// Cell positions of the labels and data fields, created by the main constructor and read
        /// by every grid routine.
        /// </summary>
        private FieldsInfo m_FieldsPosition = null;
        private List<int> m_ValueChangeRow = null;//记录值改变的行号

        /// <summary>
        /// Faces shown in the grid, keyed and therefore ordered by face code; filled in the Load
        /// handler.
        /// </summary>
        private SortedList<string, WorkFaceBaseInfo> m_WorkFaceInfoList = null;
        /// <summary>
        /// Records read by the last LoadForecastInfo call.
        /// </summary>
        private List<WFMFaceForecaseInfo> m_ForecastInfoList = null;

        /// <summary>
        /// 单元格信息结构
        /// </summary>
        private struct FieldInfo
        {
           /// <summary>
           /// Row and column of one grid cell, plus a label for it.
           /// </summary>
           public int Row;
           public int Column;
           public string Text;

           public FieldInfo(int Row,int Column,string Text)
           {
               this.Row = Row;
               this.Column = Column;
               this.Text = Text;
           }
        }
        /// <summary>
        /// 报表控件中每个字段位置信息
        /// </summary>
        private class FieldsInfo
        {
            private FieldInfo m_PosTitle;
            private FieldInfo m_PosWorkClass;
            private FieldInfo m_PosWorkDate; 
            private FieldInfo m_PosFaceName;
            private FieldInfo m_PosFaultStatus;
            private FieldInfo m_PosGasStatus;
            private FieldInfo m_PosCoalStatus;
            private FieldInfo m_PosCoalThick;
            private FieldInfo m_PosLooseThick;
            private FieldInfo m_PosOtherStatus;

            /// <summary>
            /// Fixed positions that must match the template. The title is at (1,1), the shift at
            /// (3,1) and the date at (3,5). The headings are in row 4, with the face name in column
            /// 1 and the six data fields in columns 2 to 7, other status last.
            /// </summary>
            public FieldsInfo()
            {
                m_PosTitle = new FieldInfo(1, 1, "标题");
                m_PosWorkClass = new FieldInfo(3, 1, "工作班次");
                m_PosWorkDate = new FieldInfo(3, 5, "工作日期");
                m_PosFaceName = new FieldInfo(4, 1, "工作面名称");
                m_PosFaultStatus = new FieldInfo(4, 2, "地质构造");
                m_PosGasStatus = new FieldInfo(4, 3, "瓦斯状况");
                m_PosCoalStatus = new FieldInfo(4, 4, "煤层状况");
                m_PosCoalThick = new FieldInfo(4, 5, "工作面煤厚");
                m_PosLooseThick = new FieldInfo(4, 6, "软分层厚度");
                m_PosOtherStatus = new FieldInfo(4, 7, "其他情况");
            }
            public FieldInfo PosTitle
            {
                set { m_PosTitle = value; }
                get { return m_PosTitle; }
            }
            public FieldInfo PosWorkClass
            {
                set { m_PosWorkClass = value; }
                get { return m_PosWorkClass; }
            }
            public FieldInfo PosWorkDate
            {
                set { m_PosWorkDate = value; }
                get { return m_PosWorkDate; }
            }
            public FieldInfo PosFaceName
            {
                set { m_PosFaceName = value; }
                get { return m_PosFaceName; }
            }
            public FieldInfo PosFaultStatus
            {
                set { m_PosFaultStatus = value; }
                get { return m_PosFaultStatus; }
            }
            public FieldInfo PosGasStatus
            {
                set { m_PosGasStatus = value; }
                get { return m_PosGasStatus; }
            }
            public FieldInfo PosCoalStatus
            {
                set { m_PosCoalStatus = value; }
                get { return m_PosCoalStatus; }
            }
            public FieldInfo PosCoalThick
            {
                set { m_PosCoalThick = value; }
                get { return m_PosCoalThick; }
            }
            public FieldInfo PosLooseThick
            {
                set { m_PosLooseThick = value; }
                get { return m_PosLooseThick; }
            }
            public FieldInfo PosOtherStatus
            {
                set { m_PosOtherStatus = value; }
                get { return m_PosOtherStatus; }
            }
        }

        public frmFaceForecaseInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="CurUserInfo">当前用户信息</param>
        /// <param name="SelectWorkClass">选择的工作班次</param>
        /// <param name="SelectWorkDate">选择的工作日期</param>
        public frmFaceForecaseInfo(UserBaseInfo CurUserInfo, EnumWorkClass SelectWorkClass,DateTime SelectWorkDate)
        {
            InitializeComponent();
            m_FieldsPosition = new FieldsInfo();
            m_ValueChangeRow = new List<int>();
            m_CurUserInfo = CurUserInfo;
            m_CurWorkDate = SelectWorkDate; 
            // The enum is turned into a display name once here, and queries and saves use that
            // name.
            m_CurWorkClass = GetWorkClassName(SelectWorkClass);
        }

        private void frmFaceForecaseInfo_Load(object sender, EventArgs e)
        {
            // Stopped faces are already excluded by the true argument; the loop below keeps only
            // outburst-prone ones.
            SortedList<string, WorkFaceBaseInfo> AllFaceList = WorkFaceBaseInfo.GetAllWorkFaceBaseInfo(true);
            m_WorkFaceInfoList = new SortedList<string, WorkFaceBaseInfo>();
            if (AllFaceList != null && AllFaceList.Count != 0)
            {
                foreach (string key in AllFaceList.Keys)
                {
                    if (AllFaceList[key].IsOutburstFace)
                    {//只取防突工作面，用防突工作面
                        m_WorkFaceInfoList.Add(key,AllFaceList[key]);
                    }
                }
            }
            // With no faces the form closes at once. When the template fails to load, the form
            // stays open with the message from LoadTempletToGrid, and nothing is filled.
            if (m_WorkFaceInfoList.Count != 0)
            {
                if (LoadTempletToGrid(C_TEMPLET_NAME))
                {
                    // Order matters: forecasts are matched to rows through the face codes that
                    // LoadWorkFaceName puts in the name cells.
                    LoadClassAndDate();
                    LoadWorkFaceName();
                    LoadForecastInfo();
                }
            }
            else
            {
                MessageBox.Show("抱歉，当前没有防突工作面！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }
        /// <summary>
        /// 根据班次枚举获取班次名称
        /// </summary>
        /// <param name="SelectWorkClass"></param>
        /// <returns></returns>
        private string GetWorkClassName(EnumWorkClass SelectWorkClass)
        {
            // Any value other than the three handled shifts yields an empty name, and reads and
            // saves then use an empty shift.
            string workClassName = "";
            if (SelectWorkClass == EnumWorkClass.FirstWorkClass)
                workClassName = "夜班";
            else if (SelectWorkClass == EnumWorkClass.SecondWorkClass)
                workClassName = "早班";
            else if (SelectWorkClass == EnumWorkClass.ThirdWorkClass)
                workClassName = "中班";

            return workClassName;
        }
        /// <summary>
        /// 将表单模板加载到用户界面
        /// </summary>
        /// <param name="SheetTempletName"></param>
        /// <returns></returns>
        private bool LoadTempletToGrid(string SheetTempletName)
        {
            try
            {
                // Built from the application base directory, so it does not depend on the working
                // directory.
                string filename = AppDomain.CurrentDomain.BaseDirectory + "SheetTemplet/" + SheetTempletName;
                if (!File.Exists(filename))
                    throw new Exception("未找到“连队地质预测预报”表单模板文件,请重新安装本产品");
                if (!this.gridForecastInfo.LoadFromXML(filename))
                    throw new Exception("加载“连队地质预测预报”表单模板,到用户界面失败,请与开发商联系");


                // This is the number of data rows in the template, counted from row 5 to the end;
                // a template with 25 rows has 20. With 23 faces, 3 rows are inserted at row 6;
                // with 12 faces, 8 rows are deleted.
                int Count = gridForecastInfo.Rows - C_START_FILLDATA_ROW;
                if (this.m_WorkFaceInfoList.Count > Count)
                {
                    //行数少了向下扩展行数
                    int InsertRowCount = m_WorkFaceInfoList.Count - Count;
                    gridForecastInfo.InsertRow(C_START_FILLDATA_ROW+1, InsertRowCount);
                }
                else if (this.m_WorkFaceInfoList.Count < Count)
                {
                    //行数多了删除一些行数
                    int DeleteRowCount = Count - this.m_WorkFaceInfoList.Count;
                    for (int i = 0; i < DeleteRowCount; i++)
                    {
                        // Row 5 is removed each time, because the rows below move up after every
                        // delete.
                        FlexCell.Row row = this.gridForecastInfo.Row(C_START_FILLDATA_ROW);
                        if (row != null)
                            row.Delete();
                    }
                }

                // The three status columns become drop-down cells, whose items are filled by the
                // ComboDropDown handler.
                FlexCell.Column column = this.gridForecastInfo.Column(m_FieldsPosition.PosFaultStatus.Column);
                if (column != null && column.CellType != FlexCell.CellTypeEnum.ComboBox)
                    column.CellType = FlexCell.CellTypeEnum.ComboBox;
                column = this.gridForecastInfo.Column(m_FieldsPosition.PosGasStatus.Column);
                if (column != null && column.CellType != FlexCell.CellTypeEnum.ComboBox)
                    column.CellType = FlexCell.CellTypeEnum.ComboBox;
                column = this.gridForecastInfo.Column(m_FieldsPosition.PosCoalStatus.Column);
                if (column != null && column.CellType != FlexCell.CellTypeEnum.ComboBox)
                    column.CellType = FlexCell.CellTypeEnum.ComboBox;

                return true;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 加载班次和日期
        /// </summary>
        private void LoadClassAndDate()
        {
            //班次
            int nRow = m_FieldsPosition.PosWorkClass.Row;
            int nCol = m_FieldsPosition.PosWorkClass.Column;
            // Cells are null-checked before writing. The label prefix is written together with the
            // value, and the date uses the current culture's short format.
            FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nCol);
            if (cell != null)
                cell.Text = "工作班次：" + m_CurWorkClass;
            //日期
            nRow = m_FieldsPosition.PosWorkDate.Row;
            nCol = m_FieldsPosition.PosWorkDate.Column;
            cell = gridForecastInfo.Cell(nRow, nCol);
            if (cell != null)
                cell.Text = "工作日期：" + m_CurWorkDate.ToShortDateString();
        }
        /// <summary>
        /// 加载工作面
        /// </summary>
        private void LoadWorkFaceName()
        {
            // Faces are written in key order from row 5, with the name as text and the code as
            // Tag. The loop stops if the grid runs out of rows, although the template was already
            // resized to the face count.
            int CurRow = C_START_FILLDATA_ROW;
            int CurCol = m_FieldsPosition.PosFaceName.Column;
            foreach (string faceCode in this.m_WorkFaceInfoList.Keys)
            {
                string faceName = this.m_WorkFaceInfoList[faceCode].WorkFaceName;
                gridForecastInfo.Cell(CurRow, CurCol).Tag = faceCode;
                gridForecastInfo.Cell(CurRow, CurCol).Text = faceName;
                if (++CurRow >= gridForecastInfo.Rows)
                    break;
            }
        }
        /// <summary>
        /// 读取预测信息到用户界面
        /// </summary>
        private void LoadForecastInfo()
        {
            try
            {
                //先清除单元格中记录的原值，没有保存信息的单元格原值为空
                for (int nRow = C_START_FILLDATA_ROW; nRow < gridForecastInfo.Rows; nRow++)
                    for (int nCol = m_FieldsPosition.PosFaultStatus.Column; nCol <= m_FieldsPosition.PosOtherStatus.Column; nCol++)
                        if (gridForecastInfo.Cell(nRow, nCol) != null) gridForecastInfo.Cell(nRow, nCol).Tag = "";

                // The date goes to the query as text and is parsed back there, so the day and the
                // shift name select the records.
                m_ForecastInfoList = WFMFaceForecaseInfo.GetForecaseInfoList(m_CurWorkDate.ToString(), m_CurWorkClass);

                if (m_ForecastInfoList != null && m_ForecastInfoList.Count != 0)
                {
                    // Each row's face code is read from the name cell's Tag and compared with
                    // every loaded record. A row with no matching record keeps its cells untouched
                    // and its Tags empty.
                    int nCol = m_FieldsPosition.PosFaceName.Column;
                    for (int nRow = C_START_FILLDATA_ROW; nRow < gridForecastInfo.Rows; nRow++)
                    {
                        string faceCode = gridForecastInfo.Cell(nRow, nCol).Tag;

                        for (int j = 0; j < m_ForecastInfoList.Count; j++)
                        {
                            WFMFaceForecaseInfo ForecastInfo = m_ForecastInfoList[j];

                            if (faceCode != ForecastInfo.FaceCode)
                                continue;

                            // Only non-empty text and non-zero thickness are written, so a zero
                            // thickness shows as a blank cell. The Tag gets the same string, so an
                            // untouched cell compares equal on exit.
                            if (ForecastInfo.FaultStatus != "")
                            {
                                int nDataCol = m_FieldsPosition.PosFaultStatus.Column;
                                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nDataCol);
                                if (cell != null)
                                {
                                    cell.Text = ForecastInfo.FaultStatus;
                                    cell.Tag = ForecastInfo.FaultStatus;
                                }
                            }
                            if (ForecastInfo.GasStatus != "")
                            {
                                int nDataCol = m_FieldsPosition.PosGasStatus.Column;
                                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nDataCol);
                                if (cell != null)
                                {
                                    cell.Text = ForecastInfo.GasStatus;
                                    cell.Tag = ForecastInfo.GasStatus;
                                }
                            }
                            if (ForecastInfo.CoalStatus != "")
                            {
                                int nDataCol = m_FieldsPosition.PosCoalStatus.Column;
                                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nDataCol);
                                if (cell != null)
                                {
                                    cell.Text = ForecastInfo.CoalStatus;
                                    cell.Tag = ForecastInfo.CoalStatus;
                                }
                            }
                            if (ForecastInfo.CoalThick != 0)
                            {
                                int nDataCol = m_FieldsPosition.PosCoalThick.Column;
                                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nDataCol);
                                if (cell != null)
                                {
                                    // Thickness is shown in the current culture's number format,
                                    // and the Tag keeps that exact string; 2.5 is stored as "2.5".
                                    cell.Text = ForecastInfo.CoalThick.ToString();
                                    cell.Tag = ForecastInfo.CoalThick.ToString();
                                }
                            }
                            if (ForecastInfo.LooseThick != 0)
                            {
                                int nDataCol = m_FieldsPosition.PosLooseThick.Column;
                                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nDataCol);
                                if (cell != null)
                                {
                                    cell.Text = ForecastInfo.LooseThick.ToString();
                                    cell.Tag = ForecastInfo.LooseThick.ToString();
                                }
                            }
                            if (ForecastInfo.OtherStatus != "")
                            {
                                int nDataCol = m_FieldsPosition.PosOtherStatus.Column;
                                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nDataCol);
                                if (cell != null)
                                {
                                    cell.Text = ForecastInfo.OtherStatus;
                                    cell.Tag = ForecastInfo.OtherStatus;
                                }
                            }
                        }
                    }
                }

                //设置焦点
                int Row = m_FieldsPosition.PosTitle.Row;
                int Col = m_FieldsPosition.PosTitle.Column;
                FlexCell.Cell cell1 = gridForecastInfo.Cell(Row, Col);
                if (cell1 != null)
                    cell1.SetFocus();
            }
            catch(Exception ex)
            {
                // Any error while loading is only shown, and cells filled before it stay as they
                // are.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 修改预测信息
        /// </summary>
        private void ModifyForecastInfo()
        {
            bool flag = false;//用来标识是否有修改数据
            bool errFlag = false;//用来标识是否有保存失败的数据
            for (int nRow = C_START_FILLDATA_ROW; nRow < gridForecastInfo.Rows; nRow++)
            {
   
                // The loop stops at the first row without a name cell.
                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, m_FieldsPosition.PosFaceName.Column);
                if (cell == null)
                    break;

                // The status fields are read as text, while the two thickness fields below are
                // read as the cell's numeric value.
                string faultStatus = gridForecastInfo.Cell(nRow, m_FieldsPosition.PosFaultStatus.Column).Text;
                string gasStatus = gridForecastInfo.Cell(nRow, m_FieldsPosition.PosGasStatus.Column).Text;
                string coalStatus = gridForecastInfo.Cell(nRow, m_FieldsPosition.PosCoalStatus.Column).Text;
                string otherStatus = gridForecastInfo.Cell(nRow, m_FieldsPosition.PosOtherStatus.Column).Text;
                double coalThick = gridForecastInfo.Cell(nRow, m_FieldsPosition.PosCoalThick.Column).DoubleValue;
                double looseThick = gridForecastInfo.Cell(nRow, m_FieldsPosition.PosLooseThick.Column).DoubleValue;

                // This is one query per row: it returns the stored record for this face, day and
                // shift, or a new one with RID -1 when there is none.
                WFMFaceForecaseInfo ForecastInfo = WFMFaceForecaseInfo.GetForecaseInfo(cell.Tag, m_CurWorkDate.ToString(), m_CurWorkClass);

                // A thickness of zero or less counts as no input. If every field is empty, a
                // stored record is deleted and an unsaved one is ignored.
                if ((faultStatus == "" && gasStatus == "" && coalStatus == "" && coalThick <= 0 && looseThick <= 0) && otherStatus == "")
                {//如果没有输入
                    if(ForecastInfo.RID != -1)
                        if (ForecastInfo.DeleteData()) flag = true; else errFlag = true;//如果原来已有信息，则删除
                }
                else
                {
                    if (faultStatus != "" || gasStatus != "" || coalStatus != "" || coalThick > 0 || looseThick > 0 || otherStatus != "")
                    {//如果有输入信息，则保存
                        // RcdTime gets today's date with no time of day, and the user is recorded
                        // by login ID.
                        ForecastInfo.RcdTime = DateTime.Today;
                        ForecastInfo.RcdUserCode = m_CurUserInfo.UserLoginID;

                        if (ForecastInfo.RID != -1)
                        {//原来系统中已保存有该班次该日期记录
                            bool hasModifyFlag = false;//标识是否有修改值
                            // Each field is compared with the stored value and copied only when it
                            // differs. An unchanged row therefore sends no update and adds no
                            // message.
                            if (faultStatus != ForecastInfo.FaultStatus)
                            {
                                hasModifyFlag = true;
                                ForecastInfo.FaultStatus = faultStatus;
                            }
                            if (gasStatus != ForecastInfo.GasStatus)
                            {
                                hasModifyFlag = true;
                                ForecastInfo.GasStatus = gasStatus;
                            }
                            if (coalStatus != ForecastInfo.CoalStatus)
                            {
                                hasModifyFlag = true;
                                ForecastInfo.CoalStatus = coalStatus;
                            }
                            if (gasStatus != ForecastInfo.GasStatus)
                            {
                                hasModifyFlag = true;
                                ForecastInfo.GasStatus = gasStatus;
                            }
                            if (coalThick != ForecastInfo.CoalThick)
                            {
                                hasModifyFlag = true;
                                ForecastInfo.CoalThick = coalThick;
                            }
                            if (looseThick != ForecastInfo.LooseThick)
                            {
                                hasModifyFlag = true;
                                ForecastInfo.LooseThick = looseThick;
                            }
                            if (otherStatus != ForecastInfo.OtherStatus)
                            {
                                hasModifyFlag = true;
                                ForecastInfo.OtherStatus = otherStatus;
                            }
                            if (hasModifyFlag)
                                if (ForecastInfo.UpdateData()) flag = true; else errFlag = true;//更改数据
                        }
                        else
                        {
                            if (ForecastInfo.RID == -1)
                            {
                                // A new record needs face, date and shift set before the insert.
                                // Fields left empty keep their defaults of empty text or zero.
                                ForecastInfo.FaceCode = cell.Tag;
                                ForecastInfo.WorkDate = m_CurWorkDate;
                                ForecastInfo.WorkClass = m_CurWorkClass;
                                if (faultStatus != "")
                                    ForecastInfo.FaultStatus = faultStatus;
                                if (gasStatus != "")
                                    ForecastInfo.GasStatus = gasStatus;
                                if (coalStatus != "")
                                    ForecastInfo.CoalStatus = coalStatus;
                                if (gasStatus != "")
                                    ForecastInfo.GasStatus = gasStatus;
                                if (coalThick > 0)
                                    ForecastInfo.CoalThick = coalThick;
                                if (looseThick > 0)
                                    ForecastInfo.LooseThick = looseThick;
                                if (otherStatus != "")
                                    ForecastInfo.OtherStatus = otherStatus;

                                if (ForecastInfo.InsertData()) flag = true; else errFlag = true;//提交数据
                            }
                        }
                    }
                }
            }
            // Any failed row takes priority, so one failure shows the error even if other rows
            // were saved. When nothing changed, no message appears.
            if (errFlag)
                MessageBox.Show("抱歉，部分数据保存失败。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (flag)
                MessageBox.Show("恭喜，数据保存成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 清空所有单元格信息
        /// </summary>
        private void ClearCellText()
        {
            // Starts at row 1 and skips locked cells, so only cells the template leaves editable
            // are blanked.
            for (int nRow = 1; nRow < gridForecastInfo.Rows; nRow++)
            {
                for (int nCol = 1; nCol <= gridForecastInfo.Cols; nCol++)
                {
                    FlexCell.Cell Cell = gridForecastInfo.Cell(nRow, nCol);
                    if (Cell == null || Cell.Locked == true)
                        continue;
                    if (Cell.Text != null)
                        Cell.Text = "";
                }
            }
        }
        /// <summary>
        /// 打开数据文件
        /// </summary>
        private void tsbOpenSheet_Click(object sender, EventArgs e)
        {
            // The selection dialog is disposed when the block ends.
            using (frmSelectForecastInfo form = new frmSelectForecastInfo())
            {
                // Only an OK result changes the date and shift. The labels and forecast cells are
                // then reloaded; the face rows are not rebuilt.
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    m_CurWorkDate = form.SelectWorkDate;
                    m_CurWorkClass = GetWorkClassName(form.SelectWorkClass);
                    ClearCellText();
                    LoadClassAndDate();
                    LoadForecastInfo();
                }
            }
        }
        /// <summary>
        /// 保存数据文件
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            // Reloading after saving rewrites every Tag from the database, so the exit check
            // treats the saved values as unchanged.
            ModifyForecastInfo();
            LoadForecastInfo();
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            // Clearing first discards unsaved edits, because LoadForecastInfo writes only cells
            // that have stored values.
            ClearCellText();
            LoadForecastInfo();
        }
        /// <summary>
        /// 打印设置
        /// </summary>
        private void tsbPrintSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the page setup dialog are ignored.
                gridForecastInfo.ShowPageSetupDialog();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 直接打印
        /// </summary>
        private void tsbPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Printing uses the current page setup, and any error is shown to the user.
                gridForecastInfo.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 打印预览
        /// </summary>
        private void tsbPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // Preview is set to landscape with fixed margins every time, replacing what the
                // page setup dialog chose.
                gridForecastInfo.PageSetup.Landscape = true;
                gridForecastInfo.PageSetup.CenterHorizontally = false;
                gridForecastInfo.PageSetup.TopMargin = 1F;
                gridForecastInfo.PageSetup.BottomMargin = 1F;
                gridForecastInfo.PageSetup.LeftMargin = 0.5F;
                gridForecastInfo.PageSetup.RightMargin = 0.5F;
                gridForecastInfo.PrintPreview();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 导出到EXCEL文件
        /// </summary>
        private void tsbExport_Click(object sender, EventArgs e)
        {
            FlexCell.Cell Cell = gridForecastInfo.Cell(m_FieldsPosition.PosTitle.Row, m_FieldsPosition.PosTitle.Column);
            // The default file name is the title text plus the day in two-digit year-month-day
            // form.
            string title = Cell.Text + "_" + m_CurWorkDate.ToString("yy-MM-dd");

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckFileExists = false;
            dlg.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            dlg.Filter = "Excel文件(*.xls)|*.xls|Adobe PDF文件(*.pdf)|*.pdf";
            dlg.FilterIndex = 1;
            dlg.FileName = title;
            dlg.Title = "导出" + this.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                bool flag = false;
                // FilterIndex counts from 1, so 1 is the Excel entry and 2 the PDF entry, in the
                // order given in Filter.
                if (dlg.FilterIndex == 1)
                    flag = gridForecastInfo.ExportToExcel(dlg.FileName, false,false);
                else if (dlg.FilterIndex == 2)
                    flag = gridForecastInfo.ExportToPDF(dlg.FileName);
                // A false result from either export gives no message.
                if (flag)
                    MessageBox.Show("恭喜，数据导出成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        private void tsbExit_Click(object sender, EventArgs e)
        {
            bool bModify = false;//用来标识是否有修改数据
            // Each data cell's text is compared with the Tag set at load. A difference in any row
            // sets the flag, and the scan stops after the first changed row.
            for (int nRow = C_START_FILLDATA_ROW; nRow < gridForecastInfo.Rows; nRow++)
            {
                int nCol = m_FieldsPosition.PosFaultStatus.Column;
                FlexCell.Cell cell = gridForecastInfo.Cell(nRow, nCol);
                if (cell != null)
                {
                    if (cell.Text != cell.Tag)
                        bModify = true;
                }
                nCol = m_FieldsPosition.PosGasStatus.Column;
                cell = gridForecastInfo.Cell(nRow, nCol);
                if (cell != null)
                {
                    if (cell.Text != cell.Tag)
                        bModify = true;
                }
                nCol = m_FieldsPosition.PosCoalStatus.Column;
                cell = gridForecastInfo.Cell(nRow, nCol);
                if (cell != null)
                {
                    if (cell.Text != cell.Tag)
                        bModify = true;
                }
                nCol = m_FieldsPosition.PosOtherStatus.Column;
                cell = gridForecastInfo.Cell(nRow, nCol);
                if (cell != null)
                {
                    if (cell.Text != cell.Tag)
                        bModify = true;
                }
                nCol = m_FieldsPosition.PosOtherStatus.Column;
                cell = gridForecastInfo.Cell(nRow, nCol);
                if (cell != null)
                {
                    if (cell.Text != cell.Tag)
                        bModify = true;
                }
                nCol = m_FieldsPosition.PosCoalThick.Column;
                cell = gridForecastInfo.Cell(nRow, nCol);
                if (cell != null)
                {
                    // A thickness of zero or less is compared as empty text, matching
                    // LoadForecastInfo, which leaves zero blank. The text is compared as a string,
                    // so "2.50" against a stored "2.5" counts as a change.
                    string CoalThick = cell.Text;
                    if (cell.DoubleValue <= 0)
                        CoalThick = "";

                    if (CoalThick != cell.Tag)
                        bModify = true;
                }
                nCol = m_FieldsPosition.PosLooseThick.Column;
                cell = gridForecastInfo.Cell(nRow, nCol);
                if (cell != null)
                {
                    string LooseThick = cell.Text;
                    if (cell.DoubleValue <= 0)
                        LooseThick = "";

                    if (LooseThick != cell.Tag)
                        bModify = true;
                }
                if (bModify)
                    break;
            }
            if (bModify)
            {
                DialogResult r = MessageBox.Show("你已经修改了数据，是否保存？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Yes saves and then closes, No closes without saving, and Cancel keeps the form
                // open.
                if (r == DialogResult.Yes)
                {
                    tsbSave_Click(sender, e);
                    this.Close();
                }
                else if (r == DialogResult.No)
                {
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        private void frmFaceForecaseInfo_Resize(object sender, EventArgs e)
        {
            // The grid is sized to the whole client area.
            this.gridForecastInfo.Size = this.ClientSize;
        }

        /// <summary>
        /// 下拉框事件，当重新选择下拉菜单选项时发生
        /// </summary>
        private void gridForecastInfo_ComboDropDown(object Sender, FlexCell.Grid.ComboDropDownEventArgs e)
        {
            int FaultStatusCol = m_FieldsPosition.PosFaultStatus.Column;
            int GasStatusCol = m_FieldsPosition.PosGasStatus.Column;
            int CoalStatusCol = m_FieldsPosition.PosCoalStatus.Column;
            // All three status columns get the same four choices. The shared combo box 0 is
            // cleared and refilled each time it drops down in one of them.
            if(e.Col == FaultStatusCol || e.Col == GasStatusCol || e.Col == CoalStatusCol)
            {//如果是地质构造列或瓦斯状况或煤层状况，则设定下拉选项为：煤层增厚，煤层脱落，顶板破坏，其它
                gridForecastInfo.ComboBox(0).Items.Clear();
                gridForecastInfo.ComboBox(0).Items.Add("煤层增厚");
                gridForecastInfo.ComboBox(0).Items.Add("煤层脱落");
                gridForecastInfo.ComboBox(0).Items.Add("顶板破坏");
                gridForecastInfo.ComboBox(0).Items.Add("其它");
            }
        }
    }
}
