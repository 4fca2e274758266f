/*
 * A line-symbol dialog following the shared row pattern. Every line gets color and width rows, and
 * simple lines also get a style row. When the symbol has line properties whose decoration holds
 * simple elements with marker symbols, arrow color and size rows are added. They take their
 * initial values from the first such marker and apply each edit to all of them. EditSymbol edits a
 * clone and returns it on OK, or returns the original on cancel.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Display;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 线符号编辑对话框: 颜色、宽度、样式 (简单线), 以及线饰箭头的颜色和大小 (带线饰的制图线)。
    /// </summary>
    public class frmLineSymbolEditor : frmSymbolEditorBase
    {
        /// <summary>
        /// Parallel to s_Styles by index. A style not in the list shows as the first entry, but it
        /// is not written back until the user picks.
        /// </summary>
        private static readonly string[] s_StyleNames = { "实线", "虚线", "点线", "点划线", "双点划线", "无" };
        private static readonly esriSimpleLineStyle[] s_Styles =
        {
            esriSimpleLineStyle.esriSLSSolid, esriSimpleLineStyle.esriSLSDash, esriSimpleLineStyle.esriSLSDot,
            esriSimpleLineStyle.esriSLSDashDot, esriSimpleLineStyle.esriSLSDashDotDot, esriSimpleLineStyle.esriSLSNull
        };

        private ILineSymbol m_Symbol;

        private frmLineSymbolEditor(ILineSymbol Symbol)
            : base((ISymbol)Symbol, "线符号设置")
        {
            m_Symbol = Symbol;
            AddColorRow("btnColor", "颜色", m_Symbol.Color, c => m_Symbol.Color = c);
            AddNumberRow("numWidth", "宽度", m_Symbol.Width, 0, 50, v => m_Symbol.Width = v);

            ISimpleLineSymbol pSimple = m_Symbol as ISimpleLineSymbol;
            if (pSimple != null)
                AddChoiceRow("cboStyle", "样式", s_StyleNames, s_Styles, pSimple.Style, v => pSimple.Style = v);

            // Null when there is no decoration or no element carries a marker; then no arrow rows
            // are added.
            IMarkerSymbol pArrow = FirstDecorationMarker();
            if (pArrow != null)
            {
                // One chosen color is written to every marker, so markers that started with
                // different colors end up uniform.
                AddColorRow("btnArrowColor", "箭头颜色", pArrow.Color, c => ForEachDecorationMarker(m => m.Color = c));
                AddNumberRow("numArrowSize", "箭头大小", pArrow.Size, 0, 100, v => ForEachDecorationMarker(m => m.Size = v));
            }
        }

        /// <summary>
        /// 编辑线符号: 在副本上修改, 确定时返回修改后的副本, 取消时返回原符号。
        /// </summary>
        public static ILineSymbol EditSymbol(ILineSymbol pLineSymbol)
        {
            ILineSymbol pWorkSymbol = pLineSymbol == null ? new SimpleLineSymbolClass() : CloneSymbol(pLineSymbol);
            using (frmLineSymbolEditor frm = new frmLineSymbolEditor(pWorkSymbol))
            {
                if (frm.ShowDialog() == DialogResult.OK) return pWorkSymbol;
            }
            // Returns the caller's object on cancel, which is null if null was passed in.
            return pLineSymbol;
        }

        #region 线饰
        private IMarkerSymbol FirstDecorationMarker()
        {
            IMarkerSymbol pFirst = null;
            // The walk visits every marker, but the captured variable keeps only the first one
            // found.
            ForEachDecorationMarker(m => { if (pFirst == null) pFirst = m; });
            return pFirst;
        }

        private void ForEachDecorationMarker(Action<IMarkerSymbol> Act)
        {
            // Reads m_Symbol on every call, so later edits act on the working copy's current
            // decoration.
            ILineProperties pLineProp = m_Symbol as ILineProperties;
            if (pLineProp == null || pLineProp.LineDecoration == null) return;
            ILineDecoration pDecoration = pLineProp.LineDecoration;
            for (int i = 0; i < pDecoration.ElementCount; i++)
            {
                // Elements that are not simple decoration elements, or that have no marker, are
                // skipped.
                ISimpleLineDecorationElement pElement = pDecoration.get_Element(i) as ISimpleLineDecorationElement;
                if (pElement != null && pElement.MarkerSymbol != null) Act(pElement.MarkerSymbol);
            }
        }
        #endregion
    }
}
