/*
 * Modal dialog for choosing a report date. The caller passes an initial date, calls ShowDialog,
 * and reads SelectDate after an OK result. SelectDate holds only the date part; on Cancel it keeps
 * the initial date after clamping.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 日期选择对话框：选择要打开的日报日期
    /// </summary>
    public class frmDateSelector : Form
    {
        #region 控件
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DateTimePicker dtpSelectDate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        #region 属性
        // 日期显示格式
        private const string C_DATE_FORMAT = "yyyy-MM-dd";
        // 选择的日期
        private DateTime m_SelectDate;

        /// <summary>
        /// 选择的日期（只含日期部分）
        /// </summary>
        public DateTime SelectDate
        {
            get { return m_SelectDate; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="InitDate">初始日期</param>
        public frmDateSelector(DateTime InitDate)
        {
            InitializeComponent();

            m_SelectDate = InitDate.Date;
            try
            {
                // Clamps to the picker's MinDate and MaxDate, because setting Value outside that
                // range throws; for example, DateTime.MinValue becomes the picker's minimum. Any
                // other failure is ignored and leaves the picker at its default.
                if (m_SelectDate < dtpSelectDate.MinDate) { m_SelectDate = dtpSelectDate.MinDate.Date; }
                if (m_SelectDate > dtpSelectDate.MaxDate) { m_SelectDate = dtpSelectDate.MaxDate.Date; }
                dtpSelectDate.Value = m_SelectDate;
            }
            catch (Exception)
            { }
        }
        #endregion

        #region UI事件
        /// <summary>
        /// 确定
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The picked value is copied only on OK, with the time part dropped.
            m_SelectDate = dtpSelectDate.Value.Date;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Escape reaches this same result, because the form's CancelButton is btnCancel and
            // btnCancel.DialogResult is Cancel.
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
            this.lblDate = new System.Windows.Forms.Label();
            this.dtpSelectDate = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(16, 24);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(65, 12);
            this.lblDate.TabIndex = 0;
            this.lblDate.Text = "日报日期：";
            // 
            // dtpSelectDate
            // 
            this.dtpSelectDate.CustomFormat = C_DATE_FORMAT;
            this.dtpSelectDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSelectDate.Location = new System.Drawing.Point(90, 20);
            this.dtpSelectDate.Name = "dtpSelectDate";
            this.dtpSelectDate.Size = new System.Drawing.Size(150, 21);
            this.dtpSelectDate.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(84, 64);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmDateSelector
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 104);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dtpSelectDate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDateSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择日期";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
