/*
 * Turns the visible columns and rows of a DataGridView into either an .xls workbook built with
 * NPOI or a paged print preview. Both paths share GetVisibleColumns, GetHeaderText and
 * GetCellText, so column order follows DisplayIndex and cell text matches what the grid displays.
 * PreviewReport builds a GridReportPrinter, which copies all texts up front. It then shows the
 * standard preview when a printer is valid, or else A4 bitmaps. The printer keeps paging state
 * that BeginPrint resets, PrintPage advances and EndPrint releases; RenderPageImages drives those
 * same handlers by hand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace IXVOTEC.MSRP.CommonLib.SimpleReport
{
    /// <summary>
    /// 简单报表：把表格（DataGridView）的可见列导出为 Excel 文件或打印预览
    /// </summary>
    public static class SimpleReport
    {
        #region 属性
        // Excel 列宽上限（1/256 字符）
        private const int C_MAX_XLS_COLUMN_WIDTH = 255 * 256;
        // 标题行、表头行在工作表中的行号
        private const int C_XLS_TITLE_ROWIDX = 0;
        /// <summary>
        /// Data rows start right after the header, at sheet row 2, so every row index in the sheet
        /// is one more than the header's.
        /// </summary>
        private const int C_XLS_HEADER_ROWIDX = 1;
        #endregion

        #region 导出
        /// <summary>
        /// 导出表格到 Excel 文件（*.xls），先让用户选择文件
        /// </summary>
        /// <param name="Grid">表格</param>
        /// <param name="Title">报表标题</param>
        public static void ExportReport(DataGridView Grid, string Title)
        {
            // A null grid returns at once, with no dialog and no message.
            if (Grid == null) { return; }
            try
            {
                SaveFileDialog theSaveDialog = new SaveFileDialog();
                theSaveDialog.CheckFileExists = false;
                theSaveDialog.OverwritePrompt = true;
                theSaveDialog.AddExtension = true;
                theSaveDialog.DefaultExt = "xls";
                theSaveDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                theSaveDialog.Filter = "Excel文件(*.xls)|*.xls";
                theSaveDialog.FilterIndex = 1;
                // The suggested name is the sanitized title, a hyphen and the current date as
                // yyyy-MM-dd. An empty title falls back to 报表 inside GetSafeFileName.
                theSaveDialog.FileName = GetSafeFileName(Title) + "-" + DateTime.Now.ToString("yyyy-MM-dd");
                theSaveDialog.Title = "导出" + Title;
                // Cancelling ends the export with no file written and no message shown.
                if (theSaveDialog.ShowDialog() != DialogResult.OK) { return; }

                SaveReportToXls(Grid, Title, theSaveDialog.FileName);
                MessageBox.Show("恭喜，数据导出成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception Err)
            {
                // Any exception from the dialog or from SaveReportToXls is logged and shown to the
                // user, and nothing is rethrown to the caller.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
                MessageBox.Show("数据导出失败：" + Err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 把表格写入 Excel 文件（*.xls）：第一行标题，第二行可见列的列标题，其后每行数据的显示值
        /// </summary>
        /// <param name="Grid">表格</param>
        /// <param name="Title">报表标题</param>
        /// <param name="FileName">文件全路径</param>
        public static void SaveReportToXls(DataGridView Grid, string Title, string FileName)
        {
            // The column list is taken once, so header cells, widths, style lists and data cells
            // all share the same colIdx order.
            List<DataGridViewColumn> visibleCols = GetVisibleColumns(Grid);

            HSSFWorkbook theWorkbook = new HSSFWorkbook();
            // CreateSafeSheetName adapts the title to Excel's sheet-name rules on length and
            // forbidden characters. A null or empty title uses Sheet1.
            ISheet theSheet = theWorkbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(string.IsNullOrEmpty(Title) ? "Sheet1" : Title));

            //标题
            IFont titleFont = theWorkbook.CreateFont();
            titleFont.FontHeightInPoints = 14;
            titleFont.IsBold = true;
            ICellStyle titleStyle = theWorkbook.CreateCellStyle();
            titleStyle.SetFont(titleFont);
            titleStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            titleStyle.VerticalAlignment = VerticalAlignment.Center;

            IRow titleRow = theSheet.CreateRow(C_XLS_TITLE_ROWIDX);
            titleRow.HeightInPoints = 24;
            titleRow.CreateCell(0).SetCellValue(Title ?? "");
            titleRow.GetCell(0).CellStyle = titleStyle;
            // The title is merged across all visible columns only when there are two or more. For
            // example, three columns merge cells 0 to 2. With zero columns the range would be 0 to
            // -1.
            if (visibleCols.Count > 1)
            {
                theSheet.AddMergedRegion(new CellRangeAddress(C_XLS_TITLE_ROWIDX, C_XLS_TITLE_ROWIDX, 0, visibleCols.Count - 1));
            }

            //列标题
            IFont headerFont = theWorkbook.CreateFont();
            headerFont.IsBold = true;
            ICellStyle headerStyle = CreateBorderStyle(theWorkbook);
            headerStyle.SetFont(headerFont);
            headerStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            headerStyle.WrapText = true;

            IRow headerRow = theSheet.CreateRow(C_XLS_HEADER_ROWIDX);
            for (int colIdx = 0; colIdx < visibleCols.Count; colIdx++)
            {
                ICell headerCell = headerRow.CreateCell(colIdx);
                headerCell.SetCellValue(GetHeaderText(visibleCols[colIdx]));
                headerCell.CellStyle = headerStyle;
                // Column width is set while the header is written, because GetXlsColumnWidth needs
                // the header text of that same column.
                theSheet.SetColumnWidth(colIdx, GetXlsColumnWidth(visibleCols[colIdx]));
            }

            //每列一个数据样式：对齐方式与数字格式取自列的默认样式
            IDataFormat theDataFormat = theWorkbook.CreateDataFormat();
            // Styles are created once per column, not once per cell, because the .xls format
            // limits how many cell styles a workbook may hold. The three lists are all indexed by
            // colIdx.
            List<ICellStyle> textStyles = new List<ICellStyle>();
            List<ICellStyle> numberStyles = new List<ICellStyle>();
            List<bool> numberFormatValid = new List<bool>();
            foreach (DataGridViewColumn curCol in visibleCols)
            {
                ICellStyle textStyle = CreateBorderStyle(theWorkbook);
                textStyle.Alignment = GetXlsAlignment(curCol.InheritedStyle.Alignment);
                textStyles.Add(textStyle);

                string netFormat = curCol.InheritedStyle.Format;
                // A null or empty format counts as valid, so plain numbers still go in as numeric
                // cells, keeping the default General format.
                bool formatValid = IsXlsNumberFormat(netFormat);
                ICellStyle numberStyle = CreateBorderStyle(theWorkbook);
                numberStyle.Alignment = GetXlsAlignment(curCol.InheritedStyle.Alignment);
                // Only formats made of 0 # . , % pass the check. #,##0.00 is copied into Excel as
                // is. N2 or C fail, and numbers in such columns are written as the grid's
                // formatted text instead.
                if (formatValid && !string.IsNullOrEmpty(netFormat))
                {
                    numberStyle.DataFormat = theDataFormat.GetFormat(netFormat);
                }
                numberStyles.Add(numberStyle);
                numberFormatValid.Add(formatValid);
            }

            //数据
            int xlsRowIdx = C_XLS_HEADER_ROWIDX + 1;
            foreach (DataGridViewRow curRow in Grid.Rows)
            {
                // The uncommitted new-row placeholder and hidden rows are skipped. xlsRowIdx only
                // advances for rows actually written, so the sheet has no blank gaps.
                if (curRow.IsNewRow || !curRow.Visible) { continue; }

                IRow dataRow = theSheet.CreateRow(xlsRowIdx);
                for (int colIdx = 0; colIdx < visibleCols.Count; colIdx++)
                {
                    // visibleCols[colIdx].Index maps the sheet column back to the grid's own
                    // column position, which can differ from display order after the user reorders
                    // columns.
                    DataGridViewCell curCell = curRow.Cells[visibleCols[colIdx].Index];
                    ICell dataCell = dataRow.CreateCell(colIdx);
                    object cellValue = curCell.Value;
                    // Boxed numbers become real numeric cells that Excel can sum and sort.
                    // Everything else, including DBNull, dates, booleans and numbers in columns
                    // with unusable formats, goes through GetCellText as text.
                    if (IsNumber(cellValue) && numberFormatValid[colIdx])
                    {
                        dataCell.SetCellValue(Convert.ToDouble(cellValue));
                        dataCell.CellStyle = numberStyles[colIdx];
                    }
                    else
                    {
                        dataCell.SetCellValue(GetCellText(curCell));
                        dataCell.CellStyle = textStyles[colIdx];
                    }
                }
                xlsRowIdx++;
            }

            // FileMode.Create replaces an existing file. The save dialog has already asked the
            // user before allowing an overwrite.
            using (FileStream theStream = new FileStream(FileName, FileMode.Create, FileAccess.Write))
            {
                theWorkbook.Write(theStream);
            }
            // Close is called after Write, once the stream has been disposed.
            theWorkbook.Close();
        }
        #endregion

        #region 打印预览
        /// <summary>
        /// 打印预览表格：标题、可见列的列标题和每行数据的显示值，超出一页时分页
        /// </summary>
        /// <param name="Grid">表格</param>
        /// <param name="Title">报表标题</param>
        public static void PreviewReport(DataGridView Grid, string Title)
        {
            // A null grid returns at once, with no preview and no message.
            if (Grid == null) { return; }
            try
            {
                GridReportPrinter thePrinter = new GridReportPrinter(Grid, Title);
                // The document is disposed when the preview closes. Its BeginPrint, PrintPage and
                // EndPrint handlers point at thePrinter for as long as the document lives.
                using (PrintDocument theDocument = thePrinter.CreateDocument())
                {
                    if (theDocument.PrinterSettings.IsValid)
                    {
                        using (PrintPreviewDialog thePreviewDialog = new PrintPreviewDialog())
                        {
                            thePreviewDialog.Document = theDocument;
                            thePreviewDialog.Text = "打印预览 - " + Title;
                            thePreviewDialog.UseAntiAlias = true;
                            thePreviewDialog.StartPosition = FormStartPosition.CenterScreen;
                            thePreviewDialog.ClientSize = new Size(800, 600);
                            // The preview dialog runs BeginPrint, PrintPage and EndPrint to build
                            // its pages. Printing from inside the preview runs them again, which
                            // is why BeginPrint resets the row and page counters.
                            thePreviewDialog.ShowDialog();
                        }
                    }
                    else
                    {
                        //没有安装打印机时 PrintPreviewDialog 无法生成预览（Mono 下连纸张大小都取不到），
                        //改为按 A4 纸把各页画成图片预览
                        List<Bitmap> pageImages = thePrinter.RenderPageImages();
                        using (frmReportPreview thePreviewForm = new frmReportPreview(pageImages, Title))
                        {
                            thePreviewForm.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
                MessageBox.Show("打印预览失败：" + Err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 按显示顺序取得表格的可见列
        /// </summary>
        internal static List<DataGridViewColumn> GetVisibleColumns(DataGridView Grid)
        {
            // Hidden columns are left out entirely, so they never appear in the workbook or the
            // printout.
            List<DataGridViewColumn> visibleCols = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn curCol in Grid.Columns)
            {
                if (curCol.Visible) { visibleCols.Add(curCol); }
            }
            // Sorting by DisplayIndex puts a column the user dragged to the front first, even when
            // its Index is larger. Within one grid DisplayIndex values are distinct, so the
            // unstable List.Sort still gives a fixed order.
            visibleCols.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            return visibleCols;
        }
        /// <summary>
        /// 列标题文字，未设置时取列名
        /// </summary>
        internal static string GetHeaderText(DataGridViewColumn Column)
        {
            // When the header text is empty, the column name is used; a null name gives an empty
            // string.
            if (!string.IsNullOrEmpty(Column.HeaderText)) { return Column.HeaderText; }
            return Column.Name ?? "";
        }
        /// <summary>
        /// 单元格的显示文字：按列的格式（DefaultCellStyle.Format）格式化后的值，勾选框显示为 是/否
        /// </summary>
        internal static string GetCellText(DataGridViewCell Cell)
        {
            try
            {
                object cellValue = Cell.Value;
                // Null and DBNull give empty text before FormattedValue is read, so empty cells
                // never reach the formatting code.
                if (cellValue == null || cellValue == DBNull.Value) { return ""; }

                // FormattedValue applies the cell's inherited style and any CellFormatting
                // handlers, so the text matches the screen. If reading it throws, the catch below
                // formats the raw value instead.
                object formattedValue = Cell.FormattedValue;
                if (formattedValue is bool) { return ((bool)formattedValue) ? "是" : "否"; }
                // Check box cells report either bool or CheckState. Only Checked maps to 是, so an
                // Indeterminate box shows 否.
                if (formattedValue is CheckState) { return ((CheckState)formattedValue) == CheckState.Checked ? "是" : "否"; }
                if (formattedValue is string) { return (string)formattedValue; }
                // Image cells contribute no text.
                if (formattedValue is Image) { return ""; }
                // Any other formatted type falls back to formatting the raw value with the
                // inherited style's format string.
                return FormatValue(cellValue, Cell.InheritedStyle.Format);
            }
            catch (Exception)
            {
                // The fallback reads the column's DefaultCellStyle.Format directly, ignoring row
                // and cell styles. A cell with no owning column is formatted with an empty format,
                // which means plain ToString.
                return FormatValue(Cell.Value, Cell.OwningColumn == null ? "" : Cell.OwningColumn.DefaultCellStyle.Format);
            }
        }
        /// <summary>
        /// 按格式串格式化一个值
        /// </summary>
        private static string FormatValue(object Value, string Format)
        {
            if (Value == null || Value == DBNull.Value) { return ""; }
            IFormattable formattableValue = Value as IFormattable;
            if (formattableValue != null && !string.IsNullOrEmpty(Format))
            {
                // The null provider means the current culture is used. For example, 1234.5 with
                // format #,##0.00 gives 1,234.50 under an English culture.
                return formattableValue.ToString(Format, null);
            }
            // Values that do not implement IFormattable, or any value with an empty format, use
            // plain ToString.
            return Value.ToString();
        }
        /// <summary>
        /// 是否数值
        /// </summary>
        private static bool IsNumber(object Value)
        {
            // Only boxed numeric types count here. Numeric text such as the string 12 stays text
            // in the workbook.
            return Value is double || Value is float || Value is decimal
                || Value is int || Value is long || Value is short || Value is byte
                || Value is uint || Value is ulong || Value is ushort || Value is sbyte;
        }
        /// <summary>
        /// 格式串能否直接用作 Excel 数字格式（空串、或只含 0 # . , % 的格式）
        /// </summary>
        private static bool IsXlsNumberFormat(string Format)
        {
            if (string.IsNullOrEmpty(Format)) { return true; }
            foreach (char ch in Format)
            {
                // A single disallowed character rejects the whole format. For example, 0.00% and
                // #,##0 pass, while 0.0E+00 fails on the E.
                if ("0#.,%".IndexOf(ch) < 0) { return false; }
            }
            return true;
        }
        /// <summary>
        /// 带细边框的单元格样式
        /// </summary>
        private static ICellStyle CreateBorderStyle(HSSFWorkbook Workbook)
        {
            // Each call returns a new style object, so setting alignment, font or format on one
            // column's style never changes another's.
            ICellStyle theStyle = Workbook.CreateCellStyle();
            theStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            theStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            theStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            theStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            theStyle.VerticalAlignment = VerticalAlignment.Center;
            return theStyle;
        }
        /// <summary>
        /// 表格的对齐方式换成 Excel 的水平对齐方式
        /// </summary>
        private static NPOI.SS.UserModel.HorizontalAlignment GetXlsAlignment(DataGridViewContentAlignment Alignment)
        {
            // Only the horizontal part of the grid alignment is kept. NotSet and all Left values
            // become Left.
            switch (Alignment)
            {
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    return NPOI.SS.UserModel.HorizontalAlignment.Right;
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    return NPOI.SS.UserModel.HorizontalAlignment.Center;
                default:
                    return NPOI.SS.UserModel.HorizontalAlignment.Left;
            }
        }
        /// <summary>
        /// Excel 列宽（1/256 字符）：按表格列宽（约 7 像素一个字符），不小于列标题宽度
        /// </summary>
        private static int GetXlsColumnWidth(DataGridViewColumn Column)
        {
            // A grid column about 7 pixels per character wide gives Width/7+1 characters. For
            // example, a 100-pixel column gives 15. A header of four Chinese characters needs
            // 2+4*2 = 10, so the width stays 15, that is 15*256 = 3840 units.
            int charCount = Column.Width / 7 + 1;
            int headerCharCount = 2;
            foreach (char ch in GetHeaderText(Column))
            {
                // Characters above 0xFF count as two character widths, and the starting value of 2
                // adds a little margin around the header.
                headerCharCount += (ch > 0xFF) ? 2 : 1;
            }
            if (charCount < headerCharCount) { charCount = headerCharCount; }
            // The result is capped at 255 characters, which is Excel's largest column width.
            return Math.Min(C_MAX_XLS_COLUMN_WIDTH, charCount * 256);
        }
        /// <summary>
        /// 去掉文件名中的非法字符
        /// </summary>
        private static string GetSafeFileName(string Name)
        {
            if (string.IsNullOrEmpty(Name)) { return "报表"; }
            foreach (char ch in Path.GetInvalidFileNameChars())
            {
                // Each character not allowed in a file name becomes an underscore; for example,
                // a/b becomes a_b.
                Name = Name.Replace(ch, '_');
            }
            return Name;
        }
        #endregion
    }

    /// <summary>
    /// 表格打印：按页绘制标题、列标题和数据行
    /// </summary>
    internal class GridReportPrinter
    {
        #region 属性
        // 页边距（1/100 英寸）
        private const int C_PAGE_MARGIN = 50;
        // A4 纸宽、高（1/100 英寸）
        private const int C_A4_WIDTH = 827;
        /// <summary>
        /// RenderPageImages swaps these two sizes for landscape, so a landscape page there is 1169
        /// wide and 827 high.
        /// </summary>
        private const int C_A4_HEIGHT = 1169;
        // 图片预览的最多页数
        private const int C_MAX_PREVIEW_PAGES = 1000;
        // 单元格文字的左右留白
        private const float C_CELL_PADDING = 3f;

        // 报表标题
        private string m_Title = "";
        // 列标题
        private List<string> m_HeaderTexts = new List<string>();
        // 列宽（表格像素）
        private List<int> m_ColWidths = new List<int>();
        // 列的水平对齐
        private List<StringAlignment> m_ColAlignments = new List<StringAlignment>();
        // 每行各列的显示文字
        private List<string[]> m_RowTexts = new List<string[]>();
        // 字体族
        private System.Drawing.FontFamily m_FontFamily = null;
        // 是否横向打印（由 CreateDocument 按表格宽度决定）
        private bool m_Landscape = false;

        // 打印状态：下一行的索引与当前页号
        private int m_NextRowIdx = 0;
        /// <summary>
        /// These two counters are shared by the three print handlers. BeginPrint sets both to zero
        /// and PrintPage advances both, so one instance can be printed or previewed again and
        /// again, but only one run at a time.
        /// </summary>
        private int m_PageNo = 0;
        // 打印用字体
        private Font m_TitleFont = null;
        private Font m_HeaderFont = null;
        /// <summary>
        /// The fonts exist only between BeginPrint and EndPrint, so PrintPage must run inside that
        /// pair of calls.
        /// </summary>
        private Font m_CellFont = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数：取出表格可见列的标题、宽度和各行的显示文字
        /// </summary>
        /// <param name="Grid">表格</param>
        /// <param name="Title">报表标题</param>
        public GridReportPrinter(DataGridView Grid, string Title)
        {
            // The grid's contents are copied into these lists now, so editing the grid afterwards
            // does not change a preview that has already been built.
            m_Title = Title ?? "";
            m_FontFamily = Grid.Font.FontFamily;

            List<DataGridViewColumn> visibleCols = SimpleReport.GetVisibleColumns(Grid);
            foreach (DataGridViewColumn curCol in visibleCols)
            {
                m_HeaderTexts.Add(SimpleReport.GetHeaderText(curCol));
                // Columns narrower than 20 pixels are widened to 20, so very narrow columns still
                // get a cell that can be drawn.
                m_ColWidths.Add(Math.Max(20, curCol.Width));
                m_ColAlignments.Add(GetAlignment(curCol));
            }
            foreach (DataGridViewRow curRow in Grid.Rows)
            {
                if (curRow.IsNewRow || !curRow.Visible) { continue; }
                // Each row array holds one entry per visible column, in the same order as
                // m_HeaderTexts, m_ColWidths and m_ColAlignments.
                string[] rowTexts = new string[visibleCols.Count];
                for (int colIdx = 0; colIdx < visibleCols.Count; colIdx++)
                {
                    rowTexts[colIdx] = SimpleReport.GetCellText(curRow.Cells[visibleCols[colIdx].Index]);
                }
                m_RowTexts.Add(rowTexts);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 创建打印文档：表格宽于纵向页面时横向打印
        /// </summary>
        public PrintDocument CreateDocument()
        {
            PrintDocument theDocument = new PrintDocument();
            theDocument.DocumentName = m_Title;
            // Margins of 50 on all sides give half an inch of space around the printed area.
            theDocument.DefaultPageSettings.Margins = new Margins(C_PAGE_MARGIN, C_PAGE_MARGIN, C_PAGE_MARGIN, C_PAGE_MARGIN);

            //纸张宽度：有打印机时取其纸张，否则按 A4
            int paperWidth = C_A4_WIDTH;
            try
            {
                if (theDocument.PrinterSettings.IsValid)
                {
                    System.Drawing.Printing.PaperSize thePaperSize = theDocument.DefaultPageSettings.PaperSize;
                    // The shorter side of the paper is taken, so the test below always compares
                    // against the portrait width, whatever orientation the printer's paper size
                    // reports.
                    paperWidth = Math.Min(thePaperSize.Width, thePaperSize.Height);
                }
            }
            catch (Exception)
            { }
            int totalWidth = 0;
            foreach (int colWidth in m_ColWidths) { totalWidth += colWidth; }
            // Column widths in screen pixels are compared directly with hundredths of an inch. For
            // example, on A4 the printable portrait width is 827-100 = 727, so columns totalling
            // 800 switch to landscape.
            m_Landscape = totalWidth > paperWidth - 2 * C_PAGE_MARGIN;
            theDocument.DefaultPageSettings.Landscape = m_Landscape;

            // Attaching the handlers here means the standard preview and a real print both go
            // through the same paging code.
            theDocument.BeginPrint += Document_BeginPrint;
            theDocument.PrintPage += Document_PrintPage;
            theDocument.EndPrint += Document_EndPrint;
            return theDocument;
        }
        /// <summary>
        /// 不经打印机，按 A4 纸（方向同 CreateDocument 所定）把各页画成图片（1/100 英寸一个像素）
        /// </summary>
        /// <returns>各页图片</returns>
        public List<Bitmap> RenderPageImages()
        {
            // When m_Landscape is true, page width and height are swapped. A landscape page here
            // gives a margin area of 1069 by 627.
            int pageWidth = m_Landscape ? C_A4_HEIGHT : C_A4_WIDTH;
            int pageHeight = m_Landscape ? C_A4_WIDTH : C_A4_HEIGHT;
            Rectangle pageBounds = new Rectangle(0, 0, pageWidth, pageHeight);
            Rectangle marginBounds = new Rectangle(C_PAGE_MARGIN, C_PAGE_MARGIN, pageWidth - 2 * C_PAGE_MARGIN, pageHeight - 2 * C_PAGE_MARGIN);

            List<Bitmap> pageImages = new List<Bitmap>();
            // The handlers are called directly, with this as the sender, to reuse the printing
            // code without any printer.
            Document_BeginPrint(this, new PrintEventArgs());
            try
            {
                bool hasMorePages = true;
                // Rendering stops after 1000 images even if PrintPage still reports more pages,
                // which bounds the memory used by bitmaps.
                while (hasMorePages && pageImages.Count < C_MAX_PREVIEW_PAGES)
                {
                    Bitmap pageImage = new Bitmap(pageWidth, pageHeight);
                    // At 100 dpi one pixel equals one hundredth of an inch, the same unit the
                    // margins and A4 sizes use.
                    pageImage.SetResolution(100f, 100f);
                    using (Graphics g = Graphics.FromImage(pageImage))
                    {
                        g.Clear(Color.White);
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        // PageSettings is passed as null; PrintPage only reads Graphics and
                        // MarginBounds and sets HasMorePages.
                        PrintPageEventArgs e = new PrintPageEventArgs(g, marginBounds, pageBounds, null);
                        Document_PrintPage(this, e);
                        hasMorePages = e.HasMorePages;
                    }
                    pageImages.Add(pageImage);
                }
            }
            finally
            {
                // EndPrint runs in finally, so the fonts are disposed even when rendering a page
                // throws.
                Document_EndPrint(this, new PrintEventArgs());
            }
            return pageImages;
        }
        /// <summary>
        /// 列的水平对齐
        /// </summary>
        private static StringAlignment GetAlignment(DataGridViewColumn Column)
        {
            // Check box columns are always centred, whatever alignment their style sets.
            if (Column is DataGridViewCheckBoxColumn) { return StringAlignment.Center; }
            switch (Column.InheritedStyle.Alignment)
            {
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    return StringAlignment.Far;
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    return StringAlignment.Center;
                default:
                    return StringAlignment.Near;
            }
        }
        /// <summary>
        /// 在矩形内绘制一格文字和边框
        /// </summary>
        private static void DrawCell(Graphics g, string Text, Font TextFont, RectangleF CellRect, StringAlignment Alignment, bool Wrap)
        {
            using (StringFormat theFormat = new StringFormat())
            {
                theFormat.Alignment = Alignment;
                theFormat.LineAlignment = StringAlignment.Center;
                theFormat.Trimming = StringTrimming.EllipsisCharacter;
                // Text that is too long is cut with an ellipsis. Data rows pass Wrap as false so
                // each keeps one line at a fixed row height; headers pass true and get as much
                // height as their text needs.
                if (!Wrap) { theFormat.FormatFlags = StringFormatFlags.NoWrap; }

                RectangleF textRect = new RectangleF(CellRect.X + C_CELL_PADDING, CellRect.Y + 1,
                    Math.Max(1f, CellRect.Width - 2 * C_CELL_PADDING), Math.Max(1f, CellRect.Height - 2));
                g.DrawString(Text ?? "", TextFont, Brushes.Black, textRect, theFormat);
            }
            // The border is drawn after the text, and neighbouring cells share their edges,
            // because each cell starts where the previous one ended.
            g.DrawRectangle(Pens.Black, CellRect.X, CellRect.Y, CellRect.Width, CellRect.Height);
        }
        #endregion

        #region 打印事件
        /// <summary>
        /// 开始打印：从第一行、第一页开始（预览后再打印时也从头开始）
        /// </summary>
        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            m_NextRowIdx = 0;
            m_PageNo = 0;
            // The old fonts are disposed before new ones are created, so repeated BeginPrint calls
            // do not pile up font handles.
            DisposeFonts();
            m_TitleFont = new Font(m_FontFamily, 14f, FontStyle.Bold);
            m_HeaderFont = new Font(m_FontFamily, 9f, FontStyle.Bold);
            m_CellFont = new Font(m_FontFamily, 9f, FontStyle.Regular);
        }
        /// <summary>
        /// 打印一页
        /// </summary>
        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                Rectangle bounds = e.MarginBounds;
                m_PageNo++;

                //列宽：宽于页面时按比例缩小，表格居中
                float totalWidth = 0;
                foreach (int colWidth in m_ColWidths) { totalWidth += colWidth; }
                // Scaling only ever shrinks. For example, 1000 units of columns in a 727-wide area
                // gives 0.727. A narrower table keeps scale 1 and is centred by tableLeft.
                float scale = (totalWidth > bounds.Width && totalWidth > 0) ? bounds.Width / totalWidth : 1f;
                float tableWidth = totalWidth * scale;
                float tableLeft = bounds.Left + (bounds.Width - tableWidth) / 2f;

                //标题
                float curY = bounds.Top;
                // The title is measured at the page width, so a long title wraps and its real
                // height moves curY down. The title repeats at the top of every page.
                SizeF titleSize = g.MeasureString(m_Title, m_TitleFont, bounds.Width);
                using (StringFormat titleFormat = new StringFormat())
                {
                    titleFormat.Alignment = StringAlignment.Center;
                    g.DrawString(m_Title, m_TitleFont, Brushes.Black, new RectangleF(bounds.Left, curY, bounds.Width, titleSize.Height), titleFormat);
                }
                curY += titleSize.Height + 8f;

                //页脚
                string footerText = "第 " + m_PageNo.ToString() + " 页";
                float footerHeight = m_CellFont.GetHeight(g) + 4f;
                using (StringFormat footerFormat = new StringFormat())
                {
                    footerFormat.Alignment = StringAlignment.Center;
                    g.DrawString(footerText, m_CellFont, Brushes.Black, new RectangleF(bounds.Left, bounds.Bottom - footerHeight, bounds.Width, footerHeight), footerFormat);
                }
                // bottomY keeps data rows 4 units above the footer, which is reserved at the
                // bottom of each page.
                float bottomY = bounds.Bottom - footerHeight - 4f;

                //列标题，文字过长时换行
                float rowHeight = m_CellFont.GetHeight(g) + 6f;
                float headerHeight = rowHeight;
                for (int colIdx = 0; colIdx < m_HeaderTexts.Count; colIdx++)
                {
                    // The header height is the tallest wrapped header across all columns. It is
                    // measured at the padded, scaled width, so it matches the text rectangle that
                    // DrawCell uses.
                    float colWidth = m_ColWidths[colIdx] * scale - 2 * C_CELL_PADDING;
                    SizeF headerSize = g.MeasureString(m_HeaderTexts[colIdx], m_HeaderFont, (int)Math.Max(1f, colWidth));
                    headerHeight = Math.Max(headerHeight, headerSize.Height + 6f);
                }
                float curX = tableLeft;
                for (int colIdx = 0; colIdx < m_HeaderTexts.Count; colIdx++)
                {
                    float colWidth = m_ColWidths[colIdx] * scale;
                    DrawCell(g, m_HeaderTexts[colIdx], m_HeaderFont, new RectangleF(curX, curY, colWidth, headerHeight), StringAlignment.Center, true);
                    curX += colWidth;
                }
                curY += headerHeight;

                //数据行：每页至少一行
                int pageRowCount = 0;
                while (m_NextRowIdx < m_RowTexts.Count)
                {
                    // A row is placed only if it fits above bottomY, except the first row on a
                    // page. That row is always drawn, so each page advances m_NextRowIdx even when
                    // the header leaves no room.
                    if (pageRowCount > 0 && curY + rowHeight > bottomY) { break; }

                    string[] rowTexts = m_RowTexts[m_NextRowIdx];
                    curX = tableLeft;
                    for (int colIdx = 0; colIdx < rowTexts.Length; colIdx++)
                    {
                        float colWidth = m_ColWidths[colIdx] * scale;
                        DrawCell(g, rowTexts[colIdx], m_CellFont, new RectangleF(curX, curY, colWidth, rowHeight), m_ColAlignments[colIdx], false);
                        curX += colWidth;
                    }
                    curY += rowHeight;
                    m_NextRowIdx++;
                    pageRowCount++;
                }
                // An empty grid prints a single page with the title, the headers and the footer,
                // because the loop never runs and HasMorePages becomes false.
                e.HasMorePages = m_NextRowIdx < m_RowTexts.Count;
            }
            catch (Exception Err)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
                // After an error, printing stops at this page instead of throwing into the print
                // system; RenderPageImages stops at the same point.
                e.HasMorePages = false;
            }
        }
        /// <summary>
        /// 打印结束：释放字体
        /// </summary>
        private void Document_EndPrint(object sender, PrintEventArgs e)
        {
            DisposeFonts();
        }
        /// <summary>
        /// 释放打印用字体
        /// </summary>
        private void DisposeFonts()
        {
            if (m_TitleFont != null) { m_TitleFont.Dispose(); m_TitleFont = null; }
            if (m_HeaderFont != null) { m_HeaderFont.Dispose(); m_HeaderFont = null; }
            // Each field is set to null after disposal, so EndPrint followed by another BeginPrint
            // does not dispose the same font twice.
            if (m_CellFont != null) { m_CellFont.Dispose(); m_CellFont = null; }
        }
        #endregion
    }
}
