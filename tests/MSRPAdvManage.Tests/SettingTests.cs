/*
 * Checks that WFMSettingInfo saves and reads settings per login through the database. It also
 * checks that the filter editor converts display filters between the SQL form, which uses English
 * column names, and the form users see, which uses Chinese labels. Each conversion runs against a
 * dictionary whose keys pair a Chinese label with an English column name and column type; its
 * values list the selectable values. The dialog tests show the forms and fire their handlers by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using Xunit;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage.Tests
{
    /// <summary>
    /// 工作面维护设置的保存与读取，显示过滤字符串的编辑
    /// </summary>
    public class SettingTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the database is reset before every test.
        /// </summary>
        public SettingTests()
        {
            TestDB.Clear();
        }

        /// <summary>
        /// Builds a filter-item key. KeyValuePair compares by its fields, so a key built anew here
        /// finds and removes an entry added earlier with the same parts.
        /// </summary>
        static KeyValuePair<string, KeyValuePair<string, Type>> Key(string ChsName, string EnName, Type ColType)
        {
            return new KeyValuePair<string, KeyValuePair<string, Type>>(ChsName, new KeyValuePair<string, Type>(EnName, ColType));
        }

        [Fact]
        public void SettingsComeBackFromTheDatabaseAsSaved()
        {
            // 别的用户先保存了设置：读取的是当前用户自己的
            WFMSettingInfo Other = new WFMSettingInfo();
            Other.UserLoginID = "zhang";
            Other.DugLogDisplayFilter = "IsCheck='False'";
            Assert.True(Other.SaveToDB());

            // With no row for this login, the result is flagged IsUpdate and holds defaults: an
            // empty dug-log filter, a non-null design tunnel symbol and IsSaveCoalLogFilter
            // switched on.
            WFMSettingInfo Setting = (WFMSettingInfo)WFMSettingInfo.GetSettingFromDB("admin");
            Assert.True(Setting.IsUpdate);
            Assert.Equal("", Setting.DugLogDisplayFilter);
            Assert.NotNull(Setting.DesignTunnelSymbol);
            Assert.True(Setting.IsSaveCoalLogFilter);

            Setting.UserLoginID = "admin";
            IRgbColor Red = new RgbColorClass();
            Red.Red = 200;
            ISimpleLineSymbol Line = new SimpleLineSymbolClass();
            Line.Color = Red;
            Line.Width = 3.5;
            Setting.DesignTunnelSymbol = Line;
            Setting.IsSaveCoalLogFilter = false;
            Setting.DugLogDisplayFilter = "IsCheck='True'";
            Assert.True(Setting.SaveToDB());
            // An empty filter is saved in between, so the final load proves the last non-empty
            // value was written rather than left over.
            Setting.DugLogDisplayFilter = "";
            Assert.True(Setting.SaveToDB());
            // Repeated saves for one login keep a single row, so the table holds exactly one row
            // per user.
            Assert.Equal(2, Convert.ToInt32(TestDB.Exec("SELECT COUNT(*) FROM MSRP_UserSettingInfo")));
            Setting.DugLogDisplayFilter = "IsCheck='True'";
            Assert.True(Setting.SaveToDB());

            WFMSettingInfo Loaded = (WFMSettingInfo)WFMSettingInfo.GetSettingFromDB("admin");
            // A row now exists, so IsUpdate is false. The line symbol's width and red channel
            // survive the round trip.
            Assert.False(Loaded.IsUpdate);
            ILineSymbol LoadedLine = Loaded.DesignTunnelSymbol;
            Assert.Equal(3.5, LoadedLine.Width);
            Assert.Equal(200, ((IRgbColor)LoadedLine.Color).Red);
            Assert.False(Loaded.IsSaveCoalLogFilter);
            // IsSaveDugLogFilter was never changed, so it keeps its default of true.
            Assert.True(Loaded.IsSaveDugLogFilter);
            Assert.Equal("IsCheck='True'", Loaded.DugLogDisplayFilter);
        }

        [Fact]
        public void SettingDialogShowsFiltersInChinese()
        {
            WFMSettingInfo Setting = new WFMSettingInfo();
            Setting.DugLogDisplayFilter = "IsCheck='True' AND DugFaceType='煤巷掘进'";
            using (frmWFMSetting Dialog = new frmWFMSetting(Setting))
            {
                Dialog.Show();
                // The column names in the stored filter are replaced by their Chinese labels,
                // while the quoted values stay as they are.
                Assert.Equal("是否校验='True' AND 掘进面类型='煤巷掘进'", TestUI.Field<TextBox>(Dialog, "txtDugLogDisplayFilter").Text);
                // The dug-face info filter offers three items.
                Assert.Equal(3, TestUI.Field<Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>>(Dialog, "m_DugFaceInfoAllFilterItemDict").Count);
            }
        }

        [Fact]
        public void FilterEditorConvertsBetweenChineseAndSqlFilters()
        {
            Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> AllItems = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>();
            AllItems.Add(Key("掘进面类型", "DugFaceType", typeof(string)), new List<object> { "煤巷掘进", "石门掘进" });
            AllItems.Add(Key("状态", "Status", typeof(string)), new List<object> { "已掘完", "正在作业" });

            string EnFilter = "DugFaceType='石门掘进' AND Status='已掘完'";
            // Each English name is swapped for its label, and converting back returns the original
            // string exactly.
            string ChsFilter = frmFilterEditor.GetChsDisplayFilterString(EnFilter, AllItems);
            Assert.Equal("掘进面类型='石门掘进' AND 状态='已掘完'", ChsFilter);
            Assert.Equal(EnFilter, frmFilterEditor.GetEnDisplayFilterString(ChsFilter, AllItems));

            // 没有的取值不选；布尔型的取值按文字匹配
            AllItems.Add(Key("是否校验", "IsCheck", typeof(bool)), new List<object> { true, false });
            // 报废 is not among Status's values, so that condition is dropped. The boolean value is
            // matched by its text 'True'.
            var Selected = frmFilterEditor.GetSelectFilterItemDict("掘进面类型='石门掘进' AND 状态='报废' AND 是否校验='True'", AllItems);
            Assert.Equal("DugFaceType='石门掘进' AND IsCheck='True'", frmFilterEditor.GetEnDisplayFilterString(Selected, AllItems));
            AllItems.Remove(Key("是否校验", "IsCheck", typeof(bool)));

            // 日期项的取值中间有空格
            AllItems.Add(Key("开掘日期", "DugDate", typeof(DateTime)), new List<object> { "1999-12-31 23:59:59" });
            // The date value contains a space and is kept whole, even though it is not among the
            // listed values.
            Selected = frmFilterEditor.GetSelectFilterItemDict("开掘日期='2026-11-20 08:30:00' AND 状态='已掘完'", AllItems);
            Assert.Equal("DugDate='2026-11-20 08:30:00' AND Status='已掘完'", frmFilterEditor.GetEnDisplayFilterString(Selected, AllItems));
            AllItems.Remove(Key("开掘日期", "DugDate", typeof(DateTime)));

            // 一个名称是另一个名称的一部分
            AllItems.Add(Key("掘进状态", "DugStatus", typeof(int)), new List<object> { 0, 1 });
            // 状态 is the end of 掘进状态, and Status is the end of DugStatus. Each conversion must
            // replace whole names so the longer name is not partly rewritten.
            Assert.Equal("掘进状态='1' AND 状态='已掘完'", frmFilterEditor.GetChsDisplayFilterString("DugStatus='1' AND Status='已掘完'", AllItems));
            Assert.Equal("DugStatus='1' AND Status='已掘完'", frmFilterEditor.GetEnDisplayFilterString("掘进状态='1' AND 状态='已掘完'", AllItems));
            Selected = frmFilterEditor.GetSelectFilterItemDict("掘进状态='1' AND 状态='已掘完'", AllItems);
            Assert.Equal("DugStatus='1' AND Status='已掘完'", frmFilterEditor.GetEnDisplayFilterString(Selected, AllItems));
            AllItems.Remove(Key("掘进状态", "DugStatus", typeof(int)));

            using (frmFilterEditor Editor = new frmFilterEditor(EnumFilterEditType.DugFaceInfo, ChsFilter, AllItems))
            {
                Editor.Show();
                // Checkboxes are keyed by their Chinese label. The state-change handler is invoked
                // directly after the box is unticked.
                CheckBox StatusCheck = TestUI.Field<Dictionary<string, CheckBox>>(Editor, "m_CheckBoxControlDict")["状态"];
                StatusCheck.Checked = false;
                TestUI.Invoke(Editor, "FilterCheckBox_CheckStateChanged", StatusCheck, EventArgs.Empty);
                TestUI.Click(Editor, "btnOK_Click");
                Assert.Equal(DialogResult.OK, Editor.DialogResult);
                // OK returns the filter without the 状态 condition, in both the Chinese and the SQL
                // form.
                Assert.Equal("掘进面类型='石门掘进'", Editor.NewChsDisplayFilter);
                Assert.Equal("DugFaceType='石门掘进'", Editor.NewEnDisplayFilter);
            }
        }
    }
}
