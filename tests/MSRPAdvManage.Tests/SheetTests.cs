/*
 * Drives the dug daily sheet and the face forecast sheet, both FlexCell grids loaded from XML
 * templates under SheetTemplet. The constructor copies the templates into place, then seeds an
 * admin user, one team with two faces (D01 marked as an outburst face) and one D01 log on m_Day.
 * Tests edit cells through Change so that the form's CellChange logic runs, then click save or
 * exit. AnswerDialogs replies to the message boxes and returns their texts for the asserts. The
 * last test checks the grid's own row and cell addressing on the template.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IXVOTEC.MSRP.MetadataLib;
using Xunit;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage.Tests
{
    /// <summary>
    /// 录入掘进进尺与地质预测日报两张报表
    /// </summary>
    public class SheetTests
    {
        /// <summary>
        /// The same day is used for the seeded log and for the forecast sheet.
        /// </summary>
        static readonly DateTime m_Day = new DateTime(2026, 11, 20);
        /// <summary>
        /// The team is created in the constructor and owns both faces and the seeded log.
        /// </summary>
        int m_TeamID;

        public SheetTests()
        {
            // Mono 上 xunit 的 AppDomain 的 BaseDirectory 末尾没有 '/'，窗体按 BaseDirectory + "SheetTemplet/" 找模板
            string TempletFolder = AppDomain.CurrentDomain.BaseDirectory + "SheetTemplet";
            Directory.CreateDirectory(TempletFolder);
            // Copies every template into the folder built by plain concatenation above.
            foreach (string Templet in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SheetTemplet")))
                File.Copy(Templet, Path.Combine(TempletFolder, Path.GetFileName(Templet)), true);
            TestDB.Clear();
            // The admin user's name is what the sheet's footer row is expected to show.
            TestDB.Exec("INSERT INTO MSRP_UserInfo(LoginID,UserName) VALUES('admin','管理员')");
            m_TeamID = TestDB.AddDugTeam("掘进一队");
            TestDB.AddDugFace("D01", "1201运输巷", m_TeamID, IsOutburst: true);
            TestDB.AddDugFace("D02", "1202回风巷", m_TeamID);
            // D01's single log is 3.2 long with 8 workers, entered under the team's class 1.
            TestDB.AddDugLog("D01", m_Day, TestDB.DugClassID(m_TeamID, 1), 3.2, WorkPerson: 8);
        }

        /// <summary>
        /// Sets the cell text and then calls the form's CellChange handler with the same
        /// coordinates, so dependent cells update as they would after typing.
        /// </summary>
        static void Change(FlexCell.Grid Grid, Form Sheet, int Row, int Col, string Text)
        {
            Grid.Cell(Row, Col).Text = Text;
            TestUI.Invoke(Sheet, "InputGrid_CellChange", Grid, new FlexCell.Grid.CellChangeEventArgs(Row, Col));
        }

        static int DugLogCount()
        {
            return Convert.ToInt32(TestDB.Exec("SELECT COUNT(*) FROM MSRP_DugLogInfo"));
        }

        [Fact]
        public void DugSheetShowsLogsUpdatesTotalsAndSaves()
        {
            using (frmDugDailySheet Sheet = new frmDugDailySheet(new UserBaseInfo("admin")))
            {
                Sheet.Show();
                FlexCell.Grid Grid = TestUI.Field<FlexCell.Grid>(Sheet, "InputGrid");
                Assert.Equal("2026-11-20", Grid.Cell(2, 7).Text);
                Assert.Equal("掘进一队", Grid.Cell(5, 1).Text);
                // Row 5 is D01: name, workers, length and task, with columns 15 and 16 both
                // showing 3.20.
                Assert.Equal(new[] { "1201运输巷", "8", "3.20", "掘进", "3.20", "3.20" },
                    new[] { Grid.Cell(5, 2).Text, Grid.Cell(5, 3).Text, Grid.Cell(5, 4).Text, Grid.Cell(5, 5).Text, Grid.Cell(5, 15).Text, Grid.Cell(5, 16).Text });
                Assert.Equal("管理员", Grid.Cell(Grid.Rows - 1, 2).Text);

                Change(Grid, Sheet, 6, 3, "6");
                Change(Grid, Sheet, 6, 4, "2.5");
                // Row 6 is D02. Its length fills columns 15 and 16, and total row 7 sums the
                // workers (8 + 6 = 14) and the lengths (3.2 + 2.5 = 5.70).
                Assert.Equal("2.50", Grid.Cell(6, 15).Text);
                Assert.Equal("2.50", Grid.Cell(6, 16).Text);
                Assert.Equal("14", Grid.Cell(7, 3).Text);
                Assert.Equal("5.70", Grid.Cell(7, 4).Text);
                Assert.Equal("5.70", Grid.Cell(7, 16).Text);

                // A clean save shows no message and writes a D02 log for 6 workers and 2.5,
                // recorded under admin.
                Assert.Empty(TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbSave_Click"), DialogResult.OK));
                Assert.Equal(2.5, Convert.ToDouble(TestDB.Exec("SELECT DugLength FROM MSRP_DugLogInfo WHERE DugFaceID='D02' AND WorkPerson=6")));
                Assert.Equal("admin", TestDB.Exec("SELECT RcdUserCode FROM MSRP_DugLogInfo WHERE DugFaceID='D02'"));
            }
        }

        [Fact]
        public void DugSheetRefusesTwoNewShiftsAndChangesToCheckedLogs()
        {
            using (frmDugDailySheet Sheet = new frmDugDailySheet(new UserBaseInfo("admin")))
            {
                Sheet.Show();
                FlexCell.Grid Grid = TestUI.Field<FlexCell.Grid>(Sheet, "InputGrid");
                Change(Grid, Sheet, 6, 3, "6");
                // Entries for D02 under two shifts at once make save refuse with one message
                // naming both shifts, and no log is added.
                Change(Grid, Sheet, 6, 7, "5");
                string Message = Assert.Single(TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbSave_Click"), DialogResult.OK));
                Assert.Equal("\"1202回风巷\"一次不能同时录入多个班进尺:夜班,早班。", Message);
                Assert.Equal(1, DugLogCount());

                // 退出时询问是否保存，选“否”则不保存而关闭
                Assert.Equal("掘进施工进尺已经修改，是否保存?", Assert.Single(TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbExit_Click"), DialogResult.No)));
                Assert.False(Sheet.Visible);
                Assert.Equal(1, DugLogCount());
            }

            // Marking the log as checked locks it: an edit to D01's length is refused on save, and
            // the stored 3.2 stays.
            TestDB.Exec("UPDATE MSRP_DugLogInfo SET IsCheck=1");
            using (frmDugDailySheet Sheet = new frmDugDailySheet(new UserBaseInfo("admin")))
            {
                Sheet.Show();
                FlexCell.Grid Grid = TestUI.Field<FlexCell.Grid>(Sheet, "InputGrid");
                Change(Grid, Sheet, 5, 4, "4");
                string Message = Assert.Single(TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbSave_Click"), DialogResult.OK));
                Assert.Equal("\"1201运输巷2026-11-20夜班的施工记录已经被地测部门测量校验,不能再修改。", Message);
                Assert.Equal(3.2, Convert.ToDouble(TestDB.Exec("SELECT DugLength FROM MSRP_DugLogInfo")));
            }
        }

        [Fact]
        public void DugSheetStaysOpenAndTellsWhenSavingOnExitFails()
        {
            using (frmDugDailySheet Sheet = new frmDugDailySheet(new UserBaseInfo("admin")))
            {
                Sheet.Show();
                FlexCell.Grid Grid = TestUI.Field<FlexCell.Grid>(Sheet, "InputGrid");
                Change(Grid, Sheet, 5, 4, "4");
                // 别人已经删除了这条日志，修改失败
                TestDB.Exec("DELETE FROM MSRP_DugLogInfo");
                // Answering Yes saves, the save fails and a second message follows. The form stays
                // open with the edit kept.
                Assert.Equal(new[] { "掘进施工进尺已经修改，是否保存?", "修改\"1201运输巷\"夜班的施工日志失败" },
                    TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbExit_Click"), DialogResult.Yes));
                Assert.True(Sheet.Visible);
                Assert.Equal("4", Grid.Cell(5, 4).Text);
            }
        }

        [Fact]
        public void DugSheetAddsRowsWhenTeamsWithoutFacesOverflowTheTemplate()
        {
            // 两个工作面加九个没有工作面的队，比模板的十个空行多一行
            for (int i = 2; i <= 10; i++) TestDB.AddDugTeam("掘进" + i.ToString("00") + "队");
            // Eleven rows are needed against ten blank template rows, so the grid grows to 18 rows
            // with the total second to last and the footer last.
            using (frmDugDailySheet Sheet = new frmDugDailySheet(new UserBaseInfo("admin")))
            {
                Sheet.Show();
                FlexCell.Grid Grid = TestUI.Field<FlexCell.Grid>(Sheet, "InputGrid");
                Assert.Equal(18, Grid.Rows);
                Assert.Equal("合计", Grid.Cell(Grid.Rows - 2, 1).Text);
                Assert.Equal("管理员", Grid.Cell(Grid.Rows - 1, 2).Text);
            }
        }

        [Fact]
        public void DugSheetExportsExcelAndPdf()
        {
            using (frmDugDailySheet Sheet = new frmDugDailySheet(new UserBaseInfo("admin")))
            {
                Sheet.Show();
                FlexCell.Grid Grid = TestUI.Field<FlexCell.Grid>(Sheet, "InputGrid");
                string Folder = Path.Combine(Path.GetTempPath(), "msrp-export");
                Directory.CreateDirectory(Folder);
                // Both exports must produce files: the Excel file must not be empty, and the PDF
                // must begin with its %PDF header.
                Assert.True(Grid.ExportToExcel(Path.Combine(Folder, "a.xls"), false, false));
                Assert.True(Grid.ExportToPDF(Path.Combine(Folder, "a.pdf")));
                Assert.True(new FileInfo(Path.Combine(Folder, "a.xls")).Length > 0);
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(Folder, "a.pdf")).Substring(0, 4));
            }
        }

        [Fact]
        public void ForecastSheetListsOutburstFacesAndSavesChangesAndClears()
        {
            // SecondWorkClass is shown on the sheet as 早班.
            using (frmFaceForecaseInfo Sheet = new frmFaceForecaseInfo(new UserBaseInfo("admin"), EnumWorkClass.SecondWorkClass, m_Day))
            {
                Sheet.Show();
                FlexCell.Grid Grid = TestUI.Field<FlexCell.Grid>(Sheet, "gridForecastInfo");
                Assert.Equal("工作班次：早班", Grid.Cell(3, 1).Text);
                // Only D01, the outburst face, is listed; its face ID is held in the cell's Tag.
                // The grid has 6 rows with one face row.
                Assert.Equal("1201运输巷", Grid.Cell(5, 1).Text);
                Assert.Equal("D01", Grid.Cell(5, 1).Tag);
                Assert.Equal(6, Grid.Rows);

                Grid.Cell(5, 2).Text = "顶板破坏";
                Grid.Cell(5, 5).Text = "2.5";
                // The first save shows one message and writes a row for the face and shift.
                Assert.Single(TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbSave_Click"), DialogResult.OK));
                Assert.Equal("顶板破坏", TestDB.Exec("SELECT FaultStatus FROM MSRP_FaceForecaseInfo WHERE FaceCode='D01' AND WorkClass='早班'"));

                Grid.Cell(5, 2).Text = "煤层增厚";
                TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbSave_Click"), DialogResult.OK);
                // A second save updates the same row, so the query without a WHERE clause returns
                // the new value.
                Assert.Equal("煤层增厚", TestDB.Exec("SELECT FaultStatus FROM MSRP_FaceForecaseInfo"));

                // Refresh reloads the grid from the database, and both saved values come back.
                TestUI.Click(Sheet, "tsbRefresh_Click");
                Assert.Equal("煤层增厚", Grid.Cell(5, 2).Text);
                Assert.Equal("2.5", Grid.Cell(5, 5).Text);

                // 只清除煤厚
                Grid.Cell(5, 5).Text = "";
                TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbSave_Click"), DialogResult.OK);
                Assert.Equal(0.0, Convert.ToDouble(TestDB.Exec("SELECT CoalThick FROM MSRP_FaceForecaseInfo")));

                // With both values blank, the row is removed.
                Grid.Cell(5, 2).Text = "";
                Grid.Cell(5, 5).Text = "";
                TestUI.AnswerDialogs(() => TestUI.Click(Sheet, "tsbSave_Click"), DialogResult.OK);
                Assert.Equal(0, Convert.ToInt32(TestDB.Exec("SELECT COUNT(*) FROM MSRP_FaceForecaseInfo")));
            }
        }

        [Fact]
        public void GridTemplateRowsAndCellsOutside()
        {
            // The template has 18 columns. Cell returns null at index Rows or Cols, so valid
            // indexes run up to Rows - 1 and Cols - 1.
            FlexCell.Grid Grid = new FlexCell.Grid();
            Assert.True(Grid.LoadFromXML(AppDomain.CurrentDomain.BaseDirectory + "SheetTemplet/掘进进尺日报.xml"));
            Assert.Equal(18, Grid.Cols);
            int Rows = Grid.Rows;
            Assert.Null(Grid.Cell(Rows, 1));
            Assert.Null(Grid.Cell(1, Grid.Cols));
            Grid.Cell(Rows - 1, 2).Text = "页脚";
            // Inserting two rows at Rows - 2 pushes the footer text from Rows - 1 to Rows + 1, and
            // Row(5).Delete then removes one row.
            Grid.InsertRow(Rows - 2, 2);
            Assert.Equal(Rows + 2, Grid.Rows);
            Assert.Equal("页脚", Grid.Cell(Rows + 1, 2).Text);
            Grid.Row(5).Delete();
            Assert.Equal(Rows + 1, Grid.Rows);
        }
    }
}
