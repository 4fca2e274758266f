/*
 * Gives the whole program one shared logger that appends a timestamp and exception text to a log
 * file in the application base directory. GetLoggerFactory lazily creates the single factory under
 * a lock. The factory's private constructor creates its EventLogger once, and callers reach it
 * through FirstEventLogger. LogEvent swallows every failure of its own, so callers can log from
 * inside their catch blocks without a second exception escaping.
 */
using System;
using System.IO;
using System.Text;

namespace IXVOTEC.MSRP.CommonLib
{
    /// <summary>
    /// 事件日志工厂：提供程序的事件日志记录器
    /// </summary>
    public class EventLoggerFactory
    {
        #region 属性
        // 日志文件名，位于程序目录
        private const string C_LOG_FILE_NAME = "MSRPEventLog.log";
        // 唯一实例
        private static EventLoggerFactory m_Instance = null;
        // 实例锁
        private static readonly object m_InstanceLock = new object();
        // 第一个（默认）日志记录器
        private EventLogger m_FirstEventLogger = null;

        /// <summary>
        /// 第一个（默认）日志记录器，写入程序目录下的日志文件
        /// </summary>
        public EventLogger FirstEventLogger
        {
            get { return m_FirstEventLogger; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        private EventLoggerFactory()
        {
            m_FirstEventLogger = new EventLogger(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, C_LOG_FILE_NAME));
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取日志工厂
        /// </summary>
        /// <returns>日志工厂的唯一实例</returns>
        public static EventLoggerFactory GetLoggerFactory()
        {
            lock (m_InstanceLock)
            {
                // The null check runs inside the lock, so two threads calling at once cannot each
                // create a factory and end up writing through different logger instances.
                if (m_Instance == null) { m_Instance = new EventLoggerFactory(); }
                return m_Instance;
            }
        }
        #endregion
    }

    /// <summary>
    /// 事件日志记录器：把时间和异常信息追加到日志文件，记录失败时不抛出异常
    /// </summary>
    public class EventLogger
    {
        #region 属性
        // 日志文件全路径
        private string m_LogFileName = "";
        // 写文件锁
        private readonly object m_WriteLock = new object();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="LogFileName">日志文件全路径</param>
        public EventLogger(string LogFileName)
        {
            m_LogFileName = LogFileName;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 记录异常
        /// </summary>
        /// <param name="Err">异常</param>
        public void LogEvent(Exception Err)
        {
            try
            {
                StringBuilder logText = new StringBuilder();
                logText.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                logText.Append("  ");
                // A null exception is written as the text (null) instead of throwing.
                // Err.ToString() normally spans several lines with the stack trace, so one entry
                // can cover many lines of the file.
                logText.AppendLine((Err == null) ? "(null)" : Err.ToString());
                // The lock only orders writes made through this one EventLogger instance; since
                // the factory hands out a single instance, all callers going through
                // FirstEventLogger share it.
                lock (m_WriteLock)
                {
                    File.AppendAllText(m_LogFileName, logText.ToString(), Encoding.UTF8);
                }
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
