// Stand-in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), written for this project.
// 本文件是 DockPanelSuite（WeifenLuo.WinFormsUI.Docking）的替代品，为本项目编写：
// DockPanelSuite 无法获得，这里只实现 MSRPAdvManage 的窗体和主程序所用到的成员。
using System;
using System.Collections.Generic;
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
            // Unlike DockPanelSuite, this Show takes no dock state: every form is hosted as a
            // borderless child filling a tab page of the panel, with no floating or side docking.
            m_DockPanel = panel;
            // Mono 的 DataGridView 在建立句柄时重新生成已绑定的列：显示前记下各列的设置，显示后恢复
            List<Action> RestoreColumns = new List<Action>();
            SaveGridColumns(this, RestoreColumns);
            panel.AddContent(this);
            foreach (Action Restore in RestoreColumns) { Restore(); }
        }
        /// <summary>
        /// 记下控件中各表格列的标题、宽度、可见性和格式
        /// </summary>
        private static void SaveGridColumns(Control Parent, List<Action> RestoreColumns)
        {
            foreach (Control Child in Parent.Controls)
            {
                DataGridView Grid = Child as DataGridView;
                if (Grid != null)
                {
                    foreach (DataGridViewColumn Column in Grid.Columns)
                    {
                        string Name = Column.Name, HeaderText = Column.HeaderText;
                        int Width = Column.Width;
                        bool Visible = Column.Visible;
                        DataGridViewCellStyle Style = Column.DefaultCellStyle;
                        RestoreColumns.Add(delegate
                        {
                            DataGridViewColumn NewColumn = Grid.Columns[Name];
                            if (NewColumn == null) { return; }
                            NewColumn.HeaderText = HeaderText;
                            NewColumn.Width = Width;
                            NewColumn.Visible = Visible;
                            NewColumn.DefaultCellStyle = Style;
                        });
                    }
                }
                SaveGridColumns(Child, RestoreColumns);
            }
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
