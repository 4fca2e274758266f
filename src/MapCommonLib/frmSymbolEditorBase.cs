/*
 * The base dialog for symbol editors, laid out entirely in code. It has a preview strip on top, a
 * two-column property table in the middle, and OK/Cancel at the bottom. Subclass constructors call
 * the Add*Row helpers. Each helper builds a control and wires a change handler that calls the
 * setter lambda and then RefreshPreview. It then appends a row and grows the form by 30 pixels.
 * The preview draws m_PreviewSymbol, the same object the lambdas change, so edits show
 * immediately. CloneSymbol lets subclasses hand the dialog a copy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 符号编辑对话框的公共部分: 上方预览, 中间一行行的属性, 下方确定/取消。布局在代码中完成。
    /// </summary>
    public class frmSymbolEditorBase : Form
    {
        /// <summary>
        /// 符号预览
        /// </summary>
        protected PictureBox picPreview;
        /// <summary>
        /// 属性表格 (标签, 控件)
        /// </summary>
        protected TableLayoutPanel tlpProperties;
        /// <summary>
        /// Its DialogResult is OK, so clicking it or pressing Enter (AcceptButton) closes the
        /// dialog with OK.
        /// </summary>
        protected Button btnOK;
        protected Button btnCancel;

        /// <summary>
        /// 正在编辑的符号 (副本)
        /// </summary>
        private ISymbol m_PreviewSymbol;

        /// <summary>
        /// 仅供设计器使用
        /// </summary>
        protected frmSymbolEditorBase() : this(null, "符号")
        {
        }

        /// <summary>
        /// InitializeComponent runs in the base constructor, so tlpProperties exists before
        /// subclass constructors call the row helpers.
        /// </summary>
        protected frmSymbolEditorBase(ISymbol PreviewSymbol, string Caption)
        {
            m_PreviewSymbol = PreviewSymbol;
            InitializeComponent(Caption);
        }

        /// <summary>
        /// The table is added first and the preview last because WinForms docks from the last-added
        /// control backward. The preview and button strip claim their edges first, and the Fill
        /// table takes the rest. The height of 100 covers the 48-pixel preview, the 36-pixel button
        /// strip and a small margin before any rows are added.
        /// </summary>
        private void InitializeComponent(string Caption)
        {
            this.SuspendLayout();
            this.Text = Caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 100);

            picPreview = new PictureBox();
            picPreview.Name = "picPreview";
            picPreview.Dock = DockStyle.Top;
            picPreview.Height = 48;
            picPreview.BackColor = Color.White;
            picPreview.BorderStyle = BorderStyle.FixedSingle;
            picPreview.SizeChanged += delegate { RefreshPreview(); };

            tlpProperties = new TableLayoutPanel();
            tlpProperties.Name = "tlpProperties";
            tlpProperties.Dock = DockStyle.Fill;
            tlpProperties.ColumnCount = 2;
            tlpProperties.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            tlpProperties.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpProperties.Padding = new Padding(6);
            tlpProperties.AutoScroll = true;

            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Height = 36;
            pnlButtons.Padding = new Padding(4);

            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);

            this.Controls.Add(tlpProperties);
            this.Controls.Add(pnlButtons);
            this.Controls.Add(picPreview);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ResumeLayout(false);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Draws the preview once the form is visible. The picture box's SizeChanged handler
            // also redraws it.
            RefreshPreview();
        }

        /// <summary>
        /// 重画预览
        /// </summary>
        protected void RefreshPreview()
        {
            // With the parameterless constructor the symbol is null, so nothing is drawn.
            if (m_PreviewSymbol != null && picPreview != null) MSRPAOMapUtil.DrawSymbolToPic(picPreview, m_PreviewSymbol);
        }

        /// <summary>
        /// 复制符号 (符号不支持复制时返回原对象)
        /// </summary>
        protected static T CloneSymbol<T>(T Symbol) where T : class
        {
            // If the object does not implement IClone, the original is returned, and edits then
            // land on the caller's symbol directly.
            IClone pClone = Symbol as IClone;
            if (pClone == null) return Symbol;
            // The cast goes through object because Clone returns a non-generic type that cannot be
            // cast to T directly.
            return (T)(object)pClone.Clone();
        }

        #region 属性行
        /// <summary>
        /// 加一行: 左边标签, 右边控件
        /// </summary>
        private void AddRow(string LabelText, Control Editor)
        {
            Label lbl = new Label();
            lbl.Text = LabelText;
            lbl.AutoSize = true;
            lbl.Anchor = AnchorStyles.Left;
            Editor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // Each call adds one row at index RowCount. Starting from zero rows, the third call
            // places its controls in row 2.
            int Row = tlpProperties.RowCount;
            tlpProperties.RowCount = Row + 1;
            tlpProperties.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpProperties.Controls.Add(lbl, 0, Row);
            tlpProperties.Controls.Add(Editor, 1, Row);
            // Each row adds 30 pixels: four rows take the height from 100 to 220.
            this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + 30);
        }

        /// <summary>
        /// 颜色行: 按钮显示当前颜色, 点击时用颜色对话框选择
        /// </summary>
        protected Button AddColorRow(string CtrlName, string LabelText, IColor InitColor, Action<IColor> SetColor)
        {
            Button btn = new Button();
            btn.Name = CtrlName;
            btn.Text = string.Empty;
            btn.FlatStyle = FlatStyle.Flat;
            btn.BackColor = MSRPAOMapUtil.ToSystemColor(InitColor);
            btn.Click += delegate
            {
                using (ColorDialog dlg = new ColorDialog())
                {
                    dlg.FullOpen = true;
                    dlg.Color = btn.BackColor;
                    // Cancelling the color dialog leaves the button, the symbol and the preview
                    // unchanged.
                    if (dlg.ShowDialog(this) != DialogResult.OK) return;
                    btn.BackColor = dlg.Color;
                    SetColor(MSRPAOMapUtil.ToRgbColor(dlg.Color));
                    RefreshPreview();
                }
            };
            AddRow(LabelText, btn);
            return btn;
        }

        /// <summary>
        /// 数值行 (宽度、大小等)
        /// </summary>
        protected NumericUpDown AddNumberRow(string CtrlName, string LabelText, double Value, double Min, double Max, Action<double> SetValue)
        {
            NumericUpDown num = new NumericUpDown();
            num.Name = CtrlName;
            num.DecimalPlaces = 1;
            num.Increment = 0.5m;
            num.Minimum = (decimal)Min;
            num.Maximum = (decimal)Max;
            // The value is clamped because NumericUpDown rejects values outside its range: 60 with
            // a max of 50 shows as 50. ValueChanged is attached afterwards, so this assignment
            // does not write back.
            num.Value = (decimal)Math.Max(Min, Math.Min(Max, Value));
            num.ValueChanged += delegate
            {
                // The decimal is converted back to double for the symbol setter, so 2.5 in the
                // control sets 2.5.
                SetValue((double)num.Value);
                RefreshPreview();
            };
            AddRow(LabelText, num);
            return num;
        }

        /// <summary>
        /// 选择行 (样式、对齐方式等), Items 的序号对应 Values 中的值
        /// </summary>
        protected ComboBox AddChoiceRow<T>(string CtrlName, string LabelText, string[] Items, T[] Values, T Value, Action<T> SetValue)
        {
            ComboBox cbo = new ComboBox();
            cbo.Name = CtrlName;
            cbo.DropDownStyle = ComboBoxStyle.DropDownList;
            cbo.Items.AddRange(Items);
            // IndexOf returns -1 for a value not in Values, so the list falls back to entry 0. The
            // handler is attached later, so Values[0] is not written to the symbol.
            cbo.SelectedIndex = Math.Max(0, Array.IndexOf(Values, Value));
            cbo.SelectedIndexChanged += delegate
            {
                if (cbo.SelectedIndex < 0) return;
                SetValue(Values[cbo.SelectedIndex]);
                RefreshPreview();
            };
            AddRow(LabelText, cbo);
            return cbo;
        }

        /// <summary>
        /// 开关行
        /// </summary>
        protected CheckBox AddCheckRow(string CtrlName, string LabelText, bool Value, Action<bool> SetValue)
        {
            CheckBox chk = new CheckBox();
            chk.Name = CtrlName;
            // Set before the handler is attached, so the initial state does not call SetValue.
            chk.Checked = Value;
            chk.CheckedChanged += delegate
            {
                SetValue(chk.Checked);
                RefreshPreview();
            };
            AddRow(LabelText, chk);
            return chk;
        }
        #endregion
    }
}
