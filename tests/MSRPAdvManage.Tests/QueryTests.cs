/*
 * Drives the dug-log and coal-log query forms as a user would. The tests seed teams, faces and
 * logs, read the grid the form fills when it is built, then tick filter checkboxes, pick combo
 * items and run the query handler to count matching rows. A filter stays in effect until its
 * checkbox is cleared, so each expected count depends on the filters still ticked. A third test
 * exports a filled grid with SimpleReport and reads the workbook back with NPOI to check the
 * title, header and data rows.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IXVOTEC.MSRP.CommonLib.SimpleReport;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage.Tests
{
    /// <summary>
    /// 掘进日志查询、回采日志查询及其报表导出
    /// </summary>
    public class QueryTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the database is reset before every test.
        /// </summary>
        public QueryTests()
        {
            TestDB.Clear();
        }

        /// <summary>
        /// Invokes the form's query handler by its method name and returns the row count of the
        /// named grid afterwards.
        /// </summary>
        static int Query(Form QueryForm, string GridName)
        {
            TestUI.Click(QueryForm, "btnQry_Click");
            return TestUI.Field<DataGridView>(QueryForm, GridName).Rows.Count;
        }

        /// <summary>
        /// Ticks the filter's checkbox and selects Item by its text. If Item is missing, IndexOf
        /// returns -1 and the assignment clears the selection.
        /// </summary>
        static void Check(Form QueryForm, string CheckName, string ComboName, string Item)
        {
            TestUI.Field<CheckBox>(QueryForm, CheckName).Checked = true;
            ComboBox Combo = TestUI.Field<ComboBox>(QueryForm, ComboName);
            Combo.SelectedIndex = Combo.Items.IndexOf(Item);
        }

        [Fact]
        public void DugLogQueryListsAllLogsAndNarrowsByEachCondition()
        {
            int Team1 = TestDB.AddDugTeam("掘进一队"), Team2 = TestDB.AddDugTeam("掘进二队");
            TestDB.AddDugFace("D01", "1201运输巷", Team1);
            TestDB.AddDugFace("D02", "1202回风巷", Team2, IsFinish: true);
            // D01 becomes type 1, which the 开拓 filter below matches.
            TestDB.Exec("UPDATE MSRP_DugFaceInfo SET DugFaceType=1 WHERE DugFaceID='D01'");
            TestDB.AddDugLog("D01", new DateTime(2026, 11, 18), TestDB.DugClassID(Team1, 1), 3, IsCheck: true);
            TestDB.AddDugLog("D01", new DateTime(2026, 11, 19), TestDB.DugClassID(Team1, 2), 2.8);
            TestDB.AddDugLog("D02", new DateTime(2026, 11, 20), TestDB.DugClassID(Team2, 1), 1.5);
            // Only the 2.8 log gets task type 16, which the grid shows as 支护.
            TestDB.Exec("UPDATE MSRP_DugLogInfo SET CurTaskType=16 WHERE DugLength=2.8");

            using (frmQueryDugLog QueryForm = new frmQueryDugLog())
            {
                DataGridView Grid = TestUI.Field<DataGridView>(QueryForm, "dgvDugLog");
                // All three logs show before any query runs, and the column headers are in
                // Chinese.
                Assert.Equal(3, Grid.Rows.Count);
                Assert.Equal("掘进面名称", Grid.Columns["DugFaceName"].HeaderText);
                Assert.Equal("支护", Grid.Rows[0].Cells["CurTaskType"].Value);

                Check(QueryForm, "chkDugTeam", "cboDugTeam", "掘进二队");
                // Team two owns only D02, which has one log.
                Assert.Equal(1, Query(QueryForm, "dgvDugLog"));
                TestUI.Field<CheckBox>(QueryForm, "chkDugTeam").Checked = false;

                Check(QueryForm, "chkDugType", "cboDugType", "开拓");
                // 开拓 matches D01's two logs, and adding 支护 narrows them to the 2.8 log.
                Assert.Equal(2, Query(QueryForm, "dgvDugLog"));
                Check(QueryForm, "chkDugTaskType", "cboDugTaskType", "支护");
                Assert.Equal(1, Query(QueryForm, "dgvDugLog"));
                TestUI.Field<CheckBox>(QueryForm, "chkDugType").Checked = false;
                TestUI.Field<CheckBox>(QueryForm, "chkDugTaskType").Checked = false;

                Check(QueryForm, "chkIsChecked", "cboIsChecked", "否");
                // Only D01's first log is checked, so 否 leaves two logs; adding 已掘完 then keeps
                // only the log of D02, the finished face.
                Assert.Equal(2, Query(QueryForm, "dgvDugLog"));
                Check(QueryForm, "chkDugStatus", "cboDugStatus", "已掘完");
                Assert.Equal(1, Query(QueryForm, "dgvDugLog"));
                Assert.Equal("1202回风巷", Grid.Rows[0].Cells["DugFaceName"].Value);
                TestUI.Field<CheckBox>(QueryForm, "chkIsChecked").Checked = false;
                TestUI.Field<CheckBox>(QueryForm, "chkDugStatus").Checked = false;

                TestUI.Field<CheckBox>(QueryForm, "chkDugDateFrom").Checked = true;
                TestUI.Field<DateTimePicker>(QueryForm, "dtpDugDateFrom").Value = new DateTime(2026, 11, 19);
                TestUI.Field<CheckBox>(QueryForm, "chkDugDateTo").Checked = true;
                TestUI.Field<DateTimePicker>(QueryForm, "dtpDugDateTo").Value = new DateTime(2026, 11, 19);
                // A range whose from and to fall on the same day keeps the one log from that day,
                // so both bounds include that date.
                Assert.Equal(1, Query(QueryForm, "dgvDugLog"));
                Check(QueryForm, "chkDugFaceName", "cboDugFaceName", "1202回风巷");
                // D02's log falls on the following day, so adding its name to the date range
                // matches nothing.
                Assert.Equal(0, Query(QueryForm, "dgvDugLog"));
            }
        }

        [Fact]
        public void CoalLogQueryListsAllLogsAndNarrowsByTeamDateAndFace()
        {
            int Team1 = TestDB.AddCoalTeam("综采一队"), Team2 = TestDB.AddCoalTeam("综采二队");
            TestDB.AddCoalFace("C01", "1301综采面", Team1);
            TestDB.AddCoalFace("C02", "1302综采面", Team2);
            TestDB.AddCoalLog("C01", new DateTime(2026, 11, 18), TestDB.CoalClassID(Team1, 1), 10, 11);
            TestDB.AddCoalLog("C01", new DateTime(2026, 11, 19), TestDB.CoalClassID(Team1, 2), 12, 13);
            TestDB.AddCoalLog("C02", new DateTime(2026, 11, 20), TestDB.CoalClassID(Team2, 1), 5, 6);

            using (frmQueryCoalLog QueryForm = new frmQueryCoalLog())
            {
                DataGridView Grid = TestUI.Field<DataGridView>(QueryForm, "dgvCoalLog");
                Assert.Equal(3, Grid.Rows.Count);
                Assert.Equal("1302综采面", Grid.Rows[0].Cells["CoalFaceName"].Value);

                Check(QueryForm, "chkCoalTeam", "cmbCoalTeam", "综采一队");
                // Team one has two logs, and a start date of the second day leaves one.
                Assert.Equal(2, Query(QueryForm, "dgvCoalLog"));
                TestUI.Field<CheckBox>(QueryForm, "chkCoalDateFrom").Checked = true;
                TestUI.Field<DateTimePicker>(QueryForm, "dtpCoalDateFrom").Value = new DateTime(2026, 11, 19);
                Assert.Equal(1, Query(QueryForm, "dgvCoalLog"));
                TestUI.Field<CheckBox>(QueryForm, "chkCoalTeam").Checked = false;
                TestUI.Field<CheckBox>(QueryForm, "chkCoalDateTo").Checked = true;
                TestUI.Field<DateTimePicker>(QueryForm, "dtpCoalDateTo").Value = new DateTime(2026, 11, 19);
                Check(QueryForm, "chkWorkFace", "cboWorkFace", "1301综采面");
                // With the team filter cleared, the one-day range plus face 1301 keeps one log.
                // Its TotalWLength is the last total passed to AddCoalLog, 13.
                Assert.Equal(1, Query(QueryForm, "dgvCoalLog"));
                Assert.Equal(13.0, Convert.ToDouble(Grid.Rows[0].Cells["TotalWLength"].Value));
            }
        }

        [Fact]
        public void ExportedReportHoldsTitleVisibleHeadersAndFormattedRows()
        {
            int Team1 = TestDB.AddDugTeam("掘进一队");
            TestDB.AddDugFace("D01", "1201运输巷", Team1);
            TestDB.AddDugLog("D01", new DateTime(2026, 11, 18), TestDB.DugClassID(Team1, 1), 3.25);

            using (frmQueryDugLog QueryForm = new frmQueryDugLog())
            {
                DataGridView Grid = TestUI.Field<DataGridView>(QueryForm, "dgvDugLog");
                // The file name is fixed under the temp folder, so each run overwrites the
                // previous report.
                string FileName = Path.Combine(Path.GetTempPath(), "msrp-report.xls");
                SimpleReport.SaveReportToXls(Grid, "掘进面日志信息表", FileName);

                using (FileStream Stream = File.OpenRead(FileName))
                {
                    ISheet Sheet = new HSSFWorkbook(Stream).GetSheetAt(0);
                    // Row 0 holds the title, row 1 the headers and row 2 the single data row. The
                    // date is written as yyyy-MM-dd text, while the length stays numeric.
                    Assert.Equal("掘进面日志信息表", Sheet.GetRow(0).GetCell(0).StringCellValue);
                    IRow Header = Sheet.GetRow(1), Row = Sheet.GetRow(2);
                    Assert.Equal("日志编号", Header.GetCell(0).StringCellValue);
                    Assert.Equal("掘进面名称", Header.GetCell(2).StringCellValue);
                    Assert.Equal("2026-11-18", Row.GetCell(1).StringCellValue);
                    Assert.Equal("1201运输巷", Row.GetCell(2).StringCellValue);
                    Assert.Equal(3.25, Row.GetCell(4).NumericCellValue);
                    // No row follows the single log.
                    Assert.Null(Sheet.GetRow(3));
                }
            }
        }
    }
}
