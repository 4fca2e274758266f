/*
 * Builds the main window: a docking panel fills the client area under a menu strip. The strip's
 * one drop-down opens the advance-management forms as docked contents of that panel, and opens the
 * face maintenance settings as a dialog owned by this window. The user passed to the constructor
 * is kept and handed to each form that needs it.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using IXVOTEC.MSRP.MetadataLib;
using IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage;

namespace IXVOTEC.MSRP
{
    /// <summary>
    /// MSRP主窗口：停靠面板和打开进尺管理各功能窗口的菜单
    /// </summary>
    public class frmMSRPMain : Form
    {
        #region 字段
        private UserBaseInfo m_CurUserInfo = null;
        private DockPanel m_MainDockPanel = null;
        #endregion

        #region 构造函数
        public frmMSRPMain(UserBaseInfo CurUserInfo)
        {
            m_CurUserInfo = CurUserInfo;
            this.Text = "MSRP 煤矿生产系统 - " + CurUserInfo.UserName;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            m_MainDockPanel = new DockPanel();
            m_MainDockPanel.Dock = DockStyle.Fill;
            MenuStrip MainMenu = new MenuStrip();
            ToolStripMenuItem AdvMenu = new ToolStripMenuItem("进尺管理");
            AdvMenu.DropDownItems.Add("录入掘进进尺", null, delegate { new frmDugDailySheet(m_CurUserInfo).Show(m_MainDockPanel); });
            AdvMenu.DropDownItems.Add("地质预测日报", null, delegate
            {
                // The class index from a new daily report object is shifted down by one before the
                // cast. The forecast form then opens on the server's current date with the time of
                // day dropped.
                EnumWorkClass CurWorkClass = (EnumWorkClass)(new DugFaceLogDailyRptInfo().SelectClassIndex - 1);
                new frmFaceForecaseInfo(m_CurUserInfo, CurWorkClass, WFMDBUtil.GetServerDateTime().Date).Show(m_MainDockPanel);
            });
            AdvMenu.DropDownItems.Add("掘进日志查询", null, delegate { new frmQueryDugLog().Show(m_MainDockPanel); });
            AdvMenu.DropDownItems.Add("回采日志查询", null, delegate { new frmQueryCoalLog().Show(m_MainDockPanel); });
            AdvMenu.DropDownItems.Add("工作面维护设置", null, delegate
            {
                // Settings are looked up by the user's login ID, and that ID is written back onto
                // the returned object before it is shown, so what it saves is tied to this user. A
                // false result from ShowSetting is reported as a failed save.
                ICompSettingInfo CurSetting = WFMSettingInfo.GetSettingFromDB(m_CurUserInfo.UserLoginID);
                CurSetting.UserLoginID = m_CurUserInfo.UserLoginID;
                if (!CurSetting.ShowSetting(this))
                    MessageBox.Show("保存工作面维护设置失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            });
            MainMenu.Items.Add(AdvMenu);
            // The dock panel is added before the menu, so the menu's top strip is laid out first
            // and the Fill panel takes only the space below it.
            this.Controls.Add(m_MainDockPanel);
            this.Controls.Add(MainMenu);
            this.MainMenuStrip = MainMenu;
        }
        #endregion
    }
}
