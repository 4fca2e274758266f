/*
 * Shows a dialog that lists all of a grid's columns, hidden ones included, in display order, with
 * each currently visible column checked. Pressing OK applies the checks to the columns' Visible
 * flags. LoadColumnsToList fills m_Columns and the list items together, so item i always refers to
 * m_Columns[i]. The grid itself stays unchanged until OK. GridColSelect builds the dialog, picks a
 * top-level owner, and returns whether the dialog was closed with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.CommonLib
{
    /// <summary>
    /// 表格列显示设置：按列标题列出表格的列，勾选的列显示，未勾选的列隐藏
    /// </summary>
    public class frmGrdColSelect : Form
    {
        #region 控件
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.CheckedListBox clbColumns;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        #region 属性
        // 要设置的表格
        private DataGridView m_Grid = null;
        // 列表项对应的列，顺序与列表项一致
        private List<DataGridViewColumn> m_Columns = new List<DataGridViewColumn>();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Grid">要设置的表格</param>
        public frmGrdColSelect(DataGridView Grid)
        {
            // InitializeComponent has to run first, because it creates clbColumns, which
            // LoadColumnsToList fills.
            InitializeComponent();

            m_Grid = Grid;
            LoadColumnsToList();
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// 显示列设置对话框，确定后按勾选显示或隐藏表格的列
        /// </summary>
        /// <param name="grid">要设置的表格</param>
        /// <param name="owner">所属窗体（可以是停靠在主窗体中的窗体）</param>
        /// <returns>是否按确定关闭</returns>
        public static bool GridColSelect(DataGridView grid, Form owner)
        {
            // A null grid returns false without showing any dialog.
            if (grid == null) { return false; }
            try
            {
                using (frmGrdColSelect theForm = new frmGrdColSelect(grid))
                {
                    //停靠的窗体不是顶层窗体，对话框以其所在的顶层窗体为所有者
                    Form ownerForm = owner;
                    if (ownerForm != null && !ownerForm.TopLevel)
                    {
                        // TopLevelControl walks up to the hosting window. If that window is not a
                        // Form, ownerForm becomes null and the dialog is centred on the screen
                        // instead.
                        ownerForm = ownerForm.TopLevelControl as Form;
                    }
                    // With no owner, or an owner that is hidden, the dialog is shown without an
                    // owner and centred on the screen.
                    if (ownerForm == null || !ownerForm.Visible)
                    {
                        theForm.StartPosition = FormStartPosition.CenterScreen;
                        return theForm.ShowDialog() == DialogResult.OK;
                    }
                    return theForm.ShowDialog(ownerForm) == DialogResult.OK;
                }
            }
            catch (Exception Err)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
                return false;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 按显示顺序把表格的列加入列表，勾选当前显示的列
        /// </summary>
        private void LoadColumnsToList()
        {
            m_Columns.Clear();
            // Both lists are cleared together, so their indices stay aligned even when
            // LoadColumnsToList runs again.
            clbColumns.Items.Clear();
            if (m_Grid == null) { return; }

            foreach (DataGridViewColumn curCol in m_Grid.Columns)
            {
                m_Columns.Add(curCol);
            }
            // This uses the same DisplayIndex order as the report code, so the list matches the
            // column order on screen.
            m_Columns.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });

            foreach (DataGridViewColumn curCol in m_Columns)
            {
                string colText = string.IsNullOrEmpty(curCol.HeaderText) ? curCol.Name : curCol.HeaderText;
                // An empty header text falls back to the column name. The check box starts with
                // the column's current visibility.
                clbColumns.Items.Add(colText, curCol.Visible);
            }
        }
        /// <summary>
        /// 全部勾选或全部取消
        /// </summary>
        private void SetAllChecked(bool IsChecked)
        {
            for (int itemIdx = 0; itemIdx < clbColumns.Items.Count; itemIdx++)
            {
                clbColumns.SetItemChecked(itemIdx, IsChecked);
            }
        }
        #endregion

        #region UI事件
        /// <summary>
        /// 全选
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SetAllChecked(true);
        }
        /// <summary>
        /// 全不选
        /// </summary>
        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            SetAllChecked(false);
        }
        /// <summary>
        /// 确定：按勾选显示或隐藏列
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // An OK that would hide every column is refused and the dialog stays open. A grid with
            // no columns can still be confirmed.
            if (clbColumns.Items.Count > 0 && clbColumns.CheckedIndices.Count == 0)
            {
                MessageBox.Show("请至少选择一列。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                //先显示再隐藏，避免中途所有列都不可见
                for (int itemIdx = 0; itemIdx < m_Columns.Count; itemIdx++)
                {
                    if (clbColumns.GetItemChecked(itemIdx)) { m_Columns[itemIdx].Visible = true; }
                }
                for (int itemIdx = 0; itemIdx < m_Columns.Count; itemIdx++)
                {
                    if (!clbColumns.GetItemChecked(itemIdx)) { m_Columns[itemIdx].Visible = false; }
                }
            }
            catch (Exception Err)
            {
                // A failure while setting Visible is logged, and the dialog still closes with OK,
                // so GridColSelect returns true.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling leaves every column's visibility as it was.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region 窗体设计
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTip = new System.Windows.Forms.Label();
            this.clbColumns = new System.Windows.Forms.CheckedListBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnSelectNone = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTip.Name = "lblTip";
            this.lblTip.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.lblTip.Size = new System.Drawing.Size(284, 26);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "勾选要显示的列：";
            // 
            // clbColumns
            // 
            this.clbColumns.CheckOnClick = true;
            this.clbColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbColumns.IntegralHeight = false;
            this.clbColumns.Name = "clbColumns";
            this.clbColumns.TabIndex = 1;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(6, 8);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(60, 25);
            this.btnSelectAll.TabIndex = 0;
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Location = new System.Drawing.Point(70, 8);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(60, 25);
            this.btnSelectNone.TabIndex = 1;
            this.btnSelectNone.Text = "全不选";
            this.btnSelectNone.UseVisualStyleBackColor = true;
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(148, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(62, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(216, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnSelectAll);
            this.pnlButtons.Controls.Add(this.btnSelectNone);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(284, 40);
            this.pnlButtons.TabIndex = 2;
            // 
            // frmGrdColSelect
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 361);
            this.Controls.Add(this.clbColumns);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGrdColSelect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "列标题设置";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
