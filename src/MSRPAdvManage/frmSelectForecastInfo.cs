/*
 * A modal dialog for choosing a work date and a shift. The chosen values are exposed through two
 * read-only properties. The constructor fills the shift list from the name array and preselects
 * today and the first shift. Only the OK handler overwrites those defaults. It strips the time
 * from the picker value and maps the combo index into the parallel enum array. Callers should read
 * SelectWorkDate and SelectWorkClass after ShowDialog returns OK; after Cancel they still hold the
 * constructor defaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 地质预测日报选择对话框：选择工作日期和班次
    /// </summary>
    public class frmSelectForecastInfo : Form
    {
        #region 控件
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblWorkDate;
        private System.Windows.Forms.DateTimePicker dtpWorkDate;
        private System.Windows.Forms.Label lblWorkClass;
        private System.Windows.Forms.ComboBox cboWorkClass;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        #region 属性
        // 日期显示格式
        private const string C_DATE_FORMAT = "yyyy-MM-dd";
        // 班次名称，顺序与 m_WorkClassList 一致（与 frmFaceForecaseInfo.GetWorkClassName 的对应相同）
        private static readonly string[] m_WorkClassNames = new string[] { "夜班", "早班", "中班" };
        // 班次
        private static readonly EnumWorkClass[] m_WorkClassList = new EnumWorkClass[]
        {
            EnumWorkClass.FirstWorkClass,
            EnumWorkClass.SecondWorkClass,
            EnumWorkClass.ThirdWorkClass
        };
        // 选择的工作日期
        private DateTime m_SelectWorkDate;
        // 选择的班次
        private EnumWorkClass m_SelectWorkClass = EnumWorkClass.FirstWorkClass;

        /// <summary>
        /// 选择的工作日期（只含日期部分）
        /// </summary>
        public DateTime SelectWorkDate
        {
            get { return m_SelectWorkDate; }
        }
        /// <summary>
        /// 选择的班次：夜班 FirstWorkClass，早班 SecondWorkClass，中班 ThirdWorkClass
        /// </summary>
        public EnumWorkClass SelectWorkClass
        {
            get { return m_SelectWorkClass; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数：默认今天、夜班
        /// </summary>
        public frmSelectForecastInfo()
        {
            InitializeComponent();

            // These defaults are what the properties return if the user cancels, because only
            // btnOK_Click overwrites them.
            m_SelectWorkDate = DateTime.Today;
            dtpWorkDate.Value = m_SelectWorkDate;
            cboWorkClass.Items.Clear();
            foreach (string workClassName in m_WorkClassNames)
            {
                cboWorkClass.Items.Add(workClassName);
            }
            // Index 0 maps to m_WorkClassList[0], FirstWorkClass, so the combo agrees with the
            // field default.
            cboWorkClass.SelectedIndex = 0;
        }
        #endregion

        #region UI事件
        /// <summary>
        /// 确定
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With no shift selected, the dialog stays open so the user can pick one.
                if (cboWorkClass.SelectedIndex < 0)
                {
                    MessageBox.Show("请选择班次。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Date keeps the day and drops the time, so a picker value of 14:30 on some day is
                // stored as midnight of that day.
                m_SelectWorkDate = dtpWorkDate.Value.Date;
                // The combo index indexes the parallel array: the third name maps to
                // ThirdWorkClass. Both arrays must keep the same order and length.
                m_SelectWorkClass = m_WorkClassList[cboWorkClass.SelectedIndex];
                // btnOK has no DialogResult of its own in the designer code, so this assignment is
                // what makes ShowDialog return OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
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
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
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
            this.lblWorkDate = new System.Windows.Forms.Label();
            this.dtpWorkDate = new System.Windows.Forms.DateTimePicker();
            this.lblWorkClass = new System.Windows.Forms.Label();
            this.cboWorkClass = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWorkDate
            // 
            this.lblWorkDate.AutoSize = true;
            this.lblWorkDate.Location = new System.Drawing.Point(16, 24);
            this.lblWorkDate.Name = "lblWorkDate";
            this.lblWorkDate.Size = new System.Drawing.Size(65, 12);
            this.lblWorkDate.TabIndex = 0;
            this.lblWorkDate.Text = "工作日期：";
            // 
            // dtpWorkDate
            // 
            this.dtpWorkDate.CustomFormat = C_DATE_FORMAT;
            this.dtpWorkDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpWorkDate.Location = new System.Drawing.Point(90, 20);
            this.dtpWorkDate.Name = "dtpWorkDate";
            this.dtpWorkDate.Size = new System.Drawing.Size(150, 21);
            this.dtpWorkDate.TabIndex = 1;
            // 
            // lblWorkClass
            // 
            this.lblWorkClass.AutoSize = true;
            this.lblWorkClass.Location = new System.Drawing.Point(16, 58);
            this.lblWorkClass.Name = "lblWorkClass";
            this.lblWorkClass.Size = new System.Drawing.Size(65, 12);
            this.lblWorkClass.TabIndex = 2;
            this.lblWorkClass.Text = "工作班次：";
            // 
            // cboWorkClass
            // 
            this.cboWorkClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorkClass.FormattingEnabled = true;
            this.cboWorkClass.Location = new System.Drawing.Point(90, 54);
            this.cboWorkClass.Name = "cboWorkClass";
            this.cboWorkClass.Size = new System.Drawing.Size(150, 20);
            this.cboWorkClass.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(84, 96);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 96);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSelectForecastInfo
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 136);
            this.Controls.Add(this.lblWorkDate);
            this.Controls.Add(this.dtpWorkDate);
            this.Controls.Add(this.lblWorkClass);
            this.Controls.Add(this.cboWorkClass);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectForecastInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择工作日期和班次";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
