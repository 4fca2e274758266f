/*
 * Loads mining work faces from two tables into one class hierarchy. A base type holds code, name,
 * outburst flag and working state, and two derived types for heading faces and coal faces add
 * their own columns and geometry. Each derived type can load a single face by code, throwing if it
 * is absent, or all faces through a static method that builds one instance per reader row.
 * GetAllWorkFaceBaseInfo merges both sets into one list keyed by face code. Coal faces loaded
 * singly also read their roadway point strings and turn them into two polylines.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.MetadataLib;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.CommonLib;
using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.ExcMetadataLib
{
    /// <summary>
    /// 工作面基本信息（掘进面和采煤面的基类）
    /// </summary>
    public class WorkFaceBaseInfo
    {
        #region 字段
        /// <summary>
        /// These fields are protected so the derived readers can fill them; the base class itself
        /// never reads the database.
        /// </summary>
        protected string m_WorkFaceCode = string.Empty;
        protected string m_WorkFaceName = string.Empty;
        protected bool m_IsOutburstFace = false;
        protected EnumWorkFaceState m_State = EnumWorkFaceState.eWork;
        #endregion

        #region 属性
        /// <summary>
        /// 工作面编号
        /// </summary>
        public string WorkFaceCode
        {
            get { return m_WorkFaceCode; }
        }
        /// <summary>
        /// 工作面名称
        /// </summary>
        public string WorkFaceName
        {
            get { return m_WorkFaceName; }
        }
        /// <summary>
        /// 是否防突工作面
        /// </summary>
        public bool IsOutburstFace
        {
            get { return m_IsOutburstFace; }
        }
        /// <summary>
        /// 工作面状态
        /// </summary>
        public EnumWorkFaceState State
        {
            get { return m_State; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 读取所有的掘进面和采煤面
        /// </summary>
        /// <param name="OnlyWorkingFace">true表示只读取没有停止施工的工作面</param>
        /// <returns>工作面编号和工作面的列表</returns>
        public static SortedList<string, WorkFaceBaseInfo> GetAllWorkFaceBaseInfo(bool OnlyWorkingFace)
        {
            // Both queries finish before the merge loop starts. A failure in either one is
            // therefore logged and an empty list is returned rather than a partial one.
            SortedList<string, WorkFaceBaseInfo> AllFaceList = new SortedList<string, WorkFaceBaseInfo>();
            try
            {
                List<WorkFaceBaseInfo> FaceList = new List<WorkFaceBaseInfo>();
                FaceList.AddRange(WFMDugFaceInfo.GetAllDugFaceInfoList().Values);
                FaceList.AddRange(WFMCoalFaceInfo.GetAllCoalFaceInfoList().Values);
                foreach (WorkFaceBaseInfo CurFace in FaceList)
                {
                    // Only the stopped state is filtered here; any other state counts as working.
                    if (OnlyWorkingFace && CurFace.State == EnumWorkFaceState.eStop) continue;
                    // Assigning by key instead of calling Add means a coal face that shares a code
                    // with a heading face replaces it without an error, and the result stays
                    // sorted by code.
                    AllFaceList[CurFace.WorkFaceCode] = CurFace;
                }
            }
            catch (Exception Err)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
            }
            return AllFaceList;
        }

        /// <summary>
        /// 读取可以为空的Guid字段
        /// </summary>
        protected static Guid ReadGuid(object FieldValue)
        {
            // A null field and text that is not a valid GUID both yield Guid.Empty, so callers
            // test for Guid.Empty instead of catching errors.
            Guid ResGuid;
            if (FieldValue is DBNull || !Guid.TryParse(FieldValue.ToString(), out ResGuid)) return Guid.Empty;
            return ResGuid;
        }
        #endregion
    }

    /// <summary>
    /// 掘进工作面信息
    /// </summary>
    public class WFMDugFaceInfo : WorkFaceBaseInfo
    {
        #region 字段
        /// <summary>
        /// Columns 0 to 9 here are read by position in ReadFromReader; keep both in step.
        /// </summary>
        private const string CSelectFields = "SELECT DugFaceID,DugFaceName,DugTeamID,IsFinish,IsOutburstFace,WorkFaceType,DesignTunnUID,ConstructTunnUID,StartX,StartY FROM ";
        private int m_DugTeamID = 0;
        private EnumWorkFaceType m_WorkFaceType = EnumWorkFaceType.巷道掘进;
        private Guid m_DesignTunnUID = Guid.Empty;
        private Guid m_ConstructTunnUID = Guid.Empty;
        /// <summary>
        /// Stays null unless both start coordinates are present in the row.
        /// </summary>
        private IPoint m_StartPoint = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 从数据库读取指定编号的掘进面
        /// </summary>
        /// <param name="DugFaceCode">掘进面编号</param>
        public WFMDugFaceInfo(string DugFaceCode)
        {
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlCommand myComm = new SqlCommand(CSelectFields + ZipClassName.GetLayerFullName(EnumLayerName.eWFMWorkFaceInfo) + " WHERE DugFaceID=@DugFaceID", SqlConn);
                myComm.Parameters.AddWithValue("@DugFaceID", DugFaceCode ?? string.Empty);
                SqlConn.Open();
                using (SqlDataReader reader = myComm.ExecuteReader())
                {
                    // An unknown code throws instead of returning an empty face, so callers must
                    // handle the exception.
                    if (!reader.Read()) throw new Exception("掘进面\"" + DugFaceCode + "\"不存在");
                    ReadFromReader(reader);
                }
            }
        }
        private WFMDugFaceInfo(SqlDataReader reader)
        {
            ReadFromReader(reader);
        }
        private void ReadFromReader(SqlDataReader reader)
        {
            m_WorkFaceCode = reader.GetString(0);
            m_WorkFaceName = reader.GetString(1);
            m_DugTeamID = reader.GetInt32(2);
            // The finished flag maps to the stopped state; Convert.ToBoolean turns the column's
            // bit or number into the flag.
            m_State = Convert.ToBoolean(reader[3]) ? EnumWorkFaceState.eStop : EnumWorkFaceState.eWork;
            m_IsOutburstFace = Convert.ToBoolean(reader[4]);
            // The stored integer is cast straight to the enum with no range check.
            m_WorkFaceType = (EnumWorkFaceType)reader.GetInt32(5);
            m_DesignTunnUID = ReadGuid(reader[6]);
            m_ConstructTunnUID = ReadGuid(reader[7]);
            // The point is created only when both X and Y are present, so a row with only one of
            // them leaves StartPoint null.
            if (!(reader[8] is DBNull) && !(reader[9] is DBNull))
            {
                m_StartPoint = new PointClass();
                m_StartPoint.X = reader.GetDouble(8);
                m_StartPoint.Y = reader.GetDouble(9);
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 掘进队ID
        /// </summary>
        public int DugTeamID
        {
            get { return m_DugTeamID; }
        }
        /// <summary>
        /// 掘进面类型
        /// </summary>
        public EnumWorkFaceType WorkFaceType
        {
            get { return m_WorkFaceType; }
        }
        /// <summary>
        /// 设计巷道的GlobalID
        /// </summary>
        public Guid DesignTunnUID
        {
            get { return m_DesignTunnUID; }
        }
        /// <summary>
        /// 施工巷道的GlobalID
        /// </summary>
        public Guid ConstructTunnUID
        {
            get { return m_ConstructTunnUID; }
        }
        /// <summary>
        /// 掘进基点
        /// </summary>
        public IPoint StartPoint
        {
            get { return m_StartPoint; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 读取所有的掘进面
        /// </summary>
        /// <returns>掘进面编号和掘进面的字典</returns>
        public static Dictionary<string, WFMDugFaceInfo> GetAllDugFaceInfoList()
        {
            // Add throws on a repeated code. The ORDER BY does not carry over, because a
            // Dictionary does not promise any enumeration order.
            Dictionary<string, WFMDugFaceInfo> AllDugFaceDic = new Dictionary<string, WFMDugFaceInfo>();
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlCommand myComm = new SqlCommand(CSelectFields + ZipClassName.GetLayerFullName(EnumLayerName.eWFMWorkFaceInfo) + " ORDER BY DugFaceID", SqlConn);
                SqlConn.Open();
                using (SqlDataReader reader = myComm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        WFMDugFaceInfo CurFace = new WFMDugFaceInfo(reader);
                        AllDugFaceDic.Add(CurFace.WorkFaceCode, CurFace);
                    }
                }
            }
            return AllDugFaceDic;
        }
        #endregion
    }

    /// <summary>
    /// 采煤工作面信息
    /// </summary>
    public class WFMCoalFaceInfo : WorkFaceBaseInfo
    {
        #region 字段
        /// <summary>
        /// Columns 0 to 7 here are read by position in ReadFromReader.
        /// </summary>
        private const string CSelectFields = "SELECT CoalFaceID,CoalFaceName,CoalTeamID,IsDesert,IsOutburstFace,ToCoalSeamCode,FaceUID,GolfUID FROM ";
        /// <summary>
        /// 机巷
        /// </summary>
        public const int CMachineTunType = 1;
        /// <summary>
        /// 风巷
        /// </summary>
        public const int CWindTunType = 2;
        private int m_CoalTeamID = 0;
        private string m_ToCoalSeamCode = string.Empty;
        private Guid m_FaceUID = Guid.Empty;
        private Guid m_GolfUID = Guid.Empty;
        /// <summary>
        /// Both polylines stay null unless the single-face constructor loads them; the list method
        /// never does.
        /// </summary>
        private IPolyline m_MachineTunPolyline = null;
        private IPolyline m_WindTunPolyline = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 从数据库读取指定编号的采煤面及其组成巷道
        /// </summary>
        /// <param name="CoalFaceCode">采煤面编号</param>
        public WFMCoalFaceInfo(string CoalFaceCode)
        {
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlCommand myComm = new SqlCommand(CSelectFields + ZipClassName.GetLayerFullName(EnumLayerName.采煤面) + " WHERE CoalFaceID=@CoalFaceID", SqlConn);
                myComm.Parameters.AddWithValue("@CoalFaceID", CoalFaceCode ?? string.Empty);
                SqlConn.Open();
                using (SqlDataReader reader = myComm.ExecuteReader())
                {
                    if (!reader.Read()) throw new Exception("采煤面\"" + CoalFaceCode + "\"不存在");
                    ReadFromReader(reader);
                }
                // This runs after the reader above is disposed, because it reuses the same open
                // connection, and one connection cannot serve two open readers at once without
                // multiple active result sets.
                LoadTunPolyline(SqlConn);
            }
        }
        private WFMCoalFaceInfo(SqlDataReader reader)
        {
            ReadFromReader(reader);
        }
        private void ReadFromReader(SqlDataReader reader)
        {
            m_WorkFaceCode = reader.GetString(0);
            m_WorkFaceName = reader.GetString(1);
            m_CoalTeamID = reader.GetInt32(2);
            // A true deserted flag gives the stopped state; otherwise the face gets the 正常 state.
            m_State = Convert.ToBoolean(reader[3]) ? EnumWorkFaceState.eStop : EnumWorkFaceState.正常;
            m_IsOutburstFace = Convert.ToBoolean(reader[4]);
            // The coal seam code may be null and then becomes an empty string.
            m_ToCoalSeamCode = reader[5] is DBNull ? string.Empty : reader.GetString(5);
            m_FaceUID = ReadGuid(reader[6]);
            m_GolfUID = ReadGuid(reader[7]);
        }
        /// <summary>
        /// 由组成巷道的坐标串（"x y,x y,..."）生成机巷和风巷
        /// </summary>
        private void LoadTunPolyline(SqlConnection SqlConn)
        {
            SqlCommand myComm = new SqlCommand("SELECT TunType,TunPoints FROM " + ZipClassName.GetLayerFullName(EnumLayerName.采煤面组成巷道)
                + " WHERE CoalTunID LIKE @CoalFaceCode + '%'", SqlConn);
            myComm.Parameters.AddWithValue("@CoalFaceCode", m_WorkFaceCode);
            // Missing.Value fills the optional before and after arguments of AddPoint, so each
            // point is appended at the end.
            object missing = System.Reflection.Missing.Value;
            using (SqlDataReader reader = myComm.ExecuteReader())
            {
                while (reader.Read())
                {
                    IPointCollection TunPoints = new PolylineClass();
                    // Points are comma-separated, and each holds X and Y separated by a space.
                    // They are parsed with the invariant culture, so a dot is the decimal
                    // separator: "100.5 200,101 201" gives (100.5, 200) then (101, 201). Empty
                    // pieces from a trailing comma are dropped.
                    foreach (string PointText in reader.GetString(1).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] XY = PointText.Trim().Split(' ');
                        IPoint CurPoint = new PointClass();
                        CurPoint.X = double.Parse(XY[0], System.Globalization.CultureInfo.InvariantCulture);
                        CurPoint.Y = double.Parse(XY[1], System.Globalization.CultureInfo.InvariantCulture);
                        TunPoints.AddPoint(CurPoint, ref missing, ref missing);
                    }
                    // Type 1 becomes the machine roadway and type 2 the wind roadway. Other types
                    // are parsed but discarded, and a later row of the same type replaces an
                    // earlier one.
                    if (reader.GetInt32(0) == CMachineTunType) m_MachineTunPolyline = (IPolyline)TunPoints;
                    else if (reader.GetInt32(0) == CWindTunType) m_WindTunPolyline = (IPolyline)TunPoints;
                }
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 采煤队ID
        /// </summary>
        public int CoalTeamID
        {
            get { return m_CoalTeamID; }
        }
        /// <summary>
        /// 所在煤层编号
        /// </summary>
        public string ToCoalSeamCode
        {
            get { return m_ToCoalSeamCode; }
        }
        /// <summary>
        /// 采煤工作面要素的GlobalID
        /// </summary>
        public Guid FaceUID
        {
            get { return m_FaceUID; }
        }
        /// <summary>
        /// 采空区要素的GlobalID
        /// </summary>
        public Guid GolfUID
        {
            get { return m_GolfUID; }
        }
        /// <summary>
        /// 机巷
        /// </summary>
        public IPolyline MachineTunPolyline
        {
            get { return m_MachineTunPolyline; }
        }
        /// <summary>
        /// 风巷
        /// </summary>
        public IPolyline WindTunPolyline
        {
            get { return m_WindTunPolyline; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 读取所有的采煤面（不含组成巷道）
        /// </summary>
        /// <returns>采煤面编号和采煤面的列表</returns>
        public static SortedList<string, WFMCoalFaceInfo> GetAllCoalFaceInfoList()
        {
            // Roadway polylines are not loaded here, and Add throws if two rows share a face code.
            SortedList<string, WFMCoalFaceInfo> AllCoalFaceList = new SortedList<string, WFMCoalFaceInfo>();
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlCommand myComm = new SqlCommand(CSelectFields + ZipClassName.GetLayerFullName(EnumLayerName.采煤面), SqlConn);
                SqlConn.Open();
                using (SqlDataReader reader = myComm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        WFMCoalFaceInfo CurFace = new WFMCoalFaceInfo(reader);
                        AllCoalFaceList.Add(CurFace.WorkFaceCode, CurFace);
                    }
                }
            }
            return AllCoalFaceList;
        }
        #endregion
    }
}
