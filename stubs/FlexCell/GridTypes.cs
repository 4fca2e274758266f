// 本文件是 FlexCell 表格控件的替身 (a stand-in for the commercial FlexCell grid control),
// 为本项目 (MSRPAdvManage 的掘进进尺日报、连队地质预测日报) 编写, 只含调用方用到的成员.
// This file: the small parts of the grid - Cell, Range, Row, Column, ComboBox, PageSetup and the enums.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace FlexCell
{
    /// <summary>
    /// 列的单元格类型
    /// </summary>
    public enum CellTypeEnum
    {
        TextBox = 0,
        ComboBox = 1
    }

    /// <summary>
    /// 单元格输入掩码
    /// </summary>
    public enum MaskEnum
    {
        None = 0,
        /// <summary>只接受数字、小数点和负号</summary>
        Digital = 1
    }

    /// <summary>
    /// 单元格: 文本、标记、锁定、掩码, 以及模板带来的格式
    /// </summary>
    public class Cell
    {
        #region 属性
        internal Grid m_Grid;
        private string m_Text = string.Empty;
        private string m_Tag = string.Empty;
        private bool m_Locked;
        private Color m_BackColor = Color.White;

        // 模板格式: 水平对齐、粗体、字号(0 = 表格默认字号)、打印/导出时是否画边框
        internal StringAlignment Align = StringAlignment.Near;
        internal bool Bold;
        internal float FontSize;
        internal bool Border = true;

        internal Cell(Grid grid) { m_Grid = grid; }

        /// <summary>
        /// 单元格文本 (代码设置时不触发 CellChange 事件)
        /// </summary>
        public string Text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                if (m_Grid != null) m_Grid.Invalidate();
            }
        }
        /// <summary>
        /// 附加的字符串
        /// </summary>
        public string Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }
        /// <summary>
        /// 文本的整数值, 不是数字时为 0
        /// </summary>
        public int IntegerValue
        {
            get { return (int)Math.Truncate(ParseNumber(m_Text)); }
        }
        /// <summary>
        /// 文本的浮点值, 不是数字时为 0
        /// </summary>
        public double DoubleValue
        {
            get { return ParseNumber(m_Text); }
        }
        /// <summary>
        /// 锁定的单元格不能输入
        /// </summary>
        public bool Locked
        {
            get { return m_Locked; }
            set { m_Locked = value; }
        }
        /// <summary>
        /// 输入掩码
        /// </summary>
        public MaskEnum Mask { get; set; }

        internal Color BackColor
        {
            get { return m_BackColor; }
            set
            {
                m_BackColor = value;
                if (m_Grid != null) m_Grid.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// 选中该单元格并让表格获得焦点
        /// </summary>
        public void SetFocus()
        {
            if (m_Grid != null) m_Grid.FocusCell(this);
        }

        /// <summary>
        /// 复制格式 (不含文本和标记), 插入行时用
        /// </summary>
        internal Cell CloneFormat()
        {
            Cell newCell = new Cell(m_Grid);
            newCell.m_Locked = m_Locked;
            newCell.m_BackColor = m_BackColor;
            newCell.Mask = Mask;
            newCell.Align = Align;
            newCell.Bold = Bold;
            newCell.FontSize = FontSize;
            newCell.Border = Border;
            return newCell;
        }

        internal static double ParseNumber(string text)
        {
            double value;
            if (string.IsNullOrEmpty(text)) return 0.0;
            if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return value;
            if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value)) return value;
            return 0.0;
        }

        /// <summary>
        /// 掩码是否接受该字符
        /// </summary>
        internal static bool MaskAccepts(MaskEnum mask, char ch)
        {
            if (mask != MaskEnum.Digital || char.IsControl(ch)) return true;
            return char.IsDigit(ch) || ch == '.' || ch == '-';
        }
    }

    /// <summary>
    /// 单元格区域 (r1,c1)-(r2,c2)
    /// </summary>
    public class Range
    {
        private Grid m_Grid;
        internal int FirstRow, FirstCol, LastRow, LastCol;

        internal Range(Grid grid, int r1, int c1, int r2, int c2)
        {
            m_Grid = grid;
            FirstRow = Math.Min(r1, r2); LastRow = Math.Max(r1, r2);
            FirstCol = Math.Min(c1, c2); LastCol = Math.Max(c1, c2);
        }

        private IEnumerable<Cell> Cells()
        {
            for (int r = Math.Max(FirstRow, 0); r <= Math.Min(LastRow, m_Grid.Rows - 1); r++)
            {
                for (int c = Math.Max(FirstCol, 0); c <= Math.Min(LastCol, m_Grid.Cols - 1); c++)
                {
                    yield return m_Grid.Cell(r, c);
                }
            }
        }
        /// <summary>
        /// 锁定区域内所有单元格 (调用方只设置, 不读取)
        /// </summary>
        public bool Locked
        {
            set
            {
                foreach (Cell cell in Cells()) { cell.Locked = value; }
            }
        }
        /// <summary>
        /// 区域背景色 (调用方只设置, 不读取)
        /// </summary>
        public Color BackColor
        {
            set
            {
                foreach (Cell cell in Cells()) { cell.BackColor = value; }
            }
        }
        /// <summary>
        /// 合并为一个单元格 (显示左上角单元格的文本)
        /// </summary>
        public void Merge()
        {
            m_Grid.MergeCells(FirstRow, FirstCol, LastRow, LastCol);
        }
    }

    /// <summary>
    /// 行
    /// </summary>
    public class Row
    {
        private Grid m_Grid;
        private int m_Index;

        internal Row(Grid grid, int index) { m_Grid = grid; m_Index = index; }

        /// <summary>
        /// 删除该行
        /// </summary>
        public void Delete()
        {
            m_Grid.DeleteRow(m_Index);
        }
    }

    /// <summary>
    /// 列: 列宽和单元格类型
    /// </summary>
    public class Column
    {
        private Grid m_Grid;
        private CellTypeEnum m_CellType = CellTypeEnum.TextBox;
        internal int Width;

        internal Column(Grid grid, int width) { m_Grid = grid; Width = width; }

        /// <summary>
        /// 单元格类型 (TextBox 或 ComboBox)
        /// </summary>
        public CellTypeEnum CellType
        {
            get { return m_CellType; }
            set
            {
                m_CellType = value;
                m_Grid.Invalidate();
            }
        }
    }

    /// <summary>
    /// 下拉列表. Grid.ComboBox(0) 是正在打开的下拉列表 (在 ComboDropDown 事件中填写)
    /// </summary>
    public class ComboBox
    {
        private List<string> m_Items = new List<string>();

        public List<string> Items
        {
            get { return m_Items; }
        }
    }

    /// <summary>
    /// 打印页面设置, 边距以厘米为单位
    /// </summary>
    public class PageSetup
    {
        public bool Landscape { get; set; }
        public bool CenterHorizontally { get; set; }
        public float TopMargin { get; set; } = 1.5F;
        public float BottomMargin { get; set; } = 1.5F;
        public float LeftMargin { get; set; } = 1.0F;
        public float RightMargin { get; set; } = 1.0F;
    }
}
