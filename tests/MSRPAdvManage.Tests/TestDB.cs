/*
 * Resets the test database and fills it with fixture rows for dug and coal teams, shifts, faces
 * and logs. Every statement goes through Exec, which opens a new connection from MSRPBaseConfig's
 * connection string for each call. Clear empties each listed table. AddDugTeam and AddCoalTeam
 * create a team with three shifts and return its ID. DugClassID and CoalClassID turn that ID plus
 * a sequence into a shift ID for the log inserts, so the call order is: team, shift lookup, face,
 * then log. Test parallelization is off for the assembly, so tests sharing this one database never
 * run at the same time.
 */
using System;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage.Tests
{
    /// <summary>
    /// 测试数据：清空各表并插入测试行（经由SQL Server替代服务）
    /// </summary>
    static class TestDB
    {
        /// <summary>
        /// Tables that Clear empties, one DELETE each in this order; rows in a table left off this
        /// list carry over from one test to the next.
        /// </summary>
        static readonly string[] m_AllTables = { "MSRP_UserInfo", "MSRP_UserSettingInfo", "MSRP_DugTeamInfo", "MSRP_DugClassInfo",
            "MSRP_DugFaceInfo", "MSRP_DugLogInfo", "MSRP_CoalTeamInfo", "MSRP_CoalClassInfo", "MSRP_CoalFaceInfo",
            "MSRP_CoalTunInfo", "MSRP_CoalLogInfo", "MSRP_FaceForecaseInfo" };

        public static void Clear()
        {
            foreach (string TableName in m_AllTables) Exec("DELETE FROM " + TableName);
        }

        /// <summary>
        /// 执行语句，参数依次为@p0、@p1…
        /// </summary>
        public static object Exec(string Sql, params object[] Args)
        {
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlCommand myComm = new SqlCommand(Sql, SqlConn);
                // Parameters are bound by position, so the first argument is @p0 and the second
                // @p1; a null argument is sent as DBNull so that it is stored as SQL NULL.
                for (int i = 0; i < Args.Length; i++) myComm.Parameters.AddWithValue("@p" + i, Args[i] ?? DBNull.Value);
                SqlConn.Open();
                // ExecuteScalar gives the first column of the first row. INSERT and DELETE callers
                // ignore it, while SELECT callers convert it to an int.
                return myComm.ExecuteScalar();
            }
        }

        /// <summary>
        /// 掘进队及其三个班次（夜班、早班、中班），返回掘进队ID
        /// </summary>
        public static int AddDugTeam(string TeamName)
        {
            Exec("INSERT INTO MSRP_DugTeamInfo(DugTeamName) VALUES(@p0)", TeamName);
            // The new team's ID is read back as the largest ID. This relies on IDs growing with
            // each insert and on no other writer adding a team between these two calls.
            int TeamID = Convert.ToInt32(Exec("SELECT MAX(DugTeamID) FROM MSRP_DugTeamInfo"));
            string[] ClassNames = { "夜班", "早班", "中班" };
            // The shifts get Sequence 1, 2 and 3 in the order night, morning, middle, so
            // DugClassID(TeamID, 2) returns the morning shift.
            for (int i = 0; i < 3; i++)
                Exec("INSERT INTO MSRP_DugClassInfo(DugClassName,DugTeamID,Sequence) VALUES(@p0,@p1,@p2)", ClassNames[i], TeamID, i + 1);
            return TeamID;
        }

        public static int DugClassID(int TeamID, int Sequence)
        {
            // If no shift matches, ExecuteScalar returns null and Convert.ToInt32 yields 0 instead
            // of throwing.
            return Convert.ToInt32(Exec("SELECT DugClassID FROM MSRP_DugClassInfo WHERE DugTeamID=@p0 AND Sequence=@p1", TeamID, Sequence));
        }

        public static void AddDugFace(string FaceID, string FaceName, int TeamID, bool IsFinish = false, bool IsOutburst = false)
        {
            Exec("INSERT INTO MSRP_DugFaceInfo(DugFaceID,DugFaceName,DugTeamID,IsFinish,IsOutburstFace) VALUES(@p0,@p1,@p2,@p3,@p4)",
                FaceID, FaceName, TeamID, IsFinish, IsOutburst);
        }

        public static void AddDugLog(string FaceID, DateTime DugDate, int ClassID, double DugLength, int WorkPerson = 5, bool IsCheck = false)
        {
            // CurTaskType and NextTaskType are fixed at 1 and TotalLength at 0. Only the date,
            // face, shift, length, crew size and check flag vary from call to call.
            Exec("INSERT INTO MSRP_DugLogInfo(DugDate,DugFaceID,DugClassID,DugLength,WorkPerson,CurTaskType,NextTaskType,TotalLength,IsCheck) VALUES(@p0,@p1,@p2,@p3,@p4,1,1,0,@p5)",
                DugDate, FaceID, ClassID, DugLength, WorkPerson, IsCheck);
        }

        /// <summary>
        /// 采煤队及其三个班次，返回采煤队ID
        /// </summary>
        public static int AddCoalTeam(string TeamName)
        {
            Exec("INSERT INTO MSRP_CoalTeamInfo(CoalTeamName) VALUES(@p0)", TeamName);
            int TeamID = Convert.ToInt32(Exec("SELECT MAX(CoalTeamID) FROM MSRP_CoalTeamInfo"));
            string[] ClassNames = { "夜班", "早班", "中班" };
            for (int i = 0; i < 3; i++)
                Exec("INSERT INTO MSRP_CoalClassInfo(CoalClassName,CoalTeamID,Sequence) VALUES(@p0,@p1,@p2)", ClassNames[i], TeamID, i + 1);
            return TeamID;
        }

        public static int CoalClassID(int TeamID, int Sequence)
        {
            return Convert.ToInt32(Exec("SELECT CoalClassID FROM MSRP_CoalClassInfo WHERE CoalTeamID=@p0 AND Sequence=@p1", TeamID, Sequence));
        }

        public static void AddCoalFace(string FaceID, string FaceName, int TeamID, bool IsDesert = false)
        {
            Exec("INSERT INTO MSRP_CoalFaceInfo(CoalFaceID,CoalFaceName,CoalTeamID,IsDesert) VALUES(@p0,@p1,@p2,@p3)", FaceID, FaceName, TeamID, IsDesert);
        }

        public static void AddCoalLog(string FaceID, DateTime CoalDate, int ClassID, double TotalMLength, double TotalWLength)
        {
            // MTunLength and WTunLength are fixed at 1, so only the totals passed in tell one
            // log's lengths from another's.
            Exec("INSERT INTO MSRP_CoalLogInfo(CoalFaceID,CoalDate,CoalClassID,MTunLength,WTunLength,TotalMLength,TotalWLength) VALUES(@p0,@p1,@p2,1,1,@p3,@p4)",
                FaceID, CoalDate, ClassID, TotalMLength, TotalWLength);
        }
    }
}
