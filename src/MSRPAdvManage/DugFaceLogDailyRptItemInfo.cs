/*
 * Loads one dug face's daily report data from SQL Server for a selected date and end shift: that
 * day's dug logs keyed by shift sequence, the month-to-date sum of dug length, and a flag for
 * whether any log is dated after that day. The constructor stores its inputs and then runs
 * LoadDailyInfoFromDB once, so every read-only property reflects the database state at
 * construction. GetDugClassIDbyClassIndex is a separate lookup of a shift's class ID for the
 * face's team. Database errors are logged and swallowed, leaving fields at their defaults or
 * partly filled.
 */
using IXVOTEC.MSRP.ExcMetadataLib;
using System;
using System.Collections.Generic;
using IXVOTEC.MSRP.MetadataLib;
using System.Windows.Forms;
using System.Data.SqlClient;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.CommonLib;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 掘进生产日报Item信息类（每个掘进工作面包含到当前选择日期的日报表记录）
    /// </summary>
    public class DugFaceLogDailyRptItemInfo
    {
        private DateTime m_SelectDate =new DateTime (); //当前选择的日期
        /// <summary>
        /// Upper bound applied as B.Sequence &lt;= this value in both queries, so 2 includes
        /// sequences 1 and 2 and excludes 3.
        /// </summary>
        private int m_EndClassIndex = 3;//当前选择班别（1:早班；2:中班；3:晚班；0：全部）
        private WFMDugFaceInfo m_DugFaceInfo = null; //掘进工作面信息
        /// <summary>
        /// Keyed by shift sequence and rebuilt on each load; stays null if loading fails before it
        /// is created.
        /// </summary>
        private SortedList<int, WFMDugLogInfo> m_DayDugInfoList = null;//当天的掘进日志（DugClassIdx,DugLogInfo）
        /// <summary>
        /// Starts empty; this class only exposes it and never fills it.
        /// </summary>
        private SortedList<int, DugLogTempInfo> m_NewDailyLogList = new SortedList<int, DugLogTempInfo>();//每天生产情况Item列表(DugClassIdx从1到3,DugLogTempInfo)
        /// <summary>
        /// Stays 0 when the sum finds no rows or the load fails.
        /// </summary>
        private double m_MonthDugLength = 0;//月度的累计掘进量（从前选择日期往前推到选择该日期的月初）
        /// <summary>
        /// True when a log for this face has DugDate at or after 23:59:59 of the selected day.
        /// </summary>
        private bool m_HasNewLog = false;
        /// <summary>
        /// Fields are assigned before LoadDailyInfoFromDB because its queries read the face, date
        /// and end shift.
        /// </summary>
        public DugFaceLogDailyRptItemInfo(WFMDugFaceInfo CurDugFaceInfo,DateTime SelectDate ,int EndClassIndex )
        {
            m_DugFaceInfo = CurDugFaceInfo;
            m_SelectDate = SelectDate;
            m_EndClassIndex = EndClassIndex;
            LoadDailyInfoFromDB();
        }
        /// <summary>
        /// 根据掘进班次获取该班次的掘进班次ID
        /// </summary>
        /// <param name="DugClassIndex">掘进班次</param>
        /// <returns>班次ID</returns>
        public int GetDugClassIDbyClassIndex(int DugClassIndex)
        {
            // Returned unchanged when the query finds no row, gets an empty value or throws.
            int DugClassID = -1;
            try
            {
                using (SqlConnection cnn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    //获取掘进班次表名称
                    string strDugClassLayerName = ZipClassName.GetLayerFullName(EnumLayerName.DUGCLASS);
                    //SQL语句
                    string strSql = "SELECT DugClassID FROM " + strDugClassLayerName+ " WHERE DugTeamID=@DugTeamID"
                        +" AND Sequence=@Sequence";
                    SqlCommand cmd = new SqlCommand(strSql, cnn);
                    cmd.Parameters.AddWithValue("@DugTeamID", m_DugFaceInfo.DugTeamID.ToString());
                    cmd.Parameters.AddWithValue("@Sequence", DugClassIndex);
                    cnn.Open();
                    Object objResult = cmd.ExecuteScalar();
                    // Null means no row; the empty-string check also catches DBNull, whose
                    // ToString is empty.
                    if (objResult != null && !string.IsNullOrEmpty(objResult.ToString()))
                        DugClassID = Convert.ToInt32(objResult);
                    cnn.Close();
                }
                return DugClassID;
            }
            catch (Exception Err)
            {
                // The error is only logged, so callers get -1 and must test for it.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
                return DugClassID;
            }
        }
        /// <summary>
        /// 从数据库加载当前掘进工作面到当前选择的日期的日报表记录
        /// </summary>
        private void LoadDailyInfoFromDB()
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    //掘进作业类型信息
                    SortedList<Int16, string> dugTaskTypeList = WFMDBUtil.GetDugTaskTypeList();

                    m_DayDugInfoList = 
                        new SortedList<int, WFMDugLogInfo>();
                    //掘进日期字段
                    string strDugDateField = "CONVERT(varchar(20),DugDate," + DugFaceLogDailyRptInfo.CSQLDateFormat.ToString() + ")";
                    //获取掘进日志表名称
                    string strDugLogLayerName = ZipClassName.GetLayerFullName(EnumLayerName.DUGLOG);
                    //获取掘进班次表名称
                    string strDugClassLayerName = ZipClassName.GetLayerFullName(EnumLayerName.DUGCLASS);
                    //SQL语句
                    string strSql = "SELECT A.DugLogID,B.Sequence FROM " + strDugLogLayerName + " A," + strDugClassLayerName + " B WHERE A.DugFaceID=@DugFaceID AND " + strDugDateField +"=@SelectDate"
                        +" AND A.DugClassID=B.DugClassID  AND B.Sequence<= @EndClassIndex";
                    SqlCommand cmd = new SqlCommand(strSql, cnn);
                    // A null WorkFaceCode is sent as DBNull, so the equality test matches no rows.
                    cmd.Parameters.AddWithValue("@DugFaceID", (object)m_DugFaceInfo.WorkFaceCode ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@SelectDate", m_SelectDate.ToString(DugFaceLogDailyRptInfo.CClientDateFormat));
                    cmd.Parameters.AddWithValue("@EndClassIndex", m_EndClassIndex);
                    cnn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int iLogID = reader.GetInt32(0);
                        int iDugClassIdx = reader.GetInt32(1);
                        WFMDugLogInfo CurDugLogInfo = new WFMDugLogInfo(iLogID);
                        // If two logs share a shift sequence, only the first one read is kept.
                        if (!m_DayDugInfoList.ContainsKey(iDugClassIdx))
                            m_DayDugInfoList.Add(iDugClassIdx, CurDugLogInfo);
                    }
                    // The reader must be closed before the same connection runs the next command.
                    reader.Close ();

                    //更新月度累计掘进量
                    strSql = "SELECT SUM(DugLength) FROM " + strDugLogLayerName + " A," + strDugClassLayerName + " B WHERE A.DugFaceID=@DugFaceID"
                        + " AND A.DugClassID=B.DugClassID  AND DATEPART(year,A.DugDate)=@SelectYear"
                        +" AND DATEPART(month,A.DugDate)=@SelectMonth AND "+ strDugDateField+ "<=@SelectDate AND B.Sequence<=@EndClassIndex";
                    // The command is reused, so @DugFaceID, @SelectDate and @EndClassIndex carry
                    // over and only new parameters are added.
                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@SelectYear", m_SelectDate.Year);
                    cmd.Parameters.AddWithValue("@SelectMonth", m_SelectDate.Month);
                    object objDugLength = cmd.ExecuteScalar();
                    // The sequence limit applies to every day of the month, so with end shift 2,
                    // third shifts on earlier days are excluded too. Logs of 3.5 and 4.0 give 7.5.
                    // With no rows, SUM yields DBNull, TryParse fails and the length is 0.
                    Double.TryParse(objDugLength.ToString(), out m_MonthDugLength);
                    strSql = "SELECT COUNT(*) FROM " + strDugLogLayerName 
                        + " WHERE DugFaceID=@DugFaceID AND DugDate>=@DayEnd";
                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@DayEnd", m_SelectDate.ToString("yyyy-MM-dd") + " 23:59:59");
                    Object objCount = cmd.ExecuteScalar();
                    int iNewDugLogCount = 0;
                    Int32.TryParse(objCount.ToString(),out iNewDugLogCount);
                    if (iNewDugLogCount >0)
                        m_HasNewLog = true;
                    else
                        m_HasNewLog = false;
                    cnn.Close ();
                }
            }
            catch (Exception Err)
            {
                // On failure, values already loaded are kept and later ones keep their defaults.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
            }           
        }
        /// <summary>
        /// 当前选择的日期
        /// </summary>
        public DateTime SelectDate
        {
            get { return m_SelectDate; }
        }
        /// <summary>
        /// 选择班次
        /// </summary>
        public int EndClassIdx
        {
            get { return m_EndClassIndex; }
        }
        /// <summary>
        /// 掘进工作面信息
        /// </summary>
        public WFMDugFaceInfo  DugFaceInfo
        {
            get { return m_DugFaceInfo; }
        }
        /// <summary>
        /// 当天的掘进日志（DugClassIdx,DugLogInfo）
        /// </summary>
        public  SortedList<int, WFMDugLogInfo> DayDugInfoList
        {
            // May be null if loading failed before the list was created.
            get { return m_DayDugInfoList; }
        }
        /// <summary>
        /// 每天生产情况Item列表(DugClassIdx从1到3,DugLogTempInfo)
        /// </summary>
        public SortedList<int, DugLogTempInfo> NewDailyLogList
        {
            get { return m_NewDailyLogList; }
        }
        /// <summary>
        /// 月度的累计掘进量（米从前选择日期往前推到选择该日期的月初）
        /// </summary>
        public double MonthDugLength
        {
            get { return m_MonthDugLength; }
        }
        /// <summary>
        /// 是否有新的记录
        /// </summary>
        public bool HasNewLog
        {
            get { return m_HasNewLog; }
        }
    }

}
