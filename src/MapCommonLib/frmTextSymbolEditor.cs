/*
 * Shows a modal dialog for a text symbol's color, size (1 to 200) and horizontal alignment.
 * EditSymbol never edits the caller's symbol in place. It clones it, or creates a default symbol
 * when given null, and passes that copy to the constructor. Each row's callback then writes
 * changes straight into the copy. The copy is returned only when the dialog closes with OK;
 * otherwise the original argument comes back unchanged, and that is null if null was passed.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Display;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 文本符号编辑对话框: 颜色、字号、水平对齐。
    /// </summary>
    public class frmTextSymbolEditor : frmSymbolEditorBase
    {
        /// <summary>
        /// Passed together with s_Aligns to AddChoiceRow, so the label at each index goes with the
        /// alignment at the same index; keep both arrays in the same order and length.
        /// </summary>
        private static readonly string[] s_AlignNames = { "左对齐", "居中", "右对齐" };
        private static readonly esriTextHorizontalAlignment[] s_Aligns =
        {
            esriTextHorizontalAlignment.esriTHALeft, esriTextHorizontalAlignment.esriTHACenter, esriTextHorizontalAlignment.esriTHARight
        };

        private ITextSymbol m_Symbol;

        private frmTextSymbolEditor(ITextSymbol Symbol)
            : base((ISymbol)Symbol, "文本符号设置")
        {
            m_Symbol = Symbol;
            AddColorRow("btnColor", "颜色", m_Symbol.Color, c => m_Symbol.Color = c);
            AddNumberRow("numSize", "字号", m_Symbol.Size, 1, 200, v => m_Symbol.Size = v);
            AddChoiceRow("cboAlignment", "水平对齐", s_AlignNames, s_Aligns, m_Symbol.HorizontalAlignment, v => m_Symbol.HorizontalAlignment = v);
        }

        /// <summary>
        /// 编辑文本符号: 在副本上修改, 确定时返回修改后的副本, 取消时返回原符号。
        /// </summary>
        public static ITextSymbol EditSymbol(ITextSymbol pTextSymbol)
        {
            ITextSymbol pWorkSymbol = pTextSymbol == null ? new TextSymbolClass() : CloneSymbol(pTextSymbol);
            using (frmTextSymbolEditor frm = new frmTextSymbolEditor(pWorkSymbol))
            {
                if (frm.ShowDialog() == DialogResult.OK) return pWorkSymbol;
            }
            return pTextSymbol;
        }
    }
}
