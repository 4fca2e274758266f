/*
 * Builds a daily production report for coal faces from a SQL Server database. The first class
 * settles on a work date and shift, either from its caller or by reading the most recent
 * production log and checking whether every active team has logged that shift. It then lists the
 * faces whose state is 正常 and creates one report row per face, keyed by face code. Each row loads
 * that face's logs for the date up to the chosen shift and notes whether any log exists for a
 * later day. The two temporary classes hold editable per-shift values that callers keep in each
 * row, and the last class reads the team ID-to-name map. Every query opens its own connection from
 * MSRPBaseConfig, and most failures are caught and turned into default or partly filled results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using IXVOTEC.MSRP.MetadataLib;
using IXVOTEC.MSRP.ExcMetadataLib;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.MSRPExcManage;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.CommonLib;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 生产日报类，计算当日的开采内容和总计
    /// </summary>
    public class CoalFaceLogDailyRptInfo
    {
        /// <summary>
        /// SQL Server CONVERT style 112 renders a date as eight digits (year, month, day) with no
        /// time part. That matches CClientDateFormat below, so a CoalDate column and a client
        /// DateTime can be compared as equal strings whatever time of day was stored.
        /// </summary>
        public const int CSQLDateFormat = 112;
        /// <summary>
        /// Must stay in step with CSQLDateFormat. Every date-equality filter in this file compares
        /// the CONVERT output with a value formatted by this pattern.
        /// </summary>
        public const string CClientDateFormat = "yyyyMMdd";

        /// <summary>
        /// 当前选择的日期
        /// </summary>
        private DateTime m_SelectDate;

        /// <summary>
        /// 当前选择的班次
        /// </summary>
        private int m_SelectClassIdx = 3;

        /// <summary>
        /// 当前选择的班次名
        /// </summary>
        private string m_SelectClassName = string.Empty;

        /// <summary>
        /// 当前日统计中所有的生产日志的表格
        /// </summary>
        private SortedList<string, CoalFaceLogDailyRptItemInfo> m_AllDailyRptItemList = new SortedList<string,CoalFaceLogDailyRptItemInfo>();

        /// <summary>
        /// 采煤日志默认的构造方法
        /// </summary>
        public CoalFaceLogDailyRptInfo()
        {
            // Any exception here is swallowed, so the object can end up with an empty or partly
            // filled row list and no sign of the failure.
            try
            {
                // The out arguments write straight into the fields, so they are set even when the
                // method returns false. In that case no rows are built.
                bool bResult = CalcNeedWorkDateAndClass(out m_SelectDate, out m_SelectClassName, out m_SelectClassIdx);
                if (bResult == true)
                {
                    // Only faces in the 正常 state are returned, so faces in any other state get no
                    // row in the report.
                    SortedList<string, WFMCoalFaceInfo> WFMInfoList = this.GetNeedWorkFaceList(m_SelectDate);
                    foreach (WFMCoalFaceInfo CurWFMInfo in WFMInfoList.Values)
                    {
                        CoalFaceLogDailyRptItemInfo CurItemInfo = new CoalFaceLogDailyRptItemInfo(CurWFMInfo, m_SelectDate, m_SelectClassIdx);
                        // Rows are keyed by WorkFaceCode, and SortedList.Add throws on a duplicate
                        // key. Here that exception is caught above and stops the loop, leaving the
                        // rows built so far.
                        m_AllDailyRptItemList.Add(CurWFMInfo.WorkFaceCode, CurItemInfo);
                    }
                }
                return;
            }
            catch (System.Exception error)
            {
                return;
            }
        }

        /// <summary>
        /// 带选择工作日期和班次的构造方法
        /// </summary>
        /// <param name="SelectDate">日期</param>
        /// <param name="SelectClassIdx">班次</param>
        public CoalFaceLogDailyRptInfo(DateTime SelectDate, int SelectClassIdx)
        {
            m_SelectDate = SelectDate;
            m_SelectClassIdx = SelectClassIdx;

            //直接读取班次名称
            SortedList<int, string> CoalClassNameList = CoalFaceLogDailyRptInfo.GetCoalClassNameList();
            // If the shift index is not in the table, the name stays an empty string while the
            // index is still kept.
            if (CoalClassNameList.Keys.Contains(SelectClassIdx))
                m_SelectClassName = CoalClassNameList[SelectClassIdx];
            //读取需要的工作面而设置Item的类型
            SortedList<string, WFMCoalFaceInfo> WFMInfoList = this.GetNeedWorkFaceList(m_SelectDate);
            // Unlike the default constructor, this one has no try block, so a duplicate face code
            // or any other exception reaches the caller.
            foreach (WFMCoalFaceInfo CurWFMInfo in WFMInfoList.Values)
            {
                CoalFaceLogDailyRptItemInfo CurItemInfo = new CoalFaceLogDailyRptItemInfo(CurWFMInfo, m_SelectDate, m_SelectClassIdx);
                m_AllDailyRptItemList.Add(CurWFMInfo.WorkFaceCode, CurItemInfo);
            }
        }

        /// <summary>
        /// 计算正在开采的工作面的日期和班次
        /// </summary>
        /// <param name="SelectWorkDate">返回日期</param>
        /// <param name="SelectClassName">返回班次名称</param>
        /// <param name="SelectClassIdx">返回班次的序号</param>
        /// <returns>true表示计算正常</returns>
        private bool CalcNeedWorkDateAndClass(out DateTime SelectWorkDate, out string SelectClassName, out int SelectClassIdx)
        {
            //初始化
            SelectWorkDate = WFMDBUtil.GetServerDateTime();
            // These defaults are what callers get when the log table is empty: the server's
            // current time, shift index 1, and a name filled in by the else branch below.
            SelectClassName = string.Empty;
            SelectClassIdx = 1;
            try
            {
                // A single connection and command are reused for up to three queries. The reader
                // must be closed before each later ExecuteScalar, because the connection can carry
                // only one open reader.
                using (SqlConnection CurConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    //读取班次的时候需要按照日期倒序并且班次倒序，最后一条记录则是最新的记录
                    string CoalLogTabName = ZipClassName.GetLayerFullName(EnumLayerName.工作面生产日志);
                    string CoalClassTypeTabName = ZipClassName.GetLayerFullName(EnumLayerName.工作面班次);
                    string CoalTeamTypeTabName = ZipClassName.GetLayerFullName(EnumLayerName.工作面班次日志);
                    string SQLCoalDateStr = "CONVERT(varchar(20),CoalDate," + CSQLDateFormat.ToString() + ")";
                    // Sorting by the style-112 date string drops the time of day, so logs from the
                    // same day tie and are then ordered by shift Sequence, highest first. TOP 1
                    // therefore gives the latest day's highest shift that has been logged. The
                    // join is needed because the log row holds only CoalClassID, not the sequence.
                    string SQLCmdTxt = "SELECT TOP 1 CoalDate AS LateDate,B.CoalClassName,B.Sequence FROM " + CoalLogTabName + " A," + CoalClassTypeTabName + " B "
                                        + "WHERE A.CoalClassID=B.CoalClassID  ORDER BY " + SQLCoalDateStr + " DESC,B.Sequence DESC";
                    SqlCommand CurSQLCmd = new SqlCommand(SQLCmdTxt, CurConnection);
                    CurConnection.Open();
                    SqlDataReader SQLDR = CurSQLCmd.ExecuteReader();
                    if (SQLDR.Read() == true)
                    {
                        SelectWorkDate = SQLDR.GetDateTime(0);
                        SelectClassName = SQLDR.GetString(1);
                        SelectClassIdx = SQLDR.GetInt32(2);
                        SQLDR.Close();
                        //需要统计最新的采煤队数目和最新的班次数目进行比较，如果采煤队数目比班次数目多，
                        //说明采煤队并没有做完所有的班次，否则判断正在工作的班次要最后一个班次开始
                        SQLCmdTxt = "SELECT COUNT(*) FROM " + CoalTeamTypeTabName + " WHERE IsDesert=0";
                        CurSQLCmd.CommandText = SQLCmdTxt;
                        Object CurResObj = CurSQLCmd.ExecuteScalar();
                        // A null or empty scalar counts as zero teams. The count covers the whole
                        // team-log table where IsDesert=0, with no filter by date.
                        int TeamCount = ((CurResObj == null) || (string.IsNullOrEmpty(CurResObj.ToString()))) ? 0 : Convert.ToInt32(CurResObj);
                        // Counts log rows across all faces for the selected date and that shift
                        // sequence. It is compared with the team count to decide whether the shift
                        // is finished.
                        SQLCmdTxt = "SELECT COUNT(*) FROM " + CoalLogTabName + " A," + CoalClassTypeTabName + " B "
                                    + "WHERE A.CoalClassID=B.CoalClassID AND " + SQLCoalDateStr
                                    + "='" + SelectWorkDate.ToString(CClientDateFormat) + "' AND B.Sequence="
                                    + SelectClassIdx.ToString();
                        CurSQLCmd.CommandText = SQLCmdTxt;
                        CurResObj = CurSQLCmd.ExecuteScalar();
                        int ClassCount = ((CurResObj == null) || (string.IsNullOrEmpty(CurResObj.ToString()))) ? 0 : Convert.ToInt32(CurResObj);
                        // Equal counts mean the latest shift is treated as done, so the next shift
                        // is chosen. Example: sequence 3 becomes 4, which is above 3, so the date
                        // moves one day forward and (4-1)%3+1 gives 1. Sequence 2 becomes 3, and
                        // (3-1)%3+1 stays 3. Otherwise the latest logged shift itself is returned
                        // as still in progress.
                        if (TeamCount == ClassCount)
                        {
                            SelectClassIdx = SelectClassIdx + 1;
                            if (SelectClassIdx > 3) SelectWorkDate = SelectWorkDate.AddDays(1);
                            // The wrap assumes exactly three shifts per day, numbered 1 to 3.
                            SelectClassIdx = (SelectClassIdx - 1) % 3 + 1;
                            SortedList<int, string> CoalClassNameList = GetCoalClassNameList();
                            // If the new sequence has no name in the table, SelectClassName keeps
                            // the name of the shift just finished.
                            if (CoalClassNameList.ContainsKey(SelectClassIdx)) SelectClassName = CoalClassNameList[SelectClassIdx];
                        }
                    }
                    else
                    {
                        //如果根本没有记录，则获得默认的班次名称作为返回值
                        SQLDR.Close();
                        // Takes the lowest-sequence shift name as the starting shift. If the shift
                        // table is also empty, ExecuteScalar yields null, ToString throws, and the
                        // catch below turns that into false.
                        SQLCmdTxt = "SELECT TOP 1 CoalClassName FROM " + CoalClassTypeTabName + " ORDER BY Sequence";
                        CurSQLCmd.CommandText = SQLCmdTxt;
                        SelectClassName = CurSQLCmd.ExecuteScalar().ToString();
                    }
                }
                return true;
            }
            catch (System.Exception error)
            {
                // On failure the out arguments hold whatever had been assigned before the
                // exception: at least the initial defaults, and maybe values from the first query.
                return false;
            }
        }

        /// <summary>
        /// 读取所有采煤工作面的列表
        /// </summary>
        /// <param name="SelectDate">当前的工作日期</param>
        /// <returns>返回过滤后的列表</returns>
        private SortedList<string, WFMCoalFaceInfo> GetNeedWorkFaceList(DateTime SelectDate)
        {
            // The list is created before the try, so callers get an empty list rather than null
            // when loading fails.
            SortedList<string, WFMCoalFaceInfo> ResWorkFaceList = new SortedList<string,WFMCoalFaceInfo>();
            try
            {
                //从数据库读取工作面列表
                SortedList<string, WFMCoalFaceInfo> AllWFMList = WFMCoalFaceInfo.GetAllCoalFaceInfoList();
                foreach (string CurCode in AllWFMList.Keys)
                {
                    WFMCoalFaceInfo CurFaceInfo = AllWFMList[CurCode];
                    // Keeps only faces whose state is 正常. The dictionary keys come from the source
                    // list, not from WorkFaceCode.
                    if (CurFaceInfo.State == EnumWorkFaceState.正常)
                        ResWorkFaceList.Add(CurCode, CurFaceInfo);
                }
                return ResWorkFaceList;
            }
            catch (System.Exception error)
            {
                // Returns the faces added before the exception, which may be none.
                return ResWorkFaceList;
            }
        }

        /// <summary>
        /// 读取所有的采煤队的类型和IDValue的字典，也就是班次的类型
        /// </summary>
        /// <returns></returns>
        public static SortedList<int, string> GetCoalClassNameList()
        {
            // The map goes from shift Sequence to shift name. It is built before the try so a
            // failure returns an empty or partial map.
            SortedList<int, string> CoalClassNameList = new SortedList<int, string>();
            try
            {
                using (SqlConnection CurConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string CoalClassTypeTabName = ZipClassName.GetLayerFullName(EnumLayerName.工作面班次);
                    // DISTINCT applies to the (Sequence, name) pair, so one sequence can come back
                    // more than once with different names, for example from different teams.
                    string SQLCmdTxt = "SELECT DISTINCT Sequence,CoalClassName FROM " + CoalClassTypeTabName;
                    SqlCommand CurSQLCmd = new SqlCommand(SQLCmdTxt, CurConnection);
                    CurConnection.Open();
                    SqlDataReader SQLDR = CurSQLCmd.ExecuteReader();
                    while (SQLDR.Read() == true)
                    {
                        int CoalClassIdx = SQLDR.GetInt32(0);
                        // The indexer overwrites instead of throwing, so when a sequence repeats,
                        // the last row read decides its name. Without an ORDER BY, which row comes
                        // last is not fixed.
                        CoalClassNameList[CoalClassIdx] = SQLDR.GetString(1);
                    }
                    SQLDR.Close();
                    // The explicit Close is redundant with the using block but harmless.
                    CurConnection.Close();
                }
                return CoalClassNameList;
            }
            catch (System.Exception error)
            {
                return CoalClassNameList;
            }
        }

        /// <summary>
        /// 当前选择的日期
        /// </summary>
        public DateTime SelectDate
        {
            get
            {
                return m_SelectDate;
            }
        }

        /// <summary>
        /// 当前选择的班次
        /// </summary>
        public int SelectClassIndex
        {
            get
            {
                return m_SelectClassIdx;
            }
        }

        /// <summary>
        /// 当前选择的班次名
        /// </summary>
        public string SelectClassName
        {
            get
            {
                return m_SelectClassName;
            }
        }

        /// <summary>
        /// 当前日统计中所有的生产日志的表格
        /// </summary>
        public SortedList<string, CoalFaceLogDailyRptItemInfo> AllDailyRptItemList
        {
            get
            {
                // Returns the live list, not a copy, so a caller's changes show up in this report
                // object.
                return m_AllDailyRptItemList;
            }
        }
    }

    /// <summary>
    /// 采煤队日志统计列表的一行
    /// </summary>
    public class CoalFaceLogDailyRptItemInfo
    {

        /// <summary>
        /// 当前选择的日期
        /// </summary>
        private DateTime m_SelectDate;

        /// <summary>
        /// 全表要统计结束的班次
        /// </summary>
        private int m_EndClassIndex = 3;

        /// <summary>
        /// 当前的工作面信息
        /// </summary>
        private WFMCoalFaceInfo m_CoalFaceInfo = null;

        /// <summary>
        /// 从数据库中读取的当日已登记的生产信息，也就是产量、进尺信息
        /// </summary>
        private SortedList<int, WFMCoalLogInfo> m_DayCoalInfoList = null;

        /// <summary>
        /// 当日的新更改的生产信息，包括新登记的和更新修改或者原来无修改需要传小文件的信息
        /// </summary>
        private SortedList<int, CoalLogTempInfo> m_NewDailyLogList = new SortedList<int,CoalLogTempInfo>();

        /// <summary>
        /// 当日的新爆破进尺生产信息，包括新登记的和更新修改或者原来无修改需要传小文件的信息
        /// </summary>
        private SortedList<int, CoalExplodeLogTempInfo> m_NewDailyExplodeLogList = new SortedList<int,CoalExplodeLogTempInfo>();

        /// <summary>
        /// 当日的工作面信息是否有进行修改
        /// </summary>
        private bool m_HasNewLog = false;

        /// <summary>
        /// 最主要的构造函数，因为需要也SelectDate和CoalFaceInfo
        /// </summary>
        /// <param name="CurCoalFaceInfo">当前选择的工作面</param>
        /// <param name="SelectDate">当前选择的工作面的日期</param>
        public CoalFaceLogDailyRptItemInfo(WFMCoalFaceInfo CurCoalFaceInfo, DateTime SelectDate, int EndClassIndex)
        {
            // Items are built only by this constructor, which loads from the database at once. A
            // usable face and date must be supplied before the load runs.
            m_CoalFaceInfo = CurCoalFaceInfo;
            m_SelectDate = SelectDate;
            m_EndClassIndex = EndClassIndex;
            // Load failures are logged inside, not thrown, so construction always finishes. The
            // row may then have a null or partial DayCoalInfoList.
            LoadDailyInfoFromDB();
        }

        /// <summary>
        /// 根据班次的序号获得班次的ID
        /// </summary>
        /// <param name="CoalClassIndex">班次的序号</param>
        /// <returns>返回班次的ID，返回-1表示获取失败</returns>
        public int GetCoalClassIDbyClassIndex(int CoalClassIndex)
        {
            // -1 is returned when no shift matches, when the value is null or empty, or when any
            // exception occurs. Callers must check for it before using the ID.
            int CoalClassID = -1;
            try
            {
                using (SqlConnection CurConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string CoalClassTypeTabName = ZipClassName.GetLayerFullName(EnumLayerName.工作面班次);
                    // The lookup is limited to this face's team, because each team has its own
                    // shift rows. If several rows match, ExecuteScalar returns the first column of
                    // the first row.
                    string SQLCmdTxt = "SELECT CoalClassID FROM " + CoalClassTypeTabName + " WHERE CoalTeamID="
                                       + m_CoalFaceInfo.CoalTeamID.ToString() + " AND Sequence="
                                       + CoalClassIndex.ToString();
                    SqlCommand CurSQLCmd = new SqlCommand(SQLCmdTxt, CurConnection);
                    CurConnection.Open();
                    Object CurResObj = CurSQLCmd.ExecuteScalar();
                    if ((CurResObj != null) && (!(string.IsNullOrEmpty(CurResObj.ToString()))))
                        CoalClassID = Convert.ToInt32(CurResObj);
                    CurConnection.Close();
                }
                return CoalClassID;
            }
            catch (System.Exception error)
            {
                return CoalClassID;
            }
        }

        /// <summary>
        /// 从数据库读取当日的生产记录
        /// </summary>
        private void LoadDailyInfoFromDB()
        {
            //从数据库读取工作面数据
            try
            {
                using (SqlConnection CurConnection = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    // The list is created inside the using block. If the connection object cannot
                    // be made, the field stays null; after this line a failure leaves it empty or
                    // partial.
                    m_DayCoalInfoList = new SortedList<int, WFMCoalLogInfo>();
                    string SQLCoalDateStr = "CONVERT(varchar(20),CoalDate," + CoalFaceLogDailyRptInfo.CSQLDateFormat.ToString() + ")";
                    //工作面生产日志表名
                    string CoalLogTabName = ZipClassName.GetLayerFullName(EnumLayerName.工作面生产日志);
                    //工作面班次类型表的名称
                    string CoalClassTypeTabName = ZipClassName.GetLayerFullName(EnumLayerName.工作面班次);
                    // Selects this face's logs for the selected day (using the style-112 string
                    // match) whose shift sequence is at most m_EndClassIndex. For example, with an
                    // end index of 2, shift 3 logs are left out.
                    string SQLCmdTxt = "SELECT A.CoalLogID,B.Sequence FROM " + CoalLogTabName + " A," + CoalClassTypeTabName + " B "
                                       + "WHERE A.CoalFaceID=@CoalFaceID AND "
                                       + SQLCoalDateStr + "='" + m_SelectDate.ToString(CoalFaceLogDailyRptInfo.CClientDateFormat)
                                       + "' AND A.CoalClassID=B.CoalClassID  AND B.Sequence<="
                                       + m_EndClassIndex.ToString();
                    SqlCommand CurSQLCmd = new SqlCommand(SQLCmdTxt, CurConnection);
                    // The face code is bound as a parameter and matched against CoalFaceID. A null
                    // code becomes an empty string, which matches no rows unless the column holds
                    // empty strings.
                    CurSQLCmd.Parameters.AddWithValue("@CoalFaceID", m_CoalFaceInfo.WorkFaceCode ?? string.Empty);
                    CurConnection.Open();
                    SqlDataReader SQLDR = CurSQLCmd.ExecuteReader();
                    while (SQLDR.Read() == true)
                    {
                        int CoalLogID = SQLDR.GetInt32(0);
                        int CoalIdxKey = SQLDR.GetInt32(1);
                        // The key is the shift sequence, so only one log per shift is kept. Any
                        // further row with the same sequence is ignored, and with no ORDER BY,
                        // which one survives is not fixed.
                        if (m_DayCoalInfoList.ContainsKey(CoalIdxKey) == false)
                        {
                            WFMCoalLogInfo CurLogInfo = new WFMCoalLogInfo(CoalLogID);
                            m_DayCoalInfoList.Add(CoalIdxKey, CurLogInfo);
                        }
                    }
                    SQLDR.Close();
                    //读取数据库是否存在需要更新的日志信息       
                    SQLCmdTxt = "SELECT COUNT(*) FROM " + CoalLogTabName + " WHERE CoalFaceID=@CoalFaceID AND CoalDate>='"
                                    + m_SelectDate.ToString("yyyy-MM-dd") + " 23:59:59'";
                    CurSQLCmd.CommandText = SQLCmdTxt;
                    object CurSQLObj = CurSQLCmd.ExecuteScalar();
                    int NewLogCount = 0;
                    // TryParse leaves zero if the result cannot be parsed, so HasNewLog stays
                    // false.
                    int.TryParse(CurSQLObj.ToString(), out NewLogCount);
                    if (NewLogCount > 0)
                        m_HasNewLog = true;
                    else
                        m_HasNewLog = false;
                    CurConnection.Close();
                }                
            }
            catch (System.Exception error)
            {
                // The error is logged and not rethrown, so the row is kept with whatever state was
                // loaded before the failure.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(error);
            }
        }

        /// <summary>
        /// 当前选择的日期
        /// </summary>
        public DateTime SelectDate
        {
            get
            {
                return m_SelectDate;
            }
        }

        /// <summary>
        /// 截止统计班次
        /// </summary>
        public int EndClassIdx
        {
            get
            {
                return m_EndClassIndex;
            }
        }

        /// <summary>
        /// 工作面信息
        /// </summary>
        public WFMCoalFaceInfo CoalFaceInfo
        {
            get
            {
                return m_CoalFaceInfo;
            }
        }

        /// <summary>
        /// 从数据库中读取的当日已登记的生产信息，也就是产量、进尺信息
        /// </summary>
        public SortedList<int, WFMCoalLogInfo> DayCoalInfoList
        {
            get
            {
                // May be null if loading failed before the list was created. Otherwise it holds
                // one log object per shift sequence found.
                return m_DayCoalInfoList;
            }
        }

        /// <summary>
        /// 当日的新更改的生产信息，包括新登记的和更新修改或者原来无修改需要传小文件的信息
        /// </summary>
        public SortedList<int, CoalLogTempInfo> NewDailyLogList
        {
            get
            {
                // Starts empty and is returned by reference. Callers add edited per-shift values
                // to it, keyed by shift index.
                return m_NewDailyLogList;
            }
        }

        /// <summary>
        /// 当日的新爆破进尺生产信息，包括新登记的和更新修改或者原来无修改需要传小文件的信息
        /// </summary>
        public SortedList<int, CoalExplodeLogTempInfo> NewDailyExplodeLogList
        {
            get
            {
                return m_NewDailyExplodeLogList;
            }
        }

        /// <summary>
        /// 当日的工作面信息是否有进行修改
        /// </summary>
        public bool HasNewLog
        {
            get
            {
                // Reflects the count taken once during construction. Later inserts are not seen
                // until a new row object is built.
                return m_HasNewLog;
            }
        }
    }

    /// <summary>
    /// 用于保存采煤爆破等信息的临时变量，以便进行临时修改
    /// </summary>
    public class CoalLogTempInfo
    {
        private DateTime m_CoalDate;
        private WFMCoalFaceInfo m_ToCoalFaceInfo = null;
        private int m_CoalClassIdx = 1;
        private double m_KnifeNum = 0;
        private double m_CheckAverage = 0;
        private double m_CoalHeight = 0;
        private double m_CoalOutPut = 0;
        private double m_MLength = 0;
        private double m_WLength = 0;
        private bool m_IsNewCoalLog = true;

        /// <summary>
        /// The constructor copies each value as given, with no range checks. IsNewCoalLog is not a
        /// parameter and stays true until a caller clears it.
        /// </summary>
        public CoalLogTempInfo(WFMCoalFaceInfo ToCoalFaceInfo, DateTime CoalDate, int CoalClassIdx, 
                               double KnifeNum, double CheckAverage, double CoalHeight, double CoalOutPut, 
                               double MCoalLength, double WCoalLength)
        {
            m_ToCoalFaceInfo = ToCoalFaceInfo;
            m_CoalDate = CoalDate;
            m_CoalClassIdx = CoalClassIdx;
            m_KnifeNum = KnifeNum;
            m_CheckAverage = CheckAverage;
            m_CoalHeight = CoalHeight;
            m_CoalOutPut = CoalOutPut;
            m_MLength = MCoalLength;
            m_WLength = WCoalLength;
        }

        /// <summary>
        /// 对应的工作面
        /// </summary>
        public WFMCoalFaceInfo ToCoalFaceInfo
        {
            get
            {
                return m_ToCoalFaceInfo;
            }
            set
            {
                m_ToCoalFaceInfo = value;
            }
        }

        /// <summary>
        /// 班次序号
        /// </summary>
        public int CoalClassIndex
        {
            get
            {
                return m_CoalClassIdx;
            }
            set
            {
                // Any integer is accepted. The report code elsewhere in this file assumes shift
                // indexes from 1 to 3.
                m_CoalClassIdx = value;
            }
        }

        /// <summary>
        /// 煤进尺长度，也就是实际的生产数据，主要成员之一
        /// </summary>
        public double MCoalLength
        {
            get
            {
                return m_MLength;
            }
            set
            {
                m_MLength = value;
            }
        }

        /// <summary>
        /// 岩进尺长度，也就是实际的生产数据，主要成员之一
        /// </summary>
        public double WCoalLength
        {
            get
            {
                return m_WLength;
            }
            set
            {
                m_WLength = value;
            }
        }

        /// <summary>
        /// 采高数据，也就是实际的生产数据，主要成员之一
        /// </summary>
        public double CoalHeight
        {
            get
            {
                return m_CoalHeight;
            }
            set
            {
                m_CoalHeight = value;
            }
        }

        /// <summary>
        /// 产量数据，也就是实际的生产数据，主要成员之一
        /// </summary>
        public double CoalOutPut
        {
            get
            {
                return m_CoalOutPut;
            }
            set
            {
                m_CoalOutPut = value;
            }
        }

        /// <summary>
        /// 刀数，是偶尔需要输入的工作
        /// </summary>
        public double KnifeNum
        {
            get
            {
                return m_KnifeNum;
            }
            set
            {
                m_KnifeNum = value;
            }
        }

        /// <summary>
        /// 一米平均检查费，一般需要统一输入，有时也要特殊输入
        /// </summary>
        public double CheckAverage
        {
            get
            {
                return m_CheckAverage;
            }
            set
            {
                m_CheckAverage = value;
            }
        }

        /// <summary>
        /// 工作日期
        /// </summary>
        public DateTime CoalDate
        {
            get
            {
                return m_CoalDate;
            }
            set
            {
                m_CoalDate = value;
            }
        }

        /// <summary>
        /// 是否是新的生产采煤工作面爆破无日志
        /// </summary>
        public bool IsNewCoalLog
        {
            get
            {
                return m_IsNewCoalLog;
            }
            set
            {
                // Defaults to true from the field initializer. Only this setter changes it.
                m_IsNewCoalLog = value;
            }
        }
    }

    /// <summary>
    /// 临时的爆破日志
    /// </summary>
    public class CoalExplodeLogTempInfo
    {
        private DateTime m_CoalDate;
        private WFMCoalFaceInfo m_ToCoalFaceInfo = null;
        private int m_CoalClassIdx = 1;
        private double m_ExcateLength = 0;
        private double m_CoalHeight = 0;
        private double m_CoalOutPut = 0;
        private double m_AdvanceLength = 0;
        private bool m_IsNewCoalLog = true;

        /// <summary>
        /// Same pattern as CoalLogTempInfo, but for blasting advance. No value is checked, and
        /// IsNewCoalLog starts as true.
        /// </summary>
        public CoalExplodeLogTempInfo(WFMCoalFaceInfo ToCoalFaceInfo, DateTime CoalDate, int CoalClassIdx,
                                      double ExcateLength, double CoalHeight, double CoalOutPut, double AdvanceLength)
        {
            m_ToCoalFaceInfo = ToCoalFaceInfo;
            m_CoalDate = CoalDate;
            m_CoalClassIdx = CoalClassIdx;
            m_ExcateLength = ExcateLength;
            m_CoalHeight = CoalHeight;
            m_CoalOutPut = CoalOutPut;
            m_AdvanceLength = AdvanceLength;
        }

        /// <summary>
        /// 对应的工作面
        /// </summary>
        public WFMCoalFaceInfo ToCoalFaceInfo
        {
            get
            {
                return m_ToCoalFaceInfo;
            }
            set
            {
                m_ToCoalFaceInfo = value;
            }
        }

        /// <summary>
        /// 班次序号
        /// </summary>
        public int CoalClassIndex
        {
            get
            {
                return m_CoalClassIdx;
            }
            set
            {
                // Not validated. It should hold one of the shift sequences used as keys in the
                // row's explode-log list.
                m_CoalClassIdx = value;
            }
        }

        /// <summary>
        /// 进尺长度，也就是实际的生产数据，主要成员之一
        /// </summary>
        public double AdvanceLength
        {
            get
            {
                return m_AdvanceLength;
            }
            set
            {
                m_AdvanceLength = value;
            }
        }

        /// <summary>
        /// 采高数据，也就是实际的生产数据，主要成员之一
        /// </summary>
        public double CoalHeight
        {
            get
            {
                return m_CoalHeight;
            }
            set
            {
                m_CoalHeight = value;
            }
        }

        /// <summary>
        /// 产量数据，也就是实际的生产数据，主要成员之一
        /// </summary>
        public double CoalOutPut
        {
            get
            {
                return m_CoalOutPut;
            }
            set
            {
                m_CoalOutPut = value;
            }
        }

        /// <summary>
        /// 出矸长度
        /// </summary>
        public double ExcateLength
        {
            get
            {
                return m_ExcateLength;
            }
            set
            {
                m_ExcateLength = value;
            }
        }

        /// <summary>
        /// 工作日期
        /// </summary>
        public DateTime CoalDate
        {
            get
            {
                return m_CoalDate;
            }
            set
            {
                m_CoalDate = value;
            }
        }

        /// <summary>
        /// 是否是新的生产采煤工作面爆破无日志
        /// </summary>
        public bool IsNewCoalLog
        {
            get
            {
                return m_IsNewCoalLog;
            }
            set
            {
                // Defaults to true. Only this setter changes it.
                m_IsNewCoalLog = value;
            }
        }
    }

    /// <summary>
    /// 和采煤日志相关的数据库操作的类。
    /// </summary>
    public class CoalFaceDBUtil
    {
        /// <summary>
        /// 读取所有的采煤队的名称和IDValue的字典
        /// </summary>
        /// <returns></returns>
        public static SortedList<int, string> GetCoalTeamIDNameList()
        {
            // The map is created before the try, so a failure returns whatever was read up to that
            // point instead of null.
            SortedList<int, string> CoalTeamIDNameList = new SortedList<int, string>();
            string CoalTeamInfoTabName = ZipClassName.GetLayerFullName(EnumLayerName.采煤队表);
            // The BH and MC aliases do not affect reading, because the columns are read by
            // position.
            string SQLCmdTxt = "SELECT CoalTeamID AS BH, CoalTeamName AS MC FROM " + CoalTeamInfoTabName;
            string ConStr = MSRPBaseConfig.Instance.MSRPDBConnString;
            try
            {
                using (SqlConnection CurConnection = new SqlConnection(ConStr))
                {
                    CurConnection.Open();
                    SqlCommand CurSQLCmd = new SqlCommand(SQLCmdTxt, CurConnection);
                    SqlDataReader CurSQLDR = CurSQLCmd.ExecuteReader();
                    while (CurSQLDR.Read() == true)
                    {
                        // Add throws on a repeated CoalTeamID, and GetString throws on a NULL
                        // name. Either exception is caught below and stops reading, so the
                        // returned map may be incomplete.
                        CoalTeamIDNameList.Add(CurSQLDR.GetInt32(0), CurSQLDR.GetString(1));
                    }
                    CurSQLDR.Close();
                    CurConnection.Close();
                }
                return CoalTeamIDNameList;
            }
            catch (System.Exception error)
            {
                // Returns the partially filled map without logging, so callers cannot tell a
                // failed read from a short table.
                return CoalTeamIDNameList;
            }
        }
    }
}
