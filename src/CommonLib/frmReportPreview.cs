/*
 * Shows a list of page bitmaps one page at a time in a scrolling panel, with toolbar buttons,
 * PageUp/PageDown/Escape keys and fixed zoom steps. The constructor fills the zoom list and shows
 * page 0. Every navigation path (buttons, keys and zoom changes) goes through ShowPage, which
 * clamps the index, sizes the picture box by the current zoom, and refreshes the page label and
 * button states. LayoutPage re-centres the page after each page change and each panel resize. The
 * form takes ownership of the bitmaps it is given and disposes them when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.CommonLib.SimpleReport
{
    /// <summary>
    /// 报表页面图片预览：没有安装打印机、PrintPreviewDialog 无法预览时使用
    /// </summary>
    internal class frmReportPreview : Form
    {
        #region 控件
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip tsPreview;
        private System.Windows.Forms.ToolStripButton tsbPrevPage;
        private System.Windows.Forms.ToolStripButton tsbNextPage;
        private System.Windows.Forms.ToolStripLabel tslPageNo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel tslZoom;
        private System.Windows.Forms.ToolStripComboBox tscZoom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbClose;
        private System.Windows.Forms.Panel pnlPage;
        private System.Windows.Forms.PictureBox picPage;
        #endregion

        #region 属性
        // 缩放比例选项
        private static readonly int[] m_ZoomPercents = new int[] { 50, 75, 100, 150 };
        // 各页图片
        private List<Bitmap> m_PageImages = null;
        // 当前页索引
        private int m_CurPageIdx = 0;
        // 当前缩放比例
        private float m_Zoom = 1f;

        /// <summary>
        /// 当前页索引（从 0 开始）
        /// </summary>
        public int CurPageIndex
        {
            get { return m_CurPageIdx; }
        }
        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            // The constructor replaces a null list with an empty one, so this count is 0 rather
            // than failing when no pages were given.
            get { return m_PageImages.Count; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PageImages">各页图片，窗体释放时一并释放</param>
        /// <param name="Title">报表标题</param>
        public frmReportPreview(List<Bitmap> PageImages, string Title)
        {
            InitializeComponent();

            // With a null list replaced by an empty one, ShowPage and PageCount only need a Count
            // check.
            m_PageImages = PageImages ?? new List<Bitmap>();
            this.Text = "打印预览 - " + Title;
            foreach (int zoomPercent in m_ZoomPercents)
            {
                tscZoom.Items.Add(zoomPercent.ToString() + "%");
            }
            // Selecting index 2 (the 100 entry) raises tscZoom_SelectedIndexChanged, because the
            // handler is already attached in InitializeComponent, so m_Zoom becomes 1 before the
            // first page is shown.
            tscZoom.SelectedIndex = Array.IndexOf(m_ZoomPercents, 100);
            ShowPage(0);
        }
        #endregion

        #region 方法
        /// <summary>
        /// 显示指定页
        /// </summary>
        /// <param name="PageIdx">页索引</param>
        public void ShowPage(int PageIdx)
        {
            if (m_PageImages.Count == 0)
            {
                picPage.Image = null;
                tslPageNo.Text = "没有内容";
                tsbPrevPage.Enabled = false;
                tsbNextPage.Enabled = false;
                return;
            }
            // The index is clamped, so callers may pass out-of-range values: with 3 pages, -1
            // becomes 0 and 5 becomes 2, so repeated paging at either end keeps showing the first
            // or last page.
            if (PageIdx < 0) { PageIdx = 0; }
            if (PageIdx > m_PageImages.Count - 1) { PageIdx = m_PageImages.Count - 1; }
            m_CurPageIdx = PageIdx;

            Bitmap pageImage = m_PageImages[m_CurPageIdx];
            picPage.Image = pageImage;
            // The box size is the bitmap size times the zoom, truncated to int: an 800x1100 page
            // at 75% gives 600x825, and SizeMode Zoom fits the image into that box.
            picPage.Size = new Size((int)(pageImage.Width * m_Zoom), (int)(pageImage.Height * m_Zoom));
            LayoutPage();
            // Scrolls back to the top-left so each newly shown page starts at its top.
            pnlPage.AutoScrollPosition = new Point(0, 0);

            tslPageNo.Text = "第 " + (m_CurPageIdx + 1).ToString() + " 页 / 共 " + m_PageImages.Count.ToString() + " 页";
            tsbPrevPage.Enabled = m_CurPageIdx > 0;
            tsbNextPage.Enabled = m_CurPageIdx < m_PageImages.Count - 1;
        }
        /// <summary>
        /// 页面在面板中水平居中
        /// </summary>
        private void LayoutPage()
        {
            // The page is centred while it fits, with a margin of at least 10: a panel 900 wide
            // and a page 600 wide give left 150, and a page 1200 wide gives (900-1200)/2 = -150,
            // which becomes 10.
            int left = Math.Max(10, (pnlPage.ClientSize.Width - picPage.Width) / 2);
            // AutoScrollPosition is zero or negative while the panel is scrolled, so adding it
            // turns the wanted position into current display coordinates; the top margin is fixed
            // at 10.
            picPage.Location = new Point(left + pnlPage.AutoScrollPosition.X, 10 + pnlPage.AutoScrollPosition.Y);
        }
        #endregion

        #region UI事件
        /// <summary>
        /// 上一页
        /// </summary>
        private void tsbPrevPage_Click(object sender, EventArgs e)
        {
            ShowPage(m_CurPageIdx - 1);
        }
        /// <summary>
        /// 下一页
        /// </summary>
        private void tsbNextPage_Click(object sender, EventArgs e)
        {
            ShowPage(m_CurPageIdx + 1);
        }
        /// <summary>
        /// 缩放
        /// </summary>
        private void tscZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected, and returning here avoids indexing
                // the zoom array with it.
                if (tscZoom.SelectedIndex < 0) { return; }
                // For example, index 1 gives 75 / 100f = 0.75, and ShowPage redraws the current
                // page at that size.
                m_Zoom = m_ZoomPercents[tscZoom.SelectedIndex] / 100f;
                ShowPage(m_CurPageIdx);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 面板大小改变时重新居中
        /// </summary>
        private void pnlPage_Resize(object sender, EventArgs e)
        {
            LayoutPage();
        }
        /// <summary>
        /// 翻页键
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true stops these keys from going on to other controls; the clamping in
            // ShowPage makes presses at either end harmless.
            if (keyData == Keys.PageDown) { ShowPage(m_CurPageIdx + 1); return true; }
            if (keyData == Keys.PageUp) { ShowPage(m_CurPageIdx - 1); return true; }
            if (keyData == Keys.Escape) { this.Close(); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region 窗体设计
        /// <summary>
        /// 释放资源（含各页图片）
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
                // The image is detached before the bitmaps are disposed, so the picture box is not
                // left holding a disposed bitmap.
                picPage.Image = null;
                if (m_PageImages != null)
                {
                    // Every bitmap in the caller's list is disposed and the list is cleared, so
                    // the caller must not use these bitmaps after the form is disposed.
                    foreach (Bitmap pageImage in m_PageImages) { pageImage.Dispose(); }
                    m_PageImages.Clear();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.tsPreview = new System.Windows.Forms.ToolStrip();
            this.tsbPrevPage = new System.Windows.Forms.ToolStripButton();
            this.tsbNextPage = new System.Windows.Forms.ToolStripButton();
            this.tslPageNo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tslZoom = new System.Windows.Forms.ToolStripLabel();
            this.tscZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.pnlPage = new System.Windows.Forms.Panel();
            this.picPage = new System.Windows.Forms.PictureBox();
            this.tsPreview.SuspendLayout();
            this.pnlPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPage)).BeginInit();
            this.SuspendLayout();
            // 
            // tsPreview
            // 
            this.tsPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPrevPage,
            this.tsbNextPage,
            this.tslPageNo,
            this.toolStripSeparator1,
            this.tslZoom,
            this.tscZoom,
            this.toolStripSeparator2,
            this.tsbClose});
            this.tsPreview.Location = new System.Drawing.Point(0, 0);
            this.tsPreview.Name = "tsPreview";
            this.tsPreview.TabIndex = 0;
            // 
            // tsbPrevPage
            // 
            this.tsbPrevPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbPrevPage.Name = "tsbPrevPage";
            this.tsbPrevPage.Text = "上一页";
            this.tsbPrevPage.Click += new System.EventHandler(this.tsbPrevPage_Click);
            // 
            // tsbNextPage
            // 
            this.tsbNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbNextPage.Name = "tsbNextPage";
            this.tsbNextPage.Text = "下一页";
            this.tsbNextPage.Click += new System.EventHandler(this.tsbNextPage_Click);
            // 
            // tslPageNo
            // 
            this.tslPageNo.Name = "tslPageNo";
            this.tslPageNo.Text = "";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tslZoom
            // 
            this.tslZoom.Name = "tslZoom";
            this.tslZoom.Text = "显示比例";
            // 
            // tscZoom
            // 
            this.tscZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscZoom.Name = "tscZoom";
            this.tscZoom.Size = new System.Drawing.Size(70, 25);
            this.tscZoom.SelectedIndexChanged += new System.EventHandler(this.tscZoom_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Text = "关闭";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // picPage
            // 
            this.picPage.BackColor = System.Drawing.Color.White;
            this.picPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPage.Location = new System.Drawing.Point(10, 10);
            this.picPage.Name = "picPage";
            this.picPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPage.TabStop = false;
            // 
            // pnlPage
            // 
            this.pnlPage.AutoScroll = true;
            this.pnlPage.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.pnlPage.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pnlPage.Controls.Add(this.picPage);
            this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.TabIndex = 1;
            this.pnlPage.Resize += new System.EventHandler(this.pnlPage_Resize);
            // 
            // frmReportPreview
            // 
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.pnlPage);
            this.Controls.Add(this.tsPreview);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmReportPreview";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印预览";
            this.tsPreview.ResumeLayout(false);
            this.tsPreview.PerformLayout();
            this.pnlPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
