/*
 * Holds one lazily created configuration object. On the first read of Instance it takes the
 * database connection string from the running program's appSettings under the key
 * MSRPDBConnString, and a missing key becomes an empty string. The value is cached in that
 * instance, so later edits to the config file are not seen while the program runs.
 */
using System;
using System.Configuration;

namespace IXVOTEC.MSRP.SystemConfig
{
    /// <summary>
    /// MSRP系统的基本配置（从运行程序的配置文件appSettings读取）
    /// </summary>
    public class MSRPBaseConfig
    {
        #region 字段
        /// <summary>
        /// 配置文件中数据库连接串的键名
        /// </summary>
        public const string CDBConnStringKey = "MSRPDBConnString";
        private static MSRPBaseConfig m_Instance = null;
        private string m_MSRPDBConnString = string.Empty;
        #endregion

        #region 构造函数
        private MSRPBaseConfig()
        {
            m_MSRPDBConnString = ConfigurationManager.AppSettings[CDBConnStringKey] ?? string.Empty;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 唯一实例
        /// </summary>
        public static MSRPBaseConfig Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new MSRPBaseConfig();
                return m_Instance;
            }
        }
        /// <summary>
        /// MSRP数据库连接串
        /// </summary>
        public string MSRPDBConnString
        {
            get { return m_MSRPDBConnString; }
        }
        #endregion
    }
}
