/*
 * Holds one user's map symbols and display-filter settings for work face maintenance, and stores
 * them as a binary-serialized blob in the WFMSetting column of a user settings table keyed by
 * LoginID. GetSettingFromDB reads that blob and rebuilds the object through the custom
 * deserialization constructor. When no row exists or anything fails, it falls back to a fresh
 * default instance. ShowSetting opens frmWFMSetting on the instance and, when the dialog returns
 * OK, writes it back through SaveToDB, which updates the existing row or inserts one. Each
 * ArcObjects symbol is serialized as a pair of values, its type name and its blob. Any symbol that
 * cannot be restored is rebuilt from the same defaults InitWFMSetting uses, produced by the static
 * Get*Symbol factories at the end of the class.
 */
using System;


using System.Text;


using IXVOTEC.MSRP.SystemConfig;

using IXVOTEC.MSRP.ZipName;

using System.Data;

using System.Data.SqlClient;

using System.IO;

using System.Windows.Forms;

using System.Drawing;

using ESRI.ArcGIS.Display;

using ESRI.ArcGIS.Carto;

using ESRI.ArcGIS.Geometry;

using IXVOTEC.MSRP.MapCommonLib;

using System.Runtime.Serialization;

using System.Runtime.Serialization.Formatters.Binary;



namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage

