/*
 * Builds three reports for the Reportes form from query results: a CSV of stock outflows, a pie
 * chart of outflows, and a landscape PDF of warehouse stock. The two outflow reports read the same
 * period combo box and date picker, turn the selected period into a type key, and fetch rows
 * through ObtenerSalidasParaReporte. The PDF reads its own mode combo and alert checkboxes and
 * fetches rows through ObtenerAlmacenParaReporte. Each method stops with a notice when the query
 * returns no rows, so the later totals and divisions always see at least one row. Files go through
 * a save dialog and are then opened by the shell, and any exception ends in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Guna.UI2.WinForms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Font = iTextSharp.text.Font;

namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        // ✅ GENERAR CSV SALIDAS
        private void GenerarCSVSalidas()
        {
            try
            {
                // General admins get an extra warehouse column in the CSV, and the chart groups by
                // warehouse for them instead of by product.
                bool esAdmin = Sesion.UsuarioActual.EsAdminGeneral;
                // With nothing selected, the null-conditional falls back to "Salidas de Hoy", so
                // periodo is never null.
                string periodo = guna2ComboBoxSalidas.SelectedItem?.ToString() ?? "Salidas de Hoy";
                DateTime? fechaSeleccionada = null;

                // Maps the combo text to the key that ObtenerSalidasParaReporte expects. Unknown
                // text falls back to today's outflows, just like a missing selection.
                string tipo = periodo switch
                {
                    "Salidas de Hoy" => "Salidas hoy",
                    "Salidas del Mes" => "Salidas del mes",
                    "Salidas por Fecha" => "Por fecha",
                    _ => "Salidas hoy"
                };

                // Only the by-date key passes a date. The time part is cut off with .Date, so the
                // query gets midnight of the picked day.
                if (tipo == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerSalidas.Value.Date;

                // Nothing has been written yet when the empty check returns, so an empty period
                // leaves no file behind.
                DataTable dt = ObtenerSalidasParaReporte(tipo, fechaSeleccionada);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay salidas para generar el CSV.", "Aviso",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The dialog is disposed when the method returns. This includes the early return
                // when the user cancels, which writes nothing.
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Filter = "CSV Files|*.csv";
                    saveFileDialog.FileName = "ReporteSalidas.csv";
                    if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

                    // Passing false overwrites an existing file. Encoding.UTF8 writes a byte-order
                    // mark, which lets spreadsheet programs read the accented headers and emoji
                    // labels.
                    using (StreamWriter writer = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8))
                    {
                        // The by-date title shows the picked day, e.g. "Salidas del día:
                        // 05/03/2024" style dd/MM/yyyy. The other periods reuse the combo text as
                        // the title.
                        string titulo = (tipo == "Por fecha" && fechaSeleccionada.HasValue)
                            ? $"Salidas del día: {fechaSeleccionada.Value:dd/MM/yyyy}"
                            : periodo;
                        writer.WriteLine("REPORTE COMPLETO DE SALIDAS");
                        writer.WriteLine(titulo);
                        writer.WriteLine();

                        // The header names contain no commas, so they are joined without quoting.
                        // Each data row must add values in this same column order.
                        var columnas = new List<string> { "LOTE", "CLAVE SAI", "CLASE", "PRODUCTO", "CANTIDAD", "F. SALIDA", "F. CADUCIDAD" };
                        if (esAdmin) columnas.Add("ALMACÉN");
                        writer.WriteLine(string.Join(",", columnas));

                        int totalCantidad = 0;
                        // fechaMinCad starts at MaxValue, so the first row always replaces it; the
                        // summary later checks for that sentinel.
                        DateTime fechaMinCad = DateTime.MaxValue, fechaMaxCad = DateTime.MinValue;

                        foreach (DataRow row in dt.Rows)
                        {
                            var valores = new List<string>();
                            valores.Add(row["numero_lote"].ToString());
                            valores.Add(row["clave_sai"].ToString());
                            valores.Add(row["clase"].ToString());
                            valores.Add(row["nombre_producto"].ToString());
                            // Convert.ToInt32 throws on DBNull or text that is not numeric. The
                            // catch block then reports it and leaves the file partly written.
                            int cantidad = Convert.ToInt32(row["cantidad"]);
                            valores.Add(cantidad.ToString());
                            totalCantidad += cantidad;

                            // Both date columns must be convertible. The row shows them in
                            // yyyy-MM-dd, while the summary uses dd/MM/yy.
                            DateTime fechaSal = Convert.ToDateTime(row["fecha"]);
                            DateTime fechaCad = Convert.ToDateTime(row["fecha_caducidad"]);
                            valores.Add(fechaSal.ToString("yyyy-MM-dd"));
                            valores.Add(fechaCad.ToString("yyyy-MM-dd"));
                            if (fechaCad < fechaMinCad) fechaMinCad = fechaCad;
                            if (fechaCad > fechaMaxCad) fechaMaxCad = fechaCad;

                            // When the table has no almacen column, "N/A" is written so admin rows
                            // keep the same column count as the header.
                            if (esAdmin)
                                valores.Add(dt.Columns.Contains("almacen") ? row["almacen"].ToString() : "N/A");

                            // A field holding a comma, quote or line break is wrapped in quotes and its
                            // quotes are doubled, so the row keeps its columns under the header.
                            writer.WriteLine(string.Join(",", valores.Select(v => v.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0
                                ? "\"" + v.Replace("\"", "\"\"") + "\"" : v)));
                        }

                        // A blank line separates the data block from the summary. The summary
                        // lines are two-field label,value pairs, not rows under the header.
                        writer.WriteLine();
                        writer.WriteLine("RESUMEN GENERAL");

                        int totalProductos = dt.Rows.Count;
                        // The row loop has run at least once, so this normally holds the earliest
                        // expiry among all rows formatted dd/MM/yy.
                        string cadIniString = fechaMinCad != DateTime.MaxValue ? fechaMinCad.ToString("dd/MM/yy") : "N/A";

                        // Total Salidas is the row count, one per outflow record, not a count of
                        // distinct products.
                        writer.WriteLine("📤 Total Salidas," + totalProductos);
                        writer.WriteLine("📊 Total Cantidad," + totalCantidad);
                        // Integer division truncates, e.g. 7 units over 2 rows prints 3.
                        // totalProductos cannot be zero because an empty table returned earlier.
                        writer.WriteLine("📦 Promedio/Salida," + (totalCantidad / totalProductos));   
                        writer.WriteLine("📅 Cad. Próxima," + cadIniString);
                        writer.WriteLine();
                        // The time stamp uses local time at the moment of writing.
                        writer.WriteLine("Generado el " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
                    }

                    // This runs after the writer's using block, so the file is flushed and closed
                    // before the shell opens it in the default CSV program.
                    Process.Start(new ProcessStartInfo { FileName = saveFileDialog.FileName, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Any failure lands here with only the exception text. This covers query,
                // file-access and conversion errors.
                MessageBox.Show("Error al generar CSV: " + ex.Message, "Error");
            }
        }

        // ✅ GENERAR GRÁFICO SALIDAS
        private void GenerarGraficoSalidas()
        {
            try
            {
                // The same period mapping as in the CSV method is repeated here, so both outflow
                // reports query identical rows for a given selection.
                bool esAdmin = Sesion.UsuarioActual.EsAdminGeneral;
                string periodo = guna2ComboBoxSalidas.SelectedItem?.ToString() ?? "Salidas de Hoy";
                DateTime? fechaSeleccionada = null;

                string tipo = periodo switch
                {
                    "Salidas de Hoy" => "Salidas hoy",
                    "Salidas del Mes" => "Salidas del mes",
                    "Salidas por Fecha" => "Por fecha",
                    _ => "Salidas hoy"
                };

                if (tipo == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerSalidas.Value.Date;

                // An empty result shows the notice and returns before the panel is touched, so the
                // previous chart stays visible.
                DataTable dt = ObtenerSalidasParaReporte(tipo, fechaSeleccionada);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay salidas para generar gráfico.", "Aviso");
                    return;
                }

                // Both branches project the same anonymous shape, which lets the conditional
                // expression type-check. Admin grouping needs the almacen column, otherwise it
                // falls back to product names.
                var grupos = esAdmin && dt.Columns.Contains("almacen")
                    ? dt.AsEnumerable().GroupBy(r => r["almacen"].ToString())
                        .Select(g => new { Nombre = g.Key, Total = g.Sum(r => Convert.ToInt32(r["cantidad"])) })
                    : dt.AsEnumerable().GroupBy(r => r["nombre_producto"].ToString())
                        .Select(g => new { Nombre = g.Key, Total = g.Sum(r => Convert.ToInt32(r["cantidad"])) });

                // GroupBy keeps the order in which keys first appear and OrderByDescending is
                // stable, so ties keep that order. With fewer than five groups the pie simply has
                // fewer slices.
                var top5 = grupos.OrderByDescending(x => x.Total).Take(5).ToList();

                // A fresh chart is built on every call and docked to fill the panel it is added to
                // later.
                Chart chart = new Chart { Dock = DockStyle.Fill, BackColor = Color.White };
                chart.ChartAreas.Add(new ChartArea());
                // Slice labels show the summed quantity with thousands separators. Legend text
                // carries the group name.
                chart.Series.Add(new Series { ChartType = SeriesChartType.Pie, IsValueShownAsLabel = true, LabelFormat = "#,##0" });

                // The palette holds five colors to match the five slices at most.
                Color[] paleta = {
                    Color.FromArgb(0, 150, 136), Color.FromArgb(76, 175, 80),
                    Color.FromArgb(139, 195, 74), Color.FromArgb(205, 220, 57),
                    Color.FromArgb(255, 193, 7)
                };
                // The modulo on c keeps the palette index in range even if more points were ever
                // added.
                int c = 0;
                foreach (var item in top5)
                {
                    // AddY returns the index of the new point, which is used to style that same
                    // point.
                    int i = chart.Series[0].Points.AddY(item.Total);
                    chart.Series[0].Points[i].LegendText = item.Nombre;
                    chart.Series[0].Points[i].Color = paleta[c++ % paleta.Length];
                }

                // Clearing first leaves only the new chart in the panel. The previous chart is
                // disposed; the shared e-mail control is only removed, since it is reused.
                foreach (Chart anterior in guna2PanelImagenRS.Controls.OfType<Chart>().ToList()) anterior.Dispose();
                guna2PanelImagenRS.Controls.Clear();
                // The chart is added only after the old controls are gone, so the panel ends up
                // holding this chart alone.
                guna2PanelImagenRS.Controls.Add(chart);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al generar gráfico:\n" + ex.Message, "Error");
            }
        }

        private void GenerarPDFAlmacen()
        {
            try
            {
                // The default mode is "Alertas". Only that mode reads the checkboxes; other modes
                // pass an empty type list.
                string modo = guna2ComboBoxAlmacen.SelectedItem?.ToString() ?? "Alertas";
                List<string> tipos = new List<string>();

                if (modo == "Alertas")
                {
                    if (chkBoxAlertaRoja.Checked) tipos.Add("Roja");
                    if (chkBoxAlertaAmarilla.Checked) tipos.Add("Amarilla");
                    if (chkBoxAlertaVerde.Checked) tipos.Add("Verde");
                    if (chkBoxAlertaAzul.Checked) tipos.Add("Azul");

                    // Si no hay checkboxes marcados, incluir todos
                    if (tipos.Count == 0)
                    {
                        // Leaving every checkbox unticked means all four alert colors, so the
                        // query is never filtered down to nothing by the UI.
                        tipos.AddRange(new[] { "Roja", "Amarilla", "Verde", "Azul" });
                    }
                }

                // The columns read later depend on the mode. "Stock Bajo" rows need stock_minimo,
                // diferencia_stock, fecha_caducidad_mas_proxima and dias_restantes_minimos, while
                // the others need numero_lote and fecha_caducidad.
                DataTable dt = ObtenerAlmacenParaReporte(modo, tipos);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para generar el PDF.", "Aviso",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The user is asked before the save dialog appears. Saying Yes only adds an IMG
                // column whose cells hold "-".
                bool incluirImagenes = MessageBox.Show("¿Desea incluir las imágenes en el PDF?", "Incluir imágenes",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Filter = "PDF Files|*.pdf";
                    // Spaces in the mode become underscores and a yyyyMMdd_HHmmss stamp is
                    // appended. For example, "Stock Bajo" gives ReporteAlmacen_Stock_Bajo_
                    // followed by the stamp and .pdf.
                    saveFileDialog.FileName = $"ReporteAlmacen_{modo.Replace(" ", "_")}_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
                    if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

                    // The writer leaves its stream open, so the file has its own using.
                    using (FileStream archivoPdf = new FileStream(saveFileDialog.FileName, FileMode.Create))
                    using (Document doc = new Document(PageSize.A4.Rotate(), 10f, 10f, 15f, 15f))
                    {
                        // The writer must be bound to the document before Open, or nothing is
                        // written to the file stream.
                        PdfWriter.GetInstance(doc, archivoPdf);
                        // The page is A4 turned to landscape, with 10pt side margins and 15pt top
                        // and bottom margins.
                        doc.Open();

                        // Título del documento
                        iTextSharp.text.Paragraph titulo = new iTextSharp.text.Paragraph("REPORTE COMPLETO DE ALMACÉN",
                            FontFactory.GetFont("Arial", 14, iTextSharp.text.Font.BOLD, BaseColor.DarkGray))
                        {
                            Alignment = Element.ALIGN_CENTER,
                            SpacingAfter = 4f
                        };
                        doc.Add(titulo);

                        // Subtítulo con filtros
                        string filtroInfo = modo == "Alertas" ? $"{modo} - {string.Join(", ", tipos)}" : modo;
                        // In Alertas mode the subtitle lists the chosen colors, e.g. "Alertas -
                        // Roja, Verde". Other modes show the mode name alone.
                        iTextSharp.text.Paragraph subtitulo = new iTextSharp.text.Paragraph(filtroInfo,
                            FontFactory.GetFont("Arial", 10, iTextSharp.text.Font.NORMAL, BaseColor.Gray))
                        {
                            Alignment = Element.ALIGN_CENTER,
                            SpacingAfter = 10f
                        };
                        doc.Add(subtitulo);

                        // Definir columnas según el tipo de reporte
                        bool esStockBajo = modo == "Stock Bajo";
                        // Column counts are 9 for Stock Bajo and 8 otherwise, plus one for IMG.
                        // Each widths array and header array below must have exactly that many
                        // entries, and each row must add that many cells.
                        int totalColumnas = esStockBajo ? 9 : 8;
                        if (incluirImagenes) totalColumnas += 1;

                        // Widths are relative weights, not points. The product name gets the
                        // widest share so the table fills the page.
                        float[] widths = esStockBajo
                            ? (incluirImagenes ? new float[] { 6f, 10f, 12f, 20f, 8f, 8f, 8f, 10f, 8f, 8f }
                                              : new float[] { 12f, 14f, 24f, 10f, 8f, 8f, 10f, 8f, 6f })
                            : (incluirImagenes ? new float[] { 6f, 8f, 10f, 12f, 28f, 8f, 10f, 8f, 10f }
                                              : new float[] { 10f, 12f, 14f, 32f, 8f, 10f, 8f, 6f });

                        PdfPTable tabla = new PdfPTable(totalColumnas) { WidthPercentage = 100 };
                        tabla.SetWidths(widths);

                        // Encabezados
                        BaseColor headerColor = new BaseColor(0, 150, 136);
                        // Header order must match the order in which the row loop adds cells, or
                        // values land under the wrong titles.
                        string[] encabezados = esStockBajo
                            ? (incluirImagenes
                                ? new[] { "IMG", "CLAVE SAI", "CLASE", "PRODUCTO", "STOCK", "MIN", "DIF", "CAD.", "DÍAS", "ESTADO" }
                                : new[] { "CLAVE SAI", "CLASE", "PRODUCTO", "STOCK", "MIN", "DIF", "CAD.", "DÍAS", "ESTADO" })
                            : (incluirImagenes
                                ? new[] { "IMG", "LOTE", "CLAVE SAI", "CLASE", "PRODUCTO", "STOCK", "CAD.", "DÍAS", "ESTADO" }
                                : new[] { "LOTE", "CLAVE SAI", "CLASE", "PRODUCTO", "STOCK", "CAD.", "DÍAS", "ESTADO" });

                        foreach (string encabezado in encabezados)
                        {
                            tabla.AddCell(new PdfPCell(new Phrase(encabezado,
                                FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.BOLD, BaseColor.White)))
                            {
                                HorizontalAlignment = Element.ALIGN_CENTER,
                                BackgroundColor = headerColor,
                                Padding = 4
                            });
                        }

                        // Variables para contar estados
                        BaseColor rowGray = new BaseColor(245, 245, 245);
                        // Stock is summed as double because Stock Bajo values carry decimals. The
                        // normal mode adds whole numbers.
                        double sumaStockTotal = 0;
                        int urgentes = 0, alertas = 0, ok = 0, buenos = 0;
                        int rowIndex = 0;

                        foreach (DataRow row in dt.Rows)
                        {
                            // Even rows are white and odd rows light gray, starting with white on
                            // the first row.
                            BaseColor bg = (rowIndex++ % 2 == 0) ? BaseColor.White : rowGray;

                            if (incluirImagenes)
                            {
                                tabla.AddCell(CrearCeldaCompacta("-", bg, centrado: true));
                            }

                            if (esStockBajo)
                            {
                                // Reporte Stock Bajo - datos ya agrupados
                                tabla.AddCell(CrearCeldaCompacta(row["clave_sai"].ToString(), bg, centrado: true));
                                tabla.AddCell(CrearCeldaCompacta(row["clase"].ToString(), bg));
                                tabla.AddCell(CrearCeldaCompacta(row["nombre"].ToString(), bg));

                                // Stock Bajo rows come pre-aggregated with stock, minimum and
                                // difference, all shown with two decimals.
                                double stockActual = Convert.ToDouble(row["stock_actual"]);
                                double stockMinimo = Convert.ToDouble(row["stock_minimo"]);
                                double diferencia = Convert.ToDouble(row["diferencia_stock"]);

                                sumaStockTotal += stockActual;

                                tabla.AddCell(CrearCeldaCompacta(stockActual.ToString("0.00"), bg, centrado: true));
                                tabla.AddCell(CrearCeldaCompacta(stockMinimo.ToString("0.00"), bg, centrado: true));
                                tabla.AddCell(CrearCeldaCompacta(diferencia.ToString("0.00"), bg, centrado: true));

                                DateTime fechaCad = Convert.ToDateTime(row["fecha_caducidad_mas_proxima"]);
                                // Days left come from the query here, unlike the normal branch,
                                // which works them out from the current time.
                                int diasRestantes = Convert.ToInt32(row["dias_restantes_minimos"]);

                                tabla.AddCell(CrearCeldaCompacta(fechaCad.ToString("dd/MM/yy"), bg, centrado: true));
                                tabla.AddCell(CrearCeldaCompacta(diasRestantes.ToString(), bg, centrado: true));

                                // Estado para stock bajo
                                string estado = diasRestantes <= 90 ? "CRÍTICO" : "BAJO";
                                // A threshold of 90 days or fewer is CRÍTICO in red; anything
                                // above is BAJO in orange. In this mode, ok and buenos stay zero.
                                BaseColor colorEstado = diasRestantes <= 90 ? BaseColor.Red : BaseColor.Orange;
                                tabla.AddCell(new PdfPCell(new Phrase(estado,
                                    FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.BOLD, BaseColor.White)))
                                {
                                    HorizontalAlignment = Element.ALIGN_CENTER,
                                    BackgroundColor = colorEstado
                                });

                                if (diasRestantes <= 90) urgentes++; else alertas++;
                            }
                            else
                            {
                                // Reporte de almacén normal
                                tabla.AddCell(CrearCeldaCompacta(row["numero_lote"].ToString(), bg, centrado: true));
                                tabla.AddCell(CrearCeldaCompacta(row["clave_sai"].ToString(), bg, centrado: true));
                                tabla.AddCell(CrearCeldaCompacta(row["clase"].ToString(), bg));
                                tabla.AddCell(CrearCeldaCompacta(row["nombre"].ToString(), bg));

                                // Convert.ToInt32 expects a whole-number stock in this mode, and
                                // the cell shows it without decimals.
                                int stock = Convert.ToInt32(row["stock_actual"]);
                                sumaStockTotal += stock;
                                tabla.AddCell(CrearCeldaCompacta(stock.ToString(), bg, centrado: true));

                                DateTime fCad = Convert.ToDateTime(row["fecha_caducidad"]);
                                // TimeSpan.Days truncates toward zero. An expiry 30.9 days away
                                // shows 30, and an already expired batch shows zero or a negative
                                // number.
                                int diasCad = (fCad - DateTime.Now).Days;
                                tabla.AddCell(CrearCeldaCompacta(fCad.ToString("dd/MM/yy"), bg, centrado: true));
                                tabla.AddCell(CrearCeldaCompacta(diasCad.ToString(), bg, centrado: true));

                                // Estado y color de la celda de estado
                                string estadoAlmacen; BaseColor colorEstadoAlmacen;
                                // Bands are 90 days or fewer URGENTE, 91 to 180 ALERTA, 181 to 365
                                // OK, and over 365 BUENO. For example, 180 counts as ALERTA and
                                // 181 as OK.
                                if (diasCad <= 90) { estadoAlmacen = "URGENTE"; colorEstadoAlmacen = BaseColor.Red; urgentes++; }
                                else if (diasCad <= 180) { estadoAlmacen = "ALERTA"; colorEstadoAlmacen = BaseColor.Orange; alertas++; }
                                else if (diasCad <= 365) { estadoAlmacen = "OK"; colorEstadoAlmacen = BaseColor.Green; ok++; }
                                else { estadoAlmacen = "BUENO"; colorEstadoAlmacen = new BaseColor(30, 144, 255); buenos++; }

                                tabla.AddCell(new PdfPCell(new Phrase(estadoAlmacen,
                                    FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.BOLD, BaseColor.White)))
                                { HorizontalAlignment = Element.ALIGN_CENTER, BackgroundColor = colorEstadoAlmacen });
                            }
                        }

                        doc.Add(tabla);

                        // Resumen General de Almacén
                        PdfPTable tablaResumen = new PdfPTable(4) { WidthPercentage = 100 };
                        // The summary table is four columns wide, and its header cell spans all
                        // four.
                        tablaResumen.SpacingBefore = 12f;

                        PdfPCell headerResumen = new PdfPCell(new Phrase("RESUMEN GENERAL",
                            FontFactory.GetFont("Arial", 9, iTextSharp.text.Font.BOLD, BaseColor.White)))
                        { BackgroundColor = headerColor, Colspan = 4, HorizontalAlignment = Element.ALIGN_CENTER, Padding = 5 };
                        tablaResumen.AddCell(headerResumen);

                        // This is the row count, meaning batches in normal mode or grouped
                        // products in Stock Bajo.
                        int totalProductos = dt.Rows.Count;
                        AddCellResumenCompacto(tablaResumen, "📦 Total", totalProductos.ToString(), BaseColor.LightGray);
                        // Stock is rounded to whole units with group separators, e.g. 12345.6
                        // shows as 12,346 under a comma-grouping culture.
                        AddCellResumenCompacto(tablaResumen, "📊 Stock", sumaStockTotal.ToString("#,##0"), new BaseColor(173, 216, 230));
                        AddCellResumenCompacto(tablaResumen, "🔴 Urgentes", urgentes.ToString(), BaseColor.Red);
                        AddCellResumenCompacto(tablaResumen, "🟡 Alertas", alertas.ToString(), BaseColor.Orange);
                        AddCellResumenCompacto(tablaResumen, "🟢 OK", ok.ToString(), BaseColor.Green);
                        AddCellResumenCompacto(tablaResumen, "🔵 Buenos", buenos.ToString(), new BaseColor(30, 144, 255));
                        // The share is taken over all rows with one decimal, e.g. 3 urgent of 8
                        // rows gives 37.5%. The early empty check keeps the divisor above zero.
                        AddCellResumenCompacto(tablaResumen, "% Urgentes", $"{(urgentes * 100.0) / totalProductos:0.0}%", new BaseColor(255, 182, 193));

                        doc.Add(tablaResumen);
                        doc.Add(new iTextSharp.text.Paragraph($"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}",
                            FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.ITALIC, BaseColor.Gray))
                        { Alignment = Element.ALIGN_CENTER, SpacingBefore = 8f });

                        // Close finishes the PDF while the file stream is still open. The stream
                        // is then closed by its using before the shell opens the file.
                        doc.Close();
                    }

                    // The file is opened with its associated viewer only after both using blocks
                    // have ended.
                    Process.Start(new ProcessStartInfo { FileName = saveFileDialog.FileName, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Errors from the query, file access or PDF building all end here with an error
                // icon, and no file is opened.
                MessageBox.Show("Error al generar PDF de almacén:\n" + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
