/*
 * Provides the database lookups and fixed option lists behind the dug-face work screens, and
 * assembles the rows of a daily dug-face log report. WFMDBUtil is a static helper class. Each
 * database method opens and disposes its own SqlConnection from
 * MSRPBaseConfig.Instance.MSRPDBConnString, so no connection is shared between calls. Table names
 * come from ZipClassName.GetLayerFullName. DugFaceLogDailyRptInfo does all its work in its
 * constructors. It picks a report date and class sequence, either given by the caller or worked
 * out from the newest log entry. It then keeps the work faces that qualify for that month and
 * builds one report item per face. Most methods catch their own exceptions and return an empty or
 * default value; a few also show a message box.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Specialized;
using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ExcMetadataLib;
using System.Collections.Generic;
using System.Data;
using IXVOTEC.MSRP.MetadataLib;
namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// Holds no state other than CErrorDate. Every query method is independent and can be called in
    /// any order.
    /// </summary>
    public static class WFMDBUtil
    {
        #region 传感器类型
        /// <summary>
        /// Sensor type name and code pairs. Each name constant belongs with the code constant on
        /// the line after it.
        /// </summary>
        public const string CStationSensorTypeName = "分站传感器";
        public const short CStationSensorTypeCode = 0; 
        public const string CCH4SensorTypeName = "瓦斯传感器";
        public const short CCH4SensorTypeCode = 1; 
        public const string CWindSensorTypeName = "风速传感器";
        public const short CWindSensorTypeCode = 2; 

        public const string CControlSensorTypeName = "控制量传感器";
        public const short CControlSensorTypeCode = 201; 
        public const string CFeedbackSensorTypeName = "馈电传感器";
        public const short CFeedbackSensorTypeCode = 105;
        public const string CFanSensorTypeName = "主扇开停传感器";
        public const short CFanSensorTypeCode = 101; 


        #endregion

        /// <summary>
        /// A DateTime cannot be a compile-time constant, so this value is a static field that the
        /// static constructor fills in.
        /// </summary>
        public static System.DateTime CErrorDate;

        static WFMDBUtil()
        {
            // Runs once, before any member of WFMDBUtil is first used.
            CErrorDate = System.Convert.ToDateTime("1900-01-01");
        }

        /// <summary>
        /// 加载掘进面掘进进路属性类型到下拉列表框
        /// </summary>
        ///<param name="cboDugFacePropType">列表框</param>
        public static void LoadDugFacePropTypeToComboBox(ComboBox cboDugFacePropType) {
            // Clearing first means repeated calls always leave exactly these entries, with the
            // first one selected. Callers that map SelectedIndex to a stored value depend on this
            // insertion order.
            cboDugFacePropType.Items.Clear();
            cboDugFacePropType.Items.Add("煤巷掘进");
            cboDugFacePropType.Items.Add("石门掘进");
            cboDugFacePropType.SelectedIndex = 0;
        }


        /// <summary>
        /// 加载掘进面掘进进路类型到下拉列表框
        /// </summary>
        ///<param name="cboDugFacePurposeType">列表框</param>
        public static void LoadDugFacePurposeTypeToComboBox(ComboBox cboDugFacePurposeType) {
            // Index 0 is the default selection, so a form that loads this list starts on the first
            // label.
            cboDugFacePurposeType.Items.Clear();
            cboDugFacePurposeType.Items.Add("未知");
            cboDugFacePurposeType.Items.Add("开拓");
            cboDugFacePurposeType.Items.Add("准备");
            cboDugFacePurposeType.Items.Add("回采");
            cboDugFacePurposeType.SelectedIndex = 0;
        }


        /// <summary>
        /// 加载掘进方向类型到下拉列表框
        /// </summary>
        ///<param name="cboDugDirect">列表框</param>
        public static void LoadDugDirectToComboBox(ComboBox cboDugDirect) {
            // Same clear, fill and select-first pattern as the other fixed lists; the selected
            // index follows the order of the Add calls.
            cboDugDirect.Items.Clear();
            cboDugDirect.Items.Add("正向");
            cboDugDirect.Items.Add("反向");
            cboDugDirect.SelectedIndex = 0;
        }

        /// <summary>
        /// 加载掘进状态到下拉列表框
        /// </summary>
        ///<param name="cboDugStatus">列表框</param>
        public static void LoadDugStatusToComboBox(ComboBox cboDugStatus) {
            // Two fixed states. Index 0 is preselected.
            cboDugStatus.Items.Clear();
            cboDugStatus.Items.Add("正在作业");
            cboDugStatus.Items.Add("已掘完");
            cboDugStatus.SelectedIndex = 0;
        }
        /// <summary>
        /// 加载支护类型到下拉列表框
        /// </summary>
        ///<param name="cboDugSuportType">列表框</param>
        public static void LoadSuportTypeToComboBox(ComboBox cboDugSuportType) {
            // Five fixed entries. Their positions 0 to 4 are what SelectedIndex reports.
            cboDugSuportType.Items.Clear();
            cboDugSuportType.Items.Add("锚杆支护");
            cboDugSuportType.Items.Add("锚网支护");
            cboDugSuportType.Items.Add("锚索支护");
            cboDugSuportType.Items.Add("架棚支护");
            cboDugSuportType.Items.Add("砌碹支护");
            cboDugSuportType.SelectedIndex = 0;
        }
        /// <summary>
        /// 从数据库获取系统时间
        /// </summary>
        public static System.DateTime GetServerDateTime() {
            // Asks SQL Server for GETDATE() so that every client uses the database server's clock.
            // If the connection or query fails, or the result is empty, it quietly falls back to
            // the local DateTime.Now. Callers therefore cannot tell which clock they got.
            try {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theSql = "SELECT GETDATE()";
                    SqlCommand theCmd = new SqlCommand(theSql, SqlConn);
                    SqlConn.Open();
                    object theres = theCmd.ExecuteScalar();
                    if (theres == null || string.IsNullOrEmpty(theres.ToString())) return System.DateTime.Now;
                    return System.Convert.ToDateTime(theres);
                }
            } catch (Exception) {
                return System.DateTime.Now;
            }
        }

        /// <summary>
        /// 加载掘进队伍名称
        /// </summary>
        ///<param name="cboDugTeamInfo">掘进队伍下拉列表框</param>
        public static System.Collections.ArrayList LoadDugTeamToComboBox(ComboBox cboDugTeamInfo) {
            // Returns team IDs in a list that runs parallel to the combo items: AL[i] is the ID
            // for Items[i]. For rows (7,"A") and (3,"B"), the items are ["A","B"] and AL is [7,3],
            // so selecting index 1 means team 7 is not chosen but team 3 is. There is no ORDER BY,
            // so the row order is whatever the server returns.
            System.Collections.ArrayList AL = new System.Collections.ArrayList(); //掘进队伍ID列表
            cboDugTeamInfo.Items.Clear();     //先清空下拉列表框中已有的值
            string theConnectionString = MSRPBaseConfig.Instance.MSRPDBConnString;
            string SelectCmdText = "SELECT DugTeamID AS BH, DugTeamName AS MC FROM " + ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugTeamInfo);
            try {
                using (SqlConnection SqlConn = new SqlConnection(theConnectionString))
                {
                    SqlConn.Open();
                    SqlCommand myComm = new SqlCommand(SelectCmdText, SqlConn);
                    SqlDataReader reader = myComm.ExecuteReader();
                    while (reader.Read()) {
                        // GetInt32 requires DugTeamID to be an int column. A NULL or a different
                        // type throws here and is handled by the catch below.
                        AL.Add(reader.GetInt32(0));
                        cboDugTeamInfo.Items.Add(reader.GetString(1));
                    }
                    reader.Close();
                    SqlConn.Close();
                }
                // Setting SelectedIndex to 0 on an empty box would throw, so the first item is
                // selected only when at least one row was read.
                if (cboDugTeamInfo.Items.Count > 0) cboDugTeamInfo.SelectedIndex = 0;
                return AL;
            } catch (Exception err) {
                // Shows the full exception text and returns the IDs read before the error. These
                // still line up with the items added so far.
                MessageBox.Show(err.ToString());
                return AL;
            }

        }
        /// <summary>
        /// 获取掘进队ID号和队名
        /// </summary>
        public static Dictionary<int, string> GetDugTeamIDNameList() {
            // Keyed by team ID. The SQL orders rows by team name, and the dictionary is filled in
            // that row order. A repeated DugTeamID, or a NULL name, throws inside the loop, and
            // the catch returns the partly filled dictionary with no message.
            Dictionary<int, string> DugTeamIDNameDic = new Dictionary<int, string>();
            string theConnectionString = MSRPBaseConfig.Instance.MSRPDBConnString;
            string SelectCmdText = "SELECT DugTeamID AS BH, DugTeamName AS MC FROM " + ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugTeamInfo) + " ORDER BY DugTeamName";
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(theConnectionString))
                {
                    SqlConn.Open();
                    SqlCommand myComm = new SqlCommand(SelectCmdText, SqlConn);
                    SqlDataReader reader = myComm.ExecuteReader();
                    while (reader.Read())
                    {
                        DugTeamIDNameDic.Add(reader.GetInt32(0), reader.GetString(1));
                    }
                    reader.Close();
                    SqlConn.Close();
                }
                return DugTeamIDNameDic;
            }
            catch
            {
                return DugTeamIDNameDic;
            }
        }
        /// <summary>
        /// 从数据库加载掘进班ID到掘进班下拉列表框
        /// </summary>
        /// <param name="strDugTeamID">掘进队ID</param>
        /// <param name="cboDugClassInfo">掘进班下拉列表框对象</param>
        public static System.Collections.ArrayList LoadDugClassToComboBox(string strDugTeamID, ComboBox cboDugClassInfo)
        {
            // Unlike LoadDugTeamToComboBox, this list holds the class IDs as strings, not ints, so
            // callers must read the elements as strings. AL[i] again matches Items[i].
            System.Collections.ArrayList AL = new System.Collections.ArrayList(); //掘进班ID列表
            cboDugClassInfo.Items.Clear(); //先清空下拉列表框中已有的值
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theDugTeamLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugTeamInfo);
                    string theDugClassLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugClassInfo);
                    // The join with the team table keeps only classes whose DugTeamID also exists
                    // in the team table.
                    string SelectCmdText =
                        "SELECT DugClassID,DugClassName FROM " + theDugClassLayerName
                        + " A," + theDugTeamLayerName + " B WHERE A.DugTeamID=B.DugTeamID " +
                        " AND A.DugTeamID=@DugTeamID";
                    SqlCommand myComm = new SqlCommand(SelectCmdText, SqlConn);
                    // The team ID goes in as a string parameter, and SQL Server converts it to
                    // compare it with the column. Text that cannot be converted makes the query
                    // fail, and the catch below handles it.
                    myComm.Parameters.AddWithValue("@DugTeamID", strDugTeamID);
                    SqlConn.Open();
                    SqlDataReader reader = myComm.ExecuteReader();
                    while (reader.Read())
                    {
                        AL.Add(reader.GetInt32(0).ToString());
                        cboDugClassInfo.Items.Add(reader.GetString(1));
                    }
                    reader.Close();
                    SqlConn.Close();
                    // Unlike the team loader, no item is preselected, so SelectedIndex stays at -1
                    // after loading.
                    return AL;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
                return AL;
            }
        }
        /// <summary>
        /// 获取掘进班ID号和班名
        /// </summary>
        public static SortedList<int, string> GetDugClassIDNameList(int DugTeamID)
        {
            // A SortedList keyed by class ID, so callers enumerate in ascending ID order whatever
            // order the rows arrive in. A duplicate ID throws inside Add, and the catch returns
            // the partial list.
            SortedList<int, string> DugClassIDNameList = new SortedList<int, string>();
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theDugTeamLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugTeamInfo);
                    string theDugClassLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugClassInfo);
                    string SelectCmdText =
                        "SELECT DugClassID,DugClassName FROM " + theDugClassLayerName
                        + " A," + theDugTeamLayerName + " B WHERE A.DugTeamID=B.DugTeamID " +
                        " AND A.DugTeamID=" + DugTeamID.ToString();
                    SqlCommand myComm = new SqlCommand(SelectCmdText, SqlConn);
                    SqlConn.Open();
                    SqlDataReader reader = myComm.ExecuteReader();
                    while (reader.Read())
                    {
                        DugClassIDNameList.Add(reader.GetInt32(0), reader.GetString(1));
                    }
                    reader.Close();
                    SqlConn.Close();
                    return DugClassIDNameList;
                }
            }
            catch
            {
                return DugClassIDNameList;
            }
        }

        /// <summary>
        /// 加载掘进班任务类型到下拉列表框
        /// </summary>
        ///<param name="cboDugTaskType">掘进班任务类型下拉列表框</param>
        public static System.Collections.ArrayList LoadDugTaskTypeToComboBox(ComboBox cboDugTaskType)
        {
            // The codes in AL run 0 to 4 in the same order as the items, so AL[i] equals i for
            // every entry.
            cboDugTaskType.Items.Clear();
            System.Collections.ArrayList AL = new System.Collections.ArrayList(); //任务类型编号列表
            try
            {
                AL.Add(0);
                cboDugTaskType.Items.Add("未知");
                AL.Add(1);
                cboDugTaskType.Items.Add("放炮");
                AL.Add(2);
                cboDugTaskType.Items.Add("打钻");
                AL.Add(3);
                cboDugTaskType.Items.Add("掘进");
                AL.Add(4);
                cboDugTaskType.Items.Add("落煤");
                // Five items were just added, so this check always passes here.
                if (cboDugTaskType.Items.Count > 0) cboDugTaskType.SelectedIndex = 0;
            }
            catch (Exception)
            {
            }   
            return AL;
        }
        /// <summary>获取掘进班作业任务类型列表</summary>
        public static SortedList<short, string> GetDugTaskTypeList()
        {
            // A fixed table from task code to label. Because it is a SortedList, enumeration
            // follows ascending code order: 0, 1, 2, 4, 16, 32, 128, 256.
            SortedList<short, string> DugClassIDNameList = new SortedList<short, string>();
            try
            {
                DugClassIDNameList.Add(0, "未知");
                DugClassIDNameList.Add(1, "掘进");
                DugClassIDNameList.Add(2, "检修");
                DugClassIDNameList.Add(4, "打钻");
                DugClassIDNameList.Add(16, "支护");
                DugClassIDNameList.Add(32, "出煤出矸");
                DugClassIDNameList.Add(128, "停工");
                DugClassIDNameList.Add(256, "其它");

                return DugClassIDNameList;
            }
            catch
            {
                return DugClassIDNameList;
            }
        }

        /// <summary>
        /// 通过掘进班ID获取掘进班的掘进队
        /// </summary>
        /// <param name="DugClassID">掘进班ID</param>
        public static int  GetDugTeamByDugClassID(int DugClassID)
        {
            // Returns -1 when the class does not exist, when its DugTeamID is NULL, or when any
            // error occurs. Callers must treat -1 as "no team".
            try {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theDugClassLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugClassInfo);
                    string theSql = "SELECT DugTeamID FROM " + theDugClassLayerName + " WHERE DugClassID=" + DugClassID.ToString();
                    SqlCommand theCmd = new SqlCommand(theSql, SqlConn);
                    SqlConn.Open();
                    object theOj = theCmd.ExecuteScalar();
                    SqlConn.Close();
                    // A NULL column comes back as DBNull, whose ToString() is empty, so that case
                    // also yields -1.
                    if (theOj == null || theOj.ToString() == "") return -1;
                    // Unboxing with (int) works only when the column is exactly int. Any other
                    // numeric type throws InvalidCastException, and the catch turns that into -1.
                    return (int)theOj;
                }
            }
            catch{
                return -1;
            }

        }

        /// <summary>
        /// 检查掘进班掘进面作业是否已经完工结束
        /// 完工后将不能往该完工的掘进面中添加班日志记录
        /// </summary>
        /// <param name="strDugFaceID">掘进面ID</param>
        public static bool CheckDugFaceIsFinished(string strDugFaceID)
        {
            // Reads IsFinish from the work-face table. It returns false when the face is not
            // found, when IsFinish is NULL, or when any error occurs, so a failed lookup looks the
            // same as "not finished".
            bool bFinished = false;
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theDugFaceLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMWorkFaceInfo);
                    string SelectCmdText = "SELECT IsFinish FROM " + theDugFaceLayerName + " WHERE DugFaceID=@DugFaceID";
                    SqlCommand theCmd = new SqlCommand(SelectCmdText, SqlConn);
                    theCmd.Parameters.AddWithValue("@DugFaceID", strDugFaceID);
                    SqlConn.Open();
                    Object theRes = theCmd.ExecuteScalar();
                    // The (bool) unbox requires IsFinish to be a bit column. Otherwise it throws,
                    // and the catch returns false.
                    if (theRes != null && theRes.ToString() != "") bFinished = (bool)theRes;
                    SqlConn.Close();
                }
                return bFinished;
            }
            catch
            {
                return bFinished;
            }
        }
        /// <summary>
        /// 执行SQL语句获取数据集
        /// </summary>
        public static DataSet ExecSql(string sqlStr, string tbName) {
            // Fills a DataSet with one table named tbName. On success the DataSet is returned even
            // when there are no rows. On any failure the user sees a generic message and the
            // method returns null, so callers must check for null.
            string theConnectionString = MSRPBaseConfig.Instance.MSRPDBConnString;
            DataSet ds = new DataSet();
            try {
                using (SqlConnection SqlConn = new SqlConnection(theConnectionString))
                {
                    SqlConn.Open();
                    using (SqlDataAdapter sda = new SqlDataAdapter(sqlStr, SqlConn))
                    {
                        sda.Fill(ds, tbName);
                    }
                }
                return ds;
            } catch (Exception) {
                MessageBox.Show("执行SQL命令出错，请检查后再执行！");
                return null;
            }

        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        public static bool ExecSqlCommand(string strSQL)
        {
            // Returns true whenever no exception occurs. The affected-row count is discarded, so
            // an UPDATE that matches no rows still returns true.
            string theConnectionString = MSRPBaseConfig.Instance.MSRPDBConnString;
            try {
                using (SqlConnection SqlConn = new SqlConnection(theConnectionString))
                {
                    SqlConn.Open();
                    using (SqlCommand theCmd = new SqlCommand(strSQL, SqlConn))
                    {
                        theCmd.ExecuteNonQuery();
                    }
                }
                return true;
            } catch   {
                MessageBox.Show("执行SQL命令出错，请检查后再执行！" );
                return false;
            }

        }
        /// <summary>
        /// 根据用户登录ID号获取用户姓名
        /// </summary>
        public static string GetUserNameByLoginID(string UserLoginID) {
            // Loads the whole user table on every call and then looks up one key. The SortedList
            // uses the default string comparer, which is case-sensitive, so "ab" and "AB" are
            // different IDs. It returns an empty string when the ID is unknown or loading fails.
            try {
                SortedList<string, string> LoginIDNameList = GetUserLoginIDNameList();
                return LoginIDNameList.ContainsKey(UserLoginID) ? LoginIDNameList[UserLoginID] : string.Empty;
            } catch {
                return "";
            }
        }
        /// <summary>
        /// 根据用户登录ID 队列获取用户登录名集合
        /// </summary>
        public static NameValueCollection GetUserNameByLoginID(string[] UserLoginIDColl) {
            // Runs a single user-table query for the whole array. IDs that are not found are left
            // out, so the result can have fewer keys than the input. A repeated ID is added twice
            // under the same key: for ["u1","u1"], Get("u1") returns "Name,Name". A null array, or
            // a null element (ContainsKey throws on null), ends in the catch, which returns an
            // empty collection even if some names were already added.
            try {
                NameValueCollection LoginIDNameColl = new NameValueCollection();
                SortedList<string, string> LoginIDNameList = GetUserLoginIDNameList();
                foreach (string UserLoginID in UserLoginIDColl)
                    if (LoginIDNameList.ContainsKey(UserLoginID)) LoginIDNameColl.Add(UserLoginID, LoginIDNameList[UserLoginID]);
                return LoginIDNameColl;
            } catch  {
                return new NameValueCollection();
            } 
        }

        /// <summary>
        /// 获取所有用户登录名和用户姓名
        /// </summary>
        public static SortedList<string, string> GetUserLoginIDNameList()
        {
            // Maps LoginID to UserName. A NULL in either column makes GetString throw, and a
            // repeated LoginID makes Add throw. Either way loading stops, and the catch returns
            // the rows read up to that point.
            System.Collections.Generic.SortedList<string, string> LoginIDNameList = new System.Collections.Generic.SortedList<string, string>();
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    SqlCommand myComm = new SqlCommand("SELECT LoginID,UserName FROM " + ZipClassName.GetLayerFullName(EnumLayerName.用户表), SqlConn);
                    SqlConn.Open();
                    SqlDataReader reader = myComm.ExecuteReader();
                    while (reader.Read())
                        LoginIDNameList.Add(reader.GetString(0), reader.GetString(1));
                    reader.Close();
                }
                return LoginIDNameList;
            }
            catch (Exception)
            {
                return LoginIDNameList;
            }
        }
    }

    /// <summary>
    /// Represents one report slot, made of a date, a class sequence index and a class name. It also
    /// holds one DugFaceLogDailyRptItemInfo per qualifying work face, keyed by WorkFaceCode. The
    /// fields are set only in the constructors, and the properties are read-only.
    /// </summary>
    public class DugFaceLogDailyRptInfo
    {
        /// <summary>
        /// SQL Server CONVERT style 112 gives yyyymmdd. That matches CClientDateFormat, so a date
        /// formatted on the server and one formatted on the client compare equal as strings.
        /// </summary>
        public const int CSQLDateFormat = 112;
        public const string CClientDateFormat = "yyyyMMdd";
        private System.DateTime m_SelectDate;
        /// <summary>
        /// Both constructors overwrite this initial 3: the parameterless one through the out
        /// parameter, the other directly from its argument.
        /// </summary>
        private int m_SelectClassIdx = 3;
        private string m_SelectClassName = string.Empty;
        /// <summary>
        /// Keyed by WorkFaceCode. A second face with the same code makes Add throw.
        /// </summary>
        private Dictionary<string, DugFaceLogDailyRptItemInfo> m_AllDailyRptItemList = new Dictionary<string, DugFaceLogDailyRptItemInfo>();
        /// <summary>
        /// Works out the next slot to report on by itself. The out arguments write straight into
        /// the fields, so the date, name and index are set even when CalcNeedWorkDateAndClass
        /// returns false. Items are built only when it returns true. Any exception while building
        /// them is swallowed, which can leave the item list partly filled.
        /// </summary>
        public DugFaceLogDailyRptInfo()
        {
            try
            {
                if (CalcNeedWorkDateAndClass(out this.m_SelectDate, out this.m_SelectClassName, out this.m_SelectClassIdx))
                {
                    Dictionary<string, WFMDugFaceInfo> SelectValidWorkFaceDic = GetNeedWorkFaceList(this.m_SelectDate);
                    foreach (WFMDugFaceInfo theWorkFaceInfo in SelectValidWorkFaceDic.Values)
                    {
                        DugFaceLogDailyRptItemInfo theRptItemInfo = new DugFaceLogDailyRptItemInfo(theWorkFaceInfo, this.m_SelectDate, this.m_SelectClassIdx);
                        this.m_AllDailyRptItemList.Add(theWorkFaceInfo.WorkFaceCode, theRptItemInfo);
                    }
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Uses the caller's date and class sequence. The class name stays empty when that sequence
        /// is not in the class table. There is no try/catch here, so an exception from building an
        /// item, or a duplicate WorkFaceCode, reaches the caller.
        /// </summary>
        public DugFaceLogDailyRptInfo(System.DateTime SelectDate, int SelectClassIdx)
        {
            this.m_SelectDate = SelectDate;
            this.m_SelectClassIdx = SelectClassIdx;
            SortedList<int, string> DugClassNameList = GetDugClassNameList();
            if (DugClassNameList.Keys.Contains(SelectClassIdx))
                this.m_SelectClassName = DugClassNameList[SelectClassIdx];
            Dictionary<string, WFMDugFaceInfo> theWorkFaceDic = GetNeedWorkFaceList(this.m_SelectDate);
            foreach (WFMDugFaceInfo theWorkFaceInfo in theWorkFaceDic.Values)
            {
                DugFaceLogDailyRptItemInfo theRptItemInfo = new DugFaceLogDailyRptItemInfo(theWorkFaceInfo, this.m_SelectDate, this.m_SelectClassIdx);
                this.m_AllDailyRptItemList.Add(theWorkFaceInfo.WorkFaceCode, theRptItemInfo);
            }
        }
        /// <summary>
        /// Finds the latest logged slot: the newest log day, and on that day the highest Sequence.
        /// If the number of log rows for that slot equals the number of unfinished faces, the slot
        /// counts as complete and the method moves to the next one; otherwise it stays on it. With
        /// no logs at all, it uses the server time, sequence 1 and the first class by Sequence. It
        /// returns false on any error. If the class table is empty, ExecuteScalar returns null, the
        /// ToString call throws, and the result is false.
        /// </summary>
        private bool CalcNeedWorkDateAndClass(out System.DateTime SelectWorkDate, out string SelectClassName, out int SelectClassIdx)
        {
            SelectWorkDate = WFMDBUtil.GetServerDateTime();
            SelectClassName = string.Empty;
            SelectClassIdx = 1;
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theWorkFaceLayerName =ZipClassName.GetLayerFullName( EnumLayerName.eWFMWorkFaceInfo);
                    string theDugLogInfoLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugLogInfo);
                    string theDugClassLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugClassInfo);
                    // Sorting by the style-112 string compares whole days only and ignores the
                    // time of day. Rows from the same day are then ordered by Sequence descending,
                    // so TOP 1 picks that day's last class.
                    string theSelectDateConvertStr = "CONVERT(varchar(20),DugDate," + DugFaceLogDailyRptInfo.CSQLDateFormat.ToString() + ")";
                    string SelectClassCmdText = "SELECT TOP 1 DugDate AS LateDate,B.DugClassName,B.Sequence FROM " + theDugLogInfoLayerName
                        + " A," + theDugClassLayerName + " B WHERE A.DugClassID=B.DugClassID " +
                        " ORDER BY " + theSelectDateConvertStr + " DESC,B.Sequence DESC";
                    SqlCommand myComm = new SqlCommand(SelectClassCmdText, SqlConn);
                    SqlConn.Open();
                    SqlDataReader reader = myComm.ExecuteReader();
                    if (reader.Read())
                    {
                        // DugDate is taken as stored, including any time part. The count query
                        // below formats it as yyyyMMdd, so the time has no effect there, but
                        // AddDays keeps it.
                        SelectWorkDate = reader.GetDateTime(0);
                        SelectClassName = reader.GetString(1);
                        SelectClassIdx = reader.GetInt32(2);
                        reader.Close();
                        // The reader is closed before the command is reused, because a connection
                        // without MARS allows only one open reader at a time.
                        SelectClassCmdText = "SELECT COUNT(*) FROM " + theWorkFaceLayerName + " WHERE IsFinish=0";
                        myComm.CommandText = SelectClassCmdText;
                        Object theObj = myComm.ExecuteScalar();
                        int UnFinishDugFaceCount = (theObj == null || string.IsNullOrEmpty(theObj.ToString())) ? 0 : System.Convert.ToInt32(theObj);
                        // Counts log rows for the chosen day and sequence, not distinct faces. The
                        // two counts must be exactly equal for the method to advance.
                        SelectClassCmdText = "SELECT COUNT(*) FROM " + theDugLogInfoLayerName + " A,"
                            + theDugClassLayerName + " B WHERE A.DugClassID=B.DugClassID AND "
                            + theSelectDateConvertStr + "='" + SelectWorkDate.ToString(CClientDateFormat) + "' AND B.Sequence=" + SelectClassIdx.ToString();
                        myComm.CommandText = SelectClassCmdText;
                        theObj = myComm.ExecuteScalar();
                        int ReferDugFaceCount = (theObj == null || string.IsNullOrEmpty(theObj.ToString())) ? 0 : System.Convert.ToInt32(theObj);
                        if (UnFinishDugFaceCount == ReferDugFaceCount)
                        {
                            // Moving to the next slot wraps after sequence 3. On day D, sequence 2
                            // becomes 3 on the same day. Sequence 3 becomes 4, which moves the
                            // date to D+1, and then (4-1)%3+1 gives 1.
                            SelectClassIdx = SelectClassIdx + 1;
                            if (SelectClassIdx > 3) SelectWorkDate = SelectWorkDate.AddDays(1);
                            SelectClassIdx = (SelectClassIdx - 1) % 3 + 1;
                            SortedList<int, string> DugClassNameList = GetDugClassNameList();
                            // If the new sequence has no row in the class table, SelectClassName
                            // keeps the name of the slot that was just finished.
                            if (DugClassNameList.ContainsKey(SelectClassIdx)) SelectClassName = DugClassNameList[SelectClassIdx];
                        }
                    }
                    else
                    {
                        reader.Close();
                        // No log exists yet, so the date stays as the server time and the index
                        // stays at 1.
                        SelectClassCmdText = "SELECT TOP 1 DugClassName FROM " + theDugClassLayerName + " ORDER BY Sequence";
                        myComm.CommandText = SelectClassCmdText;
                        SelectClassName = myComm.ExecuteScalar().ToString();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Sums DugLength per DugFaceID over the calendar month of SelectDate. It keeps every face
        /// in state eWork, plus faces in state eStop whose month total is not zero. Faces in any
        /// other state are dropped.
        /// </summary>
        private Dictionary<string, WFMDugFaceInfo> GetNeedWorkFaceList(System.DateTime SelectDate)
        {
            Dictionary<string, WFMDugFaceInfo> v_WorkFaceDic = new Dictionary<string, WFMDugFaceInfo>();
            try
            {
                Dictionary<string, WFMDugFaceInfo> theWorkFaceInfoDic = WFMDugFaceInfo.GetAllDugFaceInfoList();
                SortedList<string, double> FaceIDMonthDugTotalLengthList = new SortedList<string, double>();
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theWorkFaceLayerName =ZipClassName.GetLayerFullName( EnumLayerName.eWFMWorkFaceInfo);
                    string theDugLogInfoLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugLogInfo);
                    //设置筛选的查询条件
                    string SelectDateString = "CONVERT(VARCHAR(4),DATEPART(yyyy,DugDate)) + '-' +CONVERT(VARCHAR(2),DATEPART(MM,DugDate))";
                    string SelectCmdText = "SELECT DugFaceID,SUM(DugLength) FROM " + theDugLogInfoLayerName +
                        " WHERE " + SelectDateString + "='" + SelectDate.ToString("yyyy-M") + "' GROUP BY DugFaceID";
                    SqlCommand myComm = new SqlCommand(SelectCmdText, SqlConn);
                    SqlConn.Open();
                    SqlDataReader reader = myComm.ExecuteReader();
                    while (reader.Read())
                    {
                        // IDs are upper-cased on both sides so that face keys match regardless of
                        // case. Two IDs that differ only in case throw on Add. A NULL sum makes
                        // GetDouble throw, as does a DugLength column that is not float. Any of
                        // these sends control to the catch, which at that point returns an empty
                        // dictionary.
                        FaceIDMonthDugTotalLengthList.Add(reader.GetString(0).ToUpper(), reader.GetDouble(1));
                    }
                    reader.Close();
                    SqlConn.Close();
                }
                foreach (string theKeyStr in theWorkFaceInfoDic.Keys)
                {
                    WFMDugFaceInfo theWorkFaceInfo = theWorkFaceInfoDic[theKeyStr];
                    double SelectDugLength = 0;
                    if (FaceIDMonthDugTotalLengthList.ContainsKey(theKeyStr.ToUpper()))
                        SelectDugLength = FaceIDMonthDugTotalLengthList[theKeyStr.ToUpper()];
                    // The 0.00001 tolerance treats a month total that is zero apart from rounding
                    // as no digging, so such a stopped face is left out.
                    if ((theWorkFaceInfo.State == EnumWorkFaceState.eStop && System.Math.Abs(SelectDugLength) > 0.00001) ||
                        theWorkFaceInfo.State == EnumWorkFaceState.eWork)
                    {
                        v_WorkFaceDic.Add(theKeyStr, theWorkFaceInfo);
                    }
                }
                return v_WorkFaceDic;
            }
            catch (Exception)
            {
                return v_WorkFaceDic;
            }
        }

        /// <summary>
        /// Maps class Sequence to class name. The indexer assignment is used instead of Add, so
        /// several names under one Sequence do not throw; the last row read wins. For example,
        /// (1,"A") then (1,"B") gives {1:"B"}. Without an ORDER BY, which row is last is not fixed.
        /// </summary>
        public static SortedList<int, string> GetDugClassNameList()
        {
            SortedList<int, string> DugClassNameList = new SortedList<int, string>();
            try
            {
                using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    string theDugClassLayerName = ZipClassName.GetLayerFullName(EnumLayerName.eWFMDugClassInfo);
                    string SelectCmdText = "SELECT DISTINCT Sequence,DugClassName FROM " + theDugClassLayerName;
                    SqlCommand myComm = new SqlCommand(SelectCmdText, SqlConn);
                    SqlConn.Open();
                    SqlDataReader reader = myComm.ExecuteReader();
                    while (reader.Read())
                    {
                        DugClassNameList[reader.GetInt32(0)] = reader.GetString(1);
                    }
                    reader.Close();
                    SqlConn.Close();
                }
                return DugClassNameList;
            }
            catch (Exception)
            {
                return DugClassNameList;
            }
        }

        /// <summary>
        /// The date of the report slot, as set by the constructor that was used.
        /// </summary>
        public System.DateTime SelectDate
        {
            get
            {
                return this.m_SelectDate;
            }
        }
        public int SelectClassIndex
        {
            get
            {
                return this.m_SelectClassIdx;
            }
        }
        public string SelectClassName
        {
            get
            {
                return this.m_SelectClassName;
            }
        }
        /// <summary>
        /// Returns the internal dictionary itself, so changes a caller makes to it also change this
        /// instance's items.
        /// </summary>
        public Dictionary<string, DugFaceLogDailyRptItemInfo> AllDailyRptItemList
        {
            get
            {
                return this.m_AllDailyRptItemList;
            }
        }
    }
}
