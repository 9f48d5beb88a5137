/*
 * Builds the product report in three forms from the same data: an Excel workbook, a landscape
 * print preview, and a CSV file. Each form gets its rows from ObtenerProductosParaReporte using
 * the current sales-period filter, and each stops with a notice when there are no rows. The
 * columns in each form change with the data and the user: ALMACÉN appears only for a general
 * admin, SALIDAS only when the table has a numero_salidas column, and IMG only when the user asks
 * for images in Excel or print. The printed report spreads its rows over several pages. Its
 * lambdas share the row position and the rows-per-page count between page events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ClosedXML.Excel;
using Guna.UI2.WinForms;
using System.Text;

namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        /// <summary>
        /// Asks two things in this order: whether to include images, then where to save. Cancelling
        /// the save dialog returns before any workbook is built. Any exception outside the
        /// per-image block ends up in the single error box at the bottom.
        /// </summary>
        private void GenerarExcelProductos()
        {
            try
            {
                // The out value from the period filter is discarded, so only the returned filter
                // is passed on to the product query.
                DataTable dt = ObtenerProductosParaReporte(ObtenerFiltroPeriodoVentas(out _));

                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para generar el Excel.", "Aviso",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The ALMACÉN column is decided by the user's role alone. Every row then reads
                // row["almacen"].
                bool esAdmin = Sesion.UsuarioActual.EsAdminGeneral;

                DialogResult incluirImagenes = MessageBox.Show(
                    "¿Desea incluir las imágenes en el Excel?",
                    "Imágenes",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                bool conImagenes = incluirImagenes == DialogResult.Yes;

                using (SaveFileDialog sfd = new SaveFileDialog
                {
                    Filter = "Excel (*.xlsx)|*.xlsx",
                    FileName = "ReporteProductos.xlsx"
                })
                {
                    if (sfd.ShowDialog() != DialogResult.OK) return;

                    using (XLWorkbook workbook = new XLWorkbook())
                    {
                        var ws = workbook.Worksheets.Add("Productos");

                        // TÍTULO
                        ws.Cell("A1").Value = "REPORTE COMPLETO DE PRODUCTOS";
                        ws.Cell("A1").Style.Font.Bold = true;
                        ws.Cell("A1").Style.Font.FontSize = 14;
                        ws.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

                        // Row 2 echoes the text of the report type chosen in the combo box. It is
                        // blank when nothing is selected.
                        ws.Cell("A2").Value = guna2ComboBoxProductos.SelectedItem?.ToString() ?? "";
                        ws.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

                        // Row 3 stays empty as a spacer. Headers go in row 4 and data starts in
                        // row 5.
                        int fila = 4;

                        // CABECERAS
                        int col;
                        // The header order sets the column order that the data loop below must
                        // follow: IMG, ALMACÉN, the five fixed columns, then SALIDAS.
                        List<string> headers = new List<string>();
                        if (conImagenes) headers.Add("IMG");
                        if (esAdmin) headers.Add("ALMACÉN");

                        headers.Add("CLAVE SAI");
                        headers.Add("CLASE");
                        headers.Add("PRODUCTO");
                        headers.Add("UNIDAD");
                        headers.Add("STOCK MIN");

                        // SALIDAS depends on whether the query returned numero_salidas. Both the
                        // data loop and the summary check this same flag.
                        bool incluirNumeroSalidas = dt.Columns.Contains("numero_salidas");
                        if (incluirNumeroSalidas) headers.Add("SALIDAS");

                        // The teal fill covers only columns 1 to headers.Count, so its width
                        // follows the optional columns.
                        ws.Range(fila, 1, fila, headers.Count).Style.Fill.BackgroundColor = XLColor.FromArgb(0, 150, 136);
                        ws.Range(fila, 1, fila, headers.Count).Style.Font.FontColor = XLColor.White;
                        ws.Range(fila, 1, fila, headers.Count).Style.Font.Bold = true;

                        for (int i = 0; i < headers.Count; i++)
                        {
                            ws.Cell(fila, i + 1).Value = headers[i];
                            ws.Cell(fila, i + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        }

                        // fila now points at the first data row, 5, and goes up by one for each
                        // DataRow.
                        fila++;

                        // DATOS
                        foreach (DataRow row in dt.Rows)
                        {
                            col = 1;
                            // The stripe depends on the sheet row, not the data index. The first
                            // data row is 5, which is odd, so it gets light gray (245,245,245).
                            // Row 6 is white, and so on.
                            var bgColor = fila % 2 == 0 ? XLColor.White : XLColor.FromArgb(245, 245, 245);

                            if (conImagenes)
                            {
                                ws.Cell(fila, col).Style.Fill.BackgroundColor = bgColor;
                                // ruta_imagen may be a web URL or a local file path. Anything
                                // else, or an empty value, leaves the cell as "-".
                                string imagePath = row["ruta_imagen"]?.ToString();
                                bool imagenInsertada = false;

                                try
                                {
                                    // URLs are downloaded fully into memory before being added. A
                                    // local path must exist on disk. Any failure, such as a
                                    // network error or an unreadable image, is swallowed by the
                                    // empty catch and the cell falls back to "-".
                                    if (!string.IsNullOrWhiteSpace(imagePath) &&
                                        (imagePath.StartsWith("http://") || imagePath.StartsWith("https://")))
                                    {
                                        using (var wc = new System.Net.WebClient())
                                        using (var ms = new System.IO.MemoryStream(wc.DownloadData(imagePath)))
                                        {
                                            // The picture is anchored to this row's IMG cell and
                                            // resized to 25×25 pixels. The row height is not
                                            // changed, so the picture may overlap the rows below.
                                            ws.AddPicture(ms)
                                                .MoveTo(ws.Cell(fila, col))
                                                .WithSize(25, 25);
                                            imagenInsertada = true;
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(imagePath) && File.Exists(imagePath))
                                    {
                                        ws.AddPicture(imagePath)
                                            .MoveTo(ws.Cell(fila, col))
                                            .WithSize(25, 25);
                                        imagenInsertada = true;
                                    }
                                }
                                catch { }

                                // Reached when there was no path, the path was unusable, or an
                                // exception happened before the flag was set.
                                if (!imagenInsertada)
                                {
                                    ws.Cell(fila, col).Value = "-";
                                    ws.Cell(fila, col).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                                }
                                col++;
                            }

                            // SI ES ADMIN → COLUMNA ALMACÉN
                            if (esAdmin)
                            {
                                // For DBNull, ToString gives "" rather than null, so "N/A" appears
                                // only when ToString returns null.
                                ws.Cell(fila, col).Value = row["almacen"]?.ToString() ?? "N/A";
                                ws.Cell(fila, col).Style.Fill.BackgroundColor = bgColor;
                                col++;
                            }

                            // The four text columns advance col as they are written. Their order
                            // must match the header list built above.
                            ws.Cell(fila, col++).Value = row["clave_sai"]?.ToString();
                            ws.Cell(fila, col++).Value = row["clase"]?.ToString();
                            ws.Cell(fila, col++).Value = row["nombre"]?.ToString();
                            ws.Cell(fila, col++).Value = row["unidad_medida"]?.ToString();
                            // STOCK MIN is written as the numeric value from ToIntSeguro, not as
                            // text. The same helper feeds the SALIDAS cells and the SALIDAS total.
                            ws.Cell(fila, col).Value = ToIntSeguro(row["stock_minimo"]);
                            ws.Cell(fila, col).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                            col++;

                            // col is not incremented after SALIDAS because it is the last column.
                            if (incluirNumeroSalidas)
                            {
                                ws.Cell(fila, col).Value = ToIntSeguro(row["numero_salidas"]);
                                ws.Cell(fila, col).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                            }

                            // Reapplies the stripe color to the whole row, up to the last header
                            // column. This also covers the cells that were not filled one by one.
                            ws.Range(fila, 1, fila, headers.Count).Style.Fill.BackgroundColor = bgColor;
                            fila++;
                        }

                        // RESUMEN
                        int resumenFila = fila + 2;
                        // The summary starts two rows below the data, so rows fila and fila+1 stay
                        // blank. For 10 products the data covers rows 5–14, and "RESUMEN GENERAL"
                        // goes in row 17.
                        ws.Cell(resumenFila, 1).Value = "RESUMEN GENERAL";
                        // Columns A–D are merged for the summary title. The label/value pairs
                        // below use columns 1–2 and 3–4, which fit under it.
                        ws.Range(resumenFila, 1, resumenFila, 4).Merge(); ws.Cell(resumenFila, 1).Style.Fill.BackgroundColor = XLColor.FromArgb(0, 150, 136);
                        ws.Cell(resumenFila, 1).Style.Font.FontColor = XLColor.White;
                        ws.Cell(resumenFila, 1).Style.Font.Bold = true;
                        ws.Cell(resumenFila, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        resumenFila++;

                        int totalProductos = dt.Rows.Count;
                        // The total uses the same ToIntSeguro conversion as the SALIDAS cells, so
                        // the sum matches what the sheet shows.
                        int totalSalidas = incluirNumeroSalidas ? dt.AsEnumerable().Sum(r => ToIntSeguro(r["numero_salidas"])) : 0;

                        AddCellResumenExcelProductos(ws, resumenFila, 1, "📦 Total Productos", totalProductos.ToString(), XLColor.LightGray);

                        if (incluirNumeroSalidas)
                        {
                            // "#,##0" adds group separators for the current culture. For example,
                            // 12345 becomes "12,345" under a comma-grouping culture. The value is
                            // written as text.
                            AddCellResumenExcelProductos(ws, resumenFila, 3, "📤 Total Salidas", totalSalidas.ToString("#,##0"), XLColor.FromArgb(255, 182, 193));
                        }

                        // Column widths are fitted after all content is written, so they cover
                        // data and summary cells alike.
                        ws.Columns().AdjustToContents();
                        // Saving overwrites the chosen file. The success box only appears after
                        // the using block has disposed the workbook.
                        workbook.SaveAs(sfd.FileName);
                    }

                    MessageBox.Show("Excel generado correctamente.", "Éxito",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al generar Excel: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes one summary pair: a bold, centered label cell in the given color at (fila,
        /// columna), and a bold dark-gray value cell to its right. Both have medium borders.
        /// Callers must leave columna+1 free, which is why the second pair starts at column 3.
        /// </summary>
        private void AddCellResumenExcelProductos(IXLWorksheet hoja, int fila, int columna, string titulo, string valor, XLColor color)
        {
            hoja.Cell(fila, columna).Value = titulo;
            hoja.Cell(fila, columna).Style.Fill.BackgroundColor = color;
            hoja.Cell(fila, columna).Style.Font.FontColor = XLColor.Black;
            hoja.Cell(fila, columna).Style.Font.Bold = true;
            hoja.Cell(fila, columna).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            hoja.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
            hoja.Cell(fila, columna).Style.Font.FontSize = 9;
            hoja.Cell(fila, columna).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

            // The value is stored as text, so the total shows exactly as formatted by the caller.
            hoja.Cell(fila, columna + 1).Value = valor;
            hoja.Cell(fila, columna + 1).Style.Fill.BackgroundColor = XLColor.White;
            hoja.Cell(fila, columna + 1).Style.Font.Bold = true;
            hoja.Cell(fila, columna + 1).Style.Font.FontColor = XLColor.DarkGray;
            hoja.Cell(fila, columna + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            hoja.Cell(fila, columna + 1).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
            hoja.Cell(fila, columna + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
        }

        /// <summary>
        /// Builds a PrintDocument whose pages are drawn by the lambdas below and shows it in a
        /// preview dialog. The order of headers and widths is the same here, but ALMACÉN comes
        /// after STOCK MIN, unlike in the Excel sheet.
        /// </summary>
        private void ImprimirReporteProductos()
        {
            try
            {
                DataTable dt = ObtenerProductosParaReporte(ObtenerFiltroPeriodoVentas(out _));
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para imprimir.", "Aviso",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // ALMACÉN needs both the admin role and an almacen column in the data.
                bool incluirAlmacen = Sesion.UsuarioActual.EsAdminGeneral && dt.Columns.Contains("almacen");

                DialogResult incluirImagenes = MessageBox.Show(
                    "¿Desea incluir las imágenes en la impresión?",
                    "Imágenes",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                bool conImagenes = incluirImagenes == DialogResult.Yes;

                bool incluirNumeroSalidas = dt.Columns.Contains("numero_salidas");

                // DEFINIR CABECERAS DINÁMICAMENTE
                List<string> headers = new List<string>();
                if (conImagenes) headers.Add("IMG");
                headers.Add("CLAVE SAI");
                headers.Add("CLASE");
                headers.Add("PRODUCTO");
                headers.Add("UNIDAD");
                headers.Add("STOCK MIN");
                if (incluirAlmacen) headers.Add("ALMACÉN");
                if (incluirNumeroSalidas) headers.Add("SALIDAS");

                // Relative widths, kept index for index with headers. For example, with no images
                // and no almacén but with salidas, they are 12,14,35,10,10,11 and add up to 92.
                List<float> anchos = new List<float>();
                if (conImagenes) anchos.Add(6);
                anchos.AddRange(new float[] { 12f, 14f, 35f, 10f, 10f });
                if (incluirAlmacen) anchos.Add(12f);
                if (incluirNumeroSalidas) anchos.Add(11f);

                // Landscape gives the wide table more horizontal room.
                PrintDocument pd = new PrintDocument();
                pd.DefaultPageSettings.Landscape = true;

                // These locals are captured by both event lambdas and live across pages.
                // filaActual is the next row to draw, and maxFilasPagina is computed once, on the
                // first page.
                int filaActual = 0;
                int maxFilasPagina = 0;

                // Resets the shared state at the start of every print job. The preview renders the
                // document, and a later print from it runs the pages again. Without the reset,
                // that second run would start past the last row and draw no data.
                pd.BeginPrint += (s, e) =>
                {
                    filaActual = 0;
                    maxFilasPagina = 0;
                };

                // Draws one page: title, subtitle, the header row, as many data rows as fit, and a
                // footer. It then asks for another page while rows remain.
                pd.PrintPage += (s, e) =>
                {
                    int margenX = e.MarginBounds.Left;
                    int y = e.MarginBounds.Top;
                    int width = e.MarginBounds.Width;
                    int height = e.MarginBounds.Height;

                    using Font fTitle = new Font("Arial", 14, FontStyle.Bold);
                    using Font fSub = new Font("Arial", 10);
                    using Font fHeader = new Font("Arial", 7, FontStyle.Bold);
                    using Font fData = new Font("Arial", 7);
                    using Font fPie = new Font("Arial", 7, FontStyle.Italic);

                    // TÍTULO
                    e.Graphics.DrawString("REPORTE COMPLETO DE PRODUCTOS", fTitle, Brushes.DarkGray,
                        new RectangleF(margenX, y, width, 22), new StringFormat { Alignment = StringAlignment.Center });
                    // Title and subtitle take a fixed 47 units (22 + 25) above the table on every
                    // page.
                    y += 22;

                    e.Graphics.DrawString(guna2ComboBoxProductos.SelectedItem?.ToString() ?? "", fSub, Brushes.Gray,
                        new RectangleF(margenX, y, width, 18), new StringFormat { Alignment = StringAlignment.Center });
                    y += 25;

                    // CALCULAR ANCHOS
                    float total = anchos.Sum();
                    // Scales the relative widths to the page, minus 10. With the widths summing to
                    // 92 and a margin width of 1000, PRODUCTO gets 35/92 × 990 ≈ 376.6.
                    float[] colW = anchos.Select(a => (a / total) * (width - 10)).ToArray();
                    float altoFila = 20;

                    // Every page has the same margins and header layout, so the count from the
                    // first page is reused for all the others.
                    if (maxFilasPagina == 0)
                    {
                        // y cuenta desde el borde de la hoja: el área imprimible acaba en Top + Height.
                        float alturaDisponible = e.MarginBounds.Top + height - y - 60;
                        // With a margin height of 650: 650 − 47 − 60 = 543, and 543 / 20 = 27.15,
                        // which truncates to 27 data rows per page.
                        maxFilasPagina = (int)(alturaDisponible / altoFila);
                    }

                    // CABECERAS
                    float x = margenX;
                    // This is the same teal (0,150,136) used for the Excel header and summary.
                    Color headerColor = Color.FromArgb(0, 150, 136); // Teal
                    for (int i = 0; i < headers.Count; i++)
                    {
                        RectangleF cellRect = new RectangleF(x, y, colW[i], altoFila);
                        using (var brocha = new SolidBrush(headerColor)) e.Graphics.FillRectangle(brocha, cellRect);
                        e.Graphics.DrawRectangle(Pens.Black, x, y, colW[i], altoFila);
                        e.Graphics.DrawString(headers[i], fHeader, Brushes.White, cellRect, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                        x += colW[i];
                    }
                    // The header row is drawn again on each page before that page's data.
                    y += (int)altoFila;

                    // DATOS
                    int filasMostradas = 0;
                    // Continues from where the previous page stopped. The page ends when the data
                    // runs out or the row quota for the page is used up.
                    while (filaActual < dt.Rows.Count && filasMostradas < maxFilasPagina)
                    {
                        var row = dt.Rows[filaActual];
                        // Unlike the Excel sheet, the stripe follows the data index, so the first
                        // row (index 0) is white.
                        Color bgColor = filaActual % 2 == 0 ? Color.White : Color.FromArgb(245, 245, 245);

                        x = margenX;
                        int col = 0;

                        if (conImagenes)
                        {
                            RectangleF imgRect = new RectangleF(x, y, colW[col], altoFila);
                            using (var brocha = new SolidBrush(bgColor)) e.Graphics.FillRectangle(brocha, imgRect);
                            e.Graphics.DrawRectangle(Pens.Black, x, y, colW[col], altoFila);

                            // Uses the same URL-or-local-file rule as the Excel export. An empty
                            // or missing path draws "-", and an exception draws "X".
                            string imagePath = row["ruta_imagen"]?.ToString();
                            try
                            {
                                Image img = null;
                                if (!string.IsNullOrWhiteSpace(imagePath) &&
                                    (imagePath.StartsWith("http://") || imagePath.StartsWith("https://")))
                                {
                                    // Una imagen leída de un stream lo necesita abierto mientras
                                    // exista, así que se copia a un Bitmap antes de cerrarlo.
                                    using (var wc = new WebClient())
                                    using (var ms = new MemoryStream(wc.DownloadData(imagePath)))
                                    using (Image descargada = Image.FromStream(ms))
                                    {
                                        img = new Bitmap(descargada);
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(imagePath) && File.Exists(imagePath))
                                {
                                    // Image.FromFile keeps the file open until the image is
                                    // disposed, which happens in the using block below.
                                    img = Image.FromFile(imagePath);
                                }

                                // img is disposed right after drawing. A new image is loaded for
                                // each row on each page.
                                if (img != null)
                                {
                                    using (img)
                                    {
                                        float maxWidth = colW[col] - 4;
                                        float maxHeight = altoFila - 4;
                                        // Fits the image inside the cell, 2 units in from each
                                        // edge, keeping its shape. For a 200×100 image in a 40×20
                                        // cell: min(36/200, 16/100) = 0.16, so it is drawn at
                                        // 32×16, offset by 4 horizontally and 2 vertically to
                                        // center it.
                                        float ratio = Math.Min(maxWidth / img.Width, maxHeight / img.Height);
                                        float drawWidth = img.Width * ratio;
                                        float drawHeight = img.Height * ratio;
                                        e.Graphics.DrawImage(img, x + (colW[col] - drawWidth) / 2, y + (altoFila - drawHeight) / 2, drawWidth, drawHeight);
                                    }
                                }
                                else
                                {
                                    e.Graphics.DrawString("-", fData, Brushes.Gray,
                                        imgRect, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                                }
                            }
                            catch
                            {
                                e.Graphics.DrawString("X", fData, Brushes.Black,
                                    imgRect, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                            }
                            x += colW[col]; col++;
                        }

                        // FUNCIÓN LOCAL PARA DIBUJAR CELDAS
                        void DrawCell(string texto)
                        {

                            // Captures x, y, col and bgColor from the loop and moves x and col on.
                            // The calls below must therefore follow the header order exactly. The
                            // rectangles are cast to int, so fractional widths are truncated when
                            // drawing.
                            using (var brocha = new SolidBrush(bgColor)) e.Graphics.FillRectangle(brocha, new Rectangle((int)x, y, (int)colW[col], (int)altoFila));
                            e.Graphics.DrawRectangle(Pens.Black, x, y, colW[col], altoFila);
                            // Text that is too long for the column is cut with an ellipsis instead
                            // of wrapping into the next row.
                            e.Graphics.DrawString(texto, fData, Brushes.DarkGray,
                                new Rectangle((int)x + 2, y, (int)colW[col] - 4, (int)altoFila),
                                new StringFormat { Trimming = StringTrimming.EllipsisCharacter, Alignment = StringAlignment.Near });
                            x += colW[col];
                            col++;
                        }

                        // DBNull values print as empty text here because ToString is called
                        // directly on the cell.
                        DrawCell(row["clave_sai"].ToString());
                        DrawCell(row["clase"].ToString());
                        DrawCell(row["nombre"].ToString());
                        DrawCell(row["unidad_medida"].ToString());
                        DrawCell(row["stock_minimo"].ToString());
                        if (incluirAlmacen) DrawCell(row["almacen"].ToString());
                        if (incluirNumeroSalidas) DrawCell(row["numero_salidas"].ToString());

                        y += (int)altoFila;
                        filaActual++;
                        filasMostradas++;
                    }

                    // PIE DE PÁGINA
                    e.Graphics.DrawString($"Generado el {DateTime.Now:dd/MM/yyyy HH:mm} • Total: {dt.Rows.Count}", fPie, Brushes.Gray,
                        new RectangleF(margenX, y + 10, width, 15), new StringFormat { Alignment = StringAlignment.Center });

                    // The footer is drawn 10 units below the last row on every page and shows the
                    // full row count, not the page's count. Setting HasMorePages while rows remain
                    // makes the framework call PrintPage again with the shared filaActual.
                    e.HasMorePages = filaActual < dt.Rows.Count;
                };

                // The using blocks dispose the document and the preview when the dialog closes.
                using (pd)
                using (PrintPreviewDialog preview = new PrintPreviewDialog { Document = pd, Width = 1000, Height = 700 })
                {
                    // Attaches the print action to the preview before it is shown.
                    ConectarBotonImprimir(preview);
                    preview.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al imprimir reporte: " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other two exports, the query and role checks run outside the try block, so
        /// only errors from writing the file reach the error box. No image column is offered.
        /// </summary>
        private void GenerarCSVProductos()
        {
            var dt = ObtenerProductosParaReporte(ObtenerFiltroPeriodoVentas(out _));

            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("No hay datos para generar el CSV.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // ALMACÉN is added only when the user is a general admin and the data has the column,
            // as in the printed report.
            bool esAdmin = Sesion.UsuarioActual.EsAdminGeneral && dt.Columns.Contains("almacen");
            bool incluirNumeroSalidas = dt.Columns.Contains("numero_salidas");

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "CSV Files|*.csv";
                sfd.Title = "Guardar reporte de productos";
                sfd.FileName = $"ReporteProductos.csv";

                if (sfd.ShowDialog() != DialogResult.OK) return;

                string ruta = sfd.FileName;

                try
                {
                    // false overwrites any existing file. Encoding.UTF8 makes StreamWriter write a
                    // byte-order mark before the text.
                    using (StreamWriter sw = new StreamWriter(ruta, false, Encoding.UTF8))
                    {
                        string titulo = guna2ComboBoxProductos.SelectedItem?.ToString() ?? "Todos los Productos";
                        string subFiltro = "";
                        if (titulo == "Productos más vendidos")
                            subFiltro = " - " + (guna2ComboBoxMasVendidos.SelectedItem?.ToString() ?? "Siempre");
                        else if (titulo == "Productos menos vendidos")
                            subFiltro = " - " + (guna2ComboBoxMenosVendidos.SelectedItem?.ToString() ?? "Siempre");

                        sw.WriteLine("REPORTE COMPLETO DE PRODUCTOS");
                        sw.WriteLine(titulo + subFiltro);

                        sw.WriteLine();

                        // CABECERAS
                        List<string> headers = new List<string> { "CLAVE SAI", "CLASE", "PRODUCTO", "UNIDAD", "STOCK MIN" };
                        if (esAdmin) headers.Add("ALMACÉN");
                        if (incluirNumeroSalidas) headers.Add("SALIDAS");

                        // The header names have no commas or quotes, so they are joined without
                        // escaping.
                        sw.WriteLine(string.Join(",", headers));

                        // DATOS
                        foreach (DataRow row in dt.Rows)
                        {
                            var valores = new List<string>();
                            valores.Add(row["clave_sai"]?.ToString());
                            valores.Add(row["clase"]?.ToString());
                            valores.Add(row["nombre"]?.ToString());
                            valores.Add(row["unidad_medida"]?.ToString());
                            valores.Add(row["stock_minimo"]?.ToString());
                            if (esAdmin) valores.Add(row["almacen"]?.ToString() ?? "N/A");
                            if (incluirNumeroSalidas) valores.Add(row["numero_salidas"]?.ToString());

                            // Escapar comas y comillas para CSV
                            for (int i = 0; i < valores.Count; i++)
                            {
                                if (valores[i] == null) valores[i] = "";
                                // Only values containing a comma, quote or line break are quoted.
                                // For example, 1/2", inox becomes "1/2"", inox" with the inner
                                // quote doubled.
                                if (valores[i].Contains(",") || valores[i].Contains("\"") || valores[i].Contains("\n") || valores[i].Contains("\r"))
                                {
                                    valores[i] = "\"" + valores[i].Replace("\"", "\"\"") + "\"";
                                }
                            }

                            sw.WriteLine(string.Join(",", valores));
                        }

                        // RESUMEN
                        sw.WriteLine();
                        sw.WriteLine("RESUMEN GENERAL");

                        int totalProductos = dt.Rows.Count;
                        var totalSalidas = 0;
                        // Both sums go through Convert.ToInt32 on each row. The stock sum is used
                        // only when there is no SALIDAS column.
                        var sumaStockMinimo=0;
                        foreach (DataRow row in dt.Rows)
                        {
                            sumaStockMinimo += Convert.ToInt32(row["stock_minimo"]);
                            if (incluirNumeroSalidas)
                                totalSalidas += Convert.ToInt32(row["numero_salidas"]);
                        }

                        // totalProductos is at least 1 here, because empty tables return early.
                        // That keeps the average below from dividing by zero.
                        sw.WriteLine($"Total Productos,{totalProductos}");

                        // Without SALIDAS the second line is the average minimum stock, using
                        // integer division. For example, a sum of 25 over 4 products writes 6.
                        if (incluirNumeroSalidas) sw.WriteLine($"Total Salidas,{totalSalidas}");
                        else sw.WriteLine($"Stock Mín Prom,{sumaStockMinimo/totalProductos}");

                        sw.WriteLine();
                        // The footer repeats the product count with the generation time, in
                        // day/month/year hour:minute format.
                        sw.WriteLine($"Generado el {DateTime.Now:dd/MM/yyyy HH:mm} • {totalProductos} productos");
                    }

                    MessageBox.Show("CSV generado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Runs after the writer is closed and the file is flushed. UseShellExecute
                    // opens the CSV with whatever program the system has for .csv files.
                    Process.Start(new ProcessStartInfo { FileName = ruta, UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error al generar CSV: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        
    }
}
