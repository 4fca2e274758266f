/*
 * Defines enums for work-face state, work-face type and design-tunnel status, plus a user record
 * loaded from the database. The UserBaseInfo constructor reads the connection string from the
 * MSRPBaseConfig singleton. It gets the user table's name from ZipClassName; 用户表 is in that
 * class's dictionary, so the name is MSRP_UserInfo with no SDE. prefix. It then runs one scalar
 * query for UserName, with the login ID bound as a parameter. The connection exists only for that
 * query and is disposed when the using block ends, even if the query throws.
 */
using System;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.MetadataLib
{
    #region 枚举
    /// <summary>
    /// 工作面状态
    /// </summary>
    public enum EnumWorkFaceState
    {
        /// <summary>
        /// 正在施工的掘进面
        /// </summary>
        eWork,
        /// <summary>
        /// 停止施工
        /// </summary>
        eStop,
        /// <summary>
        /// 正常回采的采煤面
        /// </summary>
        正常
    }
    /// <summary>
    /// 掘进工作面类型
    /// </summary>
    public enum EnumWorkFaceType
    {
        巷道掘进,
        开切眼掘进
    }
    /// <summary>
    /// 设计巷道状态
    /// </summary>
    public enum EnumDesignTunnStatus
    {
        规划状态 = 0,
        施工状态 = 1,
        完工状态 = 2
    }
    #endregion

    /// <summary>
    /// 用户基本信息
    /// </summary>
    public class UserBaseInfo
    {
        #region 字段
        private string m_UserLoginID = string.Empty;
        private string m_UserName = string.Empty;
        #endregion

        #region 构造函数
        /// <summary>
        /// 从用户表读取指定登录名的用户
        /// </summary>
        /// <param name="UserLoginID">登录名</param>
        public UserBaseInfo(string UserLoginID)
        {
            // A null login ID becomes an empty string, so the query still runs with '' and, unless
            // some row has an empty LoginID, ends in the not-found exception.
            m_UserLoginID = UserLoginID ?? string.Empty;
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                string SelectCmdText = "SELECT UserName FROM " + ZipClassName.GetLayerFullName(EnumLayerName.用户表) + " WHERE LoginID=@LoginID";
                SqlCommand myComm = new SqlCommand(SelectCmdText, SqlConn);
                myComm.Parameters.AddWithValue("@LoginID", m_UserLoginID);
                SqlConn.Open();
                // ExecuteScalar returns the first column of the first row. No row gives null and a
                // NULL name gives DBNull, and both throw below. A constructed object therefore
                // always holds a name read from the table.
                object theObj = myComm.ExecuteScalar();
                if (theObj == null || theObj is DBNull)
                    throw new Exception("用户\"" + m_UserLoginID + "\"不存在");
                m_UserName = theObj.ToString();
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 登录名
        /// </summary>
        public string UserLoginID
        {
            get { return m_UserLoginID; }
        }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
        }
        #endregion
    }
}
