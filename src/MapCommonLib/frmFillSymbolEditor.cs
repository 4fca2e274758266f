/*
 * A fill-symbol dialog built from the base class's row helpers. Each row reads its initial value
 * from the working symbol and writes edits back through a lambda. The style row appears only for
 * simple fills. Outline edits go through SetOutline. EditSymbol edits a clone, or a new simple
 * fill when given null, and returns that clone on OK and the caller's original otherwise.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Display;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 面符号编辑对话框: 填充颜色、填充样式 (简单面), 外廓线颜色和宽度。
    /// </summary>
    public class frmFillSymbolEditor : frmSymbolEditorBase
    {
        /// <summary>
        /// This array is parallel to s_Styles: name i labels style i. AddChoiceRow maps the combo
        /// index straight into the values array, so both must keep the same order and length.
        /// </summary>
        private static readonly string[] s_StyleNames = { "实心", "空心", "水平线", "竖直线", "斜线", "反斜线", "十字线", "斜十字线" };
        private static readonly esriSimpleFillStyle[] s_Styles =
        {
            esriSimpleFillStyle.esriSFSSolid, esriSimpleFillStyle.esriSFSNull, esriSimpleFillStyle.esriSFSHorizontal,
            esriSimpleFillStyle.esriSFSVertical, esriSimpleFillStyle.esriSFSForwardDiagonal, esriSimpleFillStyle.esriSFSBackwardDiagonal,
            esriSimpleFillStyle.esriSFSCross, esriSimpleFillStyle.esriSFSDiagonalCross
        };

        private IFillSymbol m_Symbol;

        private frmFillSymbolEditor(IFillSymbol Symbol)
            : base((ISymbol)Symbol, "面符号设置")
        {
            m_Symbol = Symbol;
            // Gives the outline rows an object to read Color and Width from. This changes only the
            // working copy.
            if (m_Symbol.Outline == null) m_Symbol.Outline = new SimpleLineSymbolClass();

            AddColorRow("btnColor", "填充颜色", m_Symbol.Color, c => m_Symbol.Color = c);
            ISimpleFillSymbol pSimple = m_Symbol as ISimpleFillSymbol;
            if (pSimple != null)
                AddChoiceRow("cboStyle", "填充样式", s_StyleNames, s_Styles, pSimple.Style, v => pSimple.Style = v);
            AddColorRow("btnOutlineColor", "边线颜色", m_Symbol.Outline.Color, c => SetOutline(o => o.Color = c));
            // The range is 0–50. An existing width of 60 displays as 50, but the symbol keeps 60
            // until the user changes the control.
            AddNumberRow("numOutlineWidth", "边线宽度", m_Symbol.Outline.Width, 0, 50, v => SetOutline(o => o.Width = v));
        }

        /// <summary>
        /// 修改外廓线后再设回符号 (外廓线读出的是副本时也能生效)
        /// </summary>
        private void SetOutline(Action<ILineSymbol> Change)
        {
            ILineSymbol pOutline = m_Symbol.Outline;
            Change(pOutline);
            m_Symbol.Outline = pOutline;
        }

        /// <summary>
        /// 编辑面符号: 在副本上修改, 确定时返回修改后的副本, 取消时返回原符号。
        /// </summary>
        public static IFillSymbol EditSymbol(IFillSymbol pFillSymbol)
        {
            IFillSymbol pWorkSymbol = pFillSymbol == null ? new SimpleFillSymbolClass() : CloneSymbol(pFillSymbol);
            using (frmFillSymbolEditor frm = new frmFillSymbolEditor(pWorkSymbol))
            {
                // On OK the caller receives the edited clone, a different object from the one
                // passed in.
                if (frm.ShowDialog() == DialogResult.OK) return pWorkSymbol;
            }
            // On cancel the original comes back untouched. If the input was null, the caller gets
            // null back.
            return pFillSymbol;
        }
    }
}
