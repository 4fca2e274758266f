/*
 * Starts the Windows Forms app. It builds a UserBaseInfo from the LoginID app setting and opens
 * the main form with it. If building that user throws, it shows the error and exits without
 * opening any form.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using IXVOTEC.MSRP.MetadataLib;

namespace IXVOTEC.MSRP
{
    /// <summary>
    /// MSRP主程序入口
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            UserBaseInfo CurUserInfo = null;
            try
            {
                CurUserInfo = new UserBaseInfo(ConfigurationManager.AppSettings["LoginID"]);
            }
            catch (Exception error)
            {
                MessageBox.Show("读取当前用户失败：" + error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new frmMSRPMain(CurUserInfo));
        }
    }
}
