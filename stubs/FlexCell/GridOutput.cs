// 本文件是 FlexCell 表格控件的替身 (a stand-in for the commercial FlexCell grid control),
// 为本项目 (MSRPAdvManage 的掘进进尺日报、连队地质预测日报) 编写, 只含调用方用到的成员.
// This file: loading the sheet template (own XML format), export to .xls (NPOI) and .pdf (PDFsharp),
// page setup, printing and print preview (System.Drawing.Printing). 打印、PDF 和预览共用一套分页 (A4, 按页宽缩放);
// 没有打印机时 (Mono 下常见) 页面设置和预览改用本文件里的简单窗口, 因为系统对话框要求有打印机.
//
// 模板 XML 格式 (本替身自定义, 尺寸单位为像素, 行列号与表格相同, 第 0 行/列为固定行/列):
//   <sheet rows="17" cols="18" rowHeight="22" colWidth="72" [locked=".." align=".." border=".."]>
//     <col index="0" width="0"/>                       列宽, 0 = 隐藏
//     <row index="1" height="40"/>                     行高, 0 = 隐藏
//     <range r1="5" c1="3" r2="14" c2="14" locked="false" align="center"/>   一片单元格的格式
//     <cell row="1" col="1" colspan="17" rowspan="1" text="标题" locked="true"
//           align="center" bold="true" size="16" border="false"/>          单元格文本、格式, colspan/rowspan>1 时合并
//   </sheet>
// 格式属性 (sheet/range/cell 通用): locked (true|false), align (left|center|right), bold (true|false),
// size (字号, 磅), border (打印/导出时是否画框线, 默认 true). 子元素按文档顺序应用.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace FlexCell
{
    public partial class Grid
    {
        #region 模板加载
        /// <summary>
        /// 从模板 XML 文件加载表格 (格式见文件开头)
        /// </summary>
        public bool LoadFromXML(string FileName)
        {
            try
            {
                string path = FileName;
                if (!File.Exists(path)) path = FileName.Replace('\\', Path.DirectorySeparatorChar);
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement root = doc.DocumentElement;
                if (root == null || root.Name != "sheet") return false;
                int rows = IntAttr(root, "rows", 0);
                int cols = IntAttr(root, "cols", 0);
                if (rows < 1 || cols < 1) return false;

                EndEdit(false);
                m_DefRowHeight = IntAttr(root, "rowHeight", C_DEF_ROW_HEIGHT);
                m_DefColWidth = IntAttr(root, "colWidth", C_DEF_COL_WIDTH);
                m_Cells.Clear();
                m_RowHeights.Clear();
                m_Columns.Clear();
                m_Merges.Clear();
                Cols = cols;
                Rows = rows;
                ApplyFormat(root, 0, 0, rows - 1, cols - 1);

                foreach (XmlNode node in root.ChildNodes)
                {
                    XmlElement item = node as XmlElement;
                    if (item == null) continue;
                    if (item.Name == "col")
                    {
                        Column column = Column(IntAttr(item, "index", -1));
                        if (column != null) column.Width = Math.Max(0, IntAttr(item, "width", column.Width));
                    }
                    else if (item.Name == "row")
                    {
                        int row = IntAttr(item, "index", -1);
                        if (row >= 0 && row < rows) m_RowHeights[row] = Math.Max(0, IntAttr(item, "height", m_RowHeights[row]));
                    }
                    else if (item.Name == "range")
                    {
                        ApplyFormat(item, IntAttr(item, "r1", 0), IntAttr(item, "c1", 0), IntAttr(item, "r2", 0), IntAttr(item, "c2", 0));
                    }
                    else if (item.Name == "cell")
                    {
                        int row = IntAttr(item, "row", -1);
                        int col = IntAttr(item, "col", -1);
                        Cell cell = Cell(row, col);
                        if (cell == null) continue;
                        int r2 = row + Math.Max(1, IntAttr(item, "rowspan", 1)) - 1;
                        int c2 = col + Math.Max(1, IntAttr(item, "colspan", 1)) - 1;
                        ApplyFormat(item, row, col, r2, c2);
                        if (item.HasAttribute("text")) cell.Text = item.GetAttribute("text");
                        if (r2 > row || c2 > col) MergeCells(row, col, r2, c2);
                    }
                }

                m_SelRow = 1;
                m_SelCol = 1;
                AutoScrollPosition = Point.Empty;
                UpdateLayout();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private static int IntAttr(XmlElement item, string name, int defValue)
        {
            int value;
            return int.TryParse(item.GetAttribute(name), out value) ? value : defValue;
        }
        private static bool? BoolAttr(XmlElement item, string name)
        {
            string text = item.GetAttribute(name).Trim().ToLowerInvariant();
            if (text == "true" || text == "1") return true;
            if (text == "false" || text == "0") return false;
            return null;
        }
        /// <summary>
        /// 把元素上的格式属性应用到一片单元格
        /// </summary>
        private void ApplyFormat(XmlElement item, int r1, int c1, int r2, int c2)
        {
            bool? locked = BoolAttr(item, "locked");
            bool? bold = BoolAttr(item, "bold");
            bool? border = BoolAttr(item, "border");
            string align = item.GetAttribute("align").Trim().ToLowerInvariant();
            float size;
            bool hasSize = float.TryParse(item.GetAttribute("size"), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out size);
            for (int row = Math.Max(r1, 0); row <= Math.Min(r2, Rows - 1); row++)
            {
                for (int col = Math.Max(c1, 0); col <= Math.Min(c2, Cols - 1); col++)
                {
                    Cell cell = m_Cells[row][col];
                    if (locked.HasValue) cell.Locked = locked.Value;
                    if (bold.HasValue) cell.Bold = bold.Value;
                    if (border.HasValue) cell.Border = border.Value;
                    if (hasSize) cell.FontSize = size;
                    if (align == "left") cell.Align = StringAlignment.Near;
                    else if (align == "center") cell.Align = StringAlignment.Center;
                    else if (align == "right") cell.Align = StringAlignment.Far;
                }
            }
        }
        #endregion

        #region 导出 Excel
        /// <summary>
        /// 导出为 Excel 97-2003 (.xls) 文件: 文本、合并区域、列宽、行高、对齐、字体和框线
        /// </summary>
        public bool ExportToExcel(string FileName, bool ExportFixedRow, bool ExportFixedCol)
        {
            try
            {
                EndEdit(true);
                int firstRow = ExportFixedRow ? 0 : 1;
                int firstCol = ExportFixedCol ? 0 : 1;
                HSSFWorkbook book = new HSSFWorkbook();
                ISheet sheet = book.CreateSheet("Sheet1");
                Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

                for (int col = firstCol; col < Cols; col++)
                {
                    int width = m_Columns[col].Width;
                    if (width <= 0) sheet.SetColumnHidden(col - firstCol, true);
                    else sheet.SetColumnWidth(col - firstCol, Math.Min(255 * 256, width * 256 / 7));
                }
                for (int row = firstRow; row < Rows; row++)
                {
                    IRow sheetRow = sheet.CreateRow(row - firstRow);
                    if (m_RowHeights[row] <= 0) sheetRow.ZeroHeight = true;
                    else sheetRow.HeightInPoints = m_RowHeights[row] * 0.75F;
                    for (int col = firstCol; col < Cols; col++)
                    {
                        MergeArea area = AreaOf(row, col);
                        Cell cell = m_Cells[area.R1][area.C1];
                        ICell sheetCell = sheetRow.CreateCell(col - firstCol);
                        sheetCell.CellStyle = ExcelStyle(book, styles, cell);
                        if (area.R1 == row && area.C1 == col && cell.Text.Length > 0) sheetCell.SetCellValue(cell.Text);
                    }
                }
                foreach (MergeArea area in m_Merges)
                {
                    if (area.R2 < firstRow || area.C2 < firstCol) continue;
                    int r1 = Math.Max(area.R1, firstRow) - firstRow, c1 = Math.Max(area.C1, firstCol) - firstCol;
                    int r2 = area.R2 - firstRow, c2 = area.C2 - firstCol;
                    if (r1 != r2 || c1 != c2) sheet.AddMergedRegion(new CellRangeAddress(r1, r2, c1, c2));
                }

                using (FileStream stream = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                {
                    book.Write(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private ICellStyle ExcelStyle(HSSFWorkbook book, Dictionary<string, ICellStyle> styles, Cell cell)
        {
            float size = cell.FontSize > 0 ? cell.FontSize : DefaultFont.SizeInPoints;
            bool filled = cell.BackColor.ToArgb() != Color.White.ToArgb() && cell.BackColor.A > 0;
            string key = cell.Align + "|" + cell.Bold + "|" + size + "|" + cell.Border + "|" + (filled ? cell.BackColor.ToArgb() : 0);
            ICellStyle style;
            if (styles.TryGetValue(key, out style)) return style;

            style = book.CreateCellStyle();
            IFont font = book.CreateFont();
            font.FontName = DefaultFont.Name;
            font.FontHeightInPoints = size;
            font.IsBold = cell.Bold;
            style.SetFont(font);
            style.Alignment = cell.Align == StringAlignment.Center ? NPOI.SS.UserModel.HorizontalAlignment.Center
                : (cell.Align == StringAlignment.Far ? NPOI.SS.UserModel.HorizontalAlignment.Right : NPOI.SS.UserModel.HorizontalAlignment.Left);
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            if (cell.Border)
            {
                style.BorderTop = style.BorderBottom = style.BorderLeft = style.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            }
            if (filled)
            {
                HSSFColor color = book.GetCustomPalette().FindSimilarColor(cell.BackColor.R, cell.BackColor.G, cell.BackColor.B);
                style.FillForegroundColor = color.Indexed;
                style.FillPattern = FillPattern.SolidForeground;
            }
            styles.Add(key, style);
            return style;
        }
        #endregion

        #region 分页与绘制 (打印和 PDF 共用, 单位: 磅)
        /// <summary>
        /// 页面上的绘制接口, 由打印 (GDI+) 和 PDF (PDFsharp) 各自实现
        /// </summary>
        private interface ISheetCanvas
        {
            void Fill(RectangleF rect, Color color);
            void Line(float x1, float y1, float x2, float y2);
            void Text(string text, RectangleF rect, Cell format, float fontScale);
        }

        /// <summary>
        /// 一页要打印的行 (第 1 行起, 表头行列不打印)
        /// </summary>
        private class PageLayout
        {
            public float Scale;      // 每像素的磅数
            public float Left, Top;
            public List<int[]> Pages = new List<int[]>();
        }

        private PageLayout ComputeLayout(float pageWidth, float pageHeight)
        {
            const float ptPerCm = 72F / 2.54F;
            PageLayout layout = new PageLayout();
            float left = m_PageSetup.LeftMargin * ptPerCm, right = m_PageSetup.RightMargin * ptPerCm;
            float top = m_PageSetup.TopMargin * ptPerCm, bottom = m_PageSetup.BottomMargin * ptPerCm;
            float availWidth = Math.Max(pageWidth - left - right, 10F);
            float availHeight = Math.Max(pageHeight - top - bottom, 10F);

            int sheetWidth = 0;
            for (int col = 1; col < Cols; col++) sheetWidth += m_Columns[col].Width;
            layout.Scale = 0.75F;
            if (sheetWidth * layout.Scale > availWidth) layout.Scale = availWidth / sheetWidth;   // 按页宽缩小
            layout.Left = left + (m_PageSetup.CenterHorizontally ? (availWidth - sheetWidth * layout.Scale) / 2 : 0F);
            layout.Top = top;

            int startRow = 1;
            float height = 0F;
            for (int row = 1; row < Rows; row++)
            {
                float rowHeight = m_RowHeights[row] * layout.Scale;
                if (height + rowHeight > availHeight && row > startRow)
                {
                    layout.Pages.Add(new int[] { startRow, row - 1 });
                    startRow = row;
                    height = 0F;
                }
                height += rowHeight;
            }
            if (startRow < Rows) layout.Pages.Add(new int[] { startRow, Rows - 1 });
            return layout;
        }

        /// <summary>
        /// 绘制一页: 先底色和文本, 再框线; 跨页的合并区域在每页内各画一段
        /// </summary>
        private void RenderPage(ISheetCanvas canvas, PageLayout layout, int pageIdx)
        {
            int firstRow = layout.Pages[pageIdx][0], lastRow = layout.Pages[pageIdx][1];
            float[] xs = new float[Cols + 1];
            xs[1] = layout.Left;
            for (int col = 1; col < Cols; col++) xs[col + 1] = xs[col] + m_Columns[col].Width * layout.Scale;
            float[] ys = new float[Rows + 1];
            ys[firstRow] = layout.Top;
            for (int row = firstRow; row <= lastRow; row++) ys[row + 1] = ys[row] + m_RowHeights[row] * layout.Scale;

            for (int pass = 0; pass < 2; pass++)
            {
                for (int row = firstRow; row <= lastRow; row++)
                {
                    for (int col = 1; col < Cols; col++)
                    {
                        MergeArea area = AreaOf(row, col);
                        int r1 = Math.Max(area.R1, firstRow), c1 = Math.Max(area.C1, 1);
                        if (row != r1 || col != c1) continue;
                        int r2 = Math.Min(area.R2, lastRow);
                        RectangleF rect = RectangleF.FromLTRB(xs[c1], ys[r1], xs[area.C2 + 1], ys[r2 + 1]);
                        if (rect.Width <= 0 || rect.Height <= 0) continue;
                        Cell cell = m_Cells[area.R1][area.C1];
                        if (pass == 0)
                        {
                            if (cell.BackColor.ToArgb() != Color.White.ToArgb() && cell.BackColor.A > 0) canvas.Fill(rect, cell.BackColor);
                            if (cell.Text.Length > 0) canvas.Text(cell.Text, rect, cell, layout.Scale / 0.75F);
                        }
                        else if (cell.Border)
                        {
                            canvas.Line(rect.Left, rect.Top, rect.Right, rect.Top);
                            canvas.Line(rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                            canvas.Line(rect.Left, rect.Top, rect.Left, rect.Bottom);
                            canvas.Line(rect.Right, rect.Top, rect.Right, rect.Bottom);
                        }
                    }
                }
            }
        }
        #endregion

        #region 导出 PDF
        /// <summary>
        /// 导出为 PDF 文件 (按页面设置分页, 中文用本机的中文字体嵌入)
        /// </summary>
        public bool ExportToPDF(string FileName)
        {
            try
            {
                EndEdit(true);
                SheetFontResolver.Register();
                float pageWidth, pageHeight;
                PaperSizeInPoints(out pageWidth, out pageHeight);
                PageLayout layout = ComputeLayout(pageWidth, pageHeight);

                using (PdfDocument document = new PdfDocument())
                {
                    Cell title = Cell(1, 1);
                    if (title != null) document.Info.Title = title.Text;
                    for (int pageIdx = 0; pageIdx < layout.Pages.Count; pageIdx++)
                    {
                        PdfPage page = document.AddPage();
                        page.Width = XUnit.FromPoint(pageWidth);
                        page.Height = XUnit.FromPoint(pageHeight);
                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        {
                            RenderPage(new PdfCanvas(gfx, DefaultFont), layout, pageIdx);
                        }
                    }
                    document.Save(FileName);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private class PdfCanvas : ISheetCanvas
        {
            private XGraphics m_Gfx;
            private Font m_BaseFont;
            private XPen m_Pen = new XPen(XColors.Black, 0.5);

            public PdfCanvas(XGraphics gfx, Font baseFont) { m_Gfx = gfx; m_BaseFont = baseFont; }

            public void Fill(RectangleF rect, Color color)
            {
                m_Gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(color.ToArgb())), rect.X, rect.Y, rect.Width, rect.Height);
            }
            public void Line(float x1, float y1, float x2, float y2)
            {
                m_Gfx.DrawLine(m_Pen, x1, y1, x2, y2);
            }
            public void Text(string text, RectangleF rect, Cell format, float fontScale)
            {
                double size = (format.FontSize > 0 ? format.FontSize : m_BaseFont.SizeInPoints) * fontScale;
                XPdfFontOptions options = new XPdfFontOptions(PdfFontEncoding.Unicode);
                XFontStyleEx style = format.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular;
                XFont font = new XFont(m_BaseFont.Name, size, style, options);
                // 文本比单元格宽时缩小字号
                double textWidth = m_Gfx.MeasureString(text, font).Width;
                if (textWidth > rect.Width - 3 && size > 4)
                {
                    size = Math.Max(4, size * 0.95 * (rect.Width - 3) / textWidth);
                    font = new XFont(m_BaseFont.Name, size, style, options);
                }
                XStringFormat stringFormat = new XStringFormat();
                stringFormat.LineAlignment = XLineAlignment.Center;
                stringFormat.Alignment = format.Align == StringAlignment.Center ? XStringAlignment.Center
                    : (format.Align == StringAlignment.Far ? XStringAlignment.Far : XStringAlignment.Near);
                m_Gfx.DrawString(text, font, XBrushes.Black, new XRect(rect.X + 1.5, rect.Y, rect.Width - 3, rect.Height), stringFormat);
            }
        }

        /// <summary>
        /// PDFsharp 的字体解析: 所有字体都映射到本机的一个中文字体 (TrueType 集合取第一个字体)
        /// </summary>
        private class SheetFontResolver : IFontResolver
        {
            private const string C_FACE_NAME = "SheetCJKFont";
            private static readonly object s_Lock = new object();
            private static byte[] s_FontData;

            public static void Register()
            {
                lock (s_Lock)
                {
                    if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new SheetFontResolver();
                }
            }
            private static IEnumerable<string> Candidates()
            {
                yield return "/usr/share/fonts/truetype/wqy/wqy-microhei.ttc";
                yield return "/usr/share/fonts/truetype/wqy/wqy-zenhei.ttc";
                yield return "/usr/share/fonts/opentype/noto/NotoSansCJK-Regular.ttc";
                yield return "/usr/share/fonts/truetype/droid/DroidSansFallbackFull.ttf";
                string winFonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                if (!string.IsNullOrEmpty(winFonts))
                {
                    yield return Path.Combine(winFonts, "simsun.ttc");
                    yield return Path.Combine(winFonts, "msyh.ttc");
                    yield return Path.Combine(winFonts, "simhei.ttf");
                }
            }
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                XStyleSimulations simulations = (bold ? XStyleSimulations.BoldSimulation : XStyleSimulations.None)
                    | (italic ? XStyleSimulations.ItalicSimulation : XStyleSimulations.None);
                return new FontResolverInfo(C_FACE_NAME, simulations);
            }
            public byte[] GetFont(string faceName)
            {
                lock (s_Lock)
                {
                    if (s_FontData != null) return s_FontData;
                    foreach (string path in Candidates())
                    {
                        if (!File.Exists(path)) continue;
                        s_FontData = FirstFontOfCollection(File.ReadAllBytes(path));
                        return s_FontData;
                    }
                    throw new FileNotFoundException("未找到可用的中文字体");
                }
            }
            /// <summary>
            /// TrueType 集合 (.ttc) 取出第一个字体, 重新排成单独的 .ttf; 不是集合时原样返回
            /// </summary>
            private static byte[] FirstFontOfCollection(byte[] data)
            {
                if (data.Length < 16 || data[0] != 't' || data[1] != 't' || data[2] != 'c' || data[3] != 'f') return data;
                int fontOffset = ReadInt32(data, 12);
                int numTables = (data[fontOffset + 4] << 8) | data[fontOffset + 5];
                int headerLength = 12 + 16 * numTables;
                int totalLength = headerLength;
                for (int idx = 0; idx < numTables; idx++)
                {
                    totalLength += (ReadInt32(data, fontOffset + 12 + 16 * idx + 12) + 3) & ~3;
                }
                byte[] font = new byte[totalLength];
                Array.Copy(data, fontOffset, font, 0, headerLength);
                int position = headerLength;
                for (int idx = 0; idx < numTables; idx++)
                {
                    int record = 12 + 16 * idx;
                    int tableOffset = ReadInt32(data, fontOffset + record + 8);
                    int tableLength = ReadInt32(data, fontOffset + record + 12);
                    Array.Copy(data, tableOffset, font, position, tableLength);
                    WriteInt32(font, record + 8, position);
                    position += (tableLength + 3) & ~3;
                }
                return font;
            }
            private static int ReadInt32(byte[] data, int pos)
            {
                return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
            }
            private static void WriteInt32(byte[] data, int pos, int value)
            {
                data[pos] = (byte)(value >> 24); data[pos + 1] = (byte)(value >> 16);
                data[pos + 2] = (byte)(value >> 8); data[pos + 3] = (byte)value;
            }
        }
        #endregion

        #region 页面设置与打印
        /// <summary>
        /// 显示页面设置对话框 (纸张方向和边距). 没有打印机时 (如 Mono 下未装打印机) 用自带的简单对话框
        /// </summary>
        public void ShowPageSetupDialog()
        {
            try
            {
                if (PrinterSettings.InstalledPrinters.Count == 0)
                {
                    ShowSimplePageSetupDialog();
                    return;
                }
                using (PageSetupDialog dialog = new PageSetupDialog())
                {
                    PageSettings settings = new PageSettings();
                    ApplyPageSettings(settings);
                    dialog.PageSettings = settings;
                    if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                    m_PageSetup.Landscape = settings.Landscape;
                    m_PageSetup.LeftMargin = HundredthInchToCm(settings.Margins.Left, m_PageSetup.LeftMargin);
                    m_PageSetup.RightMargin = HundredthInchToCm(settings.Margins.Right, m_PageSetup.RightMargin);
                    m_PageSetup.TopMargin = HundredthInchToCm(settings.Margins.Top, m_PageSetup.TopMargin);
                    m_PageSetup.BottomMargin = HundredthInchToCm(settings.Margins.Bottom, m_PageSetup.BottomMargin);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 直接打印到默认打印机
        /// </summary>
        public void Print()
        {
            try
            {
                using (PrintDocument document = CreatePrintDocument())
                {
                    document.Print();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印失败: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 打印预览. PrintPreviewDialog 需要打印机, 且 Mono 的预览不处理横向纸张,
        /// 所以在 Mono 下或没有打印机时用自带的预览窗口 (与 PDF 同样分页)
        /// </summary>
        public void PrintPreview()
        {
            try
            {
                if (Type.GetType("Mono.Runtime") != null || PrinterSettings.InstalledPrinters.Count == 0)
                {
                    ShowSimplePreview();
                    return;
                }
                using (PrintDocument document = CreatePrintDocument())
                using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                {
                    dialog.Document = document;
                    dialog.Size = new Size(1000, 720);
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    dialog.ShowDialog(FindForm());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印预览失败: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// A4 纸的大小 (磅), 横向时宽高互换
        /// </summary>
        private void PaperSizeInPoints(out float width, out float height)
        {
            width = 595.28F;
            height = 841.89F;
            if (m_PageSetup.Landscape) { float tmp = width; width = height; height = tmp; }
        }
        private void ShowSimplePreview()
        {
            EndEdit(true);
            float pageWidth, pageHeight;
            PaperSizeInPoints(out pageWidth, out pageHeight);
            PageLayout layout = ComputeLayout(pageWidth, pageHeight);
            List<Bitmap> pages = new List<Bitmap>();
            try
            {
                for (int pageIdx = 0; pageIdx < layout.Pages.Count; pageIdx++)
                {
                    Bitmap page = new Bitmap((int)(pageWidth * 96F / 72F), (int)(pageHeight * 96F / 72F));
                    page.SetResolution(96F, 96F);
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        // 位图上以像素单位加缩放画 (libgdiplus 在位图上用 Point 单位时文字位置不对)
                        g.PageUnit = GraphicsUnit.Pixel;
                        g.ScaleTransform(g.DpiX / 72F, g.DpiY / 72F);
                        RenderPage(new GdiCanvas(g, DefaultFont, GraphicsUnit.Pixel), layout, pageIdx);
                    }
                    pages.Add(page);
                }

                using (Form dialog = new Form())
                {
                    dialog.Text = "打印预览";
                    Rectangle screen = Screen.PrimaryScreen.WorkingArea;
                    dialog.Size = new Size(Math.Min(screen.Width, (int)(pageWidth * 96F / 72F) + 80), Math.Min(screen.Height, (int)(pageHeight * 96F / 72F) + 100));
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    dialog.ShowInTaskbar = false;
                    Panel panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
                    PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(20, 20), BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
                    panel.Controls.Add(picture);
                    ToolStrip bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                    ToolStripButton btnPrint = new ToolStripButton("打印");
                    ToolStripButton btnPrev = new ToolStripButton("上一页");
                    ToolStripButton btnNext = new ToolStripButton("下一页");
                    ToolStripLabel lblPage = new ToolStripLabel();
                    ToolStripButton btnClose = new ToolStripButton("关闭");
                    bar.Items.AddRange(new ToolStripItem[] { btnPrint, new ToolStripSeparator(), btnPrev, btnNext, lblPage, new ToolStripSeparator(), btnClose });
                    dialog.Controls.Add(panel);
                    dialog.Controls.Add(bar);

                    int curPage = 0;
                    MethodInvoker showPage = delegate
                    {
                        picture.Image = pages.Count > 0 ? pages[curPage] : null;
                        lblPage.Text = string.Format("第 {0} / {1} 页", pages.Count > 0 ? curPage + 1 : 0, pages.Count);
                        btnPrev.Enabled = curPage > 0;
                        btnNext.Enabled = curPage < pages.Count - 1;
                    };
                    btnPrev.Click += delegate { curPage--; showPage(); };
                    btnNext.Click += delegate { curPage++; showPage(); };
                    btnPrint.Click += delegate { Print(); };
                    btnClose.Click += delegate { dialog.Close(); };
                    showPage();
                    dialog.ShowDialog(FindForm());
                }
            }
            finally
            {
                foreach (Bitmap page in pages) page.Dispose();
            }
        }
        private void ShowSimplePageSetupDialog()
        {
            using (Form dialog = new Form())
            {
                dialog.Text = "页面设置";
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MaximizeBox = false;
                dialog.MinimizeBox = false;
                dialog.ShowInTaskbar = false;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ClientSize = new Size(330, 200);

                RadioButton rbPortrait = new RadioButton { Text = "纵向", Location = new Point(20, 15), AutoSize = true, Checked = !m_PageSetup.Landscape };
                RadioButton rbLandscape = new RadioButton { Text = "横向", Location = new Point(120, 15), AutoSize = true, Checked = m_PageSetup.Landscape };
                CheckBox chkCenter = new CheckBox { Text = "水平居中", Location = new Point(220, 15), AutoSize = true, Checked = m_PageSetup.CenterHorizontally };
                dialog.Controls.AddRange(new Control[] { rbPortrait, rbLandscape, chkCenter });
                string[] names = { "上边距(厘米)", "下边距(厘米)", "左边距(厘米)", "右边距(厘米)" };
                float[] values = { m_PageSetup.TopMargin, m_PageSetup.BottomMargin, m_PageSetup.LeftMargin, m_PageSetup.RightMargin };
                NumericUpDown[] editors = new NumericUpDown[4];
                for (int idx = 0; idx < 4; idx++)
                {
                    int x = 20 + (idx % 2) * 155, y = 55 + (idx / 2) * 45;
                    dialog.Controls.Add(new Label { Text = names[idx], Location = new Point(x, y + 3), AutoSize = true });
                    editors[idx] = new NumericUpDown { Location = new Point(x + 85, y), Width = 55, DecimalPlaces = 2, Increment = 0.1M, Maximum = 10M };
                    editors[idx].Value = Math.Max(0M, Math.Min(10M, (decimal)values[idx]));
                    dialog.Controls.Add(editors[idx]);
                }
                Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(150, 160) };
                Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(240, 160) };
                dialog.Controls.AddRange(new Control[] { btnOK, btnCancel });
                dialog.AcceptButton = btnOK;
                dialog.CancelButton = btnCancel;

                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                m_PageSetup.Landscape = rbLandscape.Checked;
                m_PageSetup.CenterHorizontally = chkCenter.Checked;
                m_PageSetup.TopMargin = (float)editors[0].Value;
                m_PageSetup.BottomMargin = (float)editors[1].Value;
                m_PageSetup.LeftMargin = (float)editors[2].Value;
                m_PageSetup.RightMargin = (float)editors[3].Value;
            }
        }
        private void ApplyPageSettings(PageSettings settings)
        {
            if (PrinterSettings.InstalledPrinters.Count == 0) settings.PaperSize = new System.Drawing.Printing.PaperSize("A4", 827, 1169);
            settings.Landscape = m_PageSetup.Landscape;
            settings.Margins = new Margins(CmToHundredthInch(m_PageSetup.LeftMargin), CmToHundredthInch(m_PageSetup.RightMargin),
                CmToHundredthInch(m_PageSetup.TopMargin), CmToHundredthInch(m_PageSetup.BottomMargin));
        }
        private static int CmToHundredthInch(float cm)
        {
            return (int)Math.Round(cm / 2.54F * 100F);
        }
        /// <summary>
        /// 对话框返回的边距换回厘米; 没有改动时保留原值, 免得来回换算产生误差
        /// </summary>
        private static float HundredthInchToCm(int hundredths, float oldCm)
        {
            return hundredths == CmToHundredthInch(oldCm) ? oldCm : (float)Math.Round(hundredths * 2.54 / 100.0, 2);
        }
        private PrintDocument CreatePrintDocument()
        {
            EndEdit(true);
            PrintDocument document = new PrintDocument();
            Cell title = Cell(1, 1);
            document.DocumentName = (title != null && title.Text.Length > 0) ? title.Text : Name;
            ApplyPageSettings(document.DefaultPageSettings);

            PageLayout layout = null;
            int pageIdx = 0;
            document.BeginPrint += delegate { layout = null; pageIdx = 0; };
            document.PrintPage += delegate (object sender, PrintPageEventArgs e)
            {
                Graphics g = e.Graphics;
                g.PageUnit = GraphicsUnit.Point;
                if (layout == null)
                {
                    // Mono 给的 PageBounds 不随横向互换宽高
                    float pageWidth = e.PageBounds.Width * 0.72F, pageHeight = e.PageBounds.Height * 0.72F;
                    if (e.PageSettings.Landscape != (pageWidth > pageHeight)) { float tmp = pageWidth; pageWidth = pageHeight; pageHeight = tmp; }
                    layout = ComputeLayout(pageWidth, pageHeight);
                }
                if (!document.OriginAtMargins && (e.PageSettings.HardMarginX != 0 || e.PageSettings.HardMarginY != 0))
                {
                    g.TranslateTransform(-e.PageSettings.HardMarginX * 0.72F, -e.PageSettings.HardMarginY * 0.72F);
                }
                if (layout.Pages.Count > 0) RenderPage(new GdiCanvas(g, DefaultFont, GraphicsUnit.Point), layout, pageIdx);
                pageIdx++;
                e.HasMorePages = pageIdx < layout.Pages.Count;
            };
            return document;
        }

        private class GdiCanvas : ISheetCanvas
        {
            private Graphics m_Graphics;
            private Font m_BaseFont;

            private GraphicsUnit m_FontUnit;

            /// <summary>
            /// 世界单位为磅的 Graphics; fontUnit 为 Point (打印) 或 Pixel (已按 dpi/72 缩放的位图)
            /// </summary>
            public GdiCanvas(Graphics graphics, Font baseFont, GraphicsUnit fontUnit)
            {
                m_Graphics = graphics;
                m_BaseFont = baseFont;
                m_FontUnit = fontUnit;
            }

            public void Fill(RectangleF rect, Color color)
            {
                using (SolidBrush brush = new SolidBrush(color)) m_Graphics.FillRectangle(brush, rect);
            }
            public void Line(float x1, float y1, float x2, float y2)
            {
                using (Pen pen = new Pen(Color.Black, 0.5F)) m_Graphics.DrawLine(pen, x1, y1, x2, y2);
            }
            public void Text(string text, RectangleF rect, Cell format, float fontScale)
            {
                float size = (format.FontSize > 0 ? format.FontSize : m_BaseFont.SizeInPoints) * fontScale;
                FontStyle style = format.Bold ? FontStyle.Bold : FontStyle.Regular;
                Font font = new Font(m_BaseFont.FontFamily, size, style, m_FontUnit);
                try
                {
                    // 文本比单元格宽时缩小字号
                    float textWidth = m_Graphics.MeasureString(text, font).Width;
                    if (textWidth > rect.Width - 3F && size > 4F)
                    {
                        size = Math.Max(4F, size * 0.95F * (rect.Width - 3F) / textWidth);
                        font.Dispose();
                        font = new Font(m_BaseFont.FontFamily, size, style, m_FontUnit);
                    }
                    using (StringFormat stringFormat = new StringFormat())
                    {
                        stringFormat.Alignment = format.Align;
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                        RectangleF textRect = new RectangleF(rect.X + 1.5F, rect.Y, rect.Width - 3F, rect.Height);
                        m_Graphics.DrawString(text, font, Brushes.Black, textRect, stringFormat);
                    }
                }
                finally
                {
                    font.Dispose();
                }
            }
        }
        #endregion
    }
}
