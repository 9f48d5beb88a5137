/*
 * Builds the warehouse report in three outputs from one query: an Excel workbook through
 * ClosedXML, a landscape print preview through System.Drawing printing, and a CSV file written
 * with a StreamWriter. Each entry method reads the report type from guna2ComboBoxAlmacen and
 * collects the checked alert colours. It then passes both to ObtenerAlmacenParaReporte and stops
 * with a notice when the returned DataTable has no rows. The column list gains an image
 * placeholder (Excel and print only) and a warehouse column for the ADMINISTRADOR_GENERAL role,
 * and "Stock Bajo" replaces the lot columns with stock totals. Rows are also bucketed by days
 * until expiry at the 90, 180 and 365 day limits.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using Font = System.Drawing.Font;
using TextAlign = System.Drawing.ContentAlignment;

namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        // === GENERAR EXCEL - ALMACEN ===
        private void GenerarExcelAlmacen()
        {
            try
            {
                // The role string must match exactly, case included. Only that role gets the
                // ALMACÉN column, here and in the data rows below.
                bool esAdminGeneral = Sesion.UsuarioActual.Rol == "ADMINISTRADOR_GENERAL";
                // With nothing selected in the combo box the report falls back to "Alertas". The
                // chosen text is compared literally with "Alertas" and "Stock Bajo" below, so
                // renaming a combo item changes which columns are built.
                string tipoReporte = guna2ComboBoxAlmacen.SelectedItem?.ToString() ?? "Alertas";

                // Obtener alertas seleccionadas
                List<string> alertasSeleccionadas = new List<string>();
                // Colours are gathered only for the "Alertas" type; for any other type an empty
                // list is passed on. With no box checked all four colours are added, so an
                // unticked filter means every colour rather than none.
                if (tipoReporte == "Alertas")
                {
                    if (chkBoxAlertaRoja.Checked) alertasSeleccionadas.Add("Roja");
                    if (chkBoxAlertaAmarilla.Checked) alertasSeleccionadas.Add("Amarilla");
                    if (chkBoxAlertaVerde.Checked) alertasSeleccionadas.Add("Verde");
                    if (chkBoxAlertaAzul.Checked) alertasSeleccionadas.Add("Azul");
                    if (alertasSeleccionadas.Count == 0)
                        alertasSeleccionadas.AddRange(new[] { "Roja", "Amarilla", "Verde", "Azul" });
                }

                // The column names read below (clave_sai, numero_lote, fecha_caducidad,
                // fecha_caducidad_mas_proxima, tipo_alerta and others) must exist in this table
                // for the chosen type. A missing column throws, and the error ends in the catch at
                // the bottom.
                DataTable dt = ObtenerAlmacenParaReporte(tipoReporte, alertasSeleccionadas);

                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para generar el Excel.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // A Yes answer only adds an IMG column holding "-" in every row; no picture is
                // placed in the sheet.
                bool conImagenes = MessageBox.Show("¿Desea incluir las imágenes en el Excel?", "Incluir imágenes",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "Archivos de Excel|*.xlsx";
                    // The name carries the type and a timestamp to the second in yyyyMMdd_HHmmss
                    // form. The space in "Stock Bajo" is kept here, unlike in the CSV name.
                    sfd.FileName = $"ReporteAlmacen_{tipoReporte}_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";

                    // Cancelling returns before any workbook exists, so nothing is written.
                    if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        IXLWorksheet ws = wb.Worksheets.Add("Reporte Almacén");

                        // === TÍTULO CENTRADO ===
                        ws.Cell("A1").Value = "REPORTE COMPLETO DE ALMACÉN";
                        ws.Cell("A1").Style.Font.Bold = true;
                        ws.Cell("A1").Style.Font.FontSize = 14;
                        ws.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                        // Row 2 shows only the type, not the chosen colours that the print and CSV
                        // subtitles list.
                        ws.Cell("A2").Value = $"{tipoReporte}";
                        ws.Cell("A2").Style.Font.FontSize = 10;
                        ws.Cell("A2").Style.Font.FontColor = XLColor.Gray;
                        ws.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                        // === HEADERS ===
                        List<string> headers = new List<string>();
                        if (conImagenes) headers.Add("IMG");
                        if (esAdminGeneral) headers.Add("ALMACÉN");
                        headers.Add("CLAVE SAI");
                        headers.Add("CLASE");
                        headers.Add("PRODUCTO");

                        // The header list fixes both the merge width of rows 1 and 2 and the
                        // number of columns. The data loop must write cells in the same order, or
                        // values land under the wrong header. Stock Bajo gives 3 base + 5 = 8
                        // columns, and up to 10 with IMG and ALMACÉN.
                        if (tipoReporte == "Stock Bajo")
                        {
                            headers.Add("STOCK TOTAL");
                            headers.Add("STOCK MIN");
                            headers.Add("DIFERENCIA");
                            headers.Add("CAD. PRÓXIMA");
                            headers.Add("ESTADO");
                        }
                        else
                        {
                            headers.Add("LOTE");
                            headers.Add("STOCK");
                            headers.Add("CADUCIDAD");
                            headers.Add("ESTADO");
                        }

                        // Merging to headers.Count makes the title span exactly the table width.
                        // Row 3 stays empty as a spacer before the header row at 4.
                        ws.Range(1, 1, 1, headers.Count).Merge();
                        ws.Range(2, 1, 2, headers.Count).Merge();

                        for (int i = 0; i < headers.Count; i++)
                        {
                            ws.Column(i + 1).Width = 15;
                        }

                        int row = 4;
                        XLColor darkGreen = XLColor.FromArgb(0, 150, 136);

                        for (int c = 0; c < headers.Count; c++)
                        {
                            ws.Cell(row, c + 1).Value = headers[c];
                            ws.Cell(row, c + 1).Style.Fill.BackgroundColor = darkGreen;
                            ws.Cell(row, c + 1).Style.Font.Bold = true;
                            ws.Cell(row, c + 1).Style.Font.FontColor = XLColor.White;
                            ws.Cell(row, c + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            ws.Cell(row, c + 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                        }

                        // Data rows start at row 5.
                        row++;

                        // === RESUMEN ===
                        int totalRegistros = dt.Rows.Count;
                        int urgentes = 0;
                        int alertas = 0;
                        int ok = 0;
                        int buenos = 0;

                        foreach (DataRow dtRow in dt.Rows)
                        {
                            // Stock Bajo rows carry one nearest expiry date per product, and the
                            // other types carry one date per lot, so the counted date column
                            // depends on the type.
                            DateTime fechaCad = tipoReporte == "Stock Bajo" 
                                ? Convert.ToDateTime(dtRow["fecha_caducidad_mas_proxima"])
                                : Convert.ToDateTime(dtRow["fecha_caducidad"]);
                            
                            // TimeSpan.Days truncates toward zero. A date 90.9 days away gives 90
                            // and counts as urgent. A past date gives zero or less and is also
                            // urgent. A date 200 days ahead lands in ok (181 to 365).
                            int diasRest = (fechaCad - DateTime.Now).Days;
                            
                            if (diasRest <= 90) 
                                urgentes++;
                            else if (diasRest <= 180) 
                                alertas++;
                            else if (diasRest <= 365) 
                                ok++;
                            else 
                                buenos++;
                        }

                        foreach (DataRow dtRow in dt.Rows)
                        {
                            // col is advanced after each write, so each optional column shifts the
                            // later ones one place to the right.
                            int col = 1;

                            if (conImagenes) ws.Cell(row, col++).Value = "-";
                            if (esAdminGeneral) ws.Cell(row, col++).Value = dtRow["almacen"]?.ToString() ?? "";

                            ws.Cell(row, col++).Value = dtRow["clave_sai"]?.ToString() ?? "";
                            ws.Cell(row, col++).Value = dtRow["clase"]?.ToString() ?? "";
                            ws.Cell(row, col++).Value = dtRow["nombre"]?.ToString() ?? "";

                            if (tipoReporte == "Stock Bajo")
                            {
                                ws.Cell(row, col++).Value = Convert.ToDouble(dtRow["stock_actual"]);
                                ws.Cell(row, col++).Value = Convert.ToDouble(dtRow["stock_minimo"]);
                                ws.Cell(row, col++).Value = Convert.ToDouble(dtRow["diferencia_stock"]);
                                // The date is stored as dd/MM/yy text, so Excel holds a string
                                // rather than a date value in this column.
                                ws.Cell(row, col++).Value = Convert.ToDateTime(dtRow["fecha_caducidad_mas_proxima"]).ToString("dd/MM/yy");
                                // The final cell uses col without ++ because it is the last column
                                // of the row.
                                ws.Cell(row, col).Value = dtRow["tipo_alerta"]?.ToString() ?? "";
                            }
                            else
                            {
                                ws.Cell(row, col++).Value = dtRow["numero_lote"]?.ToString() ?? "";
                                // Here stock is written as an integer, while the Stock Bajo branch
                                // writes doubles.
                                ws.Cell(row, col++).Value = Convert.ToInt32(dtRow["stock_actual"]);
                                ws.Cell(row, col++).Value = Convert.ToDateTime(dtRow["fecha_caducidad"]).ToString("dd/MM/yy");
                                ws.Cell(row, col).Value = dtRow["tipo_alerta"]?.ToString() ?? "";
                            }

                            row++;
                        }

                        // === RESUMEN PROFESIONAL ===
                        int resumenRow = row + 2;

                        ws.Cell(resumenRow, 1).Value = "RESUMEN GENERAL";
                        ws.Range(resumenRow, 1, resumenRow, headers.Count).Merge();
                        ws.Cell(resumenRow, 1).Style.Fill.BackgroundColor = darkGreen;
                        ws.Cell(resumenRow, 1).Style.Font.Bold = true;
                        ws.Cell(resumenRow, 1).Style.Font.FontColor = XLColor.White;
                        ws.Cell(resumenRow, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                        resumenRow++;

                        // Each box uses two cells, a label and its value, so the boxes start at
                        // columns 1, 3, 5 and 7 to sit side by side.
                        AddCellResumenExcelAlmacen(ws, resumenRow, 1, "📦 Total Productos", totalRegistros.ToString(), XLColor.LightGray);
                        AddCellResumenExcelAlmacen(ws, resumenRow, 3, "🔴 Urgentes", urgentes.ToString(), XLColor.Red);
                        AddCellResumenExcelAlmacen(ws, resumenRow, 5, "🟡 Alertas", alertas.ToString(), XLColor.Yellow);
                        AddCellResumenExcelAlmacen(ws, resumenRow, 7, "🟢 OK", ok.ToString(), XLColor.Green);

                        // SaveAs runs inside the using block, so the file is complete before the
                        // workbook is disposed. The success message and the opening of the file
                        // follow only a finished save.
                        wb.SaveAs(sfd.FileName);
                    }

                    MessageBox.Show("Excel generado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // UseShellExecute opens the saved file with the program the system associates
                    // with .xlsx.
                    Process.Start(new ProcessStartInfo { FileName = sfd.FileName, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Any exception from the query, the conversions or the save is reported here. The
                // file is only written at SaveAs, so a failure before that leaves nothing on disk.
                MessageBox.Show($"Error al generar Excel:\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // === AGREGAR CASILLA DE RESUMEN CON MEJOR PRESENTACIÓN ===
        private void AddCellResumenExcelAlmacen(IXLWorksheet hoja, int fila, int columna, string titulo, string valor, XLColor color)
        {
            // Writes the label at columna and the value in the cell to its right, so callers must
            // leave columna + 1 free. The value arrives as text, and Excel stores it as a string.
            hoja.Cell(fila, columna).Value = titulo;
            hoja.Cell(fila, columna).Style.Fill.BackgroundColor = color;
            hoja.Cell(fila, columna).Style.Font.FontColor = XLColor.Black;
            hoja.Cell(fila, columna).Style.Font.Bold = true;
            hoja.Cell(fila, columna).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            hoja.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            hoja.Cell(fila, columna).Style.Font.FontSize = 9;
            hoja.Cell(fila, columna).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

            hoja.Cell(fila, columna + 1).Value = valor;
            hoja.Cell(fila, columna + 1).Style.Fill.BackgroundColor = XLColor.White;
            hoja.Cell(fila, columna + 1).Style.Font.Bold = true;
            hoja.Cell(fila, columna + 1).Style.Font.FontColor = XLColor.DarkGray;
            hoja.Cell(fila, columna + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            hoja.Cell(fila, columna + 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            hoja.Cell(fila, columna + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
        }

        // === IMPRIMIR REPORTE ALMACEN ===
        private void ImprimirReporteAlmacen()
        {
            try
            {
                // Role, type and colour selection repeat the Excel export exactly; the three
                // exports must be changed together to stay consistent.
                bool esAdminGeneral = Sesion.UsuarioActual.Rol == "ADMINISTRADOR_GENERAL";
                string tipoReporte = guna2ComboBoxAlmacen.SelectedItem?.ToString() ?? "Alertas";

                // Obtener alertas seleccionadas
                List<string> alertasSeleccionadas = new List<string>();
                if (tipoReporte == "Alertas")
                {
                    if (chkBoxAlertaRoja.Checked) alertasSeleccionadas.Add("Roja");
                    if (chkBoxAlertaAmarilla.Checked) alertasSeleccionadas.Add("Amarilla");
                    if (chkBoxAlertaVerde.Checked) alertasSeleccionadas.Add("Verde");
                    if (chkBoxAlertaAzul.Checked) alertasSeleccionadas.Add("Azul");
                    if (alertasSeleccionadas.Count == 0)
                        alertasSeleccionadas.AddRange(new[] { "Roja", "Amarilla", "Verde", "Azul" });
                }

                DataTable dt = ObtenerAlmacenParaReporte(tipoReporte, alertasSeleccionadas);

                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para imprimir.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DialogResult result = MessageBox.Show("¿Desea incluir las imágenes en la impresión?",
                                                     "Incluir imágenes",
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question);

                // As in Excel, Yes only adds an IMG column of "-" cells.
                bool conImagenes = (result == System.Windows.Forms.DialogResult.Yes);

                // The page count depends on the capacity computed on the first page of each run.
                // The document and the preview below are released when this method ends.
                using PrintDocument pd = new PrintDocument();
                pd.DocumentName = "Reporte de Almacén";
                // Landscape is set on the default page settings, so the MarginBounds seen in the
                // handler are measured on the rotated page.
                pd.DefaultPageSettings.Landscape = true;

                // Both locals are captured by the PrintPage and BeginPrint lambdas and carry state
                // between pages. currentRow is the next table row to draw, and maxFilasPorHoja is
                // rows per page, where 0 means not yet computed.
                int currentRow = 0;
                int maxFilasPorHoja = 0;

                int totalRegistros = dt.Rows.Count;
                int urgentes = 0, alertas = 0, ok = 0, buenos = 0;
                // These counts use the same clock-based buckets as the Excel export.
                foreach (DataRow dtRow in dt.Rows)
                {
                    DateTime fechaCad = tipoReporte == "Stock Bajo" ? Convert.ToDateTime(dtRow["fecha_caducidad_mas_proxima"]) : Convert.ToDateTime(dtRow["fecha_caducidad"]);
                    int diasRest = (fechaCad - DateTime.Now).Days;
                    if (diasRest <= 90) urgentes++;
                    else if (diasRest <= 180) alertas++;
                    else if (diasRest <= 365) ok++;
                    else buenos++;
                }

                // The handler runs once per page. Each call redraws the titles and the header row,
                // then draws rows from currentRow until the page is full or the data ends.
                pd.PrintPage += (s, e) =>
                {
                    int left = e.MarginBounds.Left;
                    int top = e.MarginBounds.Top;
                    int pageWidth = e.MarginBounds.Width;
                    int pageHeight = e.MarginBounds.Height;

                    // The page's fonts and string formats are released when the page has been drawn.
                    using Font fTitle = new Font("Arial", 14, FontStyle.Bold);
                    using Font fSub = new Font("Arial", 10, FontStyle.Regular);
                    using Font fHeader = new Font("Arial", 7, FontStyle.Bold);
                    using Font fDat = new Font("Arial", 7, FontStyle.Regular);
                    using StringFormat centrado = new StringFormat { Alignment = StringAlignment.Center };
                    using StringFormat centradoEnCelda = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                    float y = top;

                    // === TÍTULO CENTRADO ===
                    e.Graphics.DrawString("REPORTE COMPLETO DE ALMACÉN", fTitle, Brushes.DarkGray, new RectangleF(left, y, pageWidth, 22), centrado);
                    y += 22;
                    // For types other than "Alertas" the colour list is empty, so the subtitle
                    // ends in "Alertas: " with nothing after it.
                    e.Graphics.DrawString($"{tipoReporte} - Alertas: {string.Join(", ", alertasSeleccionadas)}", fSub, Brushes.Gray, new RectangleF(left, y, pageWidth, 16), centrado);
                    y += 22;

                    List<string> headers = new List<string>();
                    if (conImagenes) headers.Add("IMG");
                    if (esAdminGeneral) headers.Add("ALMACÉN");
                    headers.AddRange(new[] { "CLAVE SAI", "CLASE", "PRODUCTO" });

                    if (tipoReporte == "Stock Bajo")
                        headers.AddRange(new[] { "STOCK", "STOCK MIN", "DIF", "CADUCIDAD", "ESTADO" });
                    else
                        headers.AddRange(new[] { "LOTE", "STOCK", "CADUCIDAD", "ESTADO" });

                    // This is integer division before the float conversion. With a width of 1000
                    // and 9 columns each column is 111 points wide, filling 999 points.
                    float anchoCol = pageWidth / headers.Count;
                    float altoFila = 20;

                    // Capacity is computed on the first page and reused for the rest. y is
                    // absolute here, already past the 44 points of titles, and 120 points are
                    // reserved. With Top 100 and Height 650: (100 + 650 - 144 - 120) / 20 = 24 rows
                    // per page.
                    if (maxFilasPorHoja == 0)
                        maxFilasPorHoja = (int)((top + pageHeight - y - 120) / altoFila);

                    float x = left;
                    foreach (var header in headers)
                    {
                        RectangleF rect = new RectangleF(x, y, anchoCol, altoFila);
                        using (SolidBrush fondoHeader = new SolidBrush(Color.FromArgb(0, 150, 136)))
                            e.Graphics.FillRectangle(fondoHeader, rect);
                        // The border is drawn after the fill so the fill does not cover it.
                        e.Graphics.DrawRectangle(Pens.Black, x, y, anchoCol, altoFila);
                        e.Graphics.DrawString(header, fHeader, Brushes.White, rect, centradoEnCelda);
                        x += anchoCol;
                    }
                    y += altoFila;

                    int filasEnEstaHoja = 0;
                    // A row is drawn only if it fits in the remaining capacity, so no row is split
                    // between pages.
                    while (currentRow < dt.Rows.Count && filasEnEstaHoja < maxFilasPorHoja)
                    {
                        DataRow dtRow = dt.Rows[currentRow];
                        x = left;
                        int col = 0;
                        // Shading follows the absolute row index, so the alternation carries on
                        // across page breaks instead of restarting on each page.
                        Color fondo = currentRow % 2 == 0 ? Color.White : Color.FromArgb(245, 245, 245);

                        // Cada celda avanza x y col, así que se dibujan en el orden de los encabezados.
                        void DibujarCelda(string texto, bool centrado) => DibujarCeldaAnchoFijo(texto, ref x, y, anchoCol, altoFila, e, ref col, fondo, fDat, centrado);

                        if (conImagenes) DibujarCelda("-", true);
                        if (esAdminGeneral) DibujarCelda(dtRow["almacen"]?.ToString() ?? "", true);

                        // One DibujarCelda call is made per header, in header order. A skipped or
                        // extra call shifts every later value under the wrong heading.
                        DibujarCelda(dtRow["clave_sai"].ToString(), true);
                        DibujarCelda(dtRow["clase"].ToString(), false);
                        DibujarCelda(dtRow["nombre"].ToString(), false);

                        if (tipoReporte == "Stock Bajo")
                        {
                            DibujarCelda(dtRow["stock_actual"].ToString(), true);
                            DibujarCelda(dtRow["stock_minimo"].ToString(), true);
                            DibujarCelda(dtRow["diferencia_stock"].ToString(), true);
                            DibujarCelda(Convert.ToDateTime(dtRow["fecha_caducidad_mas_proxima"]).ToString("dd/MM/yy"), true);
                            DibujarCelda(dtRow["tipo_alerta"].ToString(), true);
                        }
                        else
                        {
                            DibujarCelda(dtRow["numero_lote"].ToString(), true);
                            DibujarCelda(dtRow["stock_actual"].ToString(), true);
                            DibujarCelda(Convert.ToDateTime(dtRow["fecha_caducidad"]).ToString("dd/MM/yy"), true);
                            DibujarCelda(dtRow["tipo_alerta"].ToString(), true);
                        }

                        y += altoFila;
                        currentRow++;
                        filasEnEstaHoja++;
                    }

                    // Setting HasMorePages makes the print system call the handler again. With 50
                    // rows at 24 per page that gives three pages of 24, 24 and 2 rows.
                    e.HasMorePages = currentRow < dt.Rows.Count;
                };

                // BeginPrint fires at the start of each print run, including the preview's
                // rendering and a later print started from it. Resetting here makes every run
                // start at row 0 and recompute capacity; otherwise a second run would begin past
                // the last row and draw an empty page.
                pd.BeginPrint += (s, e) => { currentRow = 0; maxFilasPorHoja = 0; };

                using PrintPreviewDialog preview = new PrintPreviewDialog
                {
                    Document = pd,
                    Width = 1000,
                    Height = 700,
                    Text = "Vista previa - Reporte de Almacén"
                };
                ConectarBotonImprimir(preview);
                // ShowDialog blocks until the preview is closed, so pd and preview stay alive for
                // every run started from it.
                preview.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al generar vista previa:\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // === GENERAR CSV ALMACEN ===
        private void GenerarCSVAlmacen()
        {
            try
            {
                bool esAdminGeneral = Sesion.UsuarioActual.Rol == "ADMINISTRADOR_GENERAL";
                string tipoReporte = guna2ComboBoxAlmacen.SelectedItem?.ToString() ?? "Alertas";

                // Obtener alertas seleccionadas
                List<string> alertasSeleccionadas = new List<string>();
                if (tipoReporte == "Alertas")
                {
                    if (chkBoxAlertaRoja.Checked) alertasSeleccionadas.Add("Roja");
                    if (chkBoxAlertaAmarilla.Checked) alertasSeleccionadas.Add("Amarilla");
                    if (chkBoxAlertaVerde.Checked) alertasSeleccionadas.Add("Verde");
                    if (chkBoxAlertaAzul.Checked) alertasSeleccionadas.Add("Azul");
                    if (alertasSeleccionadas.Count == 0)
                        alertasSeleccionadas.AddRange(new[] { "Roja", "Amarilla", "Verde", "Azul" });
                }

                DataTable dt = ObtenerAlmacenParaReporte(tipoReporte, alertasSeleccionadas);

                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para generar el CSV.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "CSV Files|*.csv";
                    sfd.Title = "Guardar reporte de almacén";
                    // Spaces in the type become underscores, so "Stock Bajo" gives
                    // ReporteAlmacen_Stock_Bajo_ followed by the timestamp.
                    sfd.FileName = $"ReporteAlmacen_{tipoReporte.Replace(" ", "_")}_{DateTime.Now:yyyyMMdd_HHmmss}.csv";

                    if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                    string filePath = sfd.FileName;

                    // false overwrites an existing file. Encoding.UTF8 writes a byte-order mark at
                    // the start of the file.
                    using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.UTF8))
                    {
                        // TÍTULO
                        sw.WriteLine("REPORTE COMPLETO DE ALMACÉN");
                        // Three lines (title, subtitle, blank) come before the header row, so a
                        // program reading the data must skip them.
                        sw.WriteLine($"{tipoReporte} - Alertas: {string.Join(", ", alertasSeleccionadas)}");
                        sw.WriteLine();

                        // HEADER
                        List<string> headers = new List<string>();
                        // The CSV has no IMG column. ALMACÉN is added only for the general admin
                        // role, matching the row fields built below.
                        if (esAdminGeneral) headers.Add("ALMACÉN");
                        headers.Add("CLAVE SAI");
                        headers.Add("CLASE");
                        headers.Add("PRODUCTO");

                        if (tipoReporte == "Stock Bajo")
                        {
                            // Stock Bajo adds seven columns and the other types six. Each row
                            // below must add exactly that many fields, or the columns shift.
                            headers.AddRange(new[] { "STOCK TOTAL", "STOCK MIN", "DIFERENCIA", "CADUCIDAD MÁS PRÓXIMA", "DÍAS REST", "TOTAL LOTES", "ESTADO" });
                        }
                        else
                        {
                            headers.AddRange(new[] { "LOTE", "STOCK", "STOCK MIN", "CADUCIDAD", "DÍAS REST", "ESTADO" });
                        }

                        // Header names are joined without quotes; none of them contains a comma.
                        sw.WriteLine(string.Join(",", headers));

                        // DATOS + RESUMEN
                        int totalRegistros = dt.Rows.Count;
                        int urgentes = 0, alertas = 0, ok = 0, buenos = 0;

                        foreach (DataRow row in dt.Rows)
                        {
                            List<string> csvRow = new List<string>();

                            // DATOS
                            // Quoted fields have their inner quotes doubled, so a name holding a
                            // quote or a comma stays in its column.
                            if (esAdminGeneral) csvRow.Add($"\"{row["almacen"]?.ToString().Replace("\"", "\"\"")}\"");
                            // clave_sai is written unquoted, unlike the text fields around it.
                            csvRow.Add(row["clave_sai"].ToString());

                            string clase = row["clase"].ToString();
                            // A 20-character class becomes its first 15 characters plus "...", 18
                            // in all. A class of exactly 15 characters is left as it is.
                            if (clase.Length > 15) clase = clase.Substring(0, 15) + "...";
                            csvRow.Add($"\"{clase.Replace("\"", "\"\"")}\"");

                            string nombre = row["nombre"].ToString();
                            if (nombre.Length > 25) nombre = nombre.Substring(0, 25) + "...";
                            csvRow.Add($"\"{nombre.Replace("\"", "\"\"")}\"");

                            if (tipoReporte == "Stock Bajo")
                            {
                                // Format "0.00" always gives two decimals, using the current
                                // culture's number format.
                                csvRow.Add(Convert.ToDouble(row["stock_actual"]).ToString("0.00"));
                                csvRow.Add(Convert.ToDouble(row["stock_minimo"]).ToString("0.00"));
                                csvRow.Add(Convert.ToDouble(row["diferencia_stock"]).ToString("0.00"));

                                DateTime fechaCad = Convert.ToDateTime(row["fecha_caducidad_mas_proxima"]);
                                csvRow.Add(fechaCad.ToString("yyyy-MM-dd"));

                                // Days here come from dias_restantes_minimos in the table rather
                                // than from the clock. The counts can therefore differ from the
                                // Excel and print counts taken at another moment.
                                int diasRest = Convert.ToInt32(row["dias_restantes_minimos"]);
                                csvRow.Add(diasRest.ToString());
                                csvRow.Add(row["total_lotes"].ToString());

                                // The state text is copied from tipo_alerta exactly as the table
                                // holds it.
                                string estado = row["tipo_alerta"].ToString();
                                csvRow.Add(estado);

                                // CONTAR POR ESTADO
                                if (diasRest <= 90) urgentes++; else if (diasRest <= 180) alertas++; else if (diasRest <= 365) ok++; else buenos++;
                            }
                            else
                            {
                                string lote = row["numero_lote"].ToString();
                                // Lot numbers are cut to 8 characters with no ellipsis, unlike
                                // class and name.
                                if (lote.Length > 8) lote = lote.Substring(0, 8);
                                csvRow.Add($"\"{lote.Replace("\"", "\"\"")}\"");

                                csvRow.Add(row["stock_actual"].ToString());
                                csvRow.Add(row["stock_minimo"].ToString());

                                DateTime fechaCad = Convert.ToDateTime(row["fecha_caducidad"]);
                                csvRow.Add(fechaCad.ToString("yyyy-MM-dd"));

                                // The days come from the dias_restantes column, and the state text
                                // and the counts below both derive from that single number.
                                int diasRest = Convert.ToInt32(row["dias_restantes"]);
                                csvRow.Add(diasRest.ToString());

                                // In this branch the state is computed from the days, not read
                                // from tipo_alerta, so GetEstadoFromDias decides the wording.
                                string estado = GetEstadoFromDias(diasRest);
                                csvRow.Add(estado);

                                // CONTAR POR ESTADO
                                if (diasRest <= 90) urgentes++; else if (diasRest <= 180) alertas++; else if (diasRest <= 365) ok++; else buenos++;
                            }

                            sw.WriteLine(string.Join(",", csvRow));
                        }

                        // RESUMEN
                        sw.WriteLine();
                        sw.WriteLine("RESUMEN GENERAL");
                        sw.WriteLine($"Total Productos,{totalRegistros}");
                        sw.WriteLine($"Urgentes (≤90d),{urgentes}");
                        sw.WriteLine($"Alertas (91-180d),{alertas}");
                        sw.WriteLine($"OK (181-365d),{ok}");
                        sw.WriteLine($"Buenos (>365d),{buenos}");
                        // totalRegistros is at least 1 here, since an empty table returned
                        // earlier. For example, 3 urgent rows out of 8 give 37.5%.
                        sw.WriteLine($"Porcentaje Urgentes,{(urgentes * 100.0 / totalRegistros):0.0}%");
                        sw.WriteLine();
                        sw.WriteLine($"Generado el {DateTime.Now:dd/MM/yyyy HH:mm} • {totalRegistros} productos • Tipo: {tipoReporte}");
                    }

                    MessageBox.Show("CSV generado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // filePath is opened only after the using block has flushed and closed the
                    // writer.
                    Process.Start(new ProcessStartInfo { FileName = filePath, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Errors from the query, the conversions or the file writing are shown here, with
                // no further handling.
                MessageBox.Show($"Error al generar CSV de almacén:\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // METODO AUXILIAR
        private string GetEstadoFromDias(int dias)
        {
            // The limits match the counting buckets used throughout: 90 days gives URGENTE, 91
            // gives ALERTA, 365 gives OK and 366 gives BUENO. Zero or negative days also give
            // URGENTE.
            if (dias <= 90) return "URGENTE";
            if (dias <= 180) return "ALERTA";
            if (dias <= 365) return "OK";
            return "BUENO";
        }
    }
}
