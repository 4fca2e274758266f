/*
 * A point-symbol dialog. Every marker gets color and size rows. Simple markers also get style,
 * outline on/off, outline color and outline width rows. EditSymbol edits a clone, or a new simple
 * marker when given null, and returns it on OK. On cancel it returns the original argument.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Display;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 点符号编辑对话框: 颜色、大小, 简单点符号还有样式和边线。
    /// </summary>
    public class frmMarkerSymbolEditor : frmSymbolEditorBase
    {
        /// <summary>
        /// Parallel to s_Styles by index. A simple style outside these five shows as "圆形", but it
        /// keeps its real value until the user picks.
        /// </summary>
        private static readonly string[] s_StyleNames = { "圆形", "方形", "十字", "叉形", "菱形" };
        private static readonly esriSimpleMarkerStyle[] s_Styles =
        {
            esriSimpleMarkerStyle.esriSMSCircle, esriSimpleMarkerStyle.esriSMSSquare, esriSimpleMarkerStyle.esriSMSCross,
            esriSimpleMarkerStyle.esriSMSX, esriSimpleMarkerStyle.esriSMSDiamond
        };

        private IMarkerSymbol m_Symbol;

        private frmMarkerSymbolEditor(IMarkerSymbol Symbol)
            : base((ISymbol)Symbol, "点符号设置")
        {
            m_Symbol = Symbol;
            AddColorRow("btnColor", "颜色", m_Symbol.Color, c => m_Symbol.Color = c);
            // The range is 0–200 in 0.5 steps. A larger size displays clamped but is not written
            // back unless the control changes.
            AddNumberRow("numSize", "大小", m_Symbol.Size, 0, 200, v => m_Symbol.Size = v);

            ISimpleMarkerSymbol pSimple = m_Symbol as ISimpleMarkerSymbol;
            if (pSimple != null)
            {
                AddChoiceRow("cboStyle", "样式", s_StyleNames, s_Styles, pSimple.Style, v => pSimple.Style = v);
                // The outline color and width rows write their values whether or not this box is
                // checked.
                AddCheckRow("chkOutline", "显示边线", pSimple.Outline, v => pSimple.Outline = v);
                AddColorRow("btnOutlineColor", "边线颜色", pSimple.OutlineColor, c => pSimple.OutlineColor = c);
                AddNumberRow("numOutlineSize", "边线宽度", pSimple.OutlineSize, 0, 20, v => pSimple.OutlineSize = v);
            }
        }

        /// <summary>
        /// 编辑点符号: 在副本上修改, 确定时返回修改后的副本, 取消时返回原符号。
        /// </summary>
        public static IMarkerSymbol EditSymbol(IMarkerSymbol pMarkerSymbol)
        {
            IMarkerSymbol pWorkSymbol = pMarkerSymbol == null ? new SimpleMarkerSymbolClass() : CloneSymbol(pMarkerSymbol);
            using (frmMarkerSymbolEditor frm = new frmMarkerSymbolEditor(pWorkSymbol))
            {
                if (frm.ShowDialog() == DialogResult.OK) return pWorkSymbol;
            }
            // On cancel the caller's object is returned unchanged, or null if null was passed in.
            return pMarkerSymbol;
        }
    }
}
