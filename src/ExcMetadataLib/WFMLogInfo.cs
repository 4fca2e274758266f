/*
 * Defines task-type codes and two record classes, one for tunnelling logs and one for coal-face
 * logs, each read from a table whose name comes from ZipClassName.GetLayerFullName. A
 * WFMDugLogInfo is either loaded by ID, which throws if the row is absent, or built new with ID
 * -1. SaveToDB then inserts or updates depending on that ID: it computes the face's cumulative
 * length from the other rows plus this one, and after an insert it reads back an ID so that later
 * saves update. WFMCoalLogInfo only loads two cumulative lengths by ID. Each database access opens
 * its own connection from MSRPBaseConfig.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.ExcMetadataLib
{
    #region 枚举
    /// <summary>
    /// 掘进作业类型
    /// </summary>
    public enum EnumDugTaskType
    {
        /// <summary>
        /// 未指定（与WFM_DUGTASK_UNKOWN相同）
        /// </summary>
        NONE = 0,
        /// <summary>
        /// NONE and this member share the value 0, so they compare equal. The other members are
        /// distinct powers of two, and a stored integer matching none of them still casts to the
        /// enum without error.
        /// </summary>
        WFM_DUGTASK_UNKOWN = 0,
        WFM_DUGTASK_TUNNELING = 1,
        WFM_DUGTASK_RECOVERYROOM = 2,
        WFM_DUGTASK_DRILL = 4,
        WFM_DUGTASK_SUPPORT = 16,
        WFM_DUGTASK_OUTCOAL = 32,
        WFM_DUGTASK_STOPWORK = 128,
        WFM_DUGTASK_OTHER = 256
    }
    #endregion

    /// <summary>
    /// 掘进日志信息
    /// </summary>
    public class WFMDugLogInfo
    {
        #region 字段
        /// <summary>
        /// -1 marks a log not yet stored; SaveToDB branches on this value and replaces it with the
        /// read-back ID after an insert.
        /// </summary>
        private int m_DugLogID = -1;
        private DateTime m_DugDate;
        private int m_DugClassID = -1;
        /// <summary>
        /// Holds the DugFaceID column value, which is read and written as a string.
        /// </summary>
        private string m_DugFaceCode = string.Empty;
        private double m_DugLength = 0;
        private int m_WorkPerson = 0;
        private EnumDugTaskType m_CurTaskType = EnumDugTaskType.NONE;
        private EnumDugTaskType m_NextTaskType = EnumDugTaskType.NONE;
        /// <summary>
        /// Only a load from the database can set this; new logs are inserted with IsCheck 0.
        /// </summary>
        private bool m_IsChecked = false;
        #endregion

        #region 构造函数
        /// <summary>
        /// 从数据库读取指定ID的掘进日志
        /// </summary>
        public WFMDugLogInfo(int DugLogID)
        {
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                // Fields are read by ordinal below, so the column order in this SELECT must match
                // the indices 0 to 7.
                SqlCommand myComm = new SqlCommand("SELECT DugDate,DugClassID,DugFaceID,DugLength,WorkPerson,CurTaskType,NextTaskType,IsCheck FROM "
                    + ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugLogInfo) + " WHERE DugLogID=@DugLogID", SqlConn);
                myComm.Parameters.AddWithValue("@DugLogID", DugLogID);
                SqlConn.Open();
                using (SqlDataReader reader = myComm.ExecuteReader())
                {
                    // A missing row throws, instead of leaving an object with ID -1 that SaveToDB
                    // would then insert as new.
                    if (!reader.Read()) throw new Exception("掘进日志" + DugLogID.ToString() + "不存在");
                    m_DugLogID = DugLogID;
                    m_DugDate = reader.GetDateTime(0);
                    m_DugClassID = reader.GetInt32(1);
                    // Columns 0 to 4 are read with typed getters that need non-null values of
                    // matching types; only columns 5 to 7 are checked for DBNull.
                    m_DugFaceCode = reader.GetString(2);
                    m_DugLength = reader.GetDouble(3);
                    m_WorkPerson = reader.GetInt32(4);
                    // Null task types become NONE.
                    m_CurTaskType = reader[5] is DBNull ? EnumDugTaskType.NONE : (EnumDugTaskType)reader.GetInt32(5);
                    m_NextTaskType = reader[6] is DBNull ? EnumDugTaskType.NONE : (EnumDugTaskType)reader.GetInt32(6);
                    // A null IsCheck reads as false.
                    m_IsChecked = !(reader[7] is DBNull) && Convert.ToBoolean(reader[7]);
                }
            }
        }
        /// <summary>
        /// 新建掘进日志
        /// </summary>
        public WFMDugLogInfo(DateTime DugDate, int DugClassID, string DugFaceCode, double DugLength, EnumDugTaskType CurTaskType, string UserLoginID)
        {
            // The ID stays -1, WorkPerson stays 0 and NextTaskType stays NONE until they are set,
            // so the first SaveToDB takes the INSERT branch.
            m_DugDate = DugDate;
            m_DugClassID = DugClassID;
            m_DugFaceCode = DugFaceCode;
            m_DugLength = DugLength;
            m_CurTaskType = CurTaskType;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 掘进日期
        /// </summary>
        public DateTime DugDate
        {
            get { return m_DugDate; }
            set { m_DugDate = value; }
        }
        /// <summary>
        /// 进尺
        /// </summary>
        public double DugLength
        {
            get { return m_DugLength; }
            set { m_DugLength = value; }
        }
        /// <summary>
        /// 出勤人数
        /// </summary>
        public int WorkPerson
        {
            get { return m_WorkPerson; }
            set { m_WorkPerson = value; }
        }
        /// <summary>
        /// 当班作业类型
        /// </summary>
        public EnumDugTaskType CurTaskType
        {
            get { return m_CurTaskType; }
            set { m_CurTaskType = value; }
        }
        /// <summary>
        /// 下一班作业类型
        /// </summary>
        public EnumDugTaskType NextTaskType
        {
            get { return m_NextTaskType; }
            set { m_NextTaskType = value; }
        }
        /// <summary>
        /// 是否已被地测部门验收
        /// </summary>
        public bool IsChecked
        {
            get { return m_IsChecked; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 保存日志：新日志插入，已有日志更新；累计进尺为该掘进面所有日志的进尺之和
        /// </summary>
        /// <param name="UserLoginID">记录人登录名</param>
        /// <returns>保存成功否</returns>
        public bool SaveToDB(string UserLoginID)
        {
            // Any exception, whether from the connection, the SQL or a conversion, makes this
            // return false.
            try
            {
                string theDugLogTabName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugLogInfo);
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    SqlConn.Open();
                    // Sums the lengths of the face's other logs. For a new log, the -1 ID excludes
                    // no row. For example, other logs of 12.5 and 8 plus this log's 4 give a
                    // TotalLength of 24.5, and a SUM over no rows returns DBNull, which becomes 0.
                    SqlCommand myComm = new SqlCommand("SELECT SUM(DugLength) FROM " + theDugLogTabName + " WHERE DugFaceID=@DugFaceID AND DugLogID<>@DugLogID", SqlConn);
                    myComm.Parameters.AddWithValue("@DugFaceID", m_DugFaceCode);
                    myComm.Parameters.AddWithValue("@DugLogID", m_DugLogID);
                    object theObj = myComm.ExecuteScalar();
                    double TotalLength = (theObj == null || theObj is DBNull) ? 0 : Convert.ToDouble(theObj);
                    TotalLength += m_DugLength;
                    if (m_DugLogID == -1)
                        myComm.CommandText = "INSERT INTO " + theDugLogTabName + "(DugDate,DugFaceID,DugClassID,DugLength,WorkPerson,CurTaskType,NextTaskType,TotalLength,IsCheck,RcdTime,RcdUserCode)"
                            + " VALUES(@DugDate,@DugFaceID,@DugClassID,@DugLength,@WorkPerson,@CurTaskType,@NextTaskType,@TotalLength,0,@RcdTime,@RcdUserCode)";
                    else
                        myComm.CommandText = "UPDATE " + theDugLogTabName + " SET DugDate=@DugDate,DugClassID=@DugClassID,DugLength=@DugLength,WorkPerson=@WorkPerson,"
                            + "CurTaskType=@CurTaskType,NextTaskType=@NextTaskType,TotalLength=@TotalLength,RcdTime=@RcdTime,RcdUserCode=@RcdUserCode WHERE DugLogID=@DugLogID";
                    // The same command object is reused, so @DugFaceID and @DugLogID from the SUM
                    // query stay attached and serve the INSERT and UPDATE. Only the date part of
                    // DugDate is stored.
                    myComm.Parameters.AddWithValue("@DugDate", m_DugDate.Date);
                    myComm.Parameters.AddWithValue("@DugClassID", m_DugClassID);
                    myComm.Parameters.AddWithValue("@DugLength", m_DugLength);
                    myComm.Parameters.AddWithValue("@WorkPerson", m_WorkPerson);
                    myComm.Parameters.AddWithValue("@CurTaskType", (int)m_CurTaskType);
                    myComm.Parameters.AddWithValue("@NextTaskType", (int)m_NextTaskType);
                    myComm.Parameters.AddWithValue("@TotalLength", TotalLength);
                    myComm.Parameters.AddWithValue("@RcdTime", DateTime.Now);
                    myComm.Parameters.AddWithValue("@RcdUserCode", UserLoginID ?? string.Empty);
                    // Any affected-row count other than 1 returns false, for example an UPDATE
                    // whose ID no longer exists.
                    if (myComm.ExecuteNonQuery() != 1) return false;
                    if (m_DugLogID == -1)
                    {
                        // The largest ID for this face is taken as the new log's ID, so a second
                        // SaveToDB on this object runs the UPDATE branch.
                        myComm.CommandText = "SELECT MAX(DugLogID) FROM " + theDugLogTabName + " WHERE DugFaceID=@DugFaceID";
                        m_DugLogID = Convert.ToInt32(myComm.ExecuteScalar());
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// 采煤日志信息
    /// </summary>
    public class WFMCoalLogInfo
    {
        #region 字段
        /// <summary>
        /// Set only by the constructor and exposed read-only.
        /// </summary>
        private double m_TotalMLength = 0;
        private double m_TotalWLength = 0;
        #endregion

        #region 构造函数
        /// <summary>
        /// 从数据库读取指定ID的采煤日志
        /// </summary>
        public WFMCoalLogInfo(int CoalLogID)
        {
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlCommand myComm = new SqlCommand("SELECT TotalMLength,TotalWLength FROM "
                    + ZipClassName.GetLayerFullName(EnumLayerName.工作面生产日志) + " WHERE CoalLogID=@CoalLogID", SqlConn);
                myComm.Parameters.AddWithValue("@CoalLogID", CoalLogID);
                SqlConn.Open();
                using (SqlDataReader reader = myComm.ExecuteReader())
                {
                    if (!reader.Read()) throw new Exception("采煤日志" + CoalLogID.ToString() + "不存在");
                    // GetDouble needs both columns to be non-null floats; a missing row throws
                    // just above.
                    m_TotalMLength = reader.GetDouble(0);
                    m_TotalWLength = reader.GetDouble(1);
                }
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 机巷累计推进长度
        /// </summary>
        public double TotalMLength
        {
            get { return m_TotalMLength; }
        }
        /// <summary>
        /// 风巷累计推进长度
        /// </summary>
        public double TotalWLength
        {
            get { return m_TotalWLength; }
        }
        #endregion
    }
}
