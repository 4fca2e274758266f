// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written for this project.
// 本文件是 DockPanelSuite（WeifenLuo.WinFormsUI.Docking）的替代品，为本项目编写：
// DockPanelSuite 无法获得，这里只实现 MSRPAdvManage 的窗体和主程序所用到的成员。
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// 可停靠窗体：停靠到 DockPanel 后作为一个选项卡显示
    /// </summary>
    public class DockContent : Form
    {
        #region 属性
        // 选项卡标题
        private string m_TabText = null;
        // 所停靠的面板
        private DockPanel m_DockPanel = null;

        /// <summary>
        /// 选项卡标题，未设置时取窗体标题
        /// </summary>
        public string TabText
        {
            get
            {
                if (string.IsNullOrEmpty(m_TabText)) { return this.Text; }
                return m_TabText;
            }
            set
            {
                m_TabText = value;
                if (m_DockPanel != null) { m_DockPanel.UpdateTabText(this); }
            }
        }
        /// <summary>
        /// 所停靠的面板，未停靠时为 null
        /// </summary>
        public DockPanel DockPanel
        {
            get { return m_DockPanel; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DockContent()
        {
        }
        #endregion

        #region 方法
        /// <summary>
        /// 停靠到指定面板并显示
        /// </summary>
        /// <param name="panel">停靠面板</param>
        public void Show(DockPanel panel)
        {
            if (panel == null) { throw new ArgumentNullException("panel"); }

            if (m_DockPanel != null && m_DockPanel != panel)
            {
                m_DockPanel.RemoveContent(this);
            }
            m_DockPanel = panel;
            panel.AddContent(this);
        }
        /// <summary>
        /// 从面板移除后调用
        /// </summary>
        internal void DetachFromPanel()
        {
            m_DockPanel = null;
        }
        /// <summary>
        /// 标题改变时同步选项卡标题
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_DockPanel != null && string.IsNullOrEmpty(m_TabText))
            {
                m_DockPanel.UpdateTabText(this);
            }
        }
        #endregion
    }
}