{
    /// <summary>

    /// 工作面维护设置信息类

    /// </summary>

    [Serializable()]

    public class WFMSettingInfo : ICompSettingInfo, ISerializable

    {

        #region　字段 

        /// <summary>
        /// SaveToDB uses this as the row key. GetObjectData does not write it, so an instance built
        /// by deserialization keeps this empty initial value until UserLoginID is assigned.
        /// </summary>
        private string m_UserLoginID = "";//当前登录的用户名称

        /// <summary>
        /// Each symbol field from here to m_pCoalGolfNameSymbol appears in four places: a property,
        /// a name/blob pair written by GetObjectData, the matching read in the deserialization
        /// constructor, and a default in InitWFMSetting. Adding or renaming a symbol means keeping
        /// all four in step, with identical key strings.
        /// </summary>
        private ILineSymbol m_pDesignTunnelSymbol = null;

        private ILineSymbol m_pConstructTunnelSymbol = null;

        private IMarkerSymbol m_pDugBasePointSymbol = null;

        private IMarkerSymbol m_pMeasurePointSymbol = null;

        private ILineSymbol m_pDugLogTunnelSymbol = null;

        private IMarkerSymbol m_pTunnelVertexSymbol = null;

        private ITextSymbol m_pDugFaceNameSymbol = null;

        private IFillSymbol m_pCoalFaceSymbol = null;

        private IFillSymbol m_pCoalGolfSymbol = null;

        private ILineSymbol m_pCoalStopLineSymbol = null;

        private ILineSymbol m_pCoalCutLineSymbol = null;

        private ITextSymbol m_pCoalFaceNameSymbol = null;

        private ITextSymbol m_pCoalGolfNameSymbol = null;

        /// <summary>
        /// The filter settings come in pairs of a flag and a filter string. InitWFMSetting defaults
        /// them to true and the empty string, and they are serialized as plain bool and string
        /// entries under their property names.
        /// </summary>
        private bool m_IsSaveDugFaceFilter = false;

        private string m_DugFaceDisplayFilter = "";

        private bool m_IsSaveDugLogFilter = false;

        private string m_DugLogDisplayFilter = "";

        private bool m_IsSaveMeasureLogFilter = false;

        private string m_MeasureLogDisplayFilter = "";

        private bool m_IsSaveCoalFaceFilter = false;

        private string m_CoalFaceDisplayFilter = "";

        private bool m_IsSaveCoalLogFilter = false;

        private string m_CoalLogDisplayFilter = "";

        /// <summary>
        /// Not serialized. GetSettingFromDB sets it on a default instance, ShowSetting sets it
        /// after an OK dialog, and SaveToDB clears it only after a write that did not throw.
        /// </summary>
        private bool m_IsUpdate = false;//是否修改属性 

        #endregion

        #region 构造函数

        /// <summary>

        /// 默认构造函数

        /// </summary>

        public WFMSettingInfo()

        {

            //初始化工作面维护设置

            InitWFMSetting();

        }

        #endregion

        #region ICompSettingInfo 成员

        /// <summary>

        /// 返回工作面维护设置

        /// </summary>

        public static ICompSettingInfo GetSettingFromDB(string UserLoginID)

        {           

            // Any exception inside lands in the outer catch, which returns a default instance
            // instead of throwing. Examples are a failed connection, a NULL WFMSetting value that
            // cannot be cast to byte[], or a type name rejected by WFMSettingBinder.
            try

            {

                // The table name comes from the layer-name mapping and is concatenated into the
                // SQL text, because SQL identifiers cannot be passed as parameters. Only LoginID
                // goes in as a parameter.
                string strTable = IXVOTEC.MSRP.ZipName.ZipClassName.GetLayerFullName(EnumLayerName.FeatLayer_UserSettingInfo);

                SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString);

                try

                {

                    //读取设置信息

                    string strSQL = "SELECT WFMSetting FROM " + strTable + " WHERE LoginID=@LoginID";

                    SqlCommand cmd = new SqlCommand(strSQL, conn);

                    // A null login ID is sent as the empty string. SaveToDB applies the same
                    // substitution, so reading and writing look up the same row.
                    cmd.Parameters.AddWithValue("@LoginID", UserLoginID ?? "");

                    conn.Open();

                    SqlDataReader dr = cmd.ExecuteReader();

                    // Only the first matching row is read; any further rows with the same LoginID
                    // are ignored.
                    if (dr.Read())

                    {

                        // The column value is cast straight to byte[] below, so a row whose
                        // WFMSetting is NULL fails the cast and takes the outer catch path.
                        object objSetting = dr["WFMSetting"];

                        //二进制序列号

                        BinaryFormatter BinFormat = new BinaryFormatter();

                        // The binder compares only the full type name and accepts WFMSettingInfo.
                        // Any name it rejects makes Deserialize throw, which the outer catch turns
                        // into a default instance.
                        BinFormat.Binder = new WFMSettingBinder();

                        // The bytes are whatever SaveToDB wrote with BinaryFormatter. Deserialize
                        // finishes in the WFMSettingInfo(SerializationInfo, StreamingContext)
                        // constructor, which substitutes defaults for symbols that cannot be
                        // loaded.
                        MemoryStream ms = new MemoryStream((byte[])objSetting);

                        //将二进制流反序列化为对象

                        WFMSettingInfo info = (WFMSettingInfo)BinFormat.Deserialize(ms);

                        // The returned instance has m_IsUpdate false and an empty m_UserLoginID,
                        // because neither value is part of the serialized data.
                        conn.Close();

                        return info;

                    }

                    else

                    {

                        // No row exists for this user, so a default instance is returned with
                        // IsUpdate set to true. The row itself is only created once SaveToDB runs
                        // on it.
                        conn.Close();

                        WFMSettingInfo info = new WFMSettingInfo();

                        info.m_IsUpdate = true;

                        return info;                       

                    }

                }

                finally

                {

                    // Dispose also closes the connection on paths where an exception skipped
                    // conn.Close, such as a failed Deserialize.
                    if (conn != null)

                        conn.Dispose();

                }

            }

            catch

            {

                // This fallback mirrors the no-row case, so the caller receives a usable default
                // instance rather than an exception. The user ID is not filled in on this instance
                // either.
                WFMSettingInfo info = new WFMSettingInfo();

                info.m_IsUpdate = true;

                return info;

            }

        }

       /// <summary>
        /// 修改设置信息
        /// </summary>
        /// <param name="ParentForm">窗体的父窗口</param>
        public bool ShowSetting(Form ParentForm)
        {
            // frmWFMSetting is given this instance, and only its dialog result is checked here. On
            // OK, the current state of this instance is what SaveToDB serializes.
            frmWFMSetting frm = new frmWFMSetting(this);
            if (frm.ShowDialog(ParentForm) == DialogResult.OK)
            {
                m_IsUpdate = true;
                return SaveToDB();
            }
            // A dialog closed without OK returns true without saving, so a false result means only
            // that SaveToDB failed.
            return true;
        }       /// <summary>
        /// 修改设置信息
        /// </summary>
        public bool ShowSetting()
        {
            // Same flow as the overload above, but the dialog is shown without an owner window.
            frmWFMSetting frm = new frmWFMSetting(this);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                m_IsUpdate = true;
                return SaveToDB();
            }
            return true;
        }


        /// <summary>
        /// 保存到数据库中
        /// </summary>
        public bool SaveToDB()
        {
            // Any failure in serializing, querying or writing is swallowed and reported as false.
            // In that case m_IsUpdate keeps its previous value.
            try
            {
                string strTable = IXVOTEC.MSRP.ZipName.ZipClassName.GetLayerFullName(EnumLayerName.FeatLayer_UserSettingInfo);

                SqlConnection conn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString);
                try
                {
                    // The whole object, including every symbol written by GetObjectData, is
                    // serialized to memory before the connection is opened. A symbol that fails to
                    // serialize therefore aborts the save without touching the table.
                    MemoryStream ms = new MemoryStream();
                    BinaryFormatter BinFormat = new BinaryFormatter();

                    //将对象进行序列化到二进制流                   
                    BinFormat.Serialize(ms, this);

                    //保存到数据库中
                    string strSQL = "";
                    // This existence check decides between UPDATE and INSERT. The same command
                    // object is reused for the write, so the @LoginID parameter added here serves
                    // both statements.
                    string sqlQuery = "SELECT LoginID FROM " + strTable + " WHERE LoginID=@LoginID";
                    SqlCommand cmdDal = new SqlCommand(sqlQuery, conn);
                    cmdDal.Parameters.AddWithValue("@LoginID", this.m_UserLoginID ?? "");
                    conn.Open();
                    object objLoginID = cmdDal.ExecuteScalar();
                    // ExecuteScalar returns null when no row matches, which leads to INSERT. For
                    // example, the first save for a new user inserts (LoginID, WFMSetting), and
                    // every later save finds that row and runs the UPDATE.
                    if (objLoginID != null && objLoginID.ToString() != "")
                    {
                        strSQL = "UPDATE " + strTable + " SET WFMSetting=@WFMSetting WHERE LoginID=@LoginID";
                    }
                    else
                    {
                        strSQL = "INSERT INTO " + strTable + "(LoginID,WFMSetting) VALUES(@LoginID,@WFMSetting)";
                    }
                    // Swapping CommandText keeps the existing @LoginID parameter attached, so the
                    // write statement only needs @WFMSetting added.
                    cmdDal.CommandText = strSQL;
                    // SqlDbType.Image carries the serialized bytes as a large binary value. It is
                    // added only after the existence query ran, so that query saw just @LoginID.
                    cmdDal.Parameters.Add("@WFMSetting", SqlDbType.Image);
                    cmdDal.Parameters["@WFMSetting"].Value = ms.ToArray();

                    //更新数据
                    cmdDal.ExecuteNonQuery();
                    ms.Close();
                    conn.Close();
                }
                finally
                {
                    if (conn != null)
                        conn.Dispose();
                }
                // Reached only when the write did not throw. Clearing the flag records that the
                // stored row now matches this instance.
                m_IsUpdate = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 当前登录的用户名
        /// </summary>
        public string UserLoginID
        {
            // SaveToDB keys the row on this value. An instance obtained from GetSettingFromDB does
            // not have it filled in, so it must be assigned before saving, or the row is written
            // under the empty string.
            get { return m_UserLoginID; }
            set { m_UserLoginID = value; }
        }

        /// <summary>
        /// 设计巷道符号
        /// </summary>
        public ILineSymbol DesignTunnelSymbol
        {
            // The symbol getters return the stored ArcObjects references themselves. Changes made
            // through a returned symbol therefore show up in this instance and are persisted by
            // the next SaveToDB.
            get { return m_pDesignTunnelSymbol; }
            set { m_pDesignTunnelSymbol = value; }
        }
        /// <summary>
        /// 巷道符号
        /// </summary>
        public ILineSymbol ConstructTunnelSymbol
        {
            get { return m_pConstructTunnelSymbol; }
            set { m_pConstructTunnelSymbol = value; }
        }
        /// <summary>
        /// 基准点符号
        /// </summary>
        public IMarkerSymbol DugBasePointSymbol
        {
            get { return m_pDugBasePointSymbol; }
            set { m_pDugBasePointSymbol = value; }
        }
        /// <summary>
        /// 测点符号
        /// </summary>
        public IMarkerSymbol MeasurePointSymbol
        {
            get { return m_pMeasurePointSymbol; }
            set { m_pMeasurePointSymbol = value; }
        }

        /// <summary>
        /// 掘进日志巷道线符号
        /// </summary>
        public ILineSymbol DugLogTunnelSymbol
        {
            get { return m_pDugLogTunnelSymbol; }
            set { m_pDugLogTunnelSymbol = value; }
        }

        /// <summary>
        /// 巷道顶点符号
        /// </summary>
        public IMarkerSymbol TunnelVertexSymbol
        {
            get { return m_pTunnelVertexSymbol; }
            set { m_pTunnelVertexSymbol = value; }
        }

        /// <summary>
        /// 掘进工作面名称符号
        /// </summary>
        public ITextSymbol DugFaceNameSymbol
        {
            get { return m_pDugFaceNameSymbol; }
            set { m_pDugFaceNameSymbol = value; }
        }
        /// <summary>
        /// 采煤工作面面符号
        /// </summary>
        public IFillSymbol CoalFaceSymbol
        {
            get { return m_pCoalFaceSymbol; }
            set { m_pCoalFaceSymbol = value; }
        }

        /// <summary>
        /// 采空区面符号
        /// </summary>
        public IFillSymbol CoalGolfSymbol
        {
            get { return m_pCoalGolfSymbol; }
            set { m_pCoalGolfSymbol = value; }
        }
        /// <summary>
        /// 采煤工作面开切眼和停采线符号
        /// </summary>
        public ILineSymbol CoalStopLineSymbol
        {
            get { return m_pCoalStopLineSymbol; }
            set { m_pCoalStopLineSymbol = value; }
        }
        /// <summary>
        /// 采煤工作面割煤线符号
        /// </summary>
        public ILineSymbol CoalCutLineSymbol
        {
            get { return m_pCoalCutLineSymbol; }
            set { m_pCoalCutLineSymbol = value; }
        }
        /// <summary>
        /// 采煤工作面名称符号
        /// </summary>
        public ITextSymbol CoalFaceNameSymbol
        {
            get { return m_pCoalFaceNameSymbol; }
            set { m_pCoalFaceNameSymbol = value; }
        }

        /// <summary>
        /// 采空区名称符号
        /// </summary>
        public ITextSymbol CoalGolfNameSymbol
        {
            get { return m_pCoalGolfNameSymbol; }
            set { m_pCoalGolfNameSymbol = value; }
        }
        /// <summary>
        /// 掘进工作面设置中的过滤器属性
        /// </summary>
        public bool IsSaveDugFaceFilter
        {
            // The flag and the filter string are independent values here. Nothing in this class
            // reads a flag to decide whether its filter string is kept; both are always
            // serialized.
            get { return m_IsSaveDugFaceFilter; }
            set { m_IsSaveDugFaceFilter = value; }
        }

        /// <summary>
        /// 掘进工作面设置中的过滤器属性
        /// </summary>
        public string DugFaceDisplayFilter
        {
            get { return m_DugFaceDisplayFilter; }
            set { m_DugFaceDisplayFilter = value; }
        }
        /// <summary>
        /// 掘进日志设置中的过滤器属性
        /// </summary>
        public bool IsSaveDugLogFilter
        {
            get { return m_IsSaveDugLogFilter; }
            set { m_IsSaveDugLogFilter = value; }
        }

        /// <summary>
        /// 掘进日志设置中的过滤器属性
        /// </summary>
        public string DugLogDisplayFilter
        {
            get { return m_DugLogDisplayFilter; }
            set { m_DugLogDisplayFilter = value; }
        }
        /// <summary>
        /// 测量点设置中的过滤器属性
        /// </summary>
        public bool IsSaveMeasureLogFilter
        {
            get { return m_IsSaveMeasureLogFilter; }
            set { m_IsSaveMeasureLogFilter = value; }
        }

        /// <summary>
        /// 测量点设置中的过滤器属性
        /// </summary>
        public string MeasureLogDisplayFilter
        {
            get { return m_MeasureLogDisplayFilter; }
            set { m_MeasureLogDisplayFilter = value; }
        }
        /// <summary>
        /// 采煤工作面设置中的过滤器属性
        /// </summary>
        public bool IsSaveCoalFaceFilter
        {
            get { return m_IsSaveCoalFaceFilter; }
            set { m_IsSaveCoalFaceFilter = value; }
        }

        /// <summary>
        /// 采煤工作面设置中的过滤器属性
        /// </summary>
        public string CoalFaceDisplayFilter
        {
            get { return m_CoalFaceDisplayFilter; }
            set { m_CoalFaceDisplayFilter = value; }
        }
        /// <summary>
        /// 采煤日志设置中的过滤器属性
        /// </summary>
        public bool IsSaveCoalLogFilter
        {
            get { return m_IsSaveCoalLogFilter; }
            set { m_IsSaveCoalLogFilter = value; }
        }

        /// <summary>
        /// 采煤日志设置中的过滤器属性
        /// </summary>
        public string CoalLogDisplayFilter
        {
            get { return m_CoalLogDisplayFilter; }
            set { m_CoalLogDisplayFilter = value; }
        }

        /// <summary>
        /// 是否修改属性
        /// </summary>
        public bool IsUpdate
        {
            // The public setter lets callers raise or clear the flag without saving; ShowSetting
            // and SaveToDB also change it.
            get { return m_IsUpdate; }
            set { m_IsUpdate = value; }
        }
        #endregion
        #region Serializable
        /// <summary>
        /// 重写系列化方法
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each symbol is written as two entries: its real type name from
            // GetSymbolRealTypeNameByObject and its blob from SaveSymbolToBlob. The
            // deserialization constructor needs both to rebuild the symbol, and the key strings
            // here must match the ones it reads exactly.
            try
            {
                //设计巷道符号
                string SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pDesignTunnelSymbol);
                info.AddValue("DesignTunnelSymbolName", SymbolName);
                byte[] SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pDesignTunnelSymbol);
                info.AddValue("DesignTunnelSymbol", SymbolBlob);
                //巷道符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pConstructTunnelSymbol);
                info.AddValue("ConstructTunnelSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pConstructTunnelSymbol);
                info.AddValue("ConstructTunnelSymbol", SymbolBlob);
                //基准点
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pDugBasePointSymbol);
                info.AddValue("DugBasePointSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pDugBasePointSymbol);
                info.AddValue("DugBasePointSymbol", SymbolBlob);
                //测量点
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pMeasurePointSymbol);
                info.AddValue("MeasurePointSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pMeasurePointSymbol);
                info.AddValue("MeasurePointSymbol", SymbolBlob);
                //巷道线
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pDugLogTunnelSymbol);
                info.AddValue("DugLogTunnelSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pDugLogTunnelSymbol);
                info.AddValue("DugLogTunnelSymbol", SymbolBlob);
                //巷道顶点符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pTunnelVertexSymbol);
                info.AddValue("TunnelVertexSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pTunnelVertexSymbol);
                info.AddValue("TunnelVertexSymbol", SymbolBlob);
                //掘进工作面名称符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pDugFaceNameSymbol);
                info.AddValue("DugFaceNameSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pDugFaceNameSymbol);
                info.AddValue("DugFaceNameSymbol", SymbolBlob);
                //采煤工作面面符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pCoalFaceSymbol);
                info.AddValue("CoalFaceSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pCoalFaceSymbol);
                info.AddValue("CoalFaceSymbol", SymbolBlob);
                //采空区面符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pCoalGolfSymbol);
                info.AddValue("CoalGolfSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pCoalGolfSymbol);
                info.AddValue("CoalGolfSymbol", SymbolBlob);
                //采煤工作面开切眼和停采线符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pCoalStopLineSymbol);
                info.AddValue("CoalStopLineSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pCoalStopLineSymbol);
                info.AddValue("CoalStopLineSymbol", SymbolBlob);
                //采煤工作面割煤线符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pCoalCutLineSymbol);
                info.AddValue("CoalCutLineSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pCoalCutLineSymbol);
                info.AddValue("CoalCutLineSymbol", SymbolBlob);
                //采煤工作面名称符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pCoalFaceNameSymbol);
                info.AddValue("CoalFaceNameSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pCoalFaceNameSymbol);
                info.AddValue("CoalFaceNameSymbol", SymbolBlob);
                //采空区名称符号
                SymbolName = MSRPAOMapUtil.GetSymbolRealTypeNameByObject((ISymbol)m_pCoalGolfNameSymbol);
                info.AddValue("CoalGolfNameSymbolName", SymbolName);
                SymbolBlob = MSRPAOMapUtil.SaveSymbolToBlob((ISymbol)this.m_pCoalGolfNameSymbol);
                info.AddValue("CoalGolfNameSymbol", SymbolBlob);
                //掘进工作面设置中的过滤器属性
                info.AddValue("IsSaveDugFaceFilter", m_IsSaveDugFaceFilter);
                info.AddValue("DugFaceDisplayFilter", m_DugFaceDisplayFilter);
                //掘进日志设置中的过滤器属性
                info.AddValue("IsSaveDugLogFilter", m_IsSaveDugLogFilter);
                info.AddValue("DugLogDisplayFilter", m_DugLogDisplayFilter);
                //测量点设置中的过滤器属性
                info.AddValue("IsSaveMeasureLogFilter", m_IsSaveMeasureLogFilter);
                info.AddValue("MeasureLogDisplayFilter", m_MeasureLogDisplayFilter);
                //采煤工作面设置中的过滤器属性
                info.AddValue("IsSaveCoalFaceFilter", m_IsSaveCoalFaceFilter);
                info.AddValue("CoalFaceDisplayFilter", m_CoalFaceDisplayFilter);
                //采煤日志设置中的过滤器属性
                info.AddValue("IsSaveCoalLogFilter", m_IsSaveCoalLogFilter);
                info.AddValue("CoalLogDisplayFilter", m_CoalLogDisplayFilter);
            }
            catch (Exception)
            {
                // Rethrowing lets the exception escape BinaryFormatter.Serialize, and SaveToDB's
                // catch then turns it into a false result.
                throw;
            }
        }

        /// <summary>
        /// 反系列化方法
        /// </summary>
        public WFMSettingInfo(SerializationInfo info, StreamingContext context)
        {   
            // Restores values in the order GetObjectData wrote them, although SerializationInfo
            // looks entries up by name. A missing key throws and sends control to the catch, which
            // resets every field, including those already restored.
            try
            {
                // These colour variables are shared by the fallback blocks below. Each block
                // creates fresh RgbColorClass objects before building its default symbol.
                byte[] bytes = null;
                IRgbColor pRgbColorLineLight = null;
                IRgbColor pRgbColorLine = null;
                IRgbColor pRgbColorPointLight = null;
                IRgbColor pRgbColorPoint = null;
                IRgbColor pRgbColorFaceLight = null;
                IRgbColor pRgbColorFace = null;

                //设计巷道符号
                string SymbolName = info.GetString("DesignTunnelSymbolName");
                bytes = (byte[])info.GetValue("DesignTunnelSymbol", typeof(byte[]));
                // LoadSymbolFromBlob is given the stored type name along with the blob. If it
                // yields null, the default for this symbol is built; if it yields an object not
                // implementing the cast interface, the cast throws into the catch.
                this.m_pDesignTunnelSymbol = (ILineSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // The fallback values below match InitWFMSetting one for one. Here it is a width-2
                // tunnel line whose line and arrow colours both have only Blue set to 255.
                if (this.m_pDesignTunnelSymbol == null)
                {
                    pRgbColorLineLight = new RgbColorClass();
                    pRgbColorLineLight.Blue = 255;
                    pRgbColorLine = new RgbColorClass();
                    pRgbColorLine.Blue = 255;
                    m_pDesignTunnelSymbol = GetTunnelLineSymbol(pRgbColorLineLight, pRgbColorLine, 2);
                }
                //巷道符号
                SymbolName = info.GetString("ConstructTunnelSymbolName");
                bytes = (byte[])info.GetValue("ConstructTunnelSymbol", typeof(byte[]));
                this.m_pConstructTunnelSymbol = (ILineSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default for the construct tunnel: the same width-2 arrowed line, with Red set to
                // 255 on both colours.
                if (this.m_pConstructTunnelSymbol == null)
                {
                    pRgbColorLineLight = new RgbColorClass();
                    pRgbColorLineLight.Red = 255;
                    pRgbColorLine = new RgbColorClass();
                    pRgbColorLine.Red = 255;
                    m_pConstructTunnelSymbol = GetTunnelLineSymbol(pRgbColorLineLight, pRgbColorLine, 2);
                }
                //基准点
                SymbolName = info.GetString("DugBasePointSymbolName");
                bytes = (byte[])info.GetValue("DugBasePointSymbol", typeof(byte[]));
                this.m_pDugBasePointSymbol = (IMarkerSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default base point: a size-10 circle with Green 255 as the fill colour and Blue
                // 255 as the outline colour.
                if (this.m_pDugBasePointSymbol == null)
                {
                    pRgbColorPointLight = new RgbColorClass();
                    pRgbColorPointLight.Green = 255;
                    pRgbColorPoint = new RgbColorClass();
                    pRgbColorPoint.Blue = 255;
                    m_pDugBasePointSymbol = GetTunnelMarkerSymbol(pRgbColorPointLight, pRgbColorPoint, 10, esriSimpleMarkerStyle.esriSMSCircle);
                }
                //测量点
                SymbolName = info.GetString("MeasurePointSymbolName");
                bytes = (byte[])info.GetValue("MeasurePointSymbol", typeof(byte[]));
                this.m_pMeasurePointSymbol = (IMarkerSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default measure point: a size-10 cross with Red 255 fill and Green 255 outline.
                if (this.m_pMeasurePointSymbol == null)
                {
                    pRgbColorPointLight = new RgbColorClass();
                    pRgbColorPointLight.Red = 255;
                    pRgbColorPoint = new RgbColorClass();
                    pRgbColorPoint.Green = 255;
                    m_pMeasurePointSymbol = GetTunnelMarkerSymbol(pRgbColorPointLight, pRgbColorPoint, 10, esriSimpleMarkerStyle.esriSMSCross);
                }
                //巷道线
                SymbolName = info.GetString("DugLogTunnelSymbolName");
                bytes = (byte[])info.GetValue("DugLogTunnelSymbol", typeof(byte[]));
                this.m_pDugLogTunnelSymbol = (ILineSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default dug log tunnel line: width 2, with Green set to 255 on both line and
                // arrow colours.
                if (this.m_pDugLogTunnelSymbol == null)
                {
                    pRgbColorLineLight = new RgbColorClass();
                    pRgbColorLineLight.Green = 255;
                    pRgbColorLine = new RgbColorClass();
                    pRgbColorLine.Green = 255;
                    m_pDugLogTunnelSymbol = GetTunnelLineSymbol(pRgbColorLineLight, pRgbColorLine, 2);
                }
                //巷道顶点符号
                SymbolName = info.GetString("TunnelVertexSymbolName");
                bytes = (byte[])info.GetValue("TunnelVertexSymbol", typeof(byte[]));
                this.m_pTunnelVertexSymbol = (IMarkerSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default vertex: a size-10 diamond whose fill has Red and Green at 255 and whose
                // outline has Green and Blue at 255.
                if (this.m_pTunnelVertexSymbol == null)
                {
                    pRgbColorPointLight = new RgbColorClass();
                    pRgbColorPointLight.Green = 255;
                    pRgbColorPointLight.Red = 255;
                    pRgbColorPoint = new RgbColorClass();
                    pRgbColorPoint.Green = 255;
                    pRgbColorPoint.Blue = 255;

                    m_pTunnelVertexSymbol = GetTunnelMarkerSymbol(pRgbColorPointLight, pRgbColorPoint, 10, esriSimpleMarkerStyle.esriSMSDiamond);

                }
                //掘进工作面名称符号
                SymbolName = info.GetString("DugFaceNameSymbolName");
                bytes = (byte[])info.GetValue("DugFaceNameSymbol", typeof(byte[]));
                this.m_pDugFaceNameSymbol = (ITextSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default dug face name: size-16 text with Red at 255.
                if (this.m_pDugFaceNameSymbol == null)
                {
                    pRgbColorFaceLight = new RgbColorClass();
                    pRgbColorFaceLight.Red = 255;
                    m_pDugFaceNameSymbol = GetFaceNameTextSymbol(pRgbColorFaceLight, 16);
                }
                //采煤工作面面符号
                SymbolName = info.GetString("CoalFaceSymbolName");
                bytes = (byte[])info.GetValue("CoalFaceSymbol", typeof(byte[]));
                this.m_pCoalFaceSymbol = (IFillSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default coal face: a solid fill with Green 255 fill, Red 255 outline and outline
                // width 10.
                if (this.m_pCoalFaceSymbol == null)
                {
                    pRgbColorFaceLight = new RgbColorClass();
                    pRgbColorFaceLight.Green = 255;
                    pRgbColorFace = new RgbColorClass();
                    pRgbColorFace.Red = 255;
                    m_pCoalFaceSymbol = GetCoalFaceFillSymbol(pRgbColorFaceLight, pRgbColorFace, 10, esriSimpleFillStyle.esriSFSSolid);
                }
                //采空区面符号
                SymbolName = info.GetString("CoalGolfSymbolName");
                bytes = (byte[])info.GetValue("CoalGolfSymbol", typeof(byte[]));
                this.m_pCoalGolfSymbol = (IFillSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default goaf area: the same solid fill as the coal face but with the two colours
                // swapped, Red 255 fill and Green 255 outline.
                if (this.m_pCoalGolfSymbol == null)
                {
                    pRgbColorFaceLight = new RgbColorClass();
                    pRgbColorFaceLight.Red = 255;
                    pRgbColorFace = new RgbColorClass();
                    pRgbColorFace.Green = 255;
                    m_pCoalGolfSymbol = GetCoalFaceFillSymbol(pRgbColorFaceLight, pRgbColorFace, 10, esriSimpleFillStyle.esriSFSSolid);
                }
                //采煤工作面开切眼和停采线符号
                SymbolName = info.GetString("CoalStopLineSymbolName");
                bytes = (byte[])info.GetValue("CoalStopLineSymbol", typeof(byte[]));
                this.m_pCoalStopLineSymbol = (ILineSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default stop line: a solid width-3 simple line with Red, Green and Blue all at
                // 255.
                if (this.m_pCoalStopLineSymbol == null)
                {
                    pRgbColorLineLight = new RgbColorClass();
                    pRgbColorLineLight.Red = 255;
                    pRgbColorLineLight.Green = 255;
                    pRgbColorLineLight.Blue = 255;
                    m_pCoalStopLineSymbol = GetCoalCutOrStopLineSymbol(pRgbColorLineLight, 3, esriSimpleLineStyle.esriSLSSolid);
                }
                //采煤工作面割煤线符号
                SymbolName = info.GetString("CoalCutLineSymbolName");
                bytes = (byte[])info.GetValue("CoalCutLineSymbol", typeof(byte[]));
                this.m_pCoalCutLineSymbol = (ILineSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // Default cut line: a dash-dot width-3 simple line with Red at 255.
                if (this.m_pCoalCutLineSymbol == null)
                {
                    pRgbColorLineLight = new RgbColorClass();
                    pRgbColorLineLight.Red = 255;
                    m_pCoalCutLineSymbol = GetCoalCutOrStopLineSymbol(pRgbColorLineLight, 3, esriSimpleLineStyle.esriSLSDashDot);
                }
                //采煤工作面名称符号
                SymbolName = info.GetString("CoalFaceNameSymbolName");
                bytes = (byte[])info.GetValue("CoalFaceNameSymbol", typeof(byte[]));
                this.m_pCoalFaceNameSymbol = (ITextSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                // The two name-text defaults for the coal face and goaf area set all three
                // components to 0 and use size 16.
                if (this.m_pCoalFaceNameSymbol == null)
                {
                    pRgbColorFaceLight = new RgbColorClass();
                    pRgbColorFaceLight.Red = 0;
                    pRgbColorFaceLight.Green = 0;
                    pRgbColorFaceLight.Blue = 0;
                    m_pCoalFaceNameSymbol = GetFaceNameTextSymbol(pRgbColorFaceLight, 16);
                }
                //采空区名称符号
                SymbolName = info.GetString("CoalGolfNameSymbolName");
                bytes = (byte[])info.GetValue("CoalGolfNameSymbol", typeof(byte[]));
                this.m_pCoalGolfNameSymbol = (ITextSymbol)MSRPAOMapUtil.LoadSymbolFromBlob(bytes, SymbolName);
                if (this.m_pCoalGolfNameSymbol == null)
                {
                    pRgbColorFaceLight = new RgbColorClass();
                    pRgbColorFaceLight.Red = 0;
                    pRgbColorFaceLight.Green = 0;
                    pRgbColorFaceLight.Blue = 0;
                    m_pCoalGolfNameSymbol = GetFaceNameTextSymbol(pRgbColorFaceLight, 16);
                }
                //掘进工作面设置中的过滤器属性
                m_IsSaveDugFaceFilter = info.GetBoolean("IsSaveDugFaceFilter");
                // The filter entries have no per-field fallback. A missing or mistyped entry
                // throws, and the catch then resets the whole object.
                m_DugFaceDisplayFilter = info.GetString("DugFaceDisplayFilter");
                //掘进日志设置中的过滤器属性
                m_IsSaveDugLogFilter = info.GetBoolean("IsSaveDugLogFilter");
                m_DugLogDisplayFilter = info.GetString("DugLogDisplayFilter");
                //测量点设置中的过滤器属性
                m_IsSaveMeasureLogFilter = info.GetBoolean("IsSaveMeasureLogFilter");
                m_MeasureLogDisplayFilter = info.GetString("MeasureLogDisplayFilter");
                //采煤工作面设置中的过滤器属性
                m_IsSaveCoalFaceFilter = info.GetBoolean("IsSaveCoalFaceFilter");
                m_CoalFaceDisplayFilter = info.GetString("CoalFaceDisplayFilter");
                //采煤日志设置中的过滤器属性
                m_IsSaveCoalLogFilter = info.GetBoolean("IsSaveCoalLogFilter");
                m_CoalLogDisplayFilter = info.GetString("CoalLogDisplayFilter");
            }
            catch (Exception)
            {
                // The message box is shown from inside deserialization. A failed read in
                // GetSettingFromDB therefore puts a dialog in front of the user while still
                // returning an object.
                MessageBox.Show("在从数据库中提取当前用户的工作面维护设置信息失败,系统将生成默认的设置信息", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // InitWFMSetting overwrites every symbol and filter field. Values restored before
                // the failure are replaced as well, not just the one that failed.
                this.InitWFMSetting();
            }
        }

        /// <summary>
        /// 只允许反序列化工作面维护设置类型
        /// </summary>
        private sealed class WFMSettingBinder : SerializationBinder
        {
            /// <summary>
            /// assemblyName is not consulted; only the full type name is compared. A stream written
            /// by another build of the same type therefore still resolves to the loaded
            /// WFMSettingInfo.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(WFMSettingInfo).FullName)
                    return typeof(WFMSettingInfo);
                // The exception message carries the rejected type name. GetSettingFromDB catches
                // it and returns defaults.
                throw new SerializationException(typeName);
            }
        }
        #endregion 
        #region 初始化工作面维护设置 
        /// <summary>
        /// 初始化工作面维护设置
        /// </summary>
        private void InitWFMSetting()
        {            
            // Called by the default constructor and by the deserialization constructor's catch. It
            // sets every symbol and filter field but leaves m_UserLoginID and m_IsUpdate
            // untouched. An exception from ArcObjects is swallowed, so fields after the failing
            // step keep their previous values.
            try
            {                
                //巷道符号
                IRgbColor pRgbColorLineLight = new RgbColorClass();
                // Design tunnel: a width-2 arrowed line whose line and arrow colours have only
                // Blue set to 255. The deserialization constructor repeats each default in this
                // method, so a change here belongs there too.
                pRgbColorLineLight.Blue = 255;
                IRgbColor pRgbColorLine = new RgbColorClass();
                pRgbColorLine.Blue = 255;
                m_pDesignTunnelSymbol = GetTunnelLineSymbol(pRgbColorLineLight, pRgbColorLine, 2);
                //施工中巷道符号
                pRgbColorLineLight = new RgbColorClass();
                pRgbColorLineLight.Red = 255;               
                pRgbColorLine = new RgbColorClass();
                pRgbColorLine.Red = 255;
                m_pConstructTunnelSymbol = GetTunnelLineSymbol(pRgbColorLineLight, pRgbColorLine, 2);
                //基准点
                IRgbColor pRgbColorPointLight = new RgbColorClass();
                pRgbColorPointLight.Green = 255;             
                IRgbColor pRgbColorPoint = new RgbColorClass();
                pRgbColorPoint.Blue = 255;                
                // Marker defaults pass the first colour as the fill and the second as the outline.
                // Base point, measure point and vertex differ only in colours and in the circle,
                // cross and diamond styles, all at size 10.
                m_pDugBasePointSymbol = GetTunnelMarkerSymbol(pRgbColorPointLight, pRgbColorPoint, 10, esriSimpleMarkerStyle.esriSMSCircle);
                //测量点
                pRgbColorPointLight = new RgbColorClass();
                pRgbColorPointLight.Red = 255;               
                pRgbColorPoint = new RgbColorClass();
                pRgbColorPoint.Green = 255;               
                m_pMeasurePointSymbol = GetTunnelMarkerSymbol(pRgbColorPointLight, pRgbColorPoint, 10, esriSimpleMarkerStyle.esriSMSCross);
                //巷道线
                pRgbColorLineLight = new RgbColorClass();
                pRgbColorLineLight.Green = 255;               
                pRgbColorLine = new RgbColorClass();
                pRgbColorLine.Green = 255;
                m_pDugLogTunnelSymbol = GetTunnelLineSymbol(pRgbColorLineLight, pRgbColorLine, 2);
                //巷道顶点符号
                pRgbColorPointLight = new RgbColorClass();
                pRgbColorPointLight.Green = 255;
                pRgbColorPointLight.Red = 255; 
                pRgbColorPoint = new RgbColorClass();
                pRgbColorPoint.Green = 255;
                pRgbColorPoint.Blue = 255;
                m_pTunnelVertexSymbol = GetTunnelMarkerSymbol(pRgbColorPointLight, pRgbColorPoint, 10,esriSimpleMarkerStyle.esriSMSDiamond);
                //掘进工作面名称符号
                IRgbColor pRgbColorFaceLight = new RgbColorClass();
                pRgbColorFaceLight.Red = 255;
                // Name labels use GetFaceNameTextSymbol at size 16. The dug face label sets Red to
                // 255, while the coal face and goaf labels below set all components to 0.
                m_pDugFaceNameSymbol = GetFaceNameTextSymbol(pRgbColorFaceLight, 16);
                //采煤工作面面符号
                pRgbColorFaceLight = new RgbColorClass();
                pRgbColorFaceLight.Green = 255;
                IRgbColor pRgbColorFace = new RgbColorClass();
                pRgbColorFace.Red = 255;
                // The third argument of 10 is the outline width, not a fill size.
                m_pCoalFaceSymbol = GetCoalFaceFillSymbol(pRgbColorFaceLight, pRgbColorFace, 10, esriSimpleFillStyle.esriSFSSolid);
                //采空区面符号
                pRgbColorFaceLight = new RgbColorClass();
                pRgbColorFaceLight.Red = 255;
                pRgbColorFace = new RgbColorClass();
                pRgbColorFace.Green = 255;
                m_pCoalGolfSymbol = GetCoalFaceFillSymbol(pRgbColorFaceLight, pRgbColorFace, 10, esriSimpleFillStyle.esriSFSSolid);
                //采煤工作面开切眼和停采线符号
                pRgbColorLineLight = new RgbColorClass();
                pRgbColorLineLight.Red = 255;
                pRgbColorLineLight.Green = 255;
                pRgbColorLineLight.Blue = 255;
                // The stop line and cut line both use width 3 and differ in colour and line style,
                // solid versus dash-dot.
                m_pCoalStopLineSymbol = GetCoalCutOrStopLineSymbol(pRgbColorLineLight, 3, esriSimpleLineStyle.esriSLSSolid);
                //采煤工作面割煤线符号
                pRgbColorLineLight = new RgbColorClass();
                pRgbColorLineLight.Red = 255;              
                m_pCoalCutLineSymbol = GetCoalCutOrStopLineSymbol(pRgbColorLineLight, 3, esriSimpleLineStyle.esriSLSDashDot);
                //采煤工作面名称符号
                pRgbColorFaceLight = new RgbColorClass();
                pRgbColorFaceLight.Red = 0;
                pRgbColorFaceLight.Green = 0;
                pRgbColorFaceLight.Blue = 0;
                m_pCoalFaceNameSymbol = GetFaceNameTextSymbol(pRgbColorFaceLight, 16);
                //采空区名称符号
                pRgbColorFaceLight = new RgbColorClass();
                pRgbColorFaceLight.Red = 0;
                pRgbColorFaceLight.Green = 0;
                pRgbColorFaceLight.Blue = 0;
                m_pCoalGolfNameSymbol = GetFaceNameTextSymbol(pRgbColorFaceLight, 16);               
                //掘进工作面设置中的过滤器属性
                m_IsSaveDugFaceFilter = true;                
                // Every filter flag starts true, with an empty filter string.
                m_DugFaceDisplayFilter = "";                
                //掘进日志设置中的过滤器属性
                m_IsSaveDugLogFilter = true;               
                m_DugLogDisplayFilter = "";               
                //测量点设置中的过滤器属性               
                m_IsSaveMeasureLogFilter = true;               
                m_MeasureLogDisplayFilter = "";                
                //采煤工作面设置中的过滤器属性
                m_IsSaveCoalFaceFilter = true;               
                m_CoalFaceDisplayFilter = "";               
                //采煤日志设置中的过滤器属性               
                m_IsSaveCoalLogFilter = true;               
                m_CoalLogDisplayFilter = "";    
            }
            catch
            {

            }
        }
        #endregion
        #region　静态方法

        /// <summary>
        /// 生成采面割煤、地质构造线样例符号
        /// </summary>
        /// <param name="pLineColor">线颜色</param>
        /// <param name="LineWidth">线宽度</param>
        /// <param name="LineStyle">线样式</param>
        public static ILineSymbol GetCoalCutOrStopLineSymbol(IRgbColor pLineColor, double LineWidth, esriSimpleLineStyle LineStyle)
        {
            // Builds a plain ArcObjects simple line. Colour, style and width are taken unchanged
            // from the arguments, with no decoration added.
            ISimpleLineSymbol pSymbol;
            pSymbol = new SimpleLineSymbolClass();
            pSymbol.Color = pLineColor;
            pSymbol.Style = LineStyle;
            pSymbol.Width = LineWidth;
            return pSymbol;
        }

        /// <summary>
        /// 生成巷道或里程标尺样例符号
        /// </summary>
        /// <param name="pLineColor">线颜色</param>
        /// <param name="pArrowColor">巷道箭头颜色</param>
        /// <param name="LineWidth">线宽度</param>
        public static ILineSymbol GetTunnelLineSymbol(IRgbColor pLineColor, IRgbColor pArrowColor, double LineWidth)
        {
            // Builds a cartographic line with one plain arrow decoration. The arrow size is five
            // times the line width, so the width 2 used by the defaults gives a size-10 arrow.
            IArrowMarkerSymbol arrowMarkerSymbol;
            arrowMarkerSymbol = new ArrowMarkerSymbolClass();
            arrowMarkerSymbol.Style = esriArrowMarkerStyle.esriAMSPlain;
            arrowMarkerSymbol.Size = LineWidth * 5;
            arrowMarkerSymbol.Color = pArrowColor;

            ICartographicLineSymbol cartoLineSymbol;
            cartoLineSymbol = new CartographicLineSymbolClass();
            cartoLineSymbol.Color = pLineColor;
            cartoLineSymbol.Width = LineWidth;
          

            ILineDecoration lineDecoration;
            lineDecoration = new LineDecorationClass();
            

            ISimpleLineDecorationElement lineDecoSimpleArrowL;
            lineDecoSimpleArrowL = new SimpleLineDecorationElementClass();
            // Rotate turns the arrow to follow the line's direction at the point where it is
            // placed.
            lineDecoSimpleArrowL.Rotate = true;
            lineDecoSimpleArrowL.MarkerSymbol = arrowMarkerSymbol;

            ILineProperties lineProp;
            // The same cartographic symbol is viewed through ILineProperties to attach the
            // decoration. The ILineSymbol returned at the end is that single object.
            lineProp = (ILineProperties)cartoLineSymbol;
            // Position 1.0 is the end of the line as a fraction of its length, so exactly one
            // arrow is drawn there.
            lineDecoSimpleArrowL.AddPosition(1.0);

            lineDecoration.AddElement(lineDecoSimpleArrowL);
            lineProp.LineDecoration = lineDecoration;
            // DecorationOnTop draws the arrow above the line stroke rather than underneath it.
            lineProp.DecorationOnTop = true;
            return (ILineSymbol)lineProp;
        }

        /// <summary>
        /// 生成基准点、测量点样例符号
        /// </summary>
        /// <param name="pPntColor">点颜色</param>
        /// <param name="pOutLineColor">边缘线颜色</param>
        /// <param name="SymbolSize">点宽度</param>
        /// <param name="MarkerStyle">点样式</param>
        public static IMarkerSymbol GetTunnelMarkerSymbol(IRgbColor pPntColor, IRgbColor pOutLineColor, double SymbolSize, esriSimpleMarkerStyle MarkerStyle)
        {
            ISimpleMarkerSymbol pSymbol;
            pSymbol = new SimpleMarkerSymbolClass();
            pSymbol.Color = pPntColor;
            // The outline is switched on so that pOutLineColor is drawn around the marker. Size
            // and Style come straight from the arguments.
            pSymbol.Outline = true;
            pSymbol.OutlineColor = pOutLineColor;
            pSymbol.Size = SymbolSize;
            pSymbol.Style = MarkerStyle;
            return pSymbol;
        }

        /// <summary>
        /// 生成巷道日志巷道工作面名称文本样例符号
        /// </summary>
        /// <param name="pTextColor">颜色</param>
        /// <param name="dblTextSize">大小</param>
        public static ITextSymbol GetFaceNameTextSymbol(IRgbColor pTextColor, double dblTextSize)
        {           
            ITextSymbol pSymbol;
            pSymbol = new TextSymbolClass();
            pSymbol.Color = pTextColor;
            pSymbol.Size = dblTextSize;
            // The text is centred horizontally on its anchor point and aligned to it by the top
            // edge.
            pSymbol.HorizontalAlignment = esriTextHorizontalAlignment.esriTHACenter;
            pSymbol.VerticalAlignment = esriTextVerticalAlignment.esriTVATop;
            return pSymbol;           
        }

        /// <summary>
        /// 生成倮露区、巷道工作面符号
        /// </summary>
        /// <param name="pFillColor">面填充颜色</param>
        /// <param name="pOutLineColor">外廓线颜色</param>
        /// <param name="SymbolSize">外廓线粗细</param>
        /// <param name="FillStyle">面填充样式</param>
        public static IFillSymbol GetCoalFaceFillSymbol(IRgbColor pFillColor, IRgbColor pOutLineColor, double SymbolSize, esriSimpleFillStyle FillStyle)
        {
            // SymbolSize sets the outline width, not any size of the fill. FillStyle controls only
            // the interior, which the defaults always set to solid.
            ISimpleFillSymbol pSymbol = new SimpleFillSymbolClass();
            pSymbol.Color = pFillColor;
            pSymbol.Outline.Width = SymbolSize;
            pSymbol.Outline.Color = pOutLineColor;
            pSymbol.Style = FillStyle;
            return pSymbol;
        }
        #endregion      
    }
}
