/*
 * Turns the rows returned by ObtenerSalidasParaReporte into either an .xlsx workbook built with
 * ClosedXML or a paginated print preview drawn with System.Drawing. Both paths read the same combo
 * box and date picker, map the selected option to the same filter key, and stop early with a
 * notice when no rows come back. They share one column layout: an optional leading IMG column when
 * the user answers Yes to including images, seven fixed data columns, and a trailing ALMACÉN
 * column when the session user has EsAdminGeneral set. Width percentages are listed in the same
 * order as the headers. Each path ends with a summary of total rows, total quantity, integer
 * average per row and the nearest expiry date.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ClosedXML.Excel;
using Guna.UI2.WinForms;


namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        /// <summary>
        /// Asks for the filter data, the image choice and the target path in that order. It then
        /// writes title rows 1 and 2, headers on row 4, and one sheet row per DataTable row from
        /// row 5. A summary goes two rows below the data and a footer two rows below that. With
        /// three data rows the data fills rows 5 to 7, the summary title lands on row 10, its
        /// values on row 11 and the footer on row 13.
        /// </summary>
        private void GenerarExcelSalidas()
        {
            // The outer handler catches failures before the workbook is built, such as the data
            // query; errors while building or saving are caught by the inner handler further down.
            try
            {
                // Read once here, it decides both whether the ALMACÉN header is added and whether
                // each row writes a warehouse cell, so the two stay in agreement.
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                // With nothing selected the option falls back to the display text "Salidas de
                // Hoy", which is also what the subtitle shows in that case.
                string opcionFiltro = guna2ComboBoxSalidas.SelectedItem?.ToString() ?? "Salidas de Hoy";
                DateTime? fechaSeleccionada = null;

                string tipoFiltro;
                // Converts the combo box's display texts into the filter keys passed to
                // ObtenerSalidasParaReporte; any text not listed is treated as today's rows.
                switch (opcionFiltro)
                {
                    case "Salidas de Hoy":
                        tipoFiltro = "Salidas hoy";
                        break;
                    case "Salidas del Mes":
                        tipoFiltro = "Salidas del mes";
                        break;
                    case "Salidas por Fecha":
                        tipoFiltro = "Por fecha";
                        break;
                    default:
                        tipoFiltro = "Salidas hoy";
                        break;
                }

                // Only the by-date filter carries a date; .Date drops the picker's time part, so
                // the value is midnight of the chosen day.
                if (tipoFiltro == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerSalidas.Value.Date;

                DataTable dt = ObtenerSalidasParaReporte(tipoFiltro, fechaSeleccionada);

                // An empty result stops here, before the image question or the save dialog appears
                // and before any file is written.
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay salidas para generar el Excel.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DialogResult respuesta = MessageBox.Show(
                    "¿Desea incluir las imágenes en el Excel?",
                    "Incluir imágenes",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                // Answering No leaves images out and also removes the IMG column, which shifts
                // every other column one place left.
                bool conImagenes = (respuesta == DialogResult.Yes);

                using (SaveFileDialog saveDialog = new SaveFileDialog())
                {
                    saveDialog.Filter = "Archivos de Excel|*.xlsx";
                    saveDialog.Title = "Guardar reporte de salidas";
                    saveDialog.FileName = "ReporteSalidas.xlsx";

                    // Cancelling the save dialog ends the method with no file written and no
                    // message.
                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        string path = saveDialog.FileName;

                        try
                        {
                            using (XLWorkbook workbook = new XLWorkbook())
                            {
                                var hoja = workbook.Worksheets.Add("Salidas");

                                string tituloReporte;
                                // fechaSeleccionada is set only for the by-date filter, so
                                // HasValue matches the first condition; the other filters reuse
                                // the combo text as the subtitle, for example "Salidas del Mes".
                                if (tipoFiltro == "Por fecha" && fechaSeleccionada.HasValue)
                                {
                                    tituloReporte = $"Salidas del día: {fechaSeleccionada.Value:dd/MM/yyyy}";
                                }
                                else
                                {
                                    tituloReporte = opcionFiltro;
                                }

                                hoja.Cell("A1").Value = "REPORTE COMPLETO DE SALIDAS";
                                hoja.Cell("A1").Style.Font.Bold = true;
                                hoja.Cell("A1").Style.Font.FontSize = 14;
                                hoja.Cell("A1").Style.Font.FontColor = XLColor.DarkGray;
                                hoja.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                                hoja.Cell("A2").Value = tituloReporte;
                                hoja.Cell("A2").Style.Font.FontSize = 10;
                                hoja.Cell("A2").Style.Font.FontColor = XLColor.Gray;
                                hoja.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                                // Header order here must match the order in which the row loop
                                // writes cells and the order of the width percentages below, since
                                // all three are walked by the same column index.
                                List<string> headers = new List<string>();
                                if (conImagenes) headers.Add("IMG");
                                headers.Add("LOTE");
                                headers.Add("CLAVE SAI");
                                headers.Add("CLASE");
                                headers.Add("PRODUCTO");
                                headers.Add("CANT");
                                headers.Add("F. SALIDA");
                                headers.Add("F. CADUCIDAD");
                                if (esAdminGeneral) headers.Add("ALMACÉN");

                                // Turns the column count into the last column letter by adding it
                                // to 64, the character code just before 'A': nine headers give 73,
                                // which is 'I', so the title merges A1:I1.
                                string rangoTitulo = "A1:" + System.Convert.ToChar(64 + headers.Count) + "1";
                                string rangoSubtitulo = "A2:" + System.Convert.ToChar(64 + headers.Count) + "2";
                                hoja.Range(rangoTitulo).Merge();
                                hoja.Range(rangoSubtitulo).Merge();

                                // Each list sums to 100 and has one entry per header except the
                                // warehouse column. The extra 10 for ALMACÉN brings the total to
                                // 110, so with that column the sheet grows past the 80-unit base
                                // instead of being rescaled.
                                List<float> porcentajes = new List<float>();
                                if (conImagenes)
                                {
                                    porcentajes = new List<float> { 6, 10, 12, 14, 30, 8, 10, 10 };
                                    if (esAdminGeneral) porcentajes.Add(10);
                                }
                                else
                                {
                                    porcentajes = new List<float> { 12, 14, 16, 35, 8, 8, 7 };
                                    if (esAdminGeneral) porcentajes.Add(10);
                                }

                                // Widths are a share of 80 Excel character units: PRODUCTO at 35
                                // percent without images becomes 0.35 × 80 = 28, and at 30 percent
                                // with images it becomes 24.
                                float anchoTotal = 80f;

                                // The loop runs over headers.Count and indexes porcentajes by the
                                // same i, so both lists must have the same length for each
                                // combination of images and warehouse.
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    hoja.Column(i + 1).Width = (double)(porcentajes[i] / 100f * anchoTotal);
                                }

                                XLColor headerColor = XLColor.FromArgb(0, 150, 136);
                                for (int i = 0; i < headers.Count; i++)
                                {
                                    hoja.Cell(4, i + 1).Value = headers[i];
                                    hoja.Cell(4, i + 1).Style.Fill.BackgroundColor = headerColor;
                                    hoja.Cell(4, i + 1).Style.Font.FontColor = XLColor.White;
                                    hoja.Cell(4, i + 1).Style.Font.Bold = true;
                                    hoja.Cell(4, i + 1).Style.Font.FontSize = 9;
                                    hoja.Cell(4, i + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                    hoja.Cell(4, i + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                                    hoja.Cell(4, i + 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                }

                                // Data starts on row 5, leaving row 3 blank between the subtitle
                                // and the header row 4.
                                int filaActual = 5;
                                int totalCantidad = 0;
                                // Both start at the extreme DateTime values, so the first row's
                                // expiry date replaces both. The MaxValue start also lets the
                                // nearest-expiry text fall back to N/A if it is never replaced.
                                DateTime fechaMasProxima = DateTime.MaxValue;
                                DateTime fechaMasLejana = DateTime.MinValue;

                                foreach (DataRow row in dt.Rows)
                                {
                                    int columnaActual = 1;

                                    if (conImagenes)
                                    {
                                        hoja.Cell(filaActual, columnaActual).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                        hoja.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

                                        // A database null in this column comes back as DBNull,
                                        // whose ToString is empty, so such rows fall through to
                                        // the "-" placeholder below.
                                        string rutaImagen = row["ruta_imagen"] != null
                                            ? row["ruta_imagen"].ToString()
                                            : "";

                                        // Any failure while downloading, reading or inserting the
                                        // picture is caught for that row alone. The cell is marked
                                        // with "X" and the remaining rows continue.
                                        try
                                        {
                                            Stream imageStream = null;

                                            if (!string.IsNullOrWhiteSpace(rutaImagen) &&
                                                (rutaImagen.StartsWith("http://") || rutaImagen.StartsWith("https://")))
                                            {
                                                using (WebClient client = new WebClient())
                                                {
                                                    byte[] imageBytes = client.DownloadData(rutaImagen);
                                                    imageStream = new MemoryStream(imageBytes);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(rutaImagen) &&
                                                     File.Exists(rutaImagen))
                                            {
                                                byte[] imageBytes = File.ReadAllBytes(rutaImagen);
                                                imageStream = new MemoryStream(imageBytes);
                                            }

                                            if (imageStream != null)
                                            {
                                                // The picture is anchored at the row's IMG cell and
                                                // sized to 20 by 20 pixels, in line with the fixed
                                                // row height of 20 set at the end of the row.
                                                using (imageStream)
                                                {
                                                    hoja.AddPicture(imageStream)
                                                        .MoveTo(hoja.Cell(filaActual, columnaActual))
                                                        .WithSize(20, 20);
                                                }
                                            }
                                            else
                                            {
                                                // A light-gray dash marks a row with no usable path,
                                                // as opposed to the gray X that marks a load
                                                // failure.
                                                hoja.Cell(filaActual, columnaActual).Value = "-";
                                                hoja.Cell(filaActual, columnaActual).Style.Font.FontColor = XLColor.LightGray;
                                            }
                                        }
                                        catch
                                        {
                                            hoja.Cell(filaActual, columnaActual).Value = "X";
                                            hoja.Cell(filaActual, columnaActual).Style.Font.FontColor = XLColor.Gray;
                                        }
                                        // Moves past the IMG column only when it exists, so the
                                        // data cells that follow start at column 2 with images and
                                        // at column 1 without.
                                        columnaActual++;
                                    }

                                    // Lot numbers are cut to their first 8 characters, with no
                                    // ellipsis, to fit the narrow column.
                                    string lote = row["numero_lote"].ToString();
                                    if (lote.Length > 8) lote = lote.Substring(0, 8);
                                    // The post-increment writes to the current column and then
                                    // moves on, so each following style line reaches the same cell
                                    // through columnaActual - 1.
                                    hoja.Cell(filaActual, columnaActual++).Value = lote;
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                                    string claveSai = row["clave_sai"].ToString();
                                    hoja.Cell(filaActual, columnaActual++).Value = claveSai;
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Font.Bold = true;
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Font.FontColor = XLColor.DarkGray;
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                                    string clase = row["clase"].ToString();
                                    // Longer texts keep their first 15 characters plus "...", so a
                                    // clase cell holds at most 18 characters; product names are
                                    // cut the same way at 25.
                                    if (clase.Length > 15) clase = clase.Substring(0, 15) + "...";
                                    hoja.Cell(filaActual, columnaActual++).Value = clase;
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

                                    string producto = row["nombre_producto"].ToString();
                                    if (producto.Length > 25) producto = producto.Substring(0, 25) + "...";
                                    hoja.Cell(filaActual, columnaActual++).Value = producto;
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

                                    // The quantity is converted to int once and used both for the
                                    // cell value and for the running total.
                                    int cantidad = System.Convert.ToInt32(row["cantidad"]);
                                    hoja.Cell(filaActual, columnaActual++).Value = cantidad;
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                    totalCantidad += cantidad;

                                    DateTime fecha = System.Convert.ToDateTime(row["fecha"]);
                                    // Dates are written as dd/MM/yy text rather than as date
                                    // values, so they read like the printed version, but Excel
                                    // sorts and filters them as text.
                                    hoja.Cell(filaActual, columnaActual++).Value = fecha.ToString("dd/MM/yy");
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                                    DateTime caducidad = System.Convert.ToDateTime(row["fecha_caducidad"]);
                                    hoja.Cell(filaActual, columnaActual++).Value = caducidad.ToString("dd/MM/yy");
                                    hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                                    // The nearest and farthest expiry dates are tracked across all
                                    // rows; only the nearest appears in the summary.
                                    if (caducidad < fechaMasProxima)
                                        fechaMasProxima = caducidad;
                                    if (caducidad > fechaMasLejana)
                                        fechaMasLejana = caducidad;

                                    if (esAdminGeneral)
                                    {
                                        string almacen = "N/A";
                                        // A result without an almacen column still gets the cell,
                                        // filled with "N/A", so the row keeps the same width as
                                        // the header.
                                        if (dt.Columns.Contains("almacen") && row["almacen"] != null)
                                        {
                                            almacen = row["almacen"].ToString();
                                        }
                                        hoja.Cell(filaActual, columnaActual++).Value = almacen;
                                        hoja.Cell(filaActual, columnaActual - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                    }

                                    // Shading follows the sheet row number. Because data starts on
                                    // row 5, the gray rows are the second, fourth and later
                                    // even-numbered data rows.
                                    if (filaActual % 2 == 0)
                                    {
                                        XLColor bgColor = XLColor.FromArgb(245, 245, 245);
                                        hoja.Range(filaActual, 1, filaActual, headers.Count).Style.Fill.BackgroundColor = bgColor;
                                    }

                                    hoja.Row(filaActual).Height = 20;
                                    filaActual++;
                                }

                                // The border range spans from the header row 4 to the last written
                                // row, which is filaActual - 1 after the loop.
                                var rangoDatos = hoja.Range(4, 1, filaActual - 1, headers.Count);
                                rangoDatos.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                rangoDatos.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                                rangoDatos.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                                rangoDatos.Style.Font.FontSize = 8;

                                hoja.Row(4).Height = 20;

                                // Leaves one blank row between the table and the summary title.
                                int filaResumen = filaActual + 2;
                                int totalSalidas = dt.Rows.Count;

                                hoja.Cell(filaResumen, 1).Value = "RESUMEN GENERAL";
                                hoja.Range(filaResumen, 1, filaResumen, headers.Count).Merge();
                                hoja.Cell(filaResumen, 1).Style.Fill.BackgroundColor = headerColor;
                                hoja.Cell(filaResumen, 1).Style.Font.FontColor = XLColor.White;
                                hoja.Cell(filaResumen, 1).Style.Font.Bold = true;
                                hoja.Cell(filaResumen, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                hoja.Cell(filaResumen, 1).Style.Font.FontSize = 9;

                                filaResumen++;

                                // A sentinel still in place would mean no date replaced it. With
                                // at least one row this cannot happen, because the empty case
                                // returned earlier.
                                string cadMasProximaTexto = fechaMasProxima != DateTime.MaxValue
                                    ? fechaMasProxima.ToString("dd/MM/yy")
                                    : "N/A";

                                string cadMasLejanaTexto = fechaMasLejana != DateTime.MinValue
                                    ? fechaMasLejana.ToString("dd/MM/yy")
                                    : "N/A";

                                // Integer division drops the remainder: a total of 25 over 4 rows
                                // gives 6. The zero guard never triggers here because empty
                                // results returned earlier.
                                string promedioTexto = totalSalidas > 0
                                    ? (totalCantidad / totalSalidas).ToString()
                                    : "0";

                                // Each call fills a label cell and the cell to its right, so the
                                // four pairs occupy columns 1 and 2, 3 and 4, 5 and 6, and 7 and 8
                                // of the values row.
                                AddCellResumenExcelSalidas(hoja, filaResumen, 1, "📤 Total Salidas", totalSalidas.ToString(), XLColor.LightGray);
                                AddCellResumenExcelSalidas(hoja, filaResumen, 3, "📊 Total Cantidad", totalCantidad.ToString("#,##0"), XLColor.FromArgb(255, 218, 185));
                                AddCellResumenExcelSalidas(hoja, filaResumen, 5, "📦 Promedio/Salida", promedioTexto, XLColor.FromArgb(173, 216, 230));
                                AddCellResumenExcelSalidas(hoja, filaResumen, 7, "📅 Cad. Próxima", cadMasProximaTexto, XLColor.FromArgb(255, 182, 193));

                                int filaPie = filaResumen + 2;

                                // The footer counts the same rows as the Total Salidas value.
                                hoja.Cell(filaPie, 1).Value =
                                    $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm} • {dt.Rows.Count} registros";

                                hoja.Range(filaPie, 1, filaPie, headers.Count).Merge();
                                hoja.Cell(filaPie, 1).Style.Font.Italic = true;
                                hoja.Cell(filaPie, 1).Style.Font.FontColor = XLColor.Gray;
                                hoja.Cell(filaPie, 1).Style.Font.FontSize = 8;
                                hoja.Cell(filaPie, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                                // Saving happens inside the using block, before the workbook is
                                // disposed. The success message and the opening of the file follow
                                // only after a successful save.
                                workbook.SaveAs(path);
                            }

                            MessageBox.Show("Excel de salidas generado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // UseShellExecute makes the system open the saved .xlsx with the
                            // program associated with that file type. This runs inside the same
                            // try as the save, so a failure to open the file is shown through the
                            // Excel error message after the file is already written.
                            Process.Start(new ProcessStartInfo
                            {
                                FileName = path,
                                UseShellExecute = true
                            });
                        }
                        catch (Exception excelEx)
                        {
                            MessageBox.Show("Error al generar Excel: " + excelEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al generar Excel de salidas: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes one label and value pair of the summary. The label goes at (fila, columna) with
        /// the given fill color and left alignment. The value goes at (fila, columna + 1) with a
        /// white fill and centered text. Both cells get borders and vertical centering. Callers
        /// step columna by 2 so the pairs never overlap.
        /// </summary>
        private void AddCellResumenExcelSalidas(IXLWorksheet hoja, int fila, int columna, string titulo, string valor, XLColor color)
        {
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
        /// <summary>
        /// Loads the same data as the Excel export, precomputes the totals, and attaches a
        /// PrintPage handler. That handler draws the title and header on every page, then as many
        /// rows as fit, tracking its place through captured variables. The preview dialog drives
        /// the handler, and the summary is drawn only on the page where the last row lands.
        /// </summary>
        private void ImprimirReporteSalidas()
        {
            try
            {
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                string opcionFiltro = guna2ComboBoxSalidas.SelectedItem?.ToString() ?? "Salidas de Hoy";
                string filtroParaMetodo;
                DateTime? fechaSeleccionada = null;

                // Same mapping as in the Excel export; the two need to stay in step so both
                // outputs report the same rows for a given option.
                switch (opcionFiltro)
                {
                    case "Salidas de Hoy":
                        filtroParaMetodo = "Salidas hoy";
                        break;
                    case "Salidas del Mes":
                        filtroParaMetodo = "Salidas del mes";
                        break;
                    case "Salidas por Fecha":
                        filtroParaMetodo = "Por fecha";
                        break;
                    default:
                        filtroParaMetodo = "Salidas hoy";
                        break;
                }

                if (filtroParaMetodo == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerSalidas.Value.Date;

                DataTable dt = ObtenerSalidasParaReporte(filtroParaMetodo, fechaSeleccionada);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("No hay salidas para imprimir.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // In print, the image choice only adds an IMG column holding a "-" in each row; no
                // picture is drawn.
                bool conImagenes = MessageBox.Show(
                    "¿Desea incluir las imágenes en la impresión?",
                    "Incluir imágenes",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes;

                // The document and the preview below are released when this method ends.
                // Landscape orientation gives room for the wide column set.
                using PrintDocument pd = new PrintDocument();
                pd.DefaultPageSettings.Landscape = true;
                pd.DocumentName = "Reporte de Salidas";

                // These are shared between page events. currentRow is the next DataTable row to
                // draw, and maxFilasPorHoja is the number of rows per page, where 0 means not yet
                // computed.
                int currentRow = 0;
                int maxFilasPorHoja = 0;
                int totalCantidad = 0;
                DateTime fechaMasProxima = DateTime.MaxValue;
                DateTime fechaMasLejana = DateTime.MinValue;

                // Totals and expiry extremes are summed over all rows up front, because the
                // summary is drawn on the last page, after earlier pages have already consumed
                // their rows.
                foreach (DataRow row in dt.Rows)
                {
                    totalCantidad += System.Convert.ToInt32(row["cantidad"]);
                    DateTime caducidad = System.Convert.ToDateTime(row["fecha_caducidad"]);

                    if (caducidad < fechaMasProxima)
                        fechaMasProxima = caducidad;
                    if (caducidad > fechaMasLejana)
                        fechaMasLejana = caducidad;
                }

                // Runs once per page. It draws at most maxFilasPorHoja rows and asks for another
                // page through HasMorePages while rows remain.
                pd.PrintPage += (s, e) =>
                {
                    int left = e.MarginBounds.Left;
                    int top = e.MarginBounds.Top;
                    int anchoPagina = e.MarginBounds.Width;
                    int altoPagina = e.MarginBounds.Height;

                    // The page's fonts are released when the page has been drawn.
                    using Font fTitulo = new Font("Arial", 14, FontStyle.Bold);
                    using Font fSubtitulo = new Font("Arial", 10, FontStyle.Regular);
                    using Font fHeader = new Font("Arial", 7, FontStyle.Bold);
                    using Font fData = new Font("Arial", 7, FontStyle.Regular);
                    using Font fResumen = new Font("Arial", 8, FontStyle.Bold);

                    float y = top;

                    e.Graphics.DrawString("REPORTE COMPLETO DE SALIDAS", fTitulo, Brushes.DarkGray,
                        new RectangleF(left, y, anchoPagina, 20),
                        new StringFormat { Alignment = StringAlignment.Center });
                    y += 20;

                    // The dd/MM/yyyy format applies to the nullable's underlying date, which the
                    // HasValue check guarantees is present.
                    string tituloReporte = (filtroParaMetodo == "Por fecha" && fechaSeleccionada.HasValue)
                        ? $"Salidas del día: {fechaSeleccionada:dd/MM/yyyy}"
                        : opcionFiltro;

                    e.Graphics.DrawString(tituloReporte, fSubtitulo, Brushes.Gray,
                        new RectangleF(left, y, anchoPagina, 15),
                        new StringFormat { Alignment = StringAlignment.Center });
                    y += 20;

                    List<string> headers = new List<string>();

                    if (conImagenes) headers.Add("IMG");

                    headers.Add("LOTE");
                    headers.Add("CLAVE SAI");
                    headers.Add("CLASE");
                    headers.Add("PRODUCTO");
                    headers.Add("CANT");
                    headers.Add("F. SALIDA");
                    headers.Add("F. CADUCIDAD");

                    if (esAdminGeneral) headers.Add("ALMACÉN");

                    List<float> porcentajes;

                    if (!conImagenes)
                    {
                        porcentajes = new List<float>
                        {
                            12,
                            14,
                            16,
                            35,
                            8,
                            8,
                            7
                        };
                    }
                    else
                    {
                        porcentajes = new List<float>
                        {
                            6,
                            10,
                            12,
                            14,
                            30,
                            8,
                            10,
                            10
                        };
                    }

                    if (esAdminGeneral) porcentajes.Add(10);

                    // Unlike the Excel widths, the percentages are rescaled by their own sum, so
                    // the columns fill the printable width whether the total is 100 or 110. For
                    // example, 35 out of 100 on a page 1000 wide gives 350.
                    float totalP = porcentajes.Sum();
                    float[] anchos = porcentajes
                        .Select(p => (p / totalP) * (float)anchoPagina)
                        .ToArray();

                    float alturaFila = 20;

                    // The row capacity is computed on the first page only and reused for every
                    // page. 80 units are kept free for the summary. y counts from the top of the
                    // sheet: with top 100 and height 650, y is 140 here, so (100 + 650 - 140 - 80) / 20
                    // = 26 rows.
                    if (maxFilasPorHoja == 0)
                    {
                        maxFilasPorHoja = (int)((top + altoPagina - y - 80) / alturaFila);
                    }

                    // The header is drawn afresh on each page, so every page repeats the column
                    // titles.
                    Color headerColor = Color.FromArgb(0, 150, 136);
                    float x = left;

                    for (int i = 0; i < headers.Count; i++)
                    {
                        RectangleF header = new RectangleF(x, y, anchos[i], alturaFila);

                        using (SolidBrush fondoHeader = new SolidBrush(headerColor))
                            e.Graphics.FillRectangle(fondoHeader, header);
                        e.Graphics.DrawRectangle(Pens.Black, x, y, anchos[i], alturaFila);
                        e.Graphics.DrawString(headers[i], fHeader, Brushes.White,
                            header,
                            new StringFormat
                            {
                                Alignment = StringAlignment.Center,
                                LineAlignment = StringAlignment.Center
                            });

                        x += anchos[i];
                    }

                    y += alturaFila;

                    int rowsPrinted = 0;
                    Color bgColor = Color.FromArgb(245, 245, 245);

                    // Stops at the end of the data or when the page holds maxFilasPorHoja rows.
                    // currentRow keeps its value, so the next page continues where this one
                    // stopped.
                    while (currentRow < dt.Rows.Count && rowsPrinted < maxFilasPorHoja)
                    {
                        DataRow row = dt.Rows[currentRow];

                        x = left;
                        int colIndex = 0;

                        // Shading follows the row's index in the whole table rather than its place
                        // on the page, so the white and gray pattern carries across page breaks
                        // without restarting.
                        Color rowColor = (currentRow % 2 == 0) ? Color.White : bgColor;

                        // The lambda captures x and colIndex and advances both after each cell, so
                        // calls must come in header order for each text to land under its header
                        // with the matching width.
                        Action<string, StringAlignment> dibujarCelda = (txt, align) =>
                        {
                            RectangleF celda = new RectangleF(x, y, anchos[colIndex], alturaFila);
                            using (SolidBrush fondoCelda = new SolidBrush(rowColor))
                                e.Graphics.FillRectangle(fondoCelda, celda);
                            e.Graphics.DrawRectangle(Pens.Black, x, y, anchos[colIndex], alturaFila);
                            e.Graphics.DrawString(txt, fData, Brushes.Black, celda,
                                new StringFormat
                                {
                                    Alignment = align,
                                    LineAlignment = StringAlignment.Center
                                });

                            x += anchos[colIndex++];
                        };

                        if (conImagenes)
                        {
                            dibujarCelda("-", StringAlignment.Center);
                        }

                        // Texts are not shortened as in the Excel export; DrawString wraps or
                        // clips them to the cell rectangle.
                        dibujarCelda(row["numero_lote"].ToString(), StringAlignment.Center);
                        dibujarCelda(row["clave_sai"].ToString(), StringAlignment.Center);
                        dibujarCelda(row["clase"].ToString(), StringAlignment.Near);
                        dibujarCelda(row["nombre_producto"].ToString(), StringAlignment.Near);
                        dibujarCelda(row["cantidad"].ToString(), StringAlignment.Center);
                        dibujarCelda(System.Convert.ToDateTime(row["fecha"]).ToString("dd/MM/yy"), StringAlignment.Center);
                        dibujarCelda(System.Convert.ToDateTime(row["fecha_caducidad"]).ToString("dd/MM/yy"), StringAlignment.Center);

                        if (esAdminGeneral)
                        {
                            // A result lacking the almacen column prints "N/A", so the row still
                            // has as many cells as the header.
                            string almacen = dt.Columns.Contains("almacen") ? row["almacen"].ToString() : "N/A";
                            dibujarCelda(almacen, StringAlignment.Center);
                        }

                        y += alturaFila;
                        currentRow++;
                        rowsPrinted++;
                    }

                    // Reached only on the page that draws the last row. The 10 added to y
                    // separates the summary from the table within the 80 units reserved for it.
                    if (currentRow >= dt.Rows.Count)
                    {
                        y += 10;

                        int totalSalidas = dt.Rows.Count;

                        // The four summary boxes start at 0, a quarter, a half and three quarters
                        // of the printable width, and each is given an eighth of it. On an area
                        // 1000 wide they start at 0, 250, 500 and 750, each 125 wide.
                        AddCellResumenImpresion(e, "📤 Total Salidas", totalSalidas.ToString(),
                            left, y, anchoPagina / 8, 20, Color.LightGray, fData, fResumen);

                        AddCellResumenImpresion(e, "📊 Total Cantidad", totalCantidad.ToString("#,##0"),
                            left + anchoPagina / 4, y, anchoPagina / 8, 20, Color.Bisque, fData, fResumen);

                        // Uses integer division, as the Excel summary does. totalSalidas is at
                        // least 1 here because the empty case returned before the document was
                        // built.
                        AddCellResumenImpresion(e, "📦 Promedio/Salida",
                            (totalCantidad / totalSalidas).ToString(),
                            left + anchoPagina / 2, y, anchoPagina / 8, 20, Color.LightBlue, fData, fResumen);

                        AddCellResumenImpresion(e, "📅 Cad. Próxima",
                            fechaMasProxima != DateTime.MaxValue ? fechaMasProxima.ToString("dd/MM/yy") : "N/A",
                            left + (anchoPagina * 3 / 4), y, anchoPagina / 8, 20, Color.LightPink, fData, fResumen);
                    }

                    // Setting this to true makes the print system call the handler again for
                    // another page.
                    e.HasMorePages = (currentRow < dt.Rows.Count);
                };

                // The preview renders every page, and printing from the preview runs the document
                // again. Resetting the counters at the start of each run makes every run begin at
                // the first row and recompute the row capacity.
                pd.BeginPrint += (s, e) =>
                {
                    currentRow = 0;
                    maxFilasPorHoja = 0;
                };

                using PrintPreviewDialog preview = new PrintPreviewDialog
                {
                    Document = pd,
                    Width = 1000,
                    Height = 700
                };
                ConectarBotonImprimir(preview);
                // The preview is modal, so the method and the page handler's captured state stay
                // in scope until the user closes it.
                preview.ShowDialog();
            }
            catch (Exception ex)
            {
                // Catches failures before the preview opens, such as the data query or converting
                // quantities and expiry dates for the totals.
                MessageBox.Show("Error al generar vista previa: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
