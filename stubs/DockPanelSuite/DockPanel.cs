// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written for this project.
// 本文件是 DockPanelSuite（WeifenLuo.WinFormsUI.Docking）的替代品，为本项目编写：
// DockPanelSuite 无法获得，这里的 DockPanel 只把停靠的窗体显示为选项卡。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// 停靠面板：每个停靠窗体占一个选项卡页，窗体关闭时移除该页
    /// </summary>
    public class DockPanel : Panel
    {
        #region 属性
        // 显示停靠窗体的选项卡控件
        private TabControl m_TabControl = null;
        // 停靠窗体与其选项卡页
        private Dictionary<DockContent, TabPage> m_ContentPages = new Dictionary<DockContent, TabPage>();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DockPanel()
        {
            // Unlike DockPanelSuite's DockPanel, which arranges document, side, floating and
            // auto-hide panes, this stub holds only one TabControl filling the panel, hidden while
            // no form is docked so the AppWorkspace background shows.
            m_TabControl = new TabControl();
            m_TabControl.Name = "tabContents";
            m_TabControl.Dock = DockStyle.Fill;
            m_TabControl.Visible = false;
            this.Controls.Add(m_TabControl);
            this.BackColor = SystemColors.AppWorkspace;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 停靠窗体：已停靠的只选中其选项卡
        /// </summary>
        /// <param name="content">停靠窗体</param>
        internal void AddContent(DockContent content)
        {
            TabPage thePage = null;
            if (m_ContentPages.TryGetValue(content, out thePage))
            {
                m_TabControl.SelectedTab = thePage;
                content.Activate();
                return;
            }

            thePage = new TabPage(content.TabText);
            thePage.Padding = new Padding(0);
            thePage.UseVisualStyleBackColor = true;

            content.TopLevel = false;
            content.FormBorderStyle = FormBorderStyle.None;
            content.WindowState = FormWindowState.Normal;
            content.Dock = DockStyle.Fill;
            thePage.Controls.Add(content);

            m_ContentPages.Add(content, thePage);
            content.FormClosed += Content_FormClosed;
            content.Disposed += Content_Disposed;

            m_TabControl.TabPages.Add(thePage);
            m_TabControl.Visible = true;
            m_TabControl.SelectedTab = thePage;
            content.Show();
        }
        /// <summary>
        /// 移除停靠窗体的选项卡页（不关闭窗体）
        /// </summary>
        /// <param name="content">停靠窗体</param>
        internal void RemoveContent(DockContent content)
        {
            TabPage thePage = null;
            if (!m_ContentPages.TryGetValue(content, out thePage)) { return; }

            content.FormClosed -= Content_FormClosed;
            content.Disposed -= Content_Disposed;
            m_ContentPages.Remove(content);

            //先选中相邻的选项卡再移除（Mono 下移除选中页后，新的选中页不显示）
            int pageIdx = m_TabControl.TabPages.IndexOf(thePage);
            if (m_TabControl.SelectedTab == thePage && m_TabControl.TabPages.Count > 1)
            {
                m_TabControl.SelectedIndex = (pageIdx > 0) ? pageIdx - 1 : 1;
            }
            if (!content.IsDisposed && thePage.Controls.Contains(content))
            {
                thePage.Controls.Remove(content);
            }
            m_TabControl.TabPages.Remove(thePage);
            thePage.Dispose();
            m_TabControl.Visible = m_TabControl.TabPages.Count > 0;
            content.DetachFromPanel();
        }
        /// <summary>
        /// 更新停靠窗体的选项卡标题
        /// </summary>
        /// <param name="content">停靠窗体</param>
        internal void UpdateTabText(DockContent content)
        {
            TabPage thePage = null;
            if (m_ContentPages.TryGetValue(content, out thePage))
            {
                thePage.Text = content.TabText;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 停靠窗体关闭
        /// </summary>
        private void Content_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                RemoveContent((DockContent)sender);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 停靠窗体释放
        /// </summary>
        private void Content_Disposed(object sender, EventArgs e)
        {
            try
            {
                RemoveContent((DockContent)sender);
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
