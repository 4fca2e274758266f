/*
 * Converts ArcObjects symbols to byte arrays and back, draws approximate GDI+ previews of text,
 * fill, line and marker symbols, converts colors between the two libraries, and does small
 * geometry and raster lookups. A symbol is stored as the bytes from SaveSymbolToBlob plus the name
 * from GetSymbolRealTypeNameByObject, and LoadSymbolFromBlob needs both to build an empty instance
 * of that type and load the bytes into it. Previewing runs from DrawSymbolToPic into DrawSymbol,
 * which picks the text, fill, line or marker painter by interface; these share CreateLinePen,
 * DrawMarker and ToSystemColor and turn point sizes into pixels with the graphics DPI. Two static
 * fields are shared: a tag marking bitmaps made here and a cached preview font family.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 地图操作的公共方法: 符号的保存/读取/预览, 注记线, 栅格取值。
    /// </summary>
    public class MSRPAOMapUtil
    {
        /// <summary>
        /// 预览图片的标记, 用来识别并释放本类生成的旧图片
        /// </summary>
        private static readonly object s_PreviewTag = new object();

        #region 符号的保存与读取
        /// <summary>
        /// 取符号对象的实际类型名称 (如 "SimpleLineSymbolClass"), 与 LoadSymbolFromBlob 配对使用。
        /// 从渲染器或符号库得到的符号是 COM 包装对象, 其类型名不是符号类名, 所以按符号接口判断。
        /// </summary>
        public static string GetSymbolRealTypeNameByObject(ISymbol pSymbol)
        {
            // A null symbol gives an empty name, which LoadSymbolFromBlob rejects.
            if (pSymbol == null) return string.Empty;
            // Checks run in this order and the first interface that matches decides the name.
            if (pSymbol is ITextSymbol) return "TextSymbolClass";
            if (pSymbol is ISimpleFillSymbol) return "SimpleFillSymbolClass";
            if (pSymbol is ICartographicLineSymbol) return "CartographicLineSymbolClass";
            if (pSymbol is ISimpleLineSymbol) return "SimpleLineSymbolClass";
            if (pSymbol is IArrowMarkerSymbol) return "ArrowMarkerSymbolClass";
            if (pSymbol is ISimpleMarkerSymbol) return "SimpleMarkerSymbolClass";
            // Symbols matching none of the listed interfaces fall back to the runtime type name,
            // which FindSymbolType must still be able to resolve.
            return pSymbol.GetType().Name;
        }

        /// <summary>
        /// 把符号保存为字节数组 (经由 IPersistStream 写入内存 Blob 流)。
        /// </summary>
        /// <returns>符号为空或不能持久化时返回 null</returns>
        public static byte[] SaveSymbolToBlob(ISymbol pSymbol)
        {
            // Null input also ends up here, because "as" on null yields null.
            IPersistStream pPersist = pSymbol as IPersistStream;
            if (pPersist == null) return null;

            IMemoryBlobStream pBlobStream = new MemoryBlobStreamClass();
            // The second argument 0 asks the symbol not to clear its dirty flag while saving.
            pPersist.Save(pBlobStream, 0);
            object pData;
            ((IMemoryBlobStreamVariant)pBlobStream).ExportToVariant(out pData);
            // The exported variant holds the stream contents as a byte array.
            return (byte[])pData;
        }

        /// <summary>
        /// 由字节数组和类型名称读回符号。
        /// </summary>
        /// <param name="SymbolBlob">SaveSymbolToBlob 得到的字节数组</param>
        /// <param name="SymbolTypeName">GetSymbolRealTypeNameByObject 得到的类型名称</param>
        /// <returns>符号对象; 数据为空、类型未知或数据损坏时返回 null</returns>
        public static object LoadSymbolFromBlob(byte[] SymbolBlob, string SymbolTypeName)
        {
            // An empty array or type name returns null before any COM object is created.
            if (SymbolBlob == null || SymbolBlob.Length == 0 || string.IsNullOrEmpty(SymbolTypeName)) return null;
            // Every failure (type creation, stream import or a Load rejecting damaged bytes) is
            // caught below and reported as null.
            try
            {
                // The name must resolve to a concrete symbol type that also supports
                // IPersistStream; otherwise there is nothing to load into.
                Type SymbolType = FindSymbolType(SymbolTypeName);
                if (SymbolType == null) return null;

                // A default instance is created first, and Load then overwrites its properties
                // with the saved state.
                object pSymbol = Activator.CreateInstance(SymbolType);
                IMemoryBlobStream pBlobStream = new MemoryBlobStreamClass();
                ((IMemoryBlobStreamVariant)pBlobStream).ImportFromVariant(SymbolBlob);
                ((IPersistStream)pSymbol).Load(pBlobStream);
                return pSymbol;
            }
            catch (Exception)
            {
                // Callers see only null, with no detail of which step failed.
                return null;
            }
        }

        /// <summary>
        /// 按名称找符号类型 (可带或不带 "Class" 后缀)
        /// </summary>
        private static Type FindSymbolType(string SymbolTypeName)
        {
            // Types are looked up only in the assembly and namespace where ISymbol is declared, so
            // a name from another library is not found.
            string NameSpace = typeof(ISymbol).Namespace + ".";
            // The exact name is tried first; the "Class" suffix is appended only when that lookup
            // finds nothing, so "SimpleLineSymbolClass" and "SimpleLineSymbol" can both be given.
            Type SymbolType = typeof(ISymbol).Assembly.GetType(NameSpace + SymbolTypeName, false);
            if (SymbolType == null) SymbolType = typeof(ISymbol).Assembly.GetType(NameSpace + SymbolTypeName + "Class", false);
            // Abstract types are rejected because Activator.CreateInstance cannot construct them.
            if (SymbolType == null || SymbolType.IsAbstract) return null;
            // Both interfaces are required: ISymbol so the result is a symbol, IPersistStream so
            // LoadSymbolFromBlob can cast and load it.
            if (!typeof(ISymbol).IsAssignableFrom(SymbolType) || !typeof(IPersistStream).IsAssignableFrom(SymbolType)) return null;
            return SymbolType;
        }
        #endregion

        #region 符号预览
        /// <summary>
        /// 在图片框中画出符号的样例: 线画一段水平线 (带线饰箭头), 点画在中间, 面画一个矩形, 文本按字号和颜色写出。
        /// </summary>
        public static void DrawSymbolToPic(PictureBox pic, ISymbol pSymbol)
        {
            // With no picture box or symbol the current image is left unchanged.
            if (pic == null || pSymbol == null) return;

            // A box not yet laid out reports size 0, so a 120 by 30 pixel bitmap is used instead.
            int Width = pic.ClientSize.Width > 0 ? pic.ClientSize.Width : 120;
            int Height = pic.ClientSize.Height > 0 ? pic.ClientSize.Height : 30;
            Bitmap Bmp = new Bitmap(Width, Height);
            // The tag lets a later call recognise this bitmap as its own and dispose it.
            Bmp.Tag = s_PreviewTag;
            using (Graphics g = Graphics.FromImage(Bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // A transparent or semi-transparent back color is replaced by white so the bitmap
                // gets an opaque background.
                g.Clear(pic.BackColor.A == 255 ? pic.BackColor : Color.White);
                DrawSymbol(g, new Rectangle(0, 0, Width, Height), pSymbol);
            }

            // The new image is assigned before the old one is disposed, so the box never shows a
            // disposed bitmap; images set by other code carry no tag and are left alone.
            Image OldImage = pic.Image;
            pic.Image = Bmp;
            if (OldImage != null && OldImage.Tag == s_PreviewTag) OldImage.Dispose();
        }

        /// <summary>
        /// 在指定矩形内画符号样例
        /// </summary>
        public static void DrawSymbol(Graphics g, Rectangle rect, ISymbol pSymbol)
        {
            // Symbol sizes are in points (1/72 inch); at 96 DPI one point is 96 / 72 = 1.333
            // pixels.
            float PxPerPt = g.DpiX / 72f;
            // Text is tested first, then fill, line and marker; a symbol matching none is not
            // drawn.
            if (pSymbol is ITextSymbol)
                DrawTextSample(g, rect, (ITextSymbol)pSymbol, PxPerPt);
            else if (pSymbol is IFillSymbol)
                DrawFillSample(g, rect, (IFillSymbol)pSymbol, PxPerPt);
            else if (pSymbol is ILineSymbol)
                DrawLineSample(g, rect, (ILineSymbol)pSymbol, PxPerPt);
            else if (pSymbol is IMarkerSymbol)
            {
                // The marker may fill the smaller side less 4 pixels, never under 4: a 120 by 30
                // rectangle gives 26.
                float MaxSize = Math.Max(4, Math.Min(rect.Width, rect.Height) - 4);
                PointF Center = new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
                DrawMarker(g, Center, (IMarkerSymbol)pSymbol, 0, MaxSize, PxPerPt, false);
            }
        }

        /// <summary>
        /// The line is inset 8 pixels at each end, and its pen is at most a third of the height (10
        /// pixels for height 30).
        /// </summary>
        private static void DrawLineSample(Graphics g, Rectangle rect, ILineSymbol pLineSymbol, float PxPerPt)
        {
            float y = rect.Top + rect.Height / 2f;
            float x1 = rect.Left + 8, x2 = rect.Right - 8;

            ILineProperties pLineProp = pLineSymbol as ILineProperties;
            ILineDecoration pDecoration = pLineProp == null ? null : pLineProp.LineDecoration;
            // Without ILineProperties the decoration is null, so OnTop only matters for symbols
            // that have one.
            bool OnTop = pLineProp == null || pLineProp.DecorationOnTop;

            // Decorations drawn before the line end up under it; otherwise they are painted last
            // and lie on top.
            if (!OnTop) DrawDecoration(g, pDecoration, x1, x2, y, rect, PxPerPt);
            using (Pen LinePen = CreateLinePen(pLineSymbol, PxPerPt, rect.Height / 3f))
            {
                if (LinePen != null) g.DrawLine(LinePen, x1, y, x2, y);
            }
            if (OnTop) DrawDecoration(g, pDecoration, x1, x2, y, rect, PxPerPt);
        }

        /// <summary>
        /// 在水平线 (x1..x2, y) 上画线饰: 每个位置画一个点符号, Rotate 时沿线方向
        /// </summary>
        private static void DrawDecoration(Graphics g, ILineDecoration pDecoration, float x1, float x2, float y, Rectangle rect, float PxPerPt)
        {
            // A line symbol without a decoration draws nothing extra.
            if (pDecoration == null) return;
            // Decoration markers may use the full height less 4 pixels, not the smaller side as in
            // DrawSymbol.
            float MaxSize = Math.Max(4, rect.Height - 4);
            for (int i = 0; i < pDecoration.ElementCount; i++)
            {
                ISimpleLineDecorationElement pElement = pDecoration.get_Element(i) as ISimpleLineDecorationElement;
                // Only simple decoration elements with a marker are drawn; other element kinds are
                // skipped.
                if (pElement == null || pElement.MarkerSymbol == null) continue;
                for (int j = 0; j < pElement.PositionCount; j++)
                {
                    // Positions are fractions of the line length clamped to 0..1; with x1 = 8 and
                    // x2 = 112, position 0.5 draws at x = 60.
                    float Pos = (float)Math.Max(0, Math.Min(1, pElement.get_Position(j)));
                    // FlipFirst flips only the first position and FlipAll flips all; XOR makes
                    // both together leave the first unflipped. With FlipFirst alone and positions
                    // {0, 1}, the arrow at 0 turns 180 degrees and points back.
                    bool Flip = pElement.FlipAll ^ (pElement.FlipFirst && j == 0);
                    // When Rotate is off the flip flags have no effect and every marker keeps
                    // angle 0.
                    float Angle = pElement.Rotate ? (Flip ? 180 : 0) : 0;
                    DrawMarker(g, new PointF(x1 + (x2 - x1) * Pos, y), pElement.MarkerSymbol, Angle, MaxSize, PxPerPt, true);
                }
            }
        }

        /// <summary>
        /// 画点符号。AtTip 为真时箭头的尖端落在 Center 上 (线饰), 否则图形居中。
        /// </summary>
        private static void DrawMarker(Graphics g, PointF Center, IMarkerSymbol pMarker, float Angle, float MaxSize, float PxPerPt, bool AtTip)
        {
            // Point size becomes pixels and is clamped to [2, MaxSize]; an 8 pt marker at 96 DPI
            // is 10.67 pixels.
            float Size = Math.Max(2, Math.Min((float)pMarker.Size * PxPerPt, MaxSize));
            Color FillColor = ToSystemColor(pMarker.Color);

            // The transform changes below are undone in finally, including the early return for
            // arrows, so later drawing on g is not shifted or rotated.
            GraphicsState State = g.Save();
            g.TranslateTransform(Center.X, Center.Y);
            g.RotateTransform(Angle - (float)pMarker.Angle); // 屏幕 y 向下, 地图角度逆时针
            try
            {
                float h = Size / 2;
                // The arrow points along +x before rotation; its length is Size and its base is
                // 0.8 × Size wide.
                if (pMarker is IArrowMarkerSymbol)
                {
                    // Centred, the tip sits at +h and the base at -h; as a decoration the tip sits
                    // exactly on the line position.
                    float TipX = AtTip ? 0 : h;
                    PointF[] Arrow = { new PointF(TipX, 0), new PointF(TipX - Size, -Size * 0.4f), new PointF(TipX - Size, Size * 0.4f) };
                    using (Brush b = new SolidBrush(FillColor)) g.FillPolygon(b, Arrow);
                    return;
                }

                ISimpleMarkerSymbol pSimple = pMarker as ISimpleMarkerSymbol;
                // Markers that are neither arrows nor simple markers are drawn as circles.
                esriSimpleMarkerStyle Style = pSimple == null ? esriSimpleMarkerStyle.esriSMSCircle : pSimple.Style;
                bool HasOutline = pSimple != null && pSimple.Outline && pSimple.OutlineSize > 0;
                Color OutlineColor = HasOutline ? ToSystemColor(pSimple.OutlineColor) : FillColor;
                // The outline is at least 1 pixel and at most a quarter of the marker size, so it
                // cannot swallow the fill.
                float OutlineWidth = HasOutline ? Math.Max(1, Math.Min((float)pSimple.OutlineSize * PxPerPt, Size / 4)) : 0;

                using (Brush b = new SolidBrush(FillColor))
                using (Pen OutlinePen = new Pen(OutlineColor, OutlineWidth))
                {
                    // Shapes are drawn around the origin, which the transform has moved to the
                    // marker centre.
                    switch (Style)
                    {
                        case esriSimpleMarkerStyle.esriSMSSquare:
                            g.FillRectangle(b, -h, -h, Size, Size);
                            if (HasOutline) g.DrawRectangle(OutlinePen, -h, -h, Size, Size);
                            break;
                        case esriSimpleMarkerStyle.esriSMSDiamond:
                            PointF[] Diamond = { new PointF(0, -h), new PointF(h, 0), new PointF(0, h), new PointF(-h, 0) };
                            g.FillPolygon(b, Diamond);
                            if (HasOutline) g.DrawPolygon(OutlinePen, Diamond);
                            break;
                        case esriSimpleMarkerStyle.esriSMSCross:
                        case esriSimpleMarkerStyle.esriSMSX:
                            // An X is the cross turned a further 45 degrees.
                            if (Style == esriSimpleMarkerStyle.esriSMSX) g.RotateTransform(45);
                            float LineWidth = Math.Max(1, Size / 6);
                            // The outline is a wider stroke in the outline color drawn first; the
                            // fill-colored stroke over it leaves OutlineWidth visible on each
                            // side.
                            if (HasOutline)
                            {
                                using (Pen p = new Pen(OutlineColor, LineWidth + 2 * OutlineWidth))
                                {
                                    g.DrawLine(p, -h, 0, h, 0);
                                    g.DrawLine(p, 0, -h, 0, h);
                                }
                            }
                            using (Pen p = new Pen(FillColor, LineWidth))
                            {
                                g.DrawLine(p, -h, 0, h, 0);
                                g.DrawLine(p, 0, -h, 0, h);
                            }
                            break;
                        default:
                            // Circle and every other style not listed above are drawn as a circle.
                            g.FillEllipse(b, -h, -h, Size, Size);
                            if (HasOutline) g.DrawEllipse(OutlinePen, -h, -h, Size, Size);
                            break;
                    }
                }
            }
            finally
            {
                g.Restore(State);
            }
        }

        /// <summary>
        /// The outline pen is at most a quarter of the height, and the sample box is inset 4 pixels
        /// left and right and 3 top and bottom.
        /// </summary>
        private static void DrawFillSample(Graphics g, Rectangle rect, IFillSymbol pFill, float PxPerPt)
        {
            ILineSymbol pOutline = pFill.Outline;
            float OutlineWidth = 0;
            // CreateLinePen gives null for a null line style or zero width, and then no outline is
            // drawn.
            Pen OutlinePen = pOutline == null ? null : CreateLinePen(pOutline, PxPerPt, rect.Height / 4f);
            if (OutlinePen != null) OutlineWidth = OutlinePen.Width;

            RectangleF Box = new RectangleF(rect.Left + 4, rect.Top + 3, rect.Width - 8, rect.Height - 6);
            // Fill symbols other than simple fills are previewed as a solid fill of their color.
            esriSimpleFillStyle Style = pFill is ISimpleFillSymbol ? ((ISimpleFillSymbol)pFill).Style : esriSimpleFillStyle.esriSFSSolid;
            Color FillColor = ToSystemColor(pFill.Color);
            Brush FillBrush = null;
            switch (Style)
            {
                case esriSimpleFillStyle.esriSFSNull: break;
                // Hatch styles use a transparent background so the picture background shows
                // between the lines.
                case esriSimpleFillStyle.esriSFSHorizontal: FillBrush = new HatchBrush(HatchStyle.Horizontal, FillColor, Color.Transparent); break;
                case esriSimpleFillStyle.esriSFSVertical: FillBrush = new HatchBrush(HatchStyle.Vertical, FillColor, Color.Transparent); break;
                case esriSimpleFillStyle.esriSFSForwardDiagonal: FillBrush = new HatchBrush(HatchStyle.ForwardDiagonal, FillColor, Color.Transparent); break;
                case esriSimpleFillStyle.esriSFSBackwardDiagonal: FillBrush = new HatchBrush(HatchStyle.BackwardDiagonal, FillColor, Color.Transparent); break;
                case esriSimpleFillStyle.esriSFSCross: FillBrush = new HatchBrush(HatchStyle.Cross, FillColor, Color.Transparent); break;
                case esriSimpleFillStyle.esriSFSDiagonalCross: FillBrush = new HatchBrush(HatchStyle.DiagonalCross, FillColor, Color.Transparent); break;
                // Solid and any style not listed fall back to a solid brush.
                default: FillBrush = new SolidBrush(FillColor); break;
            }
            if (FillBrush != null)
            {
                g.FillRectangle(FillBrush, Box);
                FillBrush.Dispose();
            }
            if (OutlinePen != null)
            {
                // 外廓线画在矩形内侧
                float Half = OutlineWidth / 2;
                // With a 2 pixel outline the rectangle moves in 1 pixel and shrinks by 2, so the
                // stroke stays inside Box; width and height never drop below 1.
                g.DrawRectangle(OutlinePen, Box.Left + Half, Box.Top + Half, Math.Max(1, Box.Width - OutlineWidth), Math.Max(1, Box.Height - OutlineWidth));
                OutlinePen.Dispose();
            }
        }

        /// <summary>
        /// Only size, color and horizontal alignment come from the symbol; the font face is the
        /// preview family and the style is always regular.
        /// </summary>
        private static void DrawTextSample(Graphics g, Rectangle rect, ITextSymbol pText, float PxPerPt)
        {
            // An empty symbol text is replaced by a fixed sample string.
            string Text = string.IsNullOrEmpty(pText.Text) ? "AaBbYyZz" : pText.Text;
            // The largest allowed size is three quarters of the height in points: height 30 at 96
            // DPI gives 22.5 / 1.333 = 16.9 pt.
            float MaxPt = Math.Max(4, rect.Height * 0.75f / PxPerPt);
            // The symbol size is clamped to [4, MaxPt], so tiny or huge text still gives a
            // readable sample.
            float SizePt = Math.Max(4, Math.Min((float)pText.Size, MaxPt));
            using (Font TextFont = new Font(GetPreviewFontFamily(), SizePt, FontStyle.Regular, GraphicsUnit.Point))
            using (Brush b = new SolidBrush(ToSystemColor(pText.Color)))
            using (StringFormat Format = new StringFormat())
            {
                switch (pText.HorizontalAlignment)
                {
                    case esriTextHorizontalAlignment.esriTHALeft: Format.Alignment = StringAlignment.Near; break;
                    case esriTextHorizontalAlignment.esriTHARight: Format.Alignment = StringAlignment.Far; break;
                    // Alignments other than left and right, including centre and full, are
                    // centred.
                    default: Format.Alignment = StringAlignment.Center; break;
                }
                Format.LineAlignment = StringAlignment.Center;
                // NoWrap keeps the sample on one line; text wider than the rectangle is cut at its
                // edge.
                Format.FormatFlags = StringFormatFlags.NoWrap;
                g.DrawString(Text, TextFont, b, new RectangleF(rect.Left + 4, rect.Top, rect.Width - 8, rect.Height), Format);
            }
        }

        /// <summary>
        /// 按线符号生成画笔 (宽度不超过 MaxWidth 像素); 空线样式返回 null
        /// </summary>
        private static Pen CreateLinePen(ILineSymbol pLineSymbol, float PxPerPt, float MaxWidth)
        {
            // Both callers check for null, because a null pen means the line is not drawn.
            ISimpleLineSymbol pSimple = pLineSymbol as ISimpleLineSymbol;
            if (pSimple != null && pSimple.Style == esriSimpleLineStyle.esriSLSNull) return null;
            // A width of zero or less is treated like the null style.
            if (pLineSymbol.Width <= 0) return null;

            // Width in pixels is clamped to [1, MaxWidth], and MaxWidth itself is raised to 1 if
            // smaller, so a very small preview still gets a 1 pixel pen.
            float Width = Math.Max(1, Math.Min((float)pLineSymbol.Width * PxPerPt, Math.Max(1, MaxWidth)));
            Pen LinePen = new Pen(ToSystemColor(pLineSymbol.Color), Width);
            if (pSimple != null)
            {
                // Solid and styles not listed keep the pen's default solid dash style.
                switch (pSimple.Style)
                {
                    case esriSimpleLineStyle.esriSLSDash: LinePen.DashStyle = DashStyle.Dash; break;
                    case esriSimpleLineStyle.esriSLSDot: LinePen.DashStyle = DashStyle.Dot; break;
                    case esriSimpleLineStyle.esriSLSDashDot: LinePen.DashStyle = DashStyle.DashDot; break;
                    case esriSimpleLineStyle.esriSLSDashDotDot: LinePen.DashStyle = DashStyle.DashDotDot; break;
                }
            }
            ICartographicLineSymbol pCarto = pLineSymbol as ICartographicLineSymbol;
            if (pCarto != null)
            {
                // Butt caps and any cap not listed become flat caps.
                LineCap Cap = pCarto.Cap == esriLineCapStyle.esriLCSRound ? LineCap.Round
                    : pCarto.Cap == esriLineCapStyle.esriLCSSquare ? LineCap.Square : LineCap.Flat;
                LinePen.StartCap = LinePen.EndCap = Cap;
                // Round joins and any join not listed become round joins.
                LinePen.LineJoin = pCarto.Join == esriLineJoinStyle.esriLJSMitre ? LineJoin.Miter
                    : pCarto.Join == esriLineJoinStyle.esriLJSBevel ? LineJoin.Bevel : LineJoin.Round;
            }
            return LinePen;
        }

        /// <summary>
        /// Cached after the first lookup so the installed font families are scanned only once.
        /// </summary>
        private static FontFamily s_PreviewFontFamily;

        /// <summary>
        /// 预览用字体: 优先选能显示中文的字体
        /// </summary>
        private static FontFamily GetPreviewFontFamily()
        {
            // Later calls reuse the family found the first time, even if fonts are installed
            // meanwhile.
            if (s_PreviewFontFamily != null) return s_PreviewFontFamily;
            string[] Candidates = { "Microsoft YaHei", "SimSun", "宋体", "WenQuanYi Micro Hei", "Noto Sans CJK SC", "Droid Sans Fallback" };
            // Candidates are tried in array order, so the earliest one installed wins regardless
            // of its place in FontFamily.Families.
            foreach (string Name in Candidates)
            {
                foreach (FontFamily Family in FontFamily.Families)
                {
                    if (string.Equals(Family.Name, Name, StringComparison.OrdinalIgnoreCase))
                    {
                        s_PreviewFontFamily = Family;
                        return Family;
                    }
                }
            }
            // When no candidate is installed, the generic sans-serif family is cached and used.
            s_PreviewFontFamily = FontFamily.GenericSansSerif;
            return s_PreviewFontFamily;
        }
        #endregion

        #region 颜色转换
        /// <summary>
        /// ArcObjects 颜色转为 System.Drawing 颜色 (空为黑色)
        /// </summary>
        public static Color ToSystemColor(IColor pColor)
        {
            if (pColor == null) return Color.Black;
            IRgbColor pRgb = pColor as IRgbColor;
            // The result is always opaque, since no alpha is taken from the ArcObjects color.
            if (pRgb != null) return Color.FromArgb(pRgb.Red, pRgb.Green, pRgb.Blue);
            // The packed RGB value keeps red in the low byte, green in the next and blue in the
            // third; 0x0000FF gives pure red.
            int Rgb = pColor.RGB;
            return Color.FromArgb(Rgb & 0xFF, (Rgb >> 8) & 0xFF, (Rgb >> 16) & 0xFF);
        }

        /// <summary>
        /// System.Drawing 颜色转为 ArcObjects RGB 颜色
        /// </summary>
        public static IRgbColor ToRgbColor(Color SysColor)
        {
            // Only R, G and B are copied; the alpha of SysColor is dropped.
            IRgbColor pRgb = new RgbColorClass();
            pRgb.Red = SysColor.R;
            pRgb.Green = SysColor.G;
            pRgb.Blue = SysColor.B;
            return pRgb;
        }
        #endregion

        #region 几何与栅格
        /// <summary>
        /// 工作面名称的注记线: 以线的终点 (掘进的迎头) 为中心的一段水平短线, 长度为线长的 1/5 (至少 1 个地图单位)。
        /// 文本图元沿这段线注记, 名称水平地写在迎头处。
        /// </summary>
        public static IPolyline GetTextLabelLine(IPolyline pLine)
        {
            // An empty polyline, not null, is returned for missing or empty input, so callers can
            // use the result without a null check.
            IPolyline pLabelLine = new PolylineClass();
            if (pLine == null || pLine.IsEmpty) return pLabelLine;

            // Only the end point and the length of the input are used; its shape and direction do
            // not matter.
            IPoint pHead = pLine.ToPoint;
            double HalfLength = Math.Max(pLine.Length / 5, 1.0) / 2;
            IPoint pFrom = new PointClass();
            pFrom.PutCoords(pHead.X - HalfLength, pHead.Y);
            IPoint pTo = new PointClass();
            pTo.PutCoords(pHead.X + HalfLength, pHead.Y);
            pLabelLine.FromPoint = pFrom;
            pLabelLine.ToPoint = pTo;
            return pLabelLine;
        }

        /// <summary>
        /// 取栅格图层在指定点的值 (第一波段所在像元的值); 点在栅格外或无数据时返回 0。
        /// </summary>
        public static double GetZFromRasterLayer(IRasterLayer pRasterLayer, IPoint pPoint)
        {
            // Zero is also the answer for every invalid input, so callers cannot tell it from a
            // real cell value of 0.
            if (pRasterLayer == null || pPoint == null || pPoint.IsEmpty) return 0;
            IRaster2 pRaster = pRasterLayer.Raster as IRaster2;
            if (pRaster == null) return 0;

            // Map coordinates become pixel column and row; points outside the raster give indexes
            // outside 0..Width-1 or 0..Height-1, which are rejected next.
            int Column = pRaster.ToPixelColumn(pPoint.X), Row = pRaster.ToPixelRow(pPoint.Y);
            IRasterProps pProps = (IRasterProps)pRaster;
            if (Column < 0 || Row < 0 || Column >= pProps.Width || Row >= pProps.Height) return 0;
            // Band index 0 is the first band; a NoData cell gives null.
            object Value = pRaster.GetPixelValue(0, Column, Row);
            if (Value == null || Value is DBNull) return 0;
            // Cell values of any numeric pixel type are widened to double.
            return Convert.ToDouble(Value);
        }
        #endregion
    }
}
