/*
 * Builds the Excel attachments for the salidas and almacén email reports with ClosedXML, each from
 * a DataTable and saved to the path the caller gives. Each method looks at which known columns the
 * DataTable has and shows only those, in a fixed order. It lays out a title in row 1, a timestamp
 * in row 2, headers in row 4 and data from row 5, with alternating row fill and thin borders. A
 * summary block follows, with totals computed in a second pass over the rows and written through
 * AddCellResumenExcel. The two methods share no state; any exception is written to debug output
 * and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using System.Security.Policy;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ClosedXML.Excel;


namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        /// <summary>
        /// Salidas variant: the columns shown depend on which of the seven known columns datos has.
        /// The summary counts distinct lotes, clases and productos, sums cantidad and finds the
        /// fecha range.
        /// </summary>
        private void GenerarExcelSalidasPersonalizado(DataTable datos, string rutaArchivo)
        {
            try
            {
                // The workbook exists only inside this block and is written to disk by the SaveAs
                // at its end, so a failure earlier in the block leaves no file from this call.
                using (var workbook = new XLWorkbook())
                {
                    var worksheet = workbook.Worksheets.Add("Salidas");

                    // Encabezado del reporte
                    worksheet.Cell("A1").Value = "REPORTE DE SALIDAS - CORREO";
                    worksheet.Cell("A1").Style.Font.Bold = true;
                    worksheet.Cell("A1").Style.Font.FontSize = 14;
                    worksheet.Cell("A1").Style.Font.FontColor = XLColor.DarkGray;
                    worksheet.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // DateTime.Now is read again for the footer further down, so the two
                    // timestamps can differ by the time taken to build the sheet.
                    worksheet.Cell("A2").Value = $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}";
                    worksheet.Cell("A2").Style.Font.FontSize = 10;
                    worksheet.Cell("A2").Style.Font.FontColor = XLColor.Gray;
                    worksheet.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // A null table and a table with zero rows both go to the else branch, which
                    // writes only the title, the timestamp and a notice in row 4.
                    if (datos != null && datos.Rows.Count > 0)
                    {
                        // Verificar columnas disponibles
                        bool tieneIdSalida = datos.Columns.Contains("id_salida");
                        // These flags are computed once and reused by the statistics pass below,
                        // so that pass never indexes a column the table lacks.
                        bool tieneLote = datos.Columns.Contains("numero_lote");
                        bool tieneClave = datos.Columns.Contains("clave_sai");
                        bool tieneClase = datos.Columns.Contains("clase");
                        bool tieneProducto = datos.Columns.Contains("nombre_producto");
                        bool tieneCantidad = datos.Columns.Contains("cantidad");
                        bool tieneFecha = datos.Columns.Contains("fecha");
                        bool tieneCaducidad = datos.Columns.Contains("fecha_caducidad");

                        // === COLUMNAS PARA VISTA DE CORREO ===
                        List<string> encabezados = new List<string>();
                        // The order of the if blocks below sets the column order on the sheet.
                        // Each tuple carries the source column, its header text, whether its data
                        // cells are bold, and whether they are centred or left-aligned.
                        List<(string nombreColumna, string encabezado, bool negrita, bool centrado)> mapeoColumnas = new List<(string, string, bool, bool)>();

                        // Columnas visibles
                        if (tieneClave)
                        {
                            encabezados.Add("CLAVE SAI");
                            mapeoColumnas.Add(("clave_sai", "CLAVE SAI", true, true));
                        }
                        if (tieneClase)
                        {
                            encabezados.Add("CLASE");
                            mapeoColumnas.Add(("clase", "CLASE", false, false));
                        }
                        if (tieneLote)
                        {
                            encabezados.Add("LOTE");
                            mapeoColumnas.Add(("numero_lote", "LOTE", false, true));
                        }
                        if (tieneProducto)
                        {
                            encabezados.Add("PRODUCTO");
                            mapeoColumnas.Add(("nombre_producto", "PRODUCTO", false, false));
                        }
                        if (tieneCantidad)
                        {
                            encabezados.Add("CANTIDAD");
                            mapeoColumnas.Add(("cantidad", "CANTIDAD", true, true));
                        }
                        if (tieneFecha)
                        {
                            encabezados.Add("FECHA SALIDA");
                            mapeoColumnas.Add(("fecha", "FECHA SALIDA", false, true));
                        }
                        if (tieneCaducidad)
                        {
                            encabezados.Add("CADUCIDAD");
                            mapeoColumnas.Add(("fecha_caducidad", "CADUCIDAD", false, true));
                        }


                        // Total de columnas visibles
                        int totalColumnas = encabezados.Count;

                        // Combinar celdas de encabezado
                        if (totalColumnas > 0)
                        {
                            // Column letters come from ASCII codes: 64 + n gives the nth letter.
                            // For example, 5 visible columns gives 69 = 'E', so the title merges
                            // across A1:E1 and the timestamp across A2:E2.
                            worksheet.Range($"A1:{Convert.ToChar(64 + totalColumnas)}1").Merge();
                            worksheet.Range($"A2:{Convert.ToChar(64 + totalColumnas)}2").Merge();
                        }

                        // === PORCENTAJES DE ANCHO === (Mismo orden que los encabezados)
                        Dictionary<string, float> porcentajesAncho = new Dictionary<string, float>
                        {
                            {"CLAVE SAI", 15f},
                            {"CLASE", 20f},
                            {"LOTE", 15f},
                            {"PRODUCTO", 35f},
                            {"CANTIDAD", 12f},
                            {"FECHA SALIDA", 15f},
                            {"CADUCIDAD", 15f}
                        };

                        // The width works out to the percentage itself, because it is divided by
                        // 100 and multiplied by 100: PRODUCTO gets 35, CANTIDAD 12. Every header
                        // added above has a dictionary entry, so the 15 fallback would only apply
                        // to a header added without one.
                        float anchoTotalDeseado = 100.00f;

                        // Configurar ANCHOS de columnas
                        for (int i = 0; i < encabezados.Count; i++)
                        {
                            string encabezado = encabezados[i];
                            float porcentaje = porcentajesAncho.ContainsKey(encabezado) ?
                                porcentajesAncho[encabezado] : 15f;

                            // Convertir porcentaje directamente a caracteres Excel
                            // 1% = 1 carácter en Excel (aproximadamente)
                            worksheet.Column(i + 1).Width = (porcentaje / 100f) * anchoTotalDeseado;
                        }

                        // Encabezados de columnas
                        int filaActual = 4;
                        // The same teal is reused for the RESUMEN GENERAL title cell, so both
                        // headers match.
                        var coloresCabecera = XLColor.FromArgb(0, 150, 136);
                        for (int i = 0; i < encabezados.Count; i++)
                        {
                            worksheet.Cell(filaActual, i + 1).Value = encabezados[i];
                            worksheet.Cell(filaActual, i + 1).Style.Fill.BackgroundColor = coloresCabecera;
                            worksheet.Cell(filaActual, i + 1).Style.Font.FontColor = XLColor.White;
                            worksheet.Cell(filaActual, i + 1).Style.Font.Bold = true;
                            worksheet.Cell(filaActual, i + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            worksheet.Cell(filaActual, i + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaActual, i + 1).Style.Font.FontSize = 9; // Reducido para encajar
                        }
                        filaActual++;

                        // Datos
                        int contador = 0;
                        // The names are the reverse of how the fills are used: colorFilaPar (light
                        // gray) goes on rows where contador is odd, and the first data row
                        // (contador 0) is white.
                        var colorFilaPar = XLColor.FromArgb(245, 245, 245); // Gris muy claro
                        var colorFilaImpar = XLColor.White;

                        foreach (DataRow row in datos.Rows)
                        {
                            // With rows 0, 1 and 2, the fills are white, gray and white, on sheet
                            // rows 5, 6 and 7.
                            var colorFila = (contador % 2 == 0) ? colorFilaImpar : colorFilaPar;

                            int columnaCorreo = 1;
                            foreach (var mapeo in mapeoColumnas)
                            {
                                // A cell shows "N/A" when the source value is DBNull. The mapping
                                // only lists columns present in the table.
                                string valor = "N/A";

                                if (row.Table.Columns.Contains(mapeo.nombreColumna) &&
                                    row[mapeo.nombreColumna] != DBNull.Value)
                                {
                                    valor = row[mapeo.nombreColumna].ToString();

                                    // Formateo específico por tipo de dato
                                    switch (mapeo.nombreColumna)
                                    {
                                        case "fecha":
                                        case "fecha_caducidad":
                                            // Dates are reformatted only when the text parses.
                                            // Otherwise the raw ToString text is kept rather than
                                            // an error being raised.
                                            if (DateTime.TryParse(valor, out DateTime fecha))
                                            {
                                                valor = fecha.ToString("dd/MM/yyyy");
                                            }
                                            break;

                                        case "clase":
                                            // A 40-character clase becomes its first 25 characters
                                            // plus "...", which is 28 characters. nombre_producto
                                            // is cut the same way at 30.
                                            if (valor.Length > 25)
                                                valor = valor.Substring(0, 25) + "...";
                                            break;

                                        case "nombre_producto":
                                            if (valor.Length > 30)
                                                valor = valor.Substring(0, 30) + "...";
                                            break;

                                        case "cantidad":
                                            break;

                                        case "clave_sai":
                                            break;

                                        case "numero_lote":
                                            break;
                                    }
                                }

                                // valor is always a string, so every data cell, cantidad included,
                                // is stored as text rather than as a number.
                                worksheet.Cell(filaActual, columnaCorreo).Value = valor;

                                // Estilos específicos
                                if (mapeo.negrita)
                                {
                                    // Bold columns (CLAVE SAI and CANTIDAD) also get a dark gray
                                    // font. The other columns keep the default colour.
                                    worksheet.Cell(filaActual, columnaCorreo).Style.Font.Bold = true;
                                    worksheet.Cell(filaActual, columnaCorreo).Style.Font.FontColor = XLColor.DarkGray;
                                }

                                worksheet.Cell(filaActual, columnaCorreo).Style.Alignment.Horizontal =
                                    mapeo.centrado ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.Left;

                                worksheet.Cell(filaActual, columnaCorreo).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                                worksheet.Cell(filaActual, columnaCorreo).Style.Fill.BackgroundColor = colorFila;

                                columnaCorreo++;
                            }

                            // Alto de fila
                            worksheet.Row(filaActual).Height = 20;
                            filaActual++;
                            contador++;
                        }


                        // Bordes
                        if (totalColumnas > 0)
                        {
                            // The border range runs from the header row 4 to the last data row,
                            // which is filaActual - 1 because filaActual has already moved past
                            // it.
                            var rangoDatos = worksheet.Range(4, 1, filaActual - 1, totalColumnas);
                            rangoDatos.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                            rangoDatos.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                            rangoDatos.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                        }

                        // Ajustar altura de encabezados
                        worksheet.Row(4).Height = 20;

                        // ===== RESUMEN =====
                        int filaResumen = filaActual + 2;

                        // Título resumen
                        worksheet.Cell(filaResumen, 1).Value = "RESUMEN GENERAL";
                        worksheet.Cell(filaResumen, 1).Style.Font.Bold = true;
                        worksheet.Cell(filaResumen, 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell(filaResumen, 1).Style.Fill.BackgroundColor = coloresCabecera;
                        worksheet.Cell(filaResumen, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        // The summary title spans at most the first four columns: with 7 visible
                        // columns it spans A to D, and with 2 it spans A to B.
                        worksheet.Range(filaResumen, 1, filaResumen, Math.Min(4, totalColumnas)).Merge();

                        // Calcular estadísticas
                        int totalRegistros = datos.Rows.Count;
                        // Second pass over the rows. Each figure is gathered only when its column
                        // exists, and DBNull values are skipped.
                        decimal totalCantidad = 0;
                        HashSet<string> lotesUnicos = new HashSet<string>();
                        HashSet<string> productosUnicos = new HashSet<string>();
                        HashSet<string> clasesUnicas = new HashSet<string>();
                        DateTime? fechaMin = null;
                        DateTime? fechaMax = null;

                        foreach (DataRow row in datos.Rows)
                        {
                            // Convert.ToDecimal throws on a value it cannot convert. That
                            // exception reaches the catch below and is rethrown, so no file is
                            // saved.
                            if (tieneCantidad && row["cantidad"] != DBNull.Value)
                                totalCantidad += Convert.ToDecimal(row["cantidad"]);

                            if (tieneLote && row["numero_lote"] != DBNull.Value)
                                lotesUnicos.Add(row["numero_lote"].ToString());

                            if (tieneProducto && row["nombre_producto"] != DBNull.Value)
                                productosUnicos.Add(row["nombre_producto"].ToString());

                            if (tieneClase && row["clase"] != DBNull.Value)
                                clasesUnicas.Add(row["clase"].ToString());

                            if (tieneFecha && row["fecha"] != DBNull.Value)
                            {
                                // Unlike the display loop, which falls back to the raw text, this
                                // uses Convert.ToDateTime, so a fecha that cannot be converted
                                // throws here.
                                DateTime fecha = Convert.ToDateTime(row["fecha"]);
                                if (!fechaMin.HasValue || fecha < fechaMin.Value)
                                    fechaMin = fecha;
                                if (!fechaMax.HasValue || fecha > fechaMax.Value)
                                    fechaMax = fecha;
                            }
                        }

                        // Datos del resumen
                        filaResumen++;

                        // Primera fila de métricas
                        AddCellResumenExcel(worksheet, filaResumen, 1, "📤 Total Salidas",
                            totalRegistros.ToString(), XLColor.LightGray);

                        if (tieneCantidad)
                        {
                            // Metrics sit in pairs at columns 1 and 3 of each summary row.
                            // Cantidad Total appears only when the column exists. For example,
                            // 12345 is formatted with the current culture's group separator,
                            // giving "12,345" where the separator is a comma.
                            AddCellResumenExcel(worksheet, filaResumen, 3, "📦 Cantidad Total",
                                totalCantidad.ToString("#,##0"), XLColor.FromArgb(255, 218, 185)); // Naranja claro
                        }

                        filaResumen++;

                        // Segunda fila
                        if (tieneLote && lotesUnicos.Count > 0)
                        {
                            // The second and third rows skip a metric whose column is missing or
                            // whose set is empty, but the row counter still advances, so a row can
                            // stay blank.
                            AddCellResumenExcel(worksheet, filaResumen, 1, "🏷️ Lotes Únicos",
                                lotesUnicos.Count.ToString(), XLColor.FromArgb(173, 216, 230)); // Azul claro
                        }


                        if (tieneClase && clasesUnicas.Count > 0)
                        {
                            AddCellResumenExcel(worksheet, filaResumen, 3, "📁 Clases Únicas",
                                clasesUnicas.Count.ToString(), XLColor.FromArgb(255, 182, 193)); // Rosa claro
                        }

                        filaResumen++;

                        // Tercera fila
                        if (tieneProducto && productosUnicos.Count > 0)
                        {
                            AddCellResumenExcel(worksheet, filaResumen, 1, "📋 Productos Únicos",
                                productosUnicos.Count.ToString(), XLColor.FromArgb(200, 230, 201)); // Verde claro
                        }

                        // The period gets a row of its own after the productos row. With 3 data
                        // rows (sheet rows 5-7) the summary title is at 10, the metrics are at
                        // 11-13, the period is at 14 and the footer at 16; without dates the
                        // footer moves to 15.
                        if (tieneFecha && fechaMin.HasValue && fechaMax.HasValue)
                        {
                            filaResumen++;
                            string periodo = $"{fechaMin.Value:dd/MM/yyyy} - {fechaMax.Value:dd/MM/yyyy}";
                            AddCellResumenExcel(worksheet, filaResumen, 1, "📅 Período",
                                periodo, XLColor.FromArgb(255, 245, 157)); // Amarillo claro
                        }

                        // Fila adicional informativa
                        int filaInfo = filaResumen + 2;
                        // The footer repeats the row count and, when cantidad exists, the same
                        // formatted total shown in the summary.
                        string infoTexto = $"Enviado por correo el {DateTime.Now:dd/MM/yyyy HH:mm} • {totalRegistros} salidas registradas";
                        if (tieneCantidad)
                        {
                            infoTexto += $" • {totalCantidad:#,##0} unidades totales";
                        }

                        worksheet.Cell(filaInfo, 1).Value = infoTexto;
                        worksheet.Cell(filaInfo, 1).Style.Font.Italic = true;
                        worksheet.Cell(filaInfo, 1).Style.Font.FontColor = XLColor.Gray;
                        worksheet.Cell(filaInfo, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                        if (totalColumnas > 0)
                        {
                            worksheet.Range(filaInfo, 1, filaInfo, totalColumnas).Merge();
                        }

                    }
                    else
                    {
                        // The notice is merged over the fixed range A4:H4, and the title rows are
                        // left unmerged, since no column count exists in this branch.
                        worksheet.Cell("A4").Value = "No hay datos de salidas para mostrar";
                        worksheet.Cell("A4").Style.Font.Bold = true;
                        worksheet.Cell("A4").Style.Font.FontColor = XLColor.Gray;
                        worksheet.Cell("A4").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        worksheet.Range("A4:H4").Merge();
                    }

                    // Saving happens only after both branches have finished building the sheet, so
                    // the file on disk is either complete or not written by this call.
                    workbook.SaveAs(rutaArchivo);
                }
            }
            catch (Exception ex)
            {
                // The message goes to debug output only. The bare throw keeps the original
                // exception and stack for the caller.
                System.Diagnostics.Debug.WriteLine($"Error generando Excel salidas: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Libro de almacén para el correo. Sirve para las dos consultas de almacén: las columnas
        /// que no vienen en datos (por lote o consolidado de Stock Bajo) no se escriben. Sin filas
        /// deja solo el título y un aviso.
        /// </summary>
        private void GenerarExcelAlmacenPersonalizado(DataTable datos, string rutaArchivo)
        {
            // Same error handling as the salidas method: log to debug output, then rethrow.
            try
            {
                using (var workbook = new XLWorkbook())
                {
                    var worksheet = workbook.Worksheets.Add("Almacén");

                    // Encabezado del reporte
                    worksheet.Cell("A1").Value = "REPORTE DE ALMACÉN - CORREO";
                    worksheet.Cell("A1").Style.Font.Bold = true;
                    worksheet.Cell("A1").Style.Font.FontSize = 14;
                    worksheet.Cell("A1").Style.Font.FontColor = XLColor.DarkGray;
                    worksheet.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    worksheet.Cell("A2").Value = $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}";
                    worksheet.Cell("A2").Style.Font.FontSize = 10;
                    worksheet.Cell("A2").Style.Font.FontColor = XLColor.Gray;
                    worksheet.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // An empty or null table falls to the else branch, which leaves only rows 1-2
                    // and the notice.
                    if (datos != null && datos.Rows.Count > 0)
                    {
                        // === COLUMNAS PARA VISTA DE CORREO === (solo las que trae la consulta)
                        var posibles = new List<(string nombreColumna, string encabezado, bool negrita, bool centrado)>
                        {
                            ("clave_sai", "CLAVE SAI", true, true),
                            ("clase", "CLASE", false, false),
                            ("nombre", "PRODUCTO", false, false),
                            ("numero_lote", "LOTE", false, true),
                            ("stock_actual", "STOCK", true, true),
                            ("stock_minimo", "STOCK MIN", false, true),
                            ("diferencia_stock", "DIFERENCIA", true, true),
                            ("fecha_caducidad", "CADUCIDAD", false, true),
                            ("fecha_caducidad_mas_proxima", "CAD. PRÓXIMA", false, true),
                            ("dias_restantes", "DÍAS", false, true),
                            ("dias_restantes_minimos", "DÍAS", false, true),
                            ("tipo_alerta", "ESTADO", true, true)
                        };
                        // The column order is the order of posibles, filtered to the columns the
                        // query returned. When both dias_restantes and dias_restantes_minimos are
                        // present, both appear, each headed "DÍAS".
                        var mapeoColumnas = posibles.Where(m => datos.Columns.Contains(m.nombreColumna)).ToList();
                        int totalColumnas = mapeoColumnas.Count;

                        if (totalColumnas > 0)
                        {
                            // Merging through row and column numbers avoids building letters from
                            // character codes. Nothing is merged when no known column is present.
                            worksheet.Range(1, 1, 1, totalColumnas).Merge();
                            worksheet.Range(2, 1, 2, totalColumnas).Merge();
                        }

                        // === ANCHOS === PRODUCTO lleva más espacio, el resto 14 caracteres
                        for (int i = 0; i < totalColumnas; i++)
                            worksheet.Column(i + 1).Width = mapeoColumnas[i].encabezado == "PRODUCTO" ? 35 : 14;

                        // Encabezados de columnas en la fila 4
                        int filaActual = 4;
                        // Widths are set just above: 35 characters for PRODUCTO and 14 for every
                        // other column. Header styling matches the salidas sheet.
                        var coloresCabecera = XLColor.FromArgb(0, 150, 136);
                        for (int i = 0; i < totalColumnas; i++)
                        {
                            worksheet.Cell(filaActual, i + 1).Value = mapeoColumnas[i].encabezado;
                            worksheet.Cell(filaActual, i + 1).Style.Fill.BackgroundColor = coloresCabecera;
                            worksheet.Cell(filaActual, i + 1).Style.Font.FontColor = XLColor.White;
                            worksheet.Cell(filaActual, i + 1).Style.Font.Bold = true;
                            worksheet.Cell(filaActual, i + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            worksheet.Cell(filaActual, i + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaActual, i + 1).Style.Font.FontSize = 9;
                        }
                        filaActual++;

                        // Datos
                        int contador = 0;
                        var colorFilaPar = XLColor.FromArgb(245, 245, 245);
                        var colorFilaImpar = XLColor.White;

                        foreach (DataRow row in datos.Rows)
                        {
                            // Same striping as the salidas sheet: the first data row (contador 0)
                            // is white and the following rows alternate with light gray.
                            var colorFila = (contador % 2 == 0) ? colorFilaImpar : colorFilaPar;

                            int columnaCorreo = 1;
                            foreach (var mapeo in mapeoColumnas)
                            {
                                string valor = "N/A";
                                // Only DBNull needs checking here, because the mapping already
                                // contains only columns present in datos.
                                if (row[mapeo.nombreColumna] != DBNull.Value)
                                {
                                    valor = row[mapeo.nombreColumna].ToString();

                                    // The prefix matches both fecha_caducidad and
                                    // fecha_caducidad_mas_proxima. When parsing fails, the else-if
                                    // chain finds no other match and the raw text stays.
                                    if (mapeo.nombreColumna.StartsWith("fecha_") && DateTime.TryParse(valor, out DateTime fecha))
                                        valor = fecha.ToString("dd/MM/yyyy");
                                    else if (mapeo.nombreColumna == "nombre" && valor.Length > 30)
                                        valor = valor.Substring(0, 30) + "...";
                                    else if (mapeo.nombreColumna == "clase" && valor.Length > 25)
                                        valor = valor.Substring(0, 25) + "...";
                                }

                                worksheet.Cell(filaActual, columnaCorreo).Value = valor;

                                if (mapeo.negrita)
                                {
                                    worksheet.Cell(filaActual, columnaCorreo).Style.Font.Bold = true;
                                    worksheet.Cell(filaActual, columnaCorreo).Style.Font.FontColor = XLColor.DarkGray;
                                }

                                worksheet.Cell(filaActual, columnaCorreo).Style.Alignment.Horizontal =
                                    mapeo.centrado ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.Left;
                                worksheet.Cell(filaActual, columnaCorreo).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                                worksheet.Cell(filaActual, columnaCorreo).Style.Fill.BackgroundColor = colorFila;

                                columnaCorreo++;
                            }

                            worksheet.Row(filaActual).Height = 20;
                            filaActual++;
                            contador++;
                        }

                        // Bordes
                        if (totalColumnas > 0)
                        {
                            // The border spans from header row 4 to the last data row, filaActual
                            // - 1.
                            var rangoDatos = worksheet.Range(4, 1, filaActual - 1, totalColumnas);
                            rangoDatos.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                            rangoDatos.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                            rangoDatos.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                        }
                        worksheet.Row(4).Height = 20;

                        // ===== RESUMEN =====
                        int filaResumen = filaActual + 2;
                        worksheet.Cell(filaResumen, 1).Value = "RESUMEN GENERAL";
                        worksheet.Cell(filaResumen, 1).Style.Font.Bold = true;
                        worksheet.Cell(filaResumen, 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell(filaResumen, 1).Style.Fill.BackgroundColor = coloresCabecera;
                        worksheet.Cell(filaResumen, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        // Math.Max keeps the end column at 1 or more, so with no visible columns
                        // the title still spans A alone. Otherwise it spans up to four columns.
                        worksheet.Range(filaResumen, 1, filaResumen, Math.Min(4, Math.Max(1, totalColumnas))).Merge();

                        // Mismas bandas que el resto de reportes de almacén: ≤90, 91-180, 181-365, >365 días
                        string columnaDias = datos.Columns.Contains("dias_restantes") ? "dias_restantes"
                            : datos.Columns.Contains("dias_restantes_minimos") ? "dias_restantes_minimos" : null;
                        // dias_restantes takes precedence when the table has both day columns.
                        // With neither, columnaDias is null and all four band counts stay at 0.
                        int totalRegistros = datos.Rows.Count;
                        decimal stockTotal = 0;
                        int urgentes = 0, alertas = 0, ok = 0, buenos = 0;

                        foreach (DataRow row in datos.Rows)
                        {
                            // Stock is summed only when stock_actual exists. Convert.ToDecimal
                            // throws on a value it cannot convert, and the exception is rethrown
                            // by the catch below.
                            if (datos.Columns.Contains("stock_actual") && row["stock_actual"] != DBNull.Value)
                                stockTotal += Convert.ToDecimal(row["stock_actual"]);

                            if (columnaDias != null && row[columnaDias] != DBNull.Value)
                            {
                                // Band edges, traced: 90 or less counts as urgente (so -5 and 90
                                // do), 91 and 180 are alertas, 181 and 365 are ok, and 366 is
                                // bueno. Rows with DBNull in the day column are not counted in any
                                // band.
                                int dias = Convert.ToInt32(row[columnaDias]);
                                if (dias <= 90) urgentes++;
                                else if (dias <= 180) alertas++;
                                else if (dias <= 365) ok++;
                                else buenos++;
                            }
                        }

                        filaResumen++;
                        // All six metrics are always written, whether or not their source columns
                        // exist; missing data shows as 0. They sit in pairs at columns 1 and 3
                        // over three rows.
                        AddCellResumenExcel(worksheet, filaResumen, 1, "📦 Total Productos", totalRegistros.ToString(), XLColor.LightGray);
                        AddCellResumenExcel(worksheet, filaResumen, 3, "📊 Stock Total", stockTotal.ToString("#,##0"), XLColor.FromArgb(173, 216, 230));

                        filaResumen++;
                        AddCellResumenExcel(worksheet, filaResumen, 1, "🔴 Urgentes", urgentes.ToString(), XLColor.FromArgb(255, 182, 193));
                        AddCellResumenExcel(worksheet, filaResumen, 3, "🟡 Alertas", alertas.ToString(), XLColor.FromArgb(255, 245, 157));

                        filaResumen++;
                        AddCellResumenExcel(worksheet, filaResumen, 1, "🟢 OK", ok.ToString(), XLColor.FromArgb(200, 230, 201));
                        AddCellResumenExcel(worksheet, filaResumen, 3, "🔵 Buenos", buenos.ToString(), XLColor.FromArgb(173, 216, 230));

                        // Pie informativo
                        int filaInfo = filaResumen + 2;
                        // With 3 data rows the summary title is at row 10, the metrics are at
                        // 11-13 and this footer is at row 15.
                        worksheet.Cell(filaInfo, 1).Value = $"Enviado por correo el {DateTime.Now:dd/MM/yyyy HH:mm} • {totalRegistros} productos";
                        worksheet.Cell(filaInfo, 1).Style.Font.Italic = true;
                        worksheet.Cell(filaInfo, 1).Style.Font.FontColor = XLColor.Gray;
                        worksheet.Cell(filaInfo, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        if (totalColumnas > 0)
                            worksheet.Range(filaInfo, 1, filaInfo, totalColumnas).Merge();
                    }
                    else
                    {
                        // Same empty-table notice as the salidas sheet, merged over A4:H4
                        // regardless of column count.
                        worksheet.Cell("A4").Value = "No hay datos de almacén para mostrar";
                        worksheet.Cell("A4").Style.Font.Bold = true;
                        worksheet.Cell("A4").Style.Font.FontColor = XLColor.Gray;
                        worksheet.Cell("A4").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        worksheet.Range("A4:H4").Merge();
                    }

                    // The file is written only after the whole sheet is built.
                    workbook.SaveAs(rutaArchivo);
                }
            }
            catch (Exception ex)
            {
                // The message goes to debug output only, and the bare rethrow keeps the original
                // exception and its stack for the caller.
                System.Diagnostics.Debug.WriteLine($"Error generando Excel almacén: {ex.Message}");
                throw;
            }
        }
    }
}
