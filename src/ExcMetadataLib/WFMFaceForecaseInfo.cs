/*
 * Holds one row of the per-team geological forecast table and moves it to and from the database.
 * Reads go through GetForecaseInfoList, which builds instances from a data reader by column
 * position. GetForecaseInfo filters that list by face code and falls back to an unsaved instance
 * whose RID is -1. Writes share one private routine that binds every field as a parameter and
 * counts affected rows. InsertData adds a row and reads back its RID, while UpdateData and
 * DeleteData address a row by RID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.ExcMetadataLib
{
    /// <summary>
    /// 工作面地质预测信息（连队地质预测日报的一行）
    /// </summary>
    public class WFMFaceForecaseInfo
    {
        #region 字段
        /// <summary>
        /// The column order here is the order the reader constructor indexes, 0 through 9, so
        /// adding or moving a column means changing both.
        /// </summary>
        private const string CSelectFields = "SELECT RID,FaceCode,WorkDate,WorkClass,FaultStatus,GasStatus,CoalStatus,OtherStatus,CoalThick,LooseThick FROM ";
        /// <summary>
        /// Stays -1 until the row is read from or inserted into the database; UpdateData and
        /// DeleteData match on it.
        /// </summary>
        private int m_RID = -1;
        private string m_FaceCode = string.Empty;
        private DateTime m_WorkDate = DateTime.Today;
        private string m_WorkClass = string.Empty;
        private string m_FaultStatus = string.Empty;
        private string m_GasStatus = string.Empty;
        private string m_CoalStatus = string.Empty;
        private string m_OtherStatus = string.Empty;
        private double m_CoalThick = 0;
        private double m_LooseThick = 0;
        private DateTime m_RcdTime = DateTime.Now;
        private string m_RcdUserCode = string.Empty;
        #endregion

        #region 构造函数
        /// <summary>
        /// 新建的预测信息（RID为-1）
        /// </summary>
        public WFMFaceForecaseInfo()
        {
        }
        /// <summary>
        /// Text columns 4 to 7 may be null and become empty strings, so callers test for "" rather
        /// than null. The key, date, class and both thickness columns are read without a null
        /// check.
        /// </summary>
        private WFMFaceForecaseInfo(SqlDataReader reader)
        {
            m_RID = reader.GetInt32(0);
            m_FaceCode = reader.GetString(1);
            m_WorkDate = reader.GetDateTime(2);
            m_WorkClass = reader.GetString(3);
            m_FaultStatus = reader[4] is DBNull ? string.Empty : reader.GetString(4);
            m_GasStatus = reader[5] is DBNull ? string.Empty : reader.GetString(5);
            m_CoalStatus = reader[6] is DBNull ? string.Empty : reader.GetString(6);
            m_OtherStatus = reader[7] is DBNull ? string.Empty : reader.GetString(7);
            m_CoalThick = reader.GetDouble(8);
            m_LooseThick = reader.GetDouble(9);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 记录ID（-1表示还没有保存）
        /// </summary>
        public int RID
        {
            get { return m_RID; }
        }
        /// <summary>
        /// 工作面编号
        /// </summary>
        public string FaceCode
        {
            get { return m_FaceCode; }
            set { m_FaceCode = value; }
        }
        /// <summary>
        /// 工作日期
        /// </summary>
        public DateTime WorkDate
        {
            // WorkDate, WorkClass, RcdTime and RcdUserCode are write-only; their values reach the
            // database only as parameters in ExecCommand.
            set { m_WorkDate = value; }
        }
        /// <summary>
        /// 工作班次名称
        /// </summary>
        public string WorkClass
        {
            set { m_WorkClass = value; }
        }
        /// <summary>
        /// 地质构造
        /// </summary>
        public string FaultStatus
        {
            get { return m_FaultStatus; }
            set { m_FaultStatus = value; }
        }
        /// <summary>
        /// 瓦斯状况
        /// </summary>
        public string GasStatus
        {
            get { return m_GasStatus; }
            set { m_GasStatus = value; }
        }
        /// <summary>
        /// 煤层状况
        /// </summary>
        public string CoalStatus
        {
            get { return m_CoalStatus; }
            set { m_CoalStatus = value; }
        }
        /// <summary>
        /// 其他情况
        /// </summary>
        public string OtherStatus
        {
            get { return m_OtherStatus; }
            set { m_OtherStatus = value; }
        }
        /// <summary>
        /// 工作面煤厚
        /// </summary>
        public double CoalThick
        {
            get { return m_CoalThick; }
            set { m_CoalThick = value; }
        }
        /// <summary>
        /// 软分层厚度
        /// </summary>
        public double LooseThick
        {
            get { return m_LooseThick; }
            set { m_LooseThick = value; }
        }
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime RcdTime
        {
            set { m_RcdTime = value; }
        }
        /// <summary>
        /// 记录人登录名
        /// </summary>
        public string RcdUserCode
        {
            set { m_RcdUserCode = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 读取指定日期和班次的所有预测信息
        /// </summary>
        /// <param name="WorkDate">工作日期（DateTime.ToString()的文本）</param>
        /// <param name="WorkClass">工作班次名称</param>
        public static List<WFMFaceForecaseInfo> GetForecaseInfoList(string WorkDate, string WorkClass)
        {
            List<WFMFaceForecaseInfo> ForecaseInfoList = new List<WFMFaceForecaseInfo>();
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlCommand myComm = new SqlCommand(CSelectFields + ZipClassName.GetLayerFullName(EnumLayerName.连队地质预测)
                    + " WHERE WorkDate=@WorkDate AND WorkClass=@WorkClass", SqlConn);
                // The date arrives as text and is parsed back with the current culture, then
                // truncated, so only the calendar day is compared. A null class is sent as an
                // empty string.
                myComm.Parameters.AddWithValue("@WorkDate", DateTime.Parse(WorkDate).Date);
                myComm.Parameters.AddWithValue("@WorkClass", WorkClass ?? string.Empty);
                SqlConn.Open();
                using (SqlDataReader reader = myComm.ExecuteReader())
                {
                    while (reader.Read())
                        ForecaseInfoList.Add(new WFMFaceForecaseInfo(reader));
                }
            }
            return ForecaseInfoList;
        }
        /// <summary>
        /// 读取工作面在指定日期和班次的预测信息，没有时返回RID为-1的新记录
        /// </summary>
        public static WFMFaceForecaseInfo GetForecaseInfo(string FaceCode, string WorkDate, string WorkClass)
        {
            // Each call runs the full date-and-class query and scans it. The first row with the
            // same face code wins, and no match yields a fresh instance with RID -1 rather than
            // null.
            foreach (WFMFaceForecaseInfo CurInfo in GetForecaseInfoList(WorkDate, WorkClass))
            {
                if (CurInfo.FaceCode == FaceCode) return CurInfo;
            }
            return new WFMFaceForecaseInfo();
        }
        /// <summary>
        /// 插入新记录，成功后读回新记录的RID
        /// </summary>
        public bool InsertData()
        {
            if (!ExecCommand("INSERT INTO " + ZipClassName.GetLayerFullName(EnumLayerName.连队地质预测)
                + "(FaceCode,WorkDate,WorkClass,FaultStatus,GasStatus,CoalStatus,OtherStatus,CoalThick,LooseThick,RcdTime,RcdUserCode)"
                + " VALUES(@FaceCode,@WorkDate,@WorkClass,@FaultStatus,@GasStatus,@CoalStatus,@OtherStatus,@CoalThick,@LooseThick,@RcdTime,@RcdUserCode)")) return false;
            // The insert does not return the new RID, so it is found by re-reading the rows for
            // this face, day and class. If none matches, RID stays -1.
            m_RID = GetForecaseInfo(m_FaceCode, m_WorkDate.ToString(), m_WorkClass).RID;
            return true;
        }
        /// <summary>
        /// 更新记录
        /// </summary>
        public bool UpdateData()
        {
            // Face code, date and class are not in the SET list, so an update never moves a record
            // to another face or shift. With RID -1 no row matches and the result is false.
            return ExecCommand("UPDATE " + ZipClassName.GetLayerFullName(EnumLayerName.连队地质预测)
                + " SET FaultStatus=@FaultStatus,GasStatus=@GasStatus,CoalStatus=@CoalStatus,OtherStatus=@OtherStatus,"
                + "CoalThick=@CoalThick,LooseThick=@LooseThick,RcdTime=@RcdTime,RcdUserCode=@RcdUserCode WHERE RID=@RID");
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        public bool DeleteData()
        {
            return ExecCommand("DELETE FROM " + ZipClassName.GetLayerFullName(EnumLayerName.连队地质预测) + " WHERE RID=@RID");
        }
        /// <summary>
        /// 以本记录的字段为参数执行一条语句，影响一行为成功
        /// </summary>
        private bool ExecCommand(string SqlText)
        {
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    SqlCommand myComm = new SqlCommand(SqlText, SqlConn);
                    // All twelve parameters are bound for every statement, because each of the
                    // three statements uses a different subset of them.
                    myComm.Parameters.AddWithValue("@RID", m_RID);
                    myComm.Parameters.AddWithValue("@FaceCode", m_FaceCode ?? string.Empty);
                    myComm.Parameters.AddWithValue("@WorkDate", m_WorkDate.Date);
                    myComm.Parameters.AddWithValue("@WorkClass", m_WorkClass ?? string.Empty);
                    myComm.Parameters.AddWithValue("@FaultStatus", m_FaultStatus ?? string.Empty);
                    myComm.Parameters.AddWithValue("@GasStatus", m_GasStatus ?? string.Empty);
                    myComm.Parameters.AddWithValue("@CoalStatus", m_CoalStatus ?? string.Empty);
                    myComm.Parameters.AddWithValue("@OtherStatus", m_OtherStatus ?? string.Empty);
                    myComm.Parameters.AddWithValue("@CoalThick", m_CoalThick);
                    myComm.Parameters.AddWithValue("@LooseThick", m_LooseThick);
                    myComm.Parameters.AddWithValue("@RcdTime", m_RcdTime);
                    myComm.Parameters.AddWithValue("@RcdUserCode", m_RcdUserCode ?? string.Empty);
                    SqlConn.Open();
                    // Only exactly one affected row counts as success. Zero rows and any
                    // exception, including a failed connection, both come back as false with the
                    // error discarded.
                    return myComm.ExecuteNonQuery() == 1;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
