/*
 * Produces the entries report as a paginated print preview, a CSV file or a top-five pie chart,
 * and produces the exits report as a PDF file. Each of these methods reads its combo box and turns
 * the displayed option into a filter key. It then loads a DataTable from
 * ObtenerEntradasParaReporte or ObtenerSalidasParaReporte and stops with a notice when no rows
 * come back. When Sesion.UsuarioActual.EsAdminGeneral is true, the tables gain a warehouse column
 * and the chart splits its slices by warehouse. The print preview draws pages with GDI+ from a
 * PrintPage handler that shares its row counter with a BeginPrint reset, and the PDF builds an
 * iTextSharp table from cells made by CrearCeldaCompacta.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Guna.UI2.WinForms;

namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        /// <summary>
        /// Shows a landscape print preview of the filtered entries. The table, the flags and the
        /// counters are locals captured by the PrintPage closure, so each page continues from the
        /// row where the previous page stopped.
        /// </summary>
        private void ImprimirReporteEntradas()
        {
            try
            {
                // Read once per call. When true, every layout below gains a trailing ALMACÉN
                // column, so the headers, the widths and the cells must all add it together.
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                // --- Obtener filtro
                string opcionFiltro = guna2ComboBoxEntradas.SelectedItem?.ToString() ?? "Entradas de Hoy";
                string filtroParaMetodo;
                DateTime? fechaSeleccionada = null;

                // Translates the visible combo text into the key that ObtenerEntradasParaReporte
                // expects. A null selection already became "Entradas de Hoy" above, and any
                // unlisted text also falls back to today's entries.
                switch (opcionFiltro)
                {
                    case "Entradas de Hoy": filtroParaMetodo = "Entradas hoy"; break;
                    case "Entradas del Mes": filtroParaMetodo = "Entradas del mes"; break;
                    case "Entradas por Fecha": filtroParaMetodo = "Por fecha"; break;
                    default: filtroParaMetodo = "Entradas hoy"; break;
                }

                // Only the by-date filter passes a date. .Date drops the picker's time part, so
                // the query receives midnight of the chosen day; the other filters pass null.
                if (filtroParaMetodo == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerEntradas.Value.Date;

                DataTable dt = ObtenerEntradasParaReporte(filtroParaMetodo, fechaSeleccionada);

                // An empty result ends the method before the image question, so an empty preview
                // is never opened.
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay entradas para imprimir.",
                        "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // --- Preguntar si desea mostrar imágenes
                bool conImagenes = MessageBox.Show("¿Desea incluir las imágenes en la impresión?",
                    "Incluir imágenes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                // Configurar documento de impresión
                PrintDocument pd = new PrintDocument();
                // Landscape gives the up to nine columns more width, and MarginBounds in the
                // handler then describes the rotated page.
                pd.DefaultPageSettings.Landscape = true; // Horizontal
                pd.DocumentName = "Reporte de Entradas";

                // Both event handlers capture these two counters, and the counters persist across
                // pages. currentRow is the index of the next DataRow to draw, and maxFilasPorHoja
                // stays 0 until the first page measures it.
                int currentRow = 0;
                int maxFilasPorHoja = 0;
                int totalCantidad = 0;
                DateTime minCaducidad = DateTime.MaxValue;
                DateTime maxCaducidad = DateTime.MinValue;

                // Calcular totales y rangos
                foreach (DataRow row in dt.Rows)
                {
                    // These sums run once over the whole table before any page is drawn. The
                    // MaxValue and MinValue starting points are replaced by the first row. Convert
                    // throws on a null cantidad or date, and that exception ends up in the catch
                    // below.
                    totalCantidad += Convert.ToInt32(row["cantidad"]);
                    DateTime fechaCad = Convert.ToDateTime(row["fecha_caducidad"]);
                    if (fechaCad < minCaducidad) minCaducidad = fechaCad;
                    if (fechaCad > maxCaducidad) maxCaducidad = fechaCad;
                }

                // Runs once per page. It redraws the title, the subtitle and the green header row,
                // draws data rows from currentRow until the page quota or the end of the table,
                // then sets HasMorePages from what is left.
                pd.PrintPage += (s, e) =>
                {
                    int leftMargin = e.MarginBounds.Left;
                    int topMargin = e.MarginBounds.Top;
                    int contentWidth = e.MarginBounds.Width;
                    int contentHeight = e.MarginBounds.Height;

                    using Font fontTitulo = new Font("Arial", 14, FontStyle.Bold);
                    using Font fontSubtitulo = new Font("Arial", 10, FontStyle.Regular);
                    using Font fontHeader = new Font("Arial", 7, FontStyle.Bold);
                    using Font fontData = new Font("Arial", 7, FontStyle.Regular);
                    using Font fontTotal = new Font("Arial", 8, FontStyle.Bold);

                    // Título
                    float y = topMargin;
                    // The title and the subtitle each occupy a fixed band, and y advances 20 after
                    // each, so the header row always starts 40 units below the top margin.
                    e.Graphics.DrawString("REPORTE COMPLETO DE ENTRADAS", fontTitulo, Brushes.DarkGray,
                        new RectangleF(leftMargin, y, contentWidth, 20), new StringFormat { Alignment = StringAlignment.Center });
                    y += 20;

                    // Subtítulo
                    string subtitulo = (filtroParaMetodo == "Por fecha" && fechaSeleccionada.HasValue) ?
                        $"Entradas del día: {fechaSeleccionada.Value:dd/MM/yyyy}" :
                        opcionFiltro;
                    // For the by-date filter the subtitle shows the picked day as dd/MM/yyyy;
                    // otherwise it repeats the combo text as displayed.
                    e.Graphics.DrawString(subtitulo, fontSubtitulo, Brushes.Gray,
                        new RectangleF(leftMargin, y, contentWidth, 15), new StringFormat { Alignment = StringAlignment.Center });
                    y += 20;

                    // --- Definir anchos de columnas
                    int totalColumnas = 7; // columnas base: lote, clave_sai, clase, producto, cant, f_entrada, f_caducidad
                    // The column count must match both the number of relative widths and the
                    // number of headers, because anchosReales and anchosRelativos are indexed up
                    // to totalColumnas.
                    if (conImagenes) totalColumnas += 1;
                    if (esAdminGeneral) totalColumnas += 1;

                    // Anchos relativos (ajustables)
                    List<float> anchosRelativos;
                    if (!conImagenes)
                    {
                        // The values are shares of the printable width, not fixed units. These
                        // seven sum to 100, so each acts as a percentage: on a 900-wide area
                        // PRODUCTO gets 35/100 * 900 = 315.
                        anchosRelativos = new List<float> { 12, 14, 16, 35, 8, 8, 7 };
                    }
                    else
                    {
                        // With images, a narrow IMG share of 6 comes first and the other shares
                        // shrink. If the admin column is added as well, the nine shares sum to
                        // 112, so IMG gets 6/112 of the width.
                        anchosRelativos = new List<float> { 6, 10, 12, 14, 30, 8, 10, 10 };
                    }
                    // Appended last because ALMACÉN is always the final header and the final cell.
                    if (esAdminGeneral) anchosRelativos.Add(12);

                    float[] anchosReales = new float[totalColumnas];
                    float sumaAnchos = anchosRelativos.Sum();

                    for (int i = 0; i < totalColumnas; i++)
                    {
                        // Dividing by the sum makes the columns fill contentWidth exactly,
                        // whatever the shares add up to.
                        anchosReales[i] = (anchosRelativos[i] / sumaAnchos) * contentWidth;
                    }

                    // Altura de filas
                    float altoFila = 20;

                    // --- Calcular filas por hoja
                    if (maxFilasPorHoja == 0)
                    {
                        // Rows per page are measured only on the first page of a job, after the
                        // title and subtitle have advanced y. Every later page redraws the same
                        // title block, so the figure holds for all of them. The 60 leaves room
                        // below the rows for the header row and the footer. y counts from the top of
                        // the sheet, so the printable area ends at topMargin + contentHeight. For
                        // example, a 1100 x 850 landscape page with margins of 100 has
                        // MarginBounds.Top = 100, Height = 650 and y = 140, which gives 100 + 650 -
                        // 140 - 60 = 550, or 27 rows of 20.
                        float espacioDisponible = topMargin + contentHeight - y - 60; // Espacio disponible en la página

                        maxFilasPorHoja = (int)(espacioDisponible / altoFila);
                    }

                    // --- Encabezados
                    var headers = new List<string>();
                    if (conImagenes) headers.Add("IMG");
                    headers.Add("LOTE");
                    headers.Add("CLAVE SAI");
                    headers.Add("CLASE");
                    headers.Add("PRODUCTO");
                    headers.Add("CANT");
                    headers.Add("F. ENTRADA");
                    headers.Add("F. CADUCIDAD");
                    if (esAdminGeneral) headers.Add("ALMACÉN");

                    // Encabezados de columnas (verdes), repetidos en cada hoja
                    float xEncabezado = leftMargin;
                    // The same teal is used for the PDF headers, so both reports look alike.
                    Color colorHeader = Color.FromArgb(0, 150, 136);

                    // Each header cell is filled, outlined and labelled, then xEncabezado moves
                    // right by that column's width, so the row ends at the right margin.
                    for (int j = 0; j < headers.Count; j++)
                    {
                        RectangleF rect = new RectangleF(xEncabezado, y, anchosReales[j], altoFila);
                        using (var brocha = new SolidBrush(colorHeader)) e.Graphics.FillRectangle(brocha, rect);
                        e.Graphics.DrawRectangle(Pens.Black, xEncabezado, y, anchosReales[j], altoFila);
                        e.Graphics.DrawString(headers[j], fontHeader, Brushes.White, rect, new StringFormat
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        });
                        xEncabezado += anchosReales[j];
                    }
                    // y now points at the first data row of this page.
                    y += altoFila;

                    // Filas de datos
                    int filasEnPagina = 0;
                    Color colorFilaAlterna = Color.FromArgb(245, 245, 245);
                    Color colorBlanco = Color.White;

                    // Stops at the end of the table or at the page quota. Because currentRow
                    // persists, the next page call resumes at the first undrawn row.
                    while (currentRow < dt.Rows.Count && filasEnPagina < maxFilasPorHoja)
                    {
                        DataRow row = dt.Rows[currentRow];
                        int col = 0;
                        float x = leftMargin;
                        // The colour comes from the absolute row index rather than the count on
                        // this page, so the stripes stay in step across page breaks: rows 0, 2 and
                        // 4 are white, and odd rows are light grey.
                        Color bg = (currentRow % 2 == 0) ? colorBlanco : colorFilaAlterna;

                        // Helper local
                        void DrawCell(string text, StringAlignment align)
                        {
                            // DrawCell captures x, y, col and bg from the loop body, so each call
                            // draws the next column's cell and then advances x and col. The calls
                            // below must therefore come in header order.
                            RectangleF rect = new RectangleF(x, y, anchosReales[col], altoFila);
                            using (var brocha = new SolidBrush(bg)) e.Graphics.FillRectangle(brocha, rect);
                            e.Graphics.DrawRectangle(Pens.Black, x, y, anchosReales[col], altoFila);
                            e.Graphics.DrawString(text, fontData, Brushes.Black, rect, new StringFormat
                            {
                                Alignment = align,
                                LineAlignment = StringAlignment.Center
                            });
                            x += anchosReales[col];
                            col++;
                        }

                        // Imagen opcional
                        if (conImagenes)
                        {
                            // The image column holds only a centred grey dash, but it still
                            // advances x and col, so the field cells line up under LOTE and the
                            // headers after it.
                            RectangleF rectImg = new RectangleF(x, y, anchosReales[col], altoFila);
                            using (var brocha = new SolidBrush(bg)) e.Graphics.FillRectangle(brocha, rectImg);
                            e.Graphics.DrawRectangle(Pens.Black, x, y, anchosReales[col], altoFila);
                            e.Graphics.DrawString("-", fontData, Brushes.Gray, rectImg, new StringFormat
                            {
                                Alignment = StringAlignment.Center,
                                LineAlignment = StringAlignment.Center
                            });
                            x += anchosReales[col++];
                        }

                        // Campos
                        DrawCell(row["numero_lote"].ToString(), StringAlignment.Center);
                        DrawCell(row["clave_sai"].ToString(), StringAlignment.Center);
                        DrawCell(row["clase"].ToString(), StringAlignment.Near);
                        DrawCell(row["nombre_producto"].ToString(), StringAlignment.Near);
                        DrawCell(row["cantidad"].ToString(), StringAlignment.Center);
                        // Dates are printed as dd/MM/yy to fit the narrow columns.
                        DrawCell(Convert.ToDateTime(row["fecha_entrada"]).ToString("dd/MM/yy"), StringAlignment.Center);
                        DrawCell(Convert.ToDateTime(row["fecha_caducidad"]).ToString("dd/MM/yy"), StringAlignment.Center);
                        // The ?? only replaces a null reference. A DBNull value prints as an empty
                        // string, because DBNull.ToString returns "".
                        if (esAdminGeneral) DrawCell(row["almacen"]?.ToString() ?? "N/A", StringAlignment.Center);

                        // Advances the position, the global row and the count on this page
                        // together, since the loop condition depends on the last two.
                        y += altoFila;
                        currentRow++;
                        filasEnPagina++;
                    }

                    // --- Pie de página
                    using Font fontFooter = new Font("Arial", 7, FontStyle.Italic);
                    // The footer sits 5 units below the last drawn row, inside the 60-unit
                    // reserve, and shows the row count of the whole report on every page.
                    e.Graphics.DrawString($"Generado el {DateTime.Now:dd/MM/yyyy HH:mm} • {dt.Rows.Count} registros",
                        fontFooter, Brushes.Gray,
                        new RectangleF(leftMargin, y + 5, contentWidth, 15),
                        new StringFormat { Alignment = StringAlignment.Center });

                    // Setting this to true makes the print system call the handler again for the
                    // next page.
                    e.HasMorePages = currentRow < dt.Rows.Count;
                };

                // Reinicio
                pd.BeginPrint += (s, e) =>
                {
                    // BeginPrint fires at the start of each print run, and the preview renders
                    // through such a run. Resetting here lets a later run of the same document
                    // start again at row 0 and measure the rows per page afresh, instead of
                    // finding nothing left to draw.
                    currentRow = 0;
                    maxFilasPorHoja = 0;
                };

                // --- Vista previa
                using (pd)
                using (PrintPreviewDialog ppd = new PrintPreviewDialog
                {
                    Document = pd,
                    Width = 1000,
                    Height = 700,
                    Text = "Vista Previa - Reporte de Entradas"
                })
                {
                    // The preview is modal; when it closes, the dialog and the PrintDocument are
                    // both disposed by the using statements.
                    ConectarBotonImprimir(ppd);
                    ppd.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the query, the conversions or the preview setup are reported
                // here and not rethrown.
                MessageBox.Show("Error al generar vista previa: " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // --- Método auxiliar para las celdas de resumen en impresión
        private void AddCellResumenImpresion(PrintPageEventArgs e, string titulo, string valor, float x, float y, float ancho, float alto,
                                            Color colorFondo, Font fuenteTitulo, Font fuenteValor)
        {
            // Celda del título
            RectangleF rectTitulo = new RectangleF(x, y, ancho, alto);
            // Draws a label and a value as two adjacent cells of width ancho each, so the pair
            // spans 2 * ancho. The label sits at x on colorFondo, left-aligned; the value sits at
            // x + ancho, centred.
            using (var brocha = new SolidBrush(colorFondo)) e.Graphics.FillRectangle(brocha, rectTitulo);
            e.Graphics.DrawRectangle(Pens.Black, x, y, ancho, alto);
            e.Graphics.DrawString(titulo, fuenteTitulo, Brushes.Black, rectTitulo,
                new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center });

            // Celda del valor (desplazada a la derecha)
            RectangleF rectValor = new RectangleF(x + ancho, y, ancho, alto);
            // The value cell is always white, whatever colorFondo is.
            e.Graphics.FillRectangle(Brushes.White, rectValor);
            e.Graphics.DrawRectangle(Pens.Black, x + ancho, y, ancho, alto);
            e.Graphics.DrawString(valor, fuenteValor, Brushes.DarkGray, rectValor,
                new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }


        /// <summary>
        /// Writes the filtered entries to a CSV file the user chooses, followed by a summary block
        /// and a timestamp, then opens the file. Unlike the print preview, the file never carries
        /// an image column.
        /// </summary>
        private void GenerarCSVEntradas() 
        {
            try
            {
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;
                string opcionFiltro = guna2ComboBoxEntradas.SelectedItem?.ToString() ?? "Entradas de Hoy";
                string filtroParaMetodo;
                DateTime? fechaSeleccionada = null;

                switch (opcionFiltro)
                {
                    case "Entradas de Hoy": filtroParaMetodo = "Entradas hoy"; break;
                    case "Entradas del Mes": filtroParaMetodo = "Entradas del mes"; break;
                    case "Entradas por Fecha": filtroParaMetodo = "Por fecha"; break;
                    default: filtroParaMetodo = "Entradas hoy"; break;
                }

                if (filtroParaMetodo == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerEntradas.Value.Date;

                // An empty result returns before the save dialog, so no file is created.
                DataTable dt = ObtenerEntradasParaReporte(filtroParaMetodo, fechaSeleccionada);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay entradas para generar el CSV.",
                        "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "CSV Files|*.csv";
                    sfd.FileName = "ReporteEntradas.csv";

                    // Cancelling returns without writing or creating anything.
                    if (sfd.ShowDialog() != DialogResult.OK) return;

                    // false overwrites an existing file. Encoding.UTF8 writes a byte order mark
                    // first, which marks the file as UTF-8 for accented text such as ALMACÉN.
                    using (StreamWriter sw = new StreamWriter(sfd.FileName, false, Encoding.UTF8))
                    {
                        // The title line, the filter line and a blank line come before the header
                        // row, so a reader has to skip three lines to reach the table.
                        sw.WriteLine("REPORTE COMPLETO DE ENTRADAS");
                        sw.WriteLine(opcionFiltro);
                        sw.WriteLine();

                        // Encabezados
                        List<string> headers = new List<string>
                {
                    "LOTE", "CLAVE SAI", "CLASE", "PRODUCTO", "CANTIDAD", "F. ENTRADA", "F. CADUCIDAD"
                };
                        if (esAdminGeneral) headers.Add("ALMACÉN");

                        // The headers are joined without escaping because none of them contain a
                        // comma or a quote.
                        sw.WriteLine(string.Join(",", headers));

                        // Variables para el resumen
                        int totalCantidad = 0;
                        DateTime minCaducidad = DateTime.MaxValue;
                        DateTime maxCaducidad = DateTime.MinValue;

                        foreach (DataRow row in dt.Rows)
                        {
                            List<string> fila = new List<string>
                    {
                        row["numero_lote"].ToString(),
                        row["clave_sai"].ToString(),
                        row["clase"].ToString(),
                        row["nombre_producto"].ToString(),
                        Convert.ToInt32(row["cantidad"]).ToString()
                    };
                            // cantidad is converted twice, once for the field and once for the
                            // running total; a null value throws and ends in the catch.
                            totalCantidad += Convert.ToInt32(row["cantidad"]);

                            DateTime fechaEntrada = Convert.ToDateTime(row["fecha_entrada"]);
                            DateTime fechaCaducidad = Convert.ToDateTime(row["fecha_caducidad"]);

                            // Row dates use the sortable yyyy-MM-dd form, while the summary below
                            // uses dd/MM/yy.
                            fila.Add(fechaEntrada.ToString("yyyy-MM-dd"));
                            fila.Add(fechaCaducidad.ToString("yyyy-MM-dd"));

                            if (esAdminGeneral)
                                fila.Add(row["almacen"]?.ToString() ?? "N/A");

                            // Rastrear fechas extremas para caducidad
                            if (fechaCaducidad < minCaducidad) minCaducidad = fechaCaducidad;
                            if (fechaCaducidad > maxCaducidad) maxCaducidad = fechaCaducidad;

                            // Escapar comas, comillas y saltos de línea en textos
                            var filaEscapada = fila.Select(v => v.Contains(",") || v.Contains("\"") || v.Contains("\n") || v.Contains("\r") ? $"\"{v.Replace("\"", "\"\"")}\"" : v);
                            sw.WriteLine(string.Join(",", filaEscapada));
                        }

                        // --- RESUMEN FINAL ---
                        sw.WriteLine();
                        sw.WriteLine("RESUMEN GENERAL");
                        // The summary lines are written as label,value pairs, so they fall into
                        // the first two columns when the file is opened as a table.
                        sw.WriteLine($"Total Entradas,{dt.Rows.Count}");
                        sw.WriteLine($"Total Cantidad,{totalCantidad}");

                        // The sentinels remain unchanged only if no row updated them, so N/A
                        // appears only in that case. Otherwise the earliest and latest expiry
                        // dates are written.
                        string caducidadProxima = minCaducidad == DateTime.MaxValue ? "N/A" : minCaducidad.ToString("dd/MM/yy");
                        string caducidadLejana = maxCaducidad == DateTime.MinValue ? "N/A" : maxCaducidad.ToString("dd/MM/yy");

                        sw.WriteLine($"Cad. Próxima,{caducidadProxima}");
                        sw.WriteLine($"Cad. Lejana,{caducidadLejana}");
                        sw.WriteLine();

                        // Pie de página
                        sw.WriteLine($"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}");
                    }

                    // Runs after the writer's using block has closed the file, so the file is
                    // complete when it opens. UseShellExecute hands the file to the application
                    // associated with .csv.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = sfd.FileName,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors from the query, from file access or from opening the file all end here.
                MessageBox.Show("Error al generar CSV:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Builds a pie chart of the five largest total quantities among the filtered entries and
        /// shows it in guna2PanelImagenRE.
        /// </summary>
        private void GenerarGraficoEntradas()
        {
            try
            {
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;
                string opcionFiltro = guna2ComboBoxEntradas.SelectedItem?.ToString() ?? "Entradas de Hoy";
                string filtroParaMetodo;
                DateTime? fechaSeleccionada = null;

                switch (opcionFiltro)
                {
                    case "Entradas de Hoy": filtroParaMetodo = "Entradas hoy"; break;
                    case "Entradas del Mes": filtroParaMetodo = "Entradas del mes"; break;
                    case "Entradas por Fecha": filtroParaMetodo = "Por fecha"; break;
                    default: filtroParaMetodo = "Entradas hoy"; break;
                }

                if (filtroParaMetodo == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerEntradas.Value.Date;

                DataTable dt = ObtenerEntradasParaReporte(filtroParaMetodo, fechaSeleccionada);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay entradas para generar gráfico.");
                    return;
                }

                // Agrupar datos según rol
                var sumaCantidades = esAdminGeneral
                    ? dt.AsEnumerable()
                        .GroupBy(r => $"{r["nombre_producto"]} ({r["almacen"]})")
                        .Select(g => new { Etiqueta = g.Key, Total = g.Sum(r => Convert.ToInt32(r["cantidad"])) })
                    : dt.AsEnumerable()
                        .GroupBy(r => r["nombre_producto"].ToString())
                        .Select(g => new { Etiqueta = g.Key, Total = g.Sum(r => Convert.ToInt32(r["cantidad"])) });

                // For admins the grouping key joins the product and the warehouse, so one product
                // received in two warehouses becomes two slices, each summing its own cantidad.
                // Other users get one slice per product name. OrderByDescending is stable, so tied
                // totals keep their group order, and Take(5) returns fewer items when there are
                // fewer groups.
                var topProductos = sumaCantidades
                    .OrderByDescending(x => x.Total)
                    .Take(5)
                    .ToList();

                if (topProductos.Count == 0)
                {
                    MessageBox.Show("No hay datos suficientes para el gráfico.");
                    return;
                }

                Chart chartPastel = new Chart
                {
                    Dock = DockStyle.Fill,
                    BackColor = Color.White
                };
                chartPastel.ChartAreas.Add(new ChartArea());
                chartPastel.Titles.Add("Top 5 Productos con Más Entradas");

                // Each slice is labelled with its total, formatted with group separators and no
                // decimals.
                Series serie = new Series
                {
                    ChartType = SeriesChartType.Pie,
                    IsValueShownAsLabel = true,
                    LabelFormat = "#,##0"
                };
                chartPastel.Series.Add(serie);

                foreach (var producto in topProductos)
                {
                    // AddY returns the index of the new point, which is used to attach the label.
                    // Slices are added in descending order of total.
                    int index = serie.Points.AddY(producto.Total);
                    serie.Points[index].LegendText = producto.Etiqueta;
                }

                // Clearing the panel first makes each call show only the newest chart; the old
                // charts are disposed (the e-mail panel, also shown here, is only removed).
                foreach (Chart anterior in guna2PanelImagenRE.Controls.OfType<Chart>().ToList()) anterior.Dispose();
                guna2PanelImagenRE.Controls.Clear();
                guna2PanelImagenRE.Controls.Add(chartPastel);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al generar gráfico:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Writes the filtered exits to a landscape A4 PDF table with iTextSharp, then opens the
        /// file. The subtitle always repeats the combo text, and the date column reads the fecha
        /// field.
        /// </summary>
        private void GenerarPDFSalidas()
        {
            try
            {
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;
                // Uses the same mapping as the entry methods, with the Salidas keys that
                // ObtenerSalidasParaReporte receives.
                string opcionFiltro = guna2ComboBoxSalidas.SelectedItem?.ToString() ?? "Salidas de Hoy";
                string filtroParaMetodo;
                DateTime? fechaSeleccionada = null;

                switch (opcionFiltro)
                {
                    case "Salidas de Hoy": filtroParaMetodo = "Salidas hoy"; break;
                    case "Salidas del Mes": filtroParaMetodo = "Salidas del mes"; break;
                    case "Salidas por Fecha": filtroParaMetodo = "Por fecha"; break;
                    default: filtroParaMetodo = "Salidas hoy"; break;
                }

                if (filtroParaMetodo == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerSalidas.Value.Date;

                // An empty result returns before the image question and the save dialog.
                DataTable dt = ObtenerSalidasParaReporte(filtroParaMetodo, fechaSeleccionada);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay salidas para generar el PDF.",
                        "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // --- Preguntar si desea mostrar imágenes
                bool conImagenes = MessageBox.Show("¿Desea incluir las imágenes en el PDF?",
                    "Incluir imágenes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                // The file is chosen before anything is written; cancelling returns without
                // creating it.
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "PDF Files|*.pdf";
                    sfd.FileName = "ReporteSalidas.pdf";
                    if (sfd.ShowDialog() != DialogResult.OK) return;

                    // A4 is rotated to landscape, with 10-point side margins and 15-point top and
                    // bottom margins.
                    // The writer leaves its stream open, so the file has its own using.
                    using (var archivoPdf = new FileStream(sfd.FileName, FileMode.Create))
                    using (var doc = new iTextSharp.text.Document(
                        iTextSharp.text.PageSize.A4.Rotate(), 10f, 10f, 15f, 15f))
                    {
                        // GetInstance binds the writer to the document, so everything added to doc
                        // after Open is written to archivoPdf.
                        var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(
                            doc, archivoPdf);
                        doc.Open();

                        // --- TÍTULO PRINCIPAL ---
                        var title = new iTextSharp.text.Paragraph(
                            "REPORTE COMPLETO DE SALIDAS",
                            iTextSharp.text.FontFactory.GetFont("Arial", 14, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.DarkGray))
                        { Alignment = iTextSharp.text.Element.ALIGN_CENTER };
                        doc.Add(title);

                        var subtitle = new iTextSharp.text.Paragraph(
                            $"{opcionFiltro}",
                            iTextSharp.text.FontFactory.GetFont("Arial", 10, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Gray))
                        { Alignment = iTextSharp.text.Element.ALIGN_CENTER };
                        // Leaves 12 points between the subtitle and the table.
                        subtitle.SpacingAfter = 12;
                        doc.Add(subtitle);

                        // --- DEFINIR COLUMNAS ---
                        int totalColumnas = 7; // LOTE, CLAVE_SAI, CLASE, PRODUCTO, CANT, F.SALIDA, F.CADUC
                        if (conImagenes) totalColumnas++;
                        if (esAdminGeneral) totalColumnas++;

                        // A PdfPTable built with a column count gives its columns equal widths
                        // across the full page width and starts a new row after every
                        // totalColumnas cells. Each data row below must therefore add exactly this
                        // many cells, or later cells shift into the wrong columns.
                        var table = new iTextSharp.text.pdf.PdfPTable(totalColumnas)
                        {
                            WidthPercentage = 100
                        };

                        // --- ENCABEZADOS ---
                        List<string> headers = new List<string>();
                        if (conImagenes) headers.Add("IMG");
                        headers.Add("LOTE");
                        headers.Add("CLAVE SAI");
                        headers.Add("CLASE");
                        headers.Add("PRODUCTO");
                        headers.Add("CANT.");
                        headers.Add("F. SALIDA");
                        headers.Add("F. CADUC.");
                        if (esAdminGeneral) headers.Add("ALMACÉN");

                        // Header cells get white bold 7-point text on the same teal as the print
                        // preview, with padding 4.
                        foreach (string h in headers)
                        {
                            var cell = new iTextSharp.text.pdf.PdfPCell(
                                new iTextSharp.text.Phrase(h,
                                    iTextSharp.text.FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.White)))
                            {
                                BackgroundColor = new iTextSharp.text.BaseColor(0, 150, 136),
                                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                                Padding = 4
                            };
                            table.AddCell(cell);
                        }

                        // --- FILAS ALTERNAS ---
                        var colorFilaAlterna = new iTextSharp.text.BaseColor(245, 245, 245);
                        var colorBlanco = iTextSharp.text.BaseColor.White;
                        int contador = 0;

                        foreach (DataRow row in dt.Rows)
                        {
                            // The post-increment tests the value before adding one, so the first
                            // row is white and the colours then alternate.
                            var bgColor = (contador++ % 2 == 0) ? colorBlanco : colorFilaAlterna;

                            // Imagen simplificada (si decide incluirla)
                            if (conImagenes)
                                table.AddCell(CrearCeldaCompacta("-", bgColor, true));

                            // These three-argument calls resolve to the first CrearCeldaCompacta
                            // overload, which centres every cell. The bool picks bold, so the lot,
                            // key, quantity and date cells are bold while the class and product
                            // cells are not.
                            table.AddCell(CrearCeldaCompacta(row["numero_lote"].ToString(), bgColor, true));
                            table.AddCell(CrearCeldaCompacta(row["clave_sai"].ToString(), bgColor, true));
                            table.AddCell(CrearCeldaCompacta(row["clase"].ToString(), bgColor, false));
                            table.AddCell(CrearCeldaCompacta(row["nombre_producto"].ToString(), bgColor, false));
                            table.AddCell(CrearCeldaCompacta(row["cantidad"].ToString(), bgColor, true));
                            table.AddCell(CrearCeldaCompacta(Convert.ToDateTime(row["fecha"]).ToString("dd/MM/yy"), bgColor, true));
                            table.AddCell(CrearCeldaCompacta(Convert.ToDateTime(row["fecha_caducidad"]).ToString("dd/MM/yy"), bgColor, true));
                            // Added only when the ALMACÉN header was added, which keeps the cell
                            // count equal to totalColumnas.
                            if (esAdminGeneral)
                                table.AddCell(CrearCeldaCompacta(row["almacen"]?.ToString() ?? "N/A", bgColor, false));
                        }

                        // The table is added once, and iTextSharp splits it across pages as
                        // needed.
                        doc.Add(table);

                        // Close finishes the PDF before the using blocks dispose the document and
                        // the stream, so the file is complete before it is opened below.
                        doc.Close();
                    }

                    // Opens the finished PDF with the viewer associated with .pdf.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = sfd.FileName,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors from the query, from file access, from iTextSharp or from opening the
                // file all end here.
                MessageBox.Show("Error al generar PDF de salidas: " + ex.Message);
            }
        }

        // --- MÉTODO PARA CELDAS COMPACTAS ---
        private iTextSharp.text.pdf.PdfPCell CrearCeldaCompacta(string texto, iTextSharp.text.BaseColor colorFondo, bool negrita)
        {
            // Builds one table cell with 7-point black Arial, bold or normal as asked, centred
            // both ways on colorFondo, with padding 3 and a 0.3-point border. C# prefers this
            // overload for three-argument calls because the other one would have to fill a default
            // value.
            return new iTextSharp.text.pdf.PdfPCell(
                new iTextSharp.text.Phrase(texto,
                    iTextSharp.text.FontFactory.GetFont("Arial", 7, negrita ? iTextSharp.text.Font.BOLD : iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black)))
            {
                BackgroundColor = colorFondo,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_MIDDLE,
                Padding = 3,
                BorderWidth = 0.3f
            };
        }

        // Variante usada por el PDF de almacén: centrado elige entre centro e izquierda
        private iTextSharp.text.pdf.PdfPCell CrearCeldaCompacta(string texto, iTextSharp.text.BaseColor colorFondo, bool negrita = false, bool centrado = false)
        {
            // The three-argument call resolves to the overload above, so this does not call
            // itself. It only replaces the horizontal alignment: centrado true centres the text
            // and false aligns it left. With both defaults the cell is normal weight and
            // left-aligned.
            var cell = CrearCeldaCompacta(texto, colorFondo, negrita);
            cell.HorizontalAlignment = centrado ? iTextSharp.text.Element.ALIGN_CENTER : iTextSharp.text.Element.ALIGN_LEFT;
            return cell;
        }
    }
}
