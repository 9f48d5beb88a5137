/*
 * Builds the entries and product reports of the Reportes form: a pie chart of the top five most-
 * or least-sold products, and PDF and Excel listings of stock entries. For the chart, the product
 * and period combo boxes become a WHERE clause on s.fecha plus a title suffix. Rows are fetched
 * through ObtenerProductosParaReporte, ranked by numero_salidas and drawn off screen into a PNG
 * shown in guna2PanelImagenRP. The PDF and Excel paths map the entries combo box to the same
 * filter text and optional date and fetch rows through ObtenerEntradasParaReporte. Each asks about
 * an image column before asking for a file name. A warehouse column appears only for a general
 * admin, and each of the three generators catches any exception and shows its message.
 */
using MeltaTor;
using MySql.Data.MySqlClient;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ClosedXML.Excel;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Diagnostics;

namespace MeltaTor
{
    /// <summary>
    /// Parte de Reportes relacionada a Entradas:
    /// - Filtros y generación de gráficos de productos más/menos vendidos (reutiliza consultas)
    /// - Generación de PDF para entradas (maneja rutas de imagen y opción de incluirlas)
    /// - Generación de Excel para entradas (incluye columna IMG=- y opción de incluir)
    /// </summary>
    public partial class Reportes
    {
        // ----------------------------------------------------------------------
        // PERIODO de más/menos vendidos → cláusula WHERE sobre s.fecha y su título
        // ----------------------------------------------------------------------
        private string ObtenerFiltroPeriodoVentas(out string tituloFecha)
        {
            // A missing product selection becomes an empty string, so the check below sends it to
            // the least-sold period box.
            string seleccionProducto = guna2ComboBoxProductos.SelectedItem?.ToString() ?? "";

            // Only the exact text "Productos más vendidos" reads the most-sold period box; any
            // other product choice reads the least-sold box. A null period selection counts as
            // "Siempre".
            string seleccionFecha = seleccionProducto == "Productos más vendidos"
                ? guna2ComboBoxMasVendidos.SelectedItem?.ToString() ?? "Siempre"
                : guna2ComboBoxMenosVendidos.SelectedItem?.ToString() ?? "Siempre";

            // Both outputs start empty so that "Siempre" and any unrecognised period yield no
            // WHERE text and only the "(Siempre)" title.
            string whereClause = "";
            tituloFecha = "";

            // The relative periods are computed by the database from CURDATE(), so they follow the
            // server's date rather than the client clock.
            if (seleccionFecha == "Últimos 30 días")
            {
                whereClause = "WHERE s.fecha >= DATE_SUB(CURDATE(), INTERVAL 30 DAY)";
                tituloFecha = "(Últimos 30 días)";
            }
            else if (seleccionFecha == "Últimos 365 días")
            {
                whereClause = "WHERE s.fecha >= DATE_SUB(CURDATE(), INTERVAL 365 DAY)";
                tituloFecha = "(Últimos 365 días)";
            }
            else if (seleccionFecha == "Por Fecha")
            {
                // Only the date part of the picker is used; the two bounds below cover that whole
                // calendar day. For example, the bounds run from 2024-03-05 00:00:00 to 2024-03-05
                // 23:59:59.
                string fechaSeleccionada = guna2DateTimePickerFiltro.Value.ToString("yyyy-MM-dd");
                whereClause = $"WHERE s.fecha >= '{fechaSeleccionada} 00:00:00' AND s.fecha <= '{fechaSeleccionada} 23:59:59'";
                // The title repeats the same yyyy-MM-dd text used in the clause, so the chart
                // heading matches the filter exactly.
                tituloFecha = $"(Fecha: {fechaSeleccionada})";
            }
            else
            {
                tituloFecha = "(Siempre)";
            }

            // The caller gets the clause as its return value and the title through the out
            // parameter; both come from the same branch, so they always describe the same period.
            return whereClause;
        }

