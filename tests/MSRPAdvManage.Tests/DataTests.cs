/*
 * Tests the program's database helpers, daily-report classes and log/forecast classes against the
 * test database. Each test seeds teams, faces and log rows through the TestDB helpers, then
 * asserts on what WFMDBUtil, the report classes or the data classes read back or write. xUnit
 * creates a new instance for every [Fact], so the constructor's TestDB.Clear() runs before each
 * test. Log dates are built from m_Day rather than the clock, so shift selection and month totals
 * come out the same on every run.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using IXVOTEC.MSRP.SystemConfig;
using IXVOTEC.MSRP.ExcMetadataLib;
using IXVOTEC.MSRP.MetadataLib;
using Xunit;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage.Tests
{
    /// <summary>
    /// 数据库查询（WFMDBUtil）、日报数据和产品数据类
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Fixed working day that the log dates and the expected report dates are derived from; one
        /// log uses the day before it, which falls in the same month.
        /// </summary>
        static readonly DateTime m_Day = new DateTime(2026, 11, 20);

        public DataTests()
        {
            TestDB.Clear();
        }

        [Fact]
        public void DBUtilLookupsReadTheInsertedRows()
        {
            int TeamID = TestDB.AddDugTeam("掘进一队");
            TestDB.AddDugFace("D01", "1201运输巷", TeamID, IsFinish: true);
            TestDB.AddDugFace("D02", "1202回风巷", TeamID);
            // The shift index maps to shift names in the order asserted below: 1 is 夜班, 2 is 早班
            // and 3 is 中班.
            int ClassID = TestDB.DugClassID(TeamID, 2);

            Assert.Equal("掘进一队", WFMDBUtil.GetDugTeamIDNameList()[TeamID]);
            Assert.Equal(new[] { "夜班", "早班", "中班" }, WFMDBUtil.GetDugClassIDNameList(TeamID).Values);
            Assert.Equal(TeamID, WFMDBUtil.GetDugTeamByDugClassID(ClassID));
            Assert.True(WFMDBUtil.CheckDugFaceIsFinished("D01"));
            Assert.False(WFMDBUtil.CheckDugFaceIsFinished("D02"));
            // The server time comes from the database clock, so the test only requires it to be
            // within five minutes of local time.
            Assert.True(Math.Abs((WFMDBUtil.GetServerDateTime() - DateTime.Now).TotalMinutes) < 5);
            System.Windows.Forms.ComboBox SupportTypes = new System.Windows.Forms.ComboBox();
            WFMDBUtil.LoadSuportTypeToComboBox(SupportTypes);
            Assert.Equal("锚杆支护", SupportTypes.SelectedItem);
            // IndexOf returning -1 means the finished-face entry must not appear among the loaded
            // support types.
            Assert.Equal(-1, SupportTypes.Items.IndexOf("已掘完"));

            // Once D02 is also marked finished, both faces match IsFinish=1; ordering by DugFaceID
            // puts D02 at row 1.
            WFMDBUtil.ExecSqlCommand("UPDATE MSRP_DugFaceInfo SET IsFinish=1 WHERE DugFaceID='D02'");
            DataSet FaceSet = WFMDBUtil.ExecSql("SELECT DugFaceID,DugFaceName FROM MSRP_DugFaceInfo WHERE IsFinish=1 ORDER BY DugFaceID", "Face");
            Assert.Equal(2, FaceSet.Tables["Face"].Rows.Count);
            Assert.Equal("1202回风巷", FaceSet.Tables["Face"].Rows[1]["DugFaceName"]);
        }

        [Fact]
        public void RolledBackTransactionLeavesNoRowsAndSqlErrorsReachTheCaller()
        {
            using (SqlConnection SqlConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
            {
                SqlConn.Open();
                SqlTransaction Tran = SqlConn.BeginTransaction();
                new SqlCommand("INSERT INTO MSRP_DugTeamInfo(DugTeamName) VALUES('临时队')", SqlConn, Tran).ExecuteNonQuery();
                // The insert is rolled back, so the empty team list below shows that nothing was
                // committed.
                Tran.Rollback();
            }
            Assert.Empty(WFMDBUtil.GetDugTeamIDNameList());
            // A bad column must surface to the caller as SqlException rather than being swallowed.
            Assert.Throws<SqlException>(() => TestDB.Exec("SELECT NoSuchColumn FROM MSRP_DugTeamInfo"));
        }

        [Fact]
        public void UserLookupsReadTheUserTable()
        {
            TestDB.Exec("INSERT INTO MSRP_UserInfo(LoginID,UserName) VALUES('admin','管理员')");
            TestDB.Exec("INSERT INTO MSRP_UserInfo(LoginID,UserName) VALUES('zhang','张三')");

            Assert.Equal("张三", WFMDBUtil.GetUserNameByLoginID("zhang"));
            // An unknown login gives an empty string, not null. The array overload still returns
            // the known login's name, and constructing UserBaseInfo for an unknown login must
            // throw.
            Assert.Equal("", WFMDBUtil.GetUserNameByLoginID("nobody"));
            Assert.Equal("管理员", WFMDBUtil.GetUserNameByLoginID(new[] { "admin", "nobody" })["admin"]);
            Assert.Equal(2, WFMDBUtil.GetUserLoginIDNameList().Count);
            Assert.Equal("管理员", new UserBaseInfo("admin").UserName);
            Assert.ThrowsAny<Exception>(() => new UserBaseInfo("nobody"));
        }

        [Fact]
        public void DugDailyReportPicksShiftFacesLogsAndMonthTotal()
        {
            int TeamID = TestDB.AddDugTeam("掘进一队");
            TestDB.AddDugFace("D01", "1201运输巷", TeamID);
            TestDB.AddDugFace("D02", "1202回风巷", TeamID, IsFinish: true);
            TestDB.AddDugFace("D03", "1203切眼", TeamID, IsFinish: true);
            TestDB.AddDugLog("D01", m_Day.AddDays(-1), TestDB.DugClassID(TeamID, 3), 4);
            TestDB.AddDugLog("D01", m_Day, TestDB.DugClassID(TeamID, 1), 5);
            TestDB.AddDugLog("D01", m_Day, TestDB.DugClassID(TeamID, 2), 3);
            TestDB.AddDugLog("D02", new DateTime(2026, 11, 5), TestDB.DugClassID(TeamID, 1), 2);
            TestDB.AddDugLog("D03", new DateTime(2026, 10, 30), TestDB.DugClassID(TeamID, 1), 2);

            // 最新日志是20日的第2班，而且所有在掘工作面都填完了，所以要填第3班
            DugFaceLogDailyRptInfo RptInfo = new DugFaceLogDailyRptInfo();
            Assert.Equal(m_Day, RptInfo.SelectDate.Date);
            // Shifts 1 and 2 of m_Day are the latest logs and no active face is missing one, so
            // shift 3 is selected.
            Assert.Equal(3, RptInfo.SelectClassIndex);
            Assert.Equal("中班", RptInfo.SelectClassName);
            // 停掘的D02本月有进尺要报，D03没有
            Assert.Equal(new[] { "D01", "D02" }, RptInfo.AllDailyRptItemList.Keys);
            DugFaceLogDailyRptItemInfo Item = RptInfo.AllDailyRptItemList["D01"];
            // Keys are shift indexes with logs on the selected day up to the selected shift; D01
            // has shifts 1 and 2 on m_Day.
            Assert.Equal(new[] { 1, 2 }, Item.DayDugInfoList.Keys);
            Assert.Equal(5, Item.DayDugInfoList[1].DugLength);
            // 12 = 4 (previous day, shift 3) + 5 (shift 1) + 3 (shift 2), all in the same month as
            // m_Day.
            Assert.Equal(12, Item.MonthDugLength);
            // No log exists after the selected shift, so there is nothing newer.
            Assert.False(Item.HasNewLog);

            // 前一天的日报：到第2班为止，D01后面还有新日志
            RptInfo = new DugFaceLogDailyRptInfo(m_Day.AddDays(-1), 2);
            Item = RptInfo.AllDailyRptItemList["D01"];
            Assert.Equal("早班", RptInfo.SelectClassName);
            // On the previous day D01's only log is shift 3, which is after the selected shift 2.
            // The day list and the month total (0) are therefore empty, while HasNewLog is true
            // because later logs exist.
            Assert.Empty(Item.DayDugInfoList);
            Assert.Equal(0, Item.MonthDugLength);
            Assert.True(Item.HasNewLog);
        }

        [Fact]
        public void DugReportStartsAtFirstShiftAfterLastShiftAndKeepsShiftWhenFacesMissing()
        {
            int TeamID = TestDB.AddDugTeam("掘进一队");
            TestDB.AddDugFace("D01", "1201运输巷", TeamID);
            TestDB.AddDugFace("D02", "1202回风巷", TeamID);
            TestDB.AddDugLog("D01", m_Day, TestDB.DugClassID(TeamID, 3), 5);
            TestDB.AddDugLog("D02", m_Day, TestDB.DugClassID(TeamID, 3), 5);
            DugFaceLogDailyRptInfo RptInfo = new DugFaceLogDailyRptInfo();
            // Both active faces filled the last shift of m_Day, so the report moves to shift 1 of
            // the next day.
            Assert.Equal(1, RptInfo.SelectClassIndex);
            Assert.Equal("夜班", RptInfo.SelectClassName);
            Assert.Equal(m_Day.AddDays(1), RptInfo.SelectDate.Date);

            TestDB.AddDugFace("D03", "1203切眼", TeamID);
            // New face D03 has no log yet, so the selection stays on shift 3 of m_Day instead of
            // advancing.
            Assert.Equal(3, new DugFaceLogDailyRptInfo().SelectClassIndex);
        }

        [Fact]
        public void CoalDailyReportPicksShiftFacesAndLogs()
        {
            int TeamID = TestDB.AddCoalTeam("综采一队");
            TestDB.AddCoalFace("C01", "1301综采面", TeamID);
            TestDB.AddCoalFace("C02", "1302综采面", TeamID, IsDesert: true);
            TestDB.AddCoalLog("C01", m_Day, TestDB.CoalClassID(TeamID, 1), 10, 12);
            TestDB.AddCoalLog("C01", m_Day, TestDB.CoalClassID(TeamID, 2), 13, 15);

            CoalFaceLogDailyRptInfo RptInfo = new CoalFaceLogDailyRptInfo();
            Assert.Equal(m_Day, RptInfo.SelectDate.Date);
            Assert.Equal(3, RptInfo.SelectClassIndex);
            Assert.Equal("中班", RptInfo.SelectClassName);
            // C02 is marked IsDesert and does not appear among the report items.
            Assert.Equal(new[] { "C01" }, RptInfo.AllDailyRptItemList.Keys);
            CoalFaceLogDailyRptItemInfo Item = RptInfo.AllDailyRptItemList["C01"];
            Assert.Equal(new[] { 1, 2 }, Item.DayCoalInfoList.Keys);
            // 15 is the last value passed for the shift-2 log.
            Assert.Equal(15, Item.DayCoalInfoList[2].TotalWLength);
            Assert.False(Item.HasNewLog);
            Assert.Equal(TestDB.CoalClassID(TeamID, 3), Item.GetCoalClassIDbyClassIndex(3));

            // No coal logs exist on the previous day, but the logs on m_Day count as newer ones.
            Item = new CoalFaceLogDailyRptInfo(m_Day.AddDays(-1), 3).AllDailyRptItemList["C01"];
            Assert.Empty(Item.DayCoalInfoList);
            Assert.True(Item.HasNewLog);
            Assert.Equal("综采一队", CoalFaceDBUtil.GetCoalTeamIDNameList()[TeamID]);

            // 最后一班也填完了：第二天的第一班
            TestDB.AddCoalLog("C01", m_Day, TestDB.CoalClassID(TeamID, 3), 16, 18);
            RptInfo = new CoalFaceLogDailyRptInfo();
            // With shift 3 filled as well, selection rolls over to the first shift of the next
            // day.
            Assert.Equal(m_Day.AddDays(1), RptInfo.SelectDate.Date);
            Assert.Equal(1, RptInfo.SelectClassIndex);
            Assert.Equal("夜班", RptInfo.SelectClassName);
        }

        [Fact]
        public void DugLogIsInsertedThenUpdatedWithRunningTotal()
        {
            int TeamID = TestDB.AddDugTeam("掘进一队");
            TestDB.AddDugFace("D01", "1201运输巷", TeamID);
            TestDB.AddDugLog("D01", m_Day.AddDays(-1), TestDB.DugClassID(TeamID, 1), 10);

            WFMDugLogInfo NewLog = new WFMDugLogInfo(m_Day, TestDB.DugClassID(TeamID, 1), "D01", 4.5, EnumDugTaskType.WFM_DUGTASK_TUNNELING, "admin");
            NewLog.WorkPerson = 7;
            NewLog.NextTaskType = EnumDugTaskType.WFM_DUGTASK_SUPPORT;
            Assert.True(NewLog.SaveToDB("admin"));
            // The running total is 14.5 = 10 (previous day's log) + 4.5 (the new log).
            Assert.Equal(14.5, Convert.ToDouble(TestDB.Exec("SELECT TotalLength FROM MSRP_DugLogInfo WHERE DugLength=4.5")));

            // The log is read back through the daily report item for m_Day up to shift 3; key 1 is
            // the shift-1 log that was just saved.
            WFMDugLogInfo SavedLog = new DugFaceLogDailyRptItemInfo(new WFMDugFaceInfo("D01"), m_Day, 3).DayDugInfoList[1];
            Assert.Equal(7, SavedLog.WorkPerson);
            Assert.Equal(EnumDugTaskType.WFM_DUGTASK_SUPPORT, SavedLog.NextTaskType);
            SavedLog.DugLength = 6;
            Assert.True(SavedLog.SaveToDB("zhang"));
            // The count stays at 2, so saving the loaded log updated its row instead of inserting
            // another.
            Assert.Equal(2, Convert.ToInt32(TestDB.Exec("SELECT COUNT(*) FROM MSRP_DugLogInfo")));
            Assert.Equal("zhang", TestDB.Exec("SELECT RcdUserCode FROM MSRP_DugLogInfo WHERE DugLength=6"));
            // The total is recomputed from the new length: 16 = 10 + 6.
            Assert.Equal(16.0, Convert.ToDouble(TestDB.Exec("SELECT TotalLength FROM MSRP_DugLogInfo WHERE DugLength=6")));
        }

        [Fact]
        public void ForecastIsInsertedUpdatedAndDeleted()
        {
            // The same culture-dependent date string is used for every lookup in this test, so
            // both sides format it identically.
            string WorkDate = m_Day.ToString();
            WFMFaceForecaseInfo Forecast = WFMFaceForecaseInfo.GetForecaseInfo("D01", WorkDate, "早班");
            // RID -1 marks that no forecast row exists yet for this face, date and shift.
            Assert.Equal(-1, Forecast.RID);
            Forecast.FaceCode = "D01";
            Forecast.WorkDate = m_Day;
            Forecast.WorkClass = "早班";
            Forecast.GasStatus = "瓦斯正常";
            Forecast.CoalThick = 2.5;
            Assert.True(Forecast.InsertData());
            Forecast.OtherStatus = "正常";
            Assert.True(Forecast.UpdateData());

            Forecast = WFMFaceForecaseInfo.GetForecaseInfo("D01", WorkDate, "早班");
            Assert.NotEqual(-1, Forecast.RID);
            Assert.Equal("瓦斯正常", Forecast.GasStatus);
            // A field that was never set reads back as an empty string, not null.
            Assert.Equal("", Forecast.FaultStatus);
            Assert.Equal("正常", Forecast.OtherStatus);
            // A different shift on the same date returns no forecasts.
            Assert.Empty(WFMFaceForecaseInfo.GetForecaseInfoList(WorkDate, "中班"));
            Forecast.FaultStatus = "断层";
            Assert.True(Forecast.UpdateData());
            Assert.Equal("断层", WFMFaceForecaseInfo.GetForecaseInfoList(WorkDate, "早班")[0].FaultStatus);

            Assert.True(Forecast.DeleteData());
            // After DeleteData the early-shift list for that date is empty again.
            Assert.Empty(WFMFaceForecaseInfo.GetForecaseInfoList(WorkDate, "早班"));
        }
    }
}