        // ----------------------------------------------------------------------
        // GRÁFICOS PRODUCTOS → Usa el panel Gráficos
        // ----------------------------------------------------------------------
        private void GenerarGraficoProductos()
        {
            try
            {
                string seleccionProducto = guna2ComboBoxProductos.SelectedItem?.ToString() ?? "";

                // Only the two ranking choices have numeric counts to chart, so any other product
                // selection stops here with a notice.
                if (seleccionProducto != "Productos más vendidos" && seleccionProducto != "Productos menos vendidos")
                {
                    MessageBox.Show("Solo se puede generar gráfico para Productos más vendidos o menos vendidos.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Read once here and used later to decide whether the title names a warehouse.
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                string whereClause = ObtenerFiltroPeriodoVentas(out string tituloFecha);

                // The period clause goes unchanged into the product query, so the chart and any
                // product report built on that query see the same rows.
                DataTable dt = ObtenerProductosParaReporte(whereClause);

                // This check also keeps CopyToDataTable below from receiving an empty sequence,
                // which it would reject.
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para generar gráfico.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The ranking and the labels need both columns; without them the conversions below
                // would fail row by row.
                if (!dt.Columns.Contains("numero_salidas") || !dt.Columns.Contains("nombre"))
                {
                    MessageBox.Show("Los datos no contienen las columnas necesarias.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The sort is stable, so products with equal counts keep their query order among
                // themselves.
                var datosOrdenados = dt.AsEnumerable()
                    .OrderByDescending(r => Convert.ToInt32(r["numero_salidas"]))
                    .ToList();

                // Reversing the descending list gives ascending order, so the least-sold products
                // come first. For counts 9, 7, 3 the order becomes 3, 7, 9.
                if (seleccionProducto == "Productos menos vendidos") datosOrdenados.Reverse();

                // At most five rows are kept; with fewer rows in the table, all of them are
                // charted.
                DataTable dtGrafico = datosOrdenados.Take(5).CopyToDataTable();

                string tituloAlmacen = "";
                // The warehouse suffix is built only for a general admin, and only when the query
                // returned an almacen column.
                if (esAdminGeneral && dt.Columns.Contains("almacen"))
                {
                    // Distinct warehouses are counted over all fetched rows, not just the five
                    // charted ones, so the suffix describes the whole result.
                    var almacenesUnicos = dt.AsEnumerable().Select(r => r["almacen"]?.ToString()).Distinct().ToList();
                    tituloAlmacen = almacenesUnicos.Count == 1
                        ? $" • Almacén: {almacenesUnicos[0]}"
                        : " • Todos los almacenes";
                }

                var titulo = $"Top 5 {seleccionProducto.ToLower()} {tituloFecha}{tituloAlmacen}";

                // A panel not yet laid out can report a tiny size, so anything up to 100 pixels
                // falls back to 800 by 500 for the rendered image.
                int anchoPanel = guna2PanelImagenRP.Width > 100 ? guna2PanelImagenRP.Width : 800;
                int altoPanel = guna2PanelImagenRP.Height > 100 ? guna2PanelImagenRP.Height : 500;

                // The chart is never added to a form; it is only used to render a bitmap at the
                // panel's size.
                System.Windows.Forms.DataVisualization.Charting.Chart grafico = new System.Windows.Forms.DataVisualization.Charting.Chart
                {
                    Width = anchoPanel,
                    Height = altoPanel,
                    BackColor = Color.White
                };

                grafico.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("Area1")
                {
                    BackColor = Color.White
                });

                grafico.Titles.Add(new System.Windows.Forms.DataVisualization.Charting.Title(titulo,
                    System.Windows.Forms.DataVisualization.Charting.Docking.Top,
                    new System.Drawing.Font("Segoe UI", 14, FontStyle.Bold), Color.Black));

                grafico.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Leyenda")
                {
                    Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Right,
                    Alignment = StringAlignment.Center,
                    Font = new System.Drawing.Font("Segoe UI", 9, FontStyle.Bold)
                });

                // A pie slice's size comes from its count. The label shows the count with group
                // separators, and the legend carries the name.
                var series = new System.Windows.Forms.DataVisualization.Charting.Series("Productos")
                {
                    ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie,
                    IsValueShownAsLabel = true,
                    LabelFormat = "#,##0",
                    Font = new System.Drawing.Font("Segoe UI", 9, FontStyle.Bold)
                };
                grafico.Series.Add(series);

                // Five colours match the five rows kept above, so every slice gets its own colour;
                // the modulo only matters if more points were added.
                Color[] coloresPastel = {
                    Color.FromArgb(0, 150, 136),   // Teal oscuro
                    Color.FromArgb(76, 175, 80),   // Verde
                    Color.FromArgb(139, 195, 74),  // Verde claro
                    Color.FromArgb(205, 220, 57),  // Amarillo verdoso
                    Color.FromArgb(255, 193, 7)    // Amarillo
                };

                int colorIndex = 0;

                foreach (DataRow row in dtGrafico.Rows)
                {
                    string nombreProducto = row["nombre"].ToString();
                    int numeroSalidas = Convert.ToInt32(row["numero_salidas"]);

                    // AddY returns the index of the new point, which is used to style that point.
                    int i = series.Points.AddY(numeroSalidas);
                    var point = series.Points[i];

                    // Names longer than 20 characters are cut to 20 plus "...", so a 25-character
                    // name becomes 23 characters in the legend.
                    string nombreCorto = nombreProducto.Length > 20 ? nombreProducto.Substring(0, 20) + "..." : nombreProducto;
                    point.LegendText = $"{nombreCorto}: {numeroSalidas:#,##0}";

                    point.Color = coloresPastel[colorIndex % coloresPastel.Length];
                    colorIndex++;
                }

                // Clearing first keeps only the newest chart in the panel. The previous picture and
                // its image are disposed; the shared e-mail control is only removed, since it is
                // reused.
                foreach (PictureBox anterior in guna2PanelImagenRP.Controls.OfType<PictureBox>().ToList()) { anterior.Image?.Dispose(); anterior.Dispose(); }
                guna2PanelImagenRP.Controls.Clear();

                // Zoom keeps the chart's proportions when the panel is resized after generation.
                var pictureBoxGrafico = new PictureBox
                {
                    Dock = DockStyle.Fill,
                    SizeMode = PictureBoxSizeMode.Zoom
                };

                // The chart is rendered to PNG in memory so the panel holds a plain bitmap rather
                // than a live chart control.
                using (MemoryStream ms = new MemoryStream())
                {
                    grafico.SaveImage(ms, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Png);
                    // SaveImage leaves the stream position at the end, and FromStream reads from
                    // the current position, so it must be rewound first. The picture box gets a
                    // copy, because an image read from a stream needs that stream open for as long
                    // as it lives.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (System.Drawing.Image imagen = System.Drawing.Image.FromStream(ms))
                        pictureBoxGrafico.Image = new Bitmap(imagen);
                }
                // The off-screen chart and its fonts are no longer needed.
                grafico.Titles[0].Font.Dispose(); grafico.Legends[0].Font.Dispose(); series.Font.Dispose();
                grafico.Dispose();

                // The new picture is added only after the old controls were cleared, so the panel
                // holds exactly this chart.
                guna2PanelImagenRP.Controls.Add(pictureBoxGrafico);

                MessageBox.Show("Gráfico generado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure in querying, ranking or rendering ends here, and the panel keeps
                // whatever it held before the failing step.
                MessageBox.Show($"Error al generar gráfico:\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Builds a landscape PDF table of the entries selected in the entries combo box, with
        /// optional thumbnail and warehouse columns, then opens the saved file.
        /// </summary>
        private void GenerarPDFEntradas()
        {
            try
            {
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                // With no selection the report defaults to today's entries. Only "Entradas del
                // Mes" and "Entradas por Fecha" change the filter text.
                string seleccion = guna2ComboBoxEntradas.SelectedItem?.ToString() ?? "Entradas de Hoy";
                DateTime? fechaFiltro = null;
                string filtro = "Entradas hoy";

                // Only the by-date choice sets fechaFiltro, and it uses the picker's date at
                // midnight; the other filters leave it null.
                if (seleccion == "Entradas del Mes") filtro = "Entradas del mes";
                else if (seleccion == "Entradas por Fecha") { filtro = "Por fecha"; fechaFiltro = guna2DateTimePickerEntradas.Value.Date; }

                DataTable dt = ObtenerEntradasParaReporte(filtro, fechaFiltro);
                // Nothing is asked or written when there are no entries, so the user never sees a
                // save dialog for an empty report.
                if (dt.Rows.Count == 0) { MessageBox.Show("No hay entradas para generar el PDF.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }

                // The answer is asked before the file name and fixes the column layout for the
                // whole table.
                bool incluirImagenes = MessageBox.Show("¿Desea incluir las imágenes en el PDF?", "Incluir imágenes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                using (var sfd = new SaveFileDialog { Filter = "PDF Files|*.pdf", FileName = "ReporteEntradas.pdf" })
                {
                    // Cancelling the save dialog ends the method without creating a file.
                    if (sfd.ShowDialog() != DialogResult.OK) return;


                    // A4 landscape with 10 pt left and right margins and 15 pt top and bottom
                    // margins.
                    // The writer leaves its stream open, so the file has its own using. The document
                    // is closed first and then the file, also when a row fails.
                    using FileStream archivoPdf = new FileStream(sfd.FileName, FileMode.Create);
                    using iTextSharp.text.Document pdfDoc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 10f, 10f, 15f, 15f);
                    // The writer attaches to the document; content added after Open is written to
                    // the file stream.
                    PdfWriter.GetInstance(pdfDoc, archivoPdf);
                    pdfDoc.Open();

                    Paragraph titulo = new Paragraph("REPORTE COMPLETO DE ENTRADAS", FontFactory.GetFont("Arial", 14, iTextSharp.text.Font.BOLD, BaseColor.DarkGray))
                    { Alignment = Element.ALIGN_CENTER };
                    pdfDoc.Add(titulo);
                    pdfDoc.Add(new Paragraph(seleccion, FontFactory.GetFont("Arial", 10, iTextSharp.text.Font.NORMAL, BaseColor.Gray)) { Alignment = Element.ALIGN_CENTER, SpacingAfter = 10f });

                    // The base layout has seven columns; the image and warehouse columns each add
                    // one, so a general admin with images gets nine.
                    int columnCount = 7; if (incluirImagenes) columnCount++; if (esAdminGeneral) columnCount++;
                    PdfPTable tabla = new PdfPTable(columnCount);
                    tabla.WidthPercentage = 100;


                    BaseColor encabezadoColor = new BaseColor(0, 150, 136);
                    // Headers are added in the same order as the row cells below, with IMG first
                    // and ALMACÉN last. A PdfPTable fills cells left to right, so any change in
                    // one list must be mirrored in the other.
                    if (incluirImagenes) AddHeader(tabla, "IMG", encabezadoColor);
                    AddHeader(tabla, "LOTE", encabezadoColor);
                    AddHeader(tabla, "CLAVE SAI", encabezadoColor);
                    AddHeader(tabla, "CLASE", encabezadoColor);
                    AddHeader(tabla, "PRODUCTO", encabezadoColor);
                    AddHeader(tabla, "CANT.", encabezadoColor);
                    AddHeader(tabla, "F. ENTRADA", encabezadoColor);
                    AddHeader(tabla, "F. CADUC.", encabezadoColor);
                    if (esAdminGeneral) AddHeader(tabla, "ALMACÉN", encabezadoColor);


                    int rowCount = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        // The counter is tested before it is incremented, so the first row is
                        // white, the second light gray, and so on.
                        BaseColor rowColor = (rowCount++ % 2 == 0) ? BaseColor.White : new BaseColor(245, 245, 245);

                        if (incluirImagenes)
                        {
                            // Each row's image is tried independently; a missing path, absent file
                            // or unreadable image only affects that one cell.
                            PdfPCell cellImg = null;
                            try
                            {
                                string rutaImagen = row["ruta_imagen"]?.ToString();
                                iTextSharp.text.Image img = null;
                                if (!string.IsNullOrEmpty(rutaImagen) && File.Exists(rutaImagen)) img = iTextSharp.text.Image.GetInstance(rutaImagen);
                                if (img != null)
                                {
                                    // Every thumbnail is forced to 12 by 12 points whatever its
                                    // original size, so rows keep an even height.
                                    img.ScaleAbsolute(12f, 12f);
                                    cellImg = new PdfPCell(img) { BackgroundColor = rowColor, HorizontalAlignment = Element.ALIGN_CENTER };
                                }
                            }
                            catch { }


                            // Si no hay imagen o hubo error, poner "-"
                            if (cellImg == null) cellImg = new PdfPCell(new Phrase("-")) { BackgroundColor = rowColor, HorizontalAlignment = Element.ALIGN_CENTER };
                            // Exactly one cell is added per row for the image column, image or
                            // dash, so the row stays aligned with the headers.
                            tabla.AddCell(cellImg);
                        }

                        AddCell(tabla, row["numero_lote"].ToString(), rowColor);
                        AddCell(tabla, row["clave_sai"].ToString(), rowColor);
                        AddCell(tabla, row["clase"].ToString(), rowColor);
                        AddCell(tabla, row["nombre_producto"].ToString(), rowColor);
                        AddCell(tabla, row["cantidad"].ToString(), rowColor);
                        // Both date columns are converted with Convert.ToDateTime; a value that
                        // cannot be converted aborts the whole report through the outer catch.
                        AddCell(tabla, Convert.ToDateTime(row["fecha_entrada"]).ToString("dd/MM/yy"), rowColor);
                        AddCell(tabla, Convert.ToDateTime(row["fecha_caducidad"]).ToString("dd/MM/yy"), rowColor);
                        // A null warehouse value in a general admin's report prints "N/A" instead
                        // of an empty cell.
                        if (esAdminGeneral) AddCell(tabla, row["almacen"]?.ToString() ?? "N/A", rowColor);
                    }

                    // The table is added once, after all rows are built, and is followed by the
                    // generation timestamp.
                    pdfDoc.Add(tabla);
                    pdfDoc.Add(new Paragraph($"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}", FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.ITALIC, BaseColor.Gray))
                    { Alignment = Element.ALIGN_CENTER, SpacingBefore = 10f });



                    // Closing the document writes out the remaining content before the file is
                    // handed to the shell.
                    pdfDoc.Close();

                    // Abrir
                    Process.Start(new ProcessStartInfo { FileName = sfd.FileName, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Errors from the query, the file or the PDF library all surface here as one
                // message, and no viewer is opened.
                MessageBox.Show($"Error al generar PDF:\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Adds a centred header cell in 7 pt bold white Arial on the given colour, with slightly
        /// more padding than data cells.
        /// </summary>
        private void AddHeader(PdfPTable t, string text, BaseColor bg)
        {
            PdfPCell c = new PdfPCell(new Phrase(text, FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.BOLD, BaseColor.White))) { BackgroundColor = bg, HorizontalAlignment = Element.ALIGN_CENTER, Padding = 4 };
            t.AddCell(c);
        }
        /// <summary>
        /// Adds a centred 7 pt data cell on the row's background colour, so each row's alternating
        /// shade applies to every column.
        /// </summary>
        private void AddCell(PdfPTable t, string text, BaseColor bg)
        {
            PdfPCell c = new PdfPCell(new Phrase(text, FontFactory.GetFont("Arial", 7))) { BackgroundColor = bg, HorizontalAlignment = Element.ALIGN_CENTER, Padding = 3 };
            t.AddCell(c);
        }
        /// <summary>
        /// Builds an Excel sheet of the same entries as the PDF, with a merged title, a styled
        /// header row, shaded data rows and a summary of row count and total quantity, then opens
        /// the file.
        /// </summary>
        private void GenerarExcelEntradas()
        {
            try
            {
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                // ==================== Determinar filtro ====================
                string seleccion = guna2ComboBoxEntradas.SelectedItem?.ToString() ?? "Entradas de Hoy";
                DateTime? fechaFiltro = null;
                string filtro;

                // The switch gives the same mapping as the PDF path. An unknown text and a missing
                // selection both fall back to today's entries.
                switch (seleccion)
                {
                    case "Entradas de Hoy":
                        filtro = "Entradas hoy";
                        break;

                    case "Entradas del Mes":
                        filtro = "Entradas del mes";
                        break;

                    case "Entradas por Fecha":
                        filtro = "Por fecha";
                        fechaFiltro = guna2DateTimePickerEntradas.Value.Date;
                        break;

                    default:
                        filtro = "Entradas hoy";
                        break;
                }

                DataTable dt = ObtenerEntradasParaReporte(filtro, fechaFiltro);

                // No workbook or dialog is created for an empty result.
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay entradas para generar el Excel.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The answer only adds a leading column whose cells hold "-"; the later columns
                // shift right by one.
                bool incluirImagenes = MessageBox.Show("¿Desea incluir las imágenes en el Excel?", "Incluir imágenes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "Archivos de Excel|*.xlsx";
                    sfd.FileName = "ReporteEntradas.xlsx";

                    if (sfd.ShowDialog() != DialogResult.OK) return;

                    string ruta = sfd.FileName;

                    // The workbook is built fully in memory and written to disk only by SaveAs at
                    // the end.
                    using (var workbook = new XLWorkbook())
                    {
                        var hoja = workbook.Worksheets.Add("Entradas");

                        // ==================== Título y fecha ====================
                        hoja.Cell("A1").Value = "REPORTE COMPLETO DE ENTRADAS";
                        hoja.Cell("A1").Style.Font.Bold = true;
                        hoja.Cell("A1").Style.Font.FontSize = 14;
                        hoja.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                        hoja.Cell("A2").Value = seleccion;
                        hoja.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                        // ==================== Encabezados ====================
                        var encabezados = new System.Collections.Generic.List<string>();
                        if (incluirImagenes) encabezados.Add("IMG");
                        encabezados.Add("LOTE");
                        encabezados.Add("CLAVE SAI");
                        encabezados.Add("CLASE");
                        encabezados.Add("PRODUCTO");
                        encabezados.Add("CANT");
                        encabezados.Add("F. ENTRADA");
                        encabezados.Add("F. CADUCIDAD");
                        if (esAdminGeneral) encabezados.Add("ALMACÉN");

                        // Rows 1 and 2 are merged across the full table width so the title and
                        // filter text centre over it; row 3 stays empty.
                        hoja.Range(1, 1, 1, encabezados.Count).Merge();
                        hoja.Range(2, 1, 2, encabezados.Count).Merge();

                        XLColor encabezadoColor = XLColor.FromArgb(0, 150, 136); // teal

                        // Headers go in row 4 in list order, so the data loop must write columns
                        // in the same order.
                        for (int i = 0; i < encabezados.Count; i++)
                        {
                            hoja.Cell(4, i + 1).Value = encabezados[i];
                            hoja.Cell(4, i + 1).Style.Fill.BackgroundColor = encabezadoColor;
                            hoja.Cell(4, i + 1).Style.Font.FontColor = XLColor.White;
                            hoja.Cell(4, i + 1).Style.Font.Bold = true;
                            hoja.Cell(4, i + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            hoja.Cell(4, i + 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                        }

                        // ==================== Datos ====================
                        int fila = 5;
                        int cantidadTotal = 0;

                        foreach (DataRow row in dt.Rows)
                        {
                            // The column counter advances after every write, so the optional first
                            // and last columns shift the rest correctly.
                            int col = 1;

                            if (incluirImagenes)
                            {
                                // AGREGAR COLUMNA CON "-"
                                hoja.Cell(fila, col++).Value = "-";
                            }

                            hoja.Cell(fila, col++).Value = row["numero_lote"].ToString();
                            hoja.Cell(fila, col++).Value = row["clave_sai"].ToString();
                            hoja.Cell(fila, col++).Value = row["clase"].ToString();
                            hoja.Cell(fila, col++).Value = row["nombre_producto"].ToString();
                            // Quantity is stored as a number rather than text so the sheet can sum
                            // it, and it is added to the running total.
                            int cantidad = Convert.ToInt32(row["cantidad"]);
                            hoja.Cell(fila, col++).Value = cantidad;
                            cantidadTotal += cantidad;
                            hoja.Cell(fila, col++).Value = Convert.ToDateTime(row["fecha_entrada"]).ToString("dd/MM/yy");
                            hoja.Cell(fila, col++).Value = Convert.ToDateTime(row["fecha_caducidad"]).ToString("dd/MM/yy");
                            if (esAdminGeneral) hoja.Cell(fila, col++).Value = row["almacen"]?.ToString() ?? "N/A";

                            // Shading depends on the sheet row, not the data index: row 5 is white
                            // and row 6 gray, so the first entry stays unshaded, as in the PDF.
                            if (fila % 2 == 0)
                                hoja.Range(fila, 1, fila, encabezados.Count).Style.Fill.BackgroundColor = XLColor.FromArgb(245, 245, 245);

                            fila++;
                        }
                        // Widths are fitted before the summary is written, so the summary texts do
                        // not widen the columns.
                        hoja.Columns().AdjustToContents();


                        // ==================== Resumen general ====================
                        int filaResumen = fila + 2;
                        hoja.Cell(filaResumen, 1).Value = "RESUMEN GENERAL";
                        hoja.Range(filaResumen, 1, filaResumen, encabezados.Count).Merge();
                        hoja.Cell(filaResumen, 1).Style.Fill.BackgroundColor = encabezadoColor;
                        hoja.Cell(filaResumen, 1).Style.Font.FontColor = XLColor.White;
                        hoja.Cell(filaResumen, 1).Style.Font.Bold = true;
                        hoja.Cell(filaResumen, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                        filaResumen++;

                        // Total Entradas counts result rows, not units; the unit sum is shown
                        // separately in columns 3 and 4.
                        AddCellResumenExcelEntradas(hoja, filaResumen, 1, "📦 Total Entradas", dt.Rows.Count.ToString(), XLColor.LightGray);
                        // The total uses group separators, so 12345 appears as 12,345 in a culture
                        // with a comma separator.
                        AddCellResumenExcelEntradas(hoja, filaResumen, 3, "📊 Total Cantidad", cantidadTotal.ToString("#,##0"), XLColor.FromArgb(255, 218, 185));


                        // ==================== Guardar y abrir ====================
                        workbook.SaveAs(ruta);
                    }



                    // The success message comes after the workbook is saved and disposed, so the
                    // file is complete when the shell opens it.
                    MessageBox.Show("Excel de entradas generado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    Process.Start(new ProcessStartInfo
                    {
                        FileName = ruta,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a row with a non-numeric quantity or an invalid date,
                // ends here without opening a file.
                MessageBox.Show("Error al generar Excel de entradas: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Writes a label in the given column and its value in the next one, so each call uses two
        /// adjacent cells of the summary row.
        /// </summary>
        private void AddCellResumenExcelEntradas(IXLWorksheet hoja, int fila, int columna, string titulo, string valor, XLColor color)
        {
            hoja.Cell(fila, columna).Value = titulo;
            hoja.Cell(fila, columna).Style.Fill.BackgroundColor = color;
            hoja.Cell(fila, columna).Style.Font.FontColor = XLColor.Black;
            hoja.Cell(fila, columna).Style.Font.Bold = true;
            hoja.Cell(fila, columna).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            hoja.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            hoja.Cell(fila, columna).Style.Font.FontSize = 9;
            hoja.Cell(fila, columna).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

            // The value is written as text and is centred in white, next to its coloured label.
            hoja.Cell(fila, columna + 1).Value = valor;
            hoja.Cell(fila, columna + 1).Style.Fill.BackgroundColor = XLColor.White;
            hoja.Cell(fila, columna + 1).Style.Font.Bold = true;
            hoja.Cell(fila, columna + 1).Style.Font.FontColor = XLColor.DarkGray;
            hoja.Cell(fila, columna + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            hoja.Cell(fila, columna + 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            hoja.Cell(fila, columna + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
        }


    }
}
