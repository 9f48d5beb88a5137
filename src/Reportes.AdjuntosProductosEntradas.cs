/*
 * Builds two styled Excel workbooks with ClosedXML from a DataTable, one listing products and one
 * listing entries, and saves each to the path it is given. Both methods use the same layout: a
 * title in row 1, a local timestamp in row 2, a green header in row 4, data from row 5 with
 * alternating white and light grey rows, thin borders, a summary block below the table, and an
 * italic footer. The entries method writes its summary label and value pairs through
 * AddCellResumenExcel, which places each pair in two adjacent cells. Either method writes any
 * exception to the debug output and rethrows it, so no file is saved when a step fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using MeltaTor;

namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        // ========== EXCEL PERSONALIZADO ==========

        private void GenerarExcelProductosPersonalizado(DataTable datos, string rutaArchivo)
        {
            // Builds the products sheet with a fixed set of columns. clave_sai, clase, nombre,
            // unidad_medida and stock_minimo must exist in the table, and numero_salidas adds a
            // sixth column when present. The title and timestamp are always written. The table,
            // summary and footer appear only when the table has at least one row.
            try
            {
                // The workbook lives only inside this using block. SaveAs is its last step, so any
                // exception thrown earlier leaves no file on disk.
                using (var workbook = new XLWorkbook())
                {
                    var worksheet = workbook.Worksheets.Add("Productos");

                    // ============ ESTILOS PFD ============
                    // Encabezado principal
                    worksheet.Cell("A1").Value = "REPORTE DE PRODUCTOS - CORREO";
                    // The title is only styled here. It is merged across the table width further
                    // down, and only when there are rows, so an empty report keeps the title in A1
                    // alone.
                    worksheet.Cell("A1").Style.Font.Bold = true;
                    worksheet.Cell("A1").Style.Font.FontSize = 14;
                    worksheet.Cell("A1").Style.Font.FontColor = XLColor.DarkGray;
                    worksheet.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // Fecha de generación
                    worksheet.Cell("A2").Value = $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}";
                    // Uses the local clock at the moment of generation. The footer reads the clock
                    // again later, so the two times can differ by the time the export takes.
                    worksheet.Cell("A2").Style.Font.FontSize = 10;
                    worksheet.Cell("A2").Style.Font.FontColor = XLColor.Gray;
                    worksheet.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // ============ DATOS DE PRODUCTOS ============
                    if (datos != null && datos.Rows.Count > 0)
                    {
                        // Verificar si tenemos columna de salidas
                        bool tieneSalidas = datos.Columns.Contains("numero_salidas");

                        // Ancho de columnas (porcentajes)
                        int numColumnas = tieneSalidas ? 6 : 5;
                        // Turns a column count into a letter by adding it to 64, the code just
                        // before 'A'. Six columns gives "A1:F1" and five gives "A1:E1". This
                        // mapping only works for single-letter columns, up to 26.
                        worksheet.Range("A1:" + Convert.ToChar(64 + numColumnas) + "1").Merge();
                        worksheet.Range("A2:" + Convert.ToChar(64 + numColumnas) + "2").Merge();

                        // Each branch adds up to 100 percent (14+16+42+10+10+8 and 16+18+46+12+8).
                        // The order of the entries must match the header order and the order in
                        // which cells are written below, because the loop indexes this list by
                        // column position.
                        List<float> porcentajesAncho = new List<float>();
                        if (tieneSalidas)
                        {
                            porcentajesAncho.Add(14f); // Clave SAI
                            porcentajesAncho.Add(16f); // Clase
                            porcentajesAncho.Add(42f); // Nombre
                            porcentajesAncho.Add(10f); // Unidad
                            porcentajesAncho.Add(10f); // Stock
                            porcentajesAncho.Add(8f);  // Salidas
                        }
                        else
                        {
                            porcentajesAncho.Add(16f); // Clave SAI
                            porcentajesAncho.Add(18f); // Clase
                            porcentajesAncho.Add(46f); // Nombre
                            porcentajesAncho.Add(12f); // Unidad
                            porcentajesAncho.Add(8f);  // Stock
                        }

                        // Spreads a total of 80 width units across the columns by percentage. For
                        // example, Nombre at 42 percent gets 42 / 100 * 80 = 33.6.
                        float anchoTotal = 80;
                        for (int i = 0; i < numColumnas; i++)
                        {
                            worksheet.Column(i + 1).Width = porcentajesAncho[i] / 100 * anchoTotal;
                        }

                        // Encabezados de tabla PFD
                        int filaInicio = 4;
                        // This order sets columns A to E and must stay in step with the per-row
                        // writing sequence in the loop below. SALIDAS is added last, so it always
                        // lands in column F.
                        List<string> headers = new List<string>();
                        headers.Add("CLAVE SAI");
                        headers.Add("CLASE");
                        headers.Add("PRODUCTO");
                        headers.Add("UNIDAD");
                        headers.Add("STOCK MIN");

                        if (tieneSalidas)
                        {
                            headers.Add("SALIDAS");
                        }

                        // Estilo encabezados PFD
                        XLColor headerColor = XLColor.FromArgb(0, 150, 136); // Color verde PFD

                        // Headers go in row 4, so row 3 stays empty as a gap below the timestamp
                        // in row 2.
                        for (int i = 0; i < headers.Count; i++)
                        {
                            worksheet.Cell(filaInicio, i + 1).Value = headers[i];
                            worksheet.Cell(filaInicio, i + 1).Style.Fill.BackgroundColor = headerColor;
                            worksheet.Cell(filaInicio, i + 1).Style.Font.FontColor = XLColor.White;
                            worksheet.Cell(filaInicio, i + 1).Style.Font.Bold = true;
                            worksheet.Cell(filaInicio, i + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            worksheet.Cell(filaInicio, i + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaInicio, i + 1).Style.Font.FontSize = 9;
                        }

                        // Datos con estilos PFD
                        int filaActual = filaInicio + 1;
                        // Counts data rows from zero, separately from the sheet row number. It
                        // drives the alternating shading and is incremented together with
                        // filaActual at the end of each row.
                        int filaCount = 0;

                        // Colores alternados para filas PFD
                        XLColor colorFilaImpar = XLColor.FromArgb(245, 245, 245); // Gris muy claro
                        XLColor colorFilaPar = XLColor.White;

                        foreach (DataRow row in datos.Rows)
                        {
                            // An even counter gives white and an odd counter gives grey. The first
                            // data row (sheet row 5) is white, the second is grey, and so on.
                            XLColor colorFondo = (filaCount % 2 == 0) ? colorFilaPar : colorFilaImpar;

                            // Clave SAI - Celda destacada PFD
                            int columnaActual = 1;
                            // Column names are read directly, so a missing column throws and the
                            // export ends through the catch. A DBNull value turns into an empty
                            // string through ToString.
                            string claveSAI = row["clave_sai"].ToString();
                            worksheet.Cell(filaActual, columnaActual).Value = claveSAI;
                            worksheet.Cell(filaActual, columnaActual).Style.Font.Bold = true;
                            worksheet.Cell(filaActual, columnaActual).Style.Font.FontColor = XLColor.DarkGray;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Fill.BackgroundColor = colorFondo;
                            columnaActual++;

                            // Clase (recortada con "..." si es muy larga)
                            string clase = row["clase"].ToString();
                            // Only text longer than 15 characters is cut. A 20-character class
                            // becomes its first 15 characters plus "...", 18 characters in all.
                            // Exactly 15 characters stays as it is.
                            if (clase.Length > 15)
                                clase = clase.Substring(0, 15) + "...";

                            worksheet.Cell(filaActual, columnaActual).Value = clase;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Fill.BackgroundColor = colorFondo;
                            columnaActual++;

                            // Nombre (recortado con "..." si es muy largo)
                            string nombre = row["nombre"].ToString();
                            // The same rule with a limit of 25 characters. A 40-character name
                            // becomes 25 characters plus "...".
                            if (nombre.Length > 25)
                                nombre = nombre.Substring(0, 25) + "...";

                            worksheet.Cell(filaActual, columnaActual).Value = nombre;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Fill.BackgroundColor = colorFondo;
                            columnaActual++;

                            // Unidad de medida
                            string unidad = row["unidad_medida"].ToString();
                            // The unit is written as given, with no truncation, centered.
                            worksheet.Cell(filaActual, columnaActual).Value = unidad;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Fill.BackgroundColor = colorFondo;
                            columnaActual++;

                            // Stock mínimo (negrita PFD)
                            string stockMinimo = row["stock_minimo"].ToString();
                            // The minimum stock is written as its ToString text, while the summary
                            // below converts the same field with Convert.ToInt32. A non-numeric
                            // value there ends the export.
                            worksheet.Cell(filaActual, columnaActual).Value = stockMinimo;
                            worksheet.Cell(filaActual, columnaActual).Style.Font.Bold = true;
                            worksheet.Cell(filaActual, columnaActual).Style.Font.FontColor = XLColor.DarkGray;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaActual, columnaActual).Style.Fill.BackgroundColor = colorFondo;
                            columnaActual++;

                            // Salidas si está disponible (negrita PFD)
                            if (tieneSalidas)
                            {
                                // Written in column 6 only when numero_salidas exists.
                                // columnaActual is not advanced afterwards because this is the
                                // last column.
                                string salidas = row["numero_salidas"].ToString();
                                worksheet.Cell(filaActual, columnaActual).Value = salidas;
                                worksheet.Cell(filaActual, columnaActual).Style.Font.Bold = true;
                                // The colour comes from parsing the text just written: zero
                                // outflows show in light grey, any positive count in dark grey.
                                // Text that is not a number throws here and ends the whole export
                                // through the catch below.
                                worksheet.Cell(filaActual, columnaActual).Style.Font.FontColor = (Convert.ToDecimal(salidas) > 0) ? XLColor.DarkGray : XLColor.LightGray;
                                worksheet.Cell(filaActual, columnaActual).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                worksheet.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                                worksheet.Cell(filaActual, columnaActual).Style.Fill.BackgroundColor = colorFondo;
                            }

                            // Configurar altura de fila para mejor espaciado
                            worksheet.Row(filaActual).Height = 20;

                            // Both counters move together. After the loop, filaActual is one past
                            // the last data row, and the border range and summary position depend
                            // on that.
                            filaActual++;
                            filaCount++;
                        }

                        // ============ BORDES PFD ============
                        var rangoTabla = worksheet.Range(filaInicio, 1, filaActual - 1, headers.Count);
                        // The range runs from the header row to the last data row. With three data
                        // rows it covers rows 4 to 7, across as many columns as there are headers.
                        rangoTabla.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                        rangoTabla.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                        rangoTabla.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

                        // ============ RESUMEN ESTADÍSTICO ============
                        worksheet.Row(filaInicio).Height = 20;

                        // filaActual is already one past the table, so adding 2 leaves two blank
                        // rows. With data in rows 5 to 7, filaActual is 8 and the summary header
                        // goes in row 10.
                        int filaResumen = filaActual + 2;
                        worksheet.Cell(filaResumen, 1).Value = "RESUMEN GENERAL";
                        worksheet.Cell(filaResumen, 1).Style.Font.Bold = true;
                        worksheet.Cell(filaResumen, 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell(filaResumen, 1).Style.Fill.BackgroundColor = XLColor.FromArgb(0, 150, 136);
                        worksheet.Cell(filaResumen, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        // The summary header is always merged across columns 1 to 4, whatever the
                        // table width, to cover two label and value boxes side by side.
                        worksheet.Range(filaResumen, 1, filaResumen, 4).Merge();

                        // Calcular estadísticas
                        int totalProductos = datos.Rows.Count;

                        // Clases únicas (sin categorías)
                        HashSet<string> clasesUnicas = new HashSet<string>();
                        // Integer accumulators. Each cell is converted with Convert.ToInt32, so a
                        // DBNull or a value that cannot be converted throws and ends the whole
                        // export through the catch.
                        int totalSalidas = 0;
                        int sumaStockMinimo = 0;

                        // A second pass over the rows, separate from the writing loop, gathers the
                        // totals for the summary boxes.
                        foreach (DataRow row in datos.Rows)
                        {
                            string clase = row["clase"].ToString();
                            if (!string.IsNullOrEmpty(clase))
                                clasesUnicas.Add(clase);

                            // Outflows are summed only when the column exists. Otherwise
                            // totalSalidas stays 0 and is not shown.
                            if (tieneSalidas)
                                totalSalidas += Convert.ToInt32(row["numero_salidas"]);

                            // The minimum stock sum feeds the average box, which is used only when
                            // there is no outflows column.
                            sumaStockMinimo += Convert.ToInt32(row["stock_minimo"]);
                        }

                        // Llenar resumen con cuadros de colores PFD
                        filaResumen++;

                        // Cuadro 1: Total productos
                        AddCellResumenExcelProductos(worksheet, filaResumen, 1, "📊 Total Productos", totalProductos.ToString(), XLColor.LightGray);

                        // The second box, in column 3, shows total outflows when that column
                        // exists, and otherwise the average minimum stock. The first box always
                        // shows the row count.
                        if (tieneSalidas)
                        {
                            // Cuadro 2: Total salidas
                            AddCellResumenExcelProductos(worksheet, filaResumen, 3, "📤 Total Salidas", totalSalidas.ToString("#,##0"), XLColor.FromArgb(255, 182, 193));
                        }
                        else
                        {
                            // Cuadro 2: Stock mínimo promedio
                            AddCellResumenExcelProductos(worksheet, filaResumen, 3, "📦 Stock Mín Prom", (sumaStockMinimo / totalProductos).ToString(), XLColor.FromArgb(255, 218, 185));
                        }

                        // Fecha de generación
                        int filaGeneracion = filaResumen + 2;
                        // Placed two rows below the summary boxes. It repeats the product count
                        // and reads the clock again.
                        worksheet.Cell(filaGeneracion, 1).Value = $"Enviado por correo el {DateTime.Now:dd/MM/yyyy HH:mm} • {totalProductos} productos";
                        worksheet.Cell(filaGeneracion, 1).Style.Font.Italic = true;
                        worksheet.Cell(filaGeneracion, 1).Style.Font.FontColor = XLColor.Gray;
                        worksheet.Cell(filaGeneracion, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        // The footer is merged across the table width: 5 or 6 columns.
                        worksheet.Range(filaGeneracion, 1, filaGeneracion, headers.Count).Merge();
                    }

                    // Guardar archivo
                    workbook.SaveAs(rutaArchivo);
                }
            }
            catch (Exception ex)
            {
                // Only the message goes to the debug output. The bare throw rethrows the same
                // exception with its original stack trace, so the caller decides how to report it.
                Debug.WriteLine("Error generando Excel productos: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Builds the entries sheet from whichever of eight known columns the table contains, in a
        /// fixed order. A mapping list decides the header, the style and the source of each sheet
        /// column. A summary shows only the figures whose source columns exist. An empty or null
        /// table produces a sheet with a "no data" notice instead.
        /// </summary>
        private void GenerarExcelEntradasPersonalizado(DataTable datos, string rutaArchivo)
        {
            try
            {
                using (var workbook = new XLWorkbook())
                {
                    // The sheet is created before any data check, so even a null table produces a
                    // saved workbook.
                    var worksheet = workbook.Worksheets.Add("Entradas");

                    // ============ ESTILOS PFD ============
                    // Encabezado principal
                    worksheet.Cell("A1").Value = "REPORTE DE ENTRADAS - CORREO";
                    worksheet.Cell("A1").Style.Font.Bold = true;
                    worksheet.Cell("A1").Style.Font.FontSize = 14;
                    worksheet.Cell("A1").Style.Font.FontColor = XLColor.DarkGray;
                    worksheet.Cell("A1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // Fecha de generación
                    worksheet.Cell("A2").Value = $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}";
                    worksheet.Cell("A2").Style.Font.FontSize = 10;
                    worksheet.Cell("A2").Style.Font.FontColor = XLColor.Gray;
                    worksheet.Cell("A2").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // ============ DATOS DE ENTRADAS ============
                    if (datos != null && datos.Rows.Count > 0)
                    {
                        // Primero determinar qué columnas están disponibles
                        bool tieneLote = datos.Columns.Contains("numero_lote");
                        // Each of the eight columns is optional. Columns not in this list are
                        // ignored entirely.
                        bool tieneClaveSAI = datos.Columns.Contains("clave_sai");
                        bool tieneClase = datos.Columns.Contains("clase");
                        bool tieneProducto = datos.Columns.Contains("nombre_producto");
                        bool tieneCantidad = datos.Columns.Contains("cantidad");
                        bool tieneFechaEntrada = datos.Columns.Contains("fecha_entrada");
                        bool tieneCaducidad = datos.Columns.Contains("fecha_caducidad");
                        bool tieneUnidad = datos.Columns.Contains("unidad_medida");

                        // Crear lista de encabezados reales
                        List<string> encabezadosReales = new List<string>();
                        // The two lists grow in step: entry i of encabezadosReales and entry i of
                        // columnasMapeo both describe sheet column i + 1. In the tuple, esNegrita
                        // makes the values bold and dark grey. esEntero only chooses centered
                        // alignment over left alignment.
                        List<(string nombreColumna, string encabezado, bool esNegrita, bool esEntero)> columnasMapeo = new List<(string, string, bool, bool)>();

                        // The order of these checks sets the left-to-right column order. A table
                        // with clave_sai, nombre_producto and cantidad gets them in columns A, B
                        // and C, with no gaps for the absent columns.
                        if (tieneClaveSAI)
                        {
                            encabezadosReales.Add("CLAVE SAI");
                            columnasMapeo.Add(("clave_sai", "CLAVE SAI", true, true));
                        }
                        if (tieneClase)
                        {
                            encabezadosReales.Add("CLASE");
                            columnasMapeo.Add(("clase", "CLASE", false, false));
                        }
                        if (tieneLote)
                        {
                            encabezadosReales.Add("LOTE");
                            columnasMapeo.Add(("numero_lote", "LOTE", false, true));
                        }
                        if (tieneProducto)
                        {
                            encabezadosReales.Add("PRODUCTO");
                            columnasMapeo.Add(("nombre_producto", "PRODUCTO", false, false));
                        }
                        if (tieneCantidad)
                        {
                            encabezadosReales.Add("CANTIDAD");
                            columnasMapeo.Add(("cantidad", "CANTIDAD", true, true));
                        }
                        if (tieneUnidad)
                        {
                            encabezadosReales.Add("UNIDAD");
                            columnasMapeo.Add(("unidad_medida", "UNIDAD", false, true));
                        }
                        if (tieneFechaEntrada)
                        {
                            encabezadosReales.Add("FECHA ENTRADA");
                            columnasMapeo.Add(("fecha_entrada", "FECHA ENTRADA", false, true));
                        }
                        if (tieneCaducidad)
                        {
                            encabezadosReales.Add("CADUCIDAD");
                            columnasMapeo.Add(("fecha_caducidad", "CADUCIDAD", false, true));
                        }

                        int numColumnas = encabezadosReales.Count;
                        // There can be zero to eight columns, so the letter stays between A and H.
                        // With zero columns nothing is merged. With eight, the title spans
                        // "A1:H1".
                        if (numColumnas > 0)
                        {
                            worksheet.Range("A1:" + Convert.ToChar(64 + numColumnas) + "1").Merge();
                            worksheet.Range("A2:" + Convert.ToChar(64 + numColumnas) + "2").Merge();
                        }

                        // Ajustar anchos según columnas reales
                        Dictionary<string, float> anchosPorColumna = new Dictionary<string, float>
                        {
                            {"CLAVE SAI", 15},
                            {"CLASE", 20},
                            {"LOTE", 15},
                            {"PRODUCTO", 35},
                            {"CANTIDAD", 12},
                            {"UNIDAD", 10},
                            {"FECHA ENTRADA", 15},
                            {"CADUCIDAD", 15}
                        };

                        // Because the total is 100, each width equals the dictionary value
                        // unchanged. For example, PRODUCTO gets 35 and CANTIDAD gets 12.
                        float totalAncho = 100f;
                        for (int i = 0; i < encabezadosReales.Count; i++)
                        {
                            string header = encabezadosReales[i];
                            // Every header that can be added above has an entry in the dictionary.
                            // The default of 15 applies only to a header that has no entry.
                            float ancho = anchosPorColumna.ContainsKey(header) ? anchosPorColumna[header] : 15;
                            worksheet.Column(i + 1).Width = (ancho / 100f) * totalAncho;
                        }

                        // Encabezados de tabla PFD
                        int filaInicio = 4;

                        // Estilo encabezados PFD
                        XLColor headerColor = XLColor.FromArgb(0, 150, 136); // Color verde PFD

                        // Writes the header row from encabezadosReales, so it matches the mapping
                        // order used for the data cells.
                        for (int i = 0; i < encabezadosReales.Count; i++)
                        {
                            worksheet.Cell(filaInicio, i + 1).Value = encabezadosReales[i];
                            worksheet.Cell(filaInicio, i + 1).Style.Fill.BackgroundColor = headerColor;
                            worksheet.Cell(filaInicio, i + 1).Style.Font.FontColor = XLColor.White;
                            worksheet.Cell(filaInicio, i + 1).Style.Font.Bold = true;
                            worksheet.Cell(filaInicio, i + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                            worksheet.Cell(filaInicio, i + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                            worksheet.Cell(filaInicio, i + 1).Style.Font.FontSize = 9;
                        }

                        // Datos con estilos PFD
                        int filaActual = filaInicio + 1;
                        int filaCount = 0;

                        // Colores alternados para filas PFD
                        XLColor colorFilaImpar = XLColor.FromArgb(245, 245, 245);
                        XLColor colorFilaPar = XLColor.White;

                        foreach (DataRow row in datos.Rows)
                        {
                            // The same alternation as in the products sheet: counter 0 is white
                            // and counter 1 is grey.
                            XLColor colorFondo = (filaCount % 2 == 0) ? colorFilaPar : colorFilaImpar;

                            // Añadir cada columna que existe
                            int columnaActual = 1;

                            // Walks the mappings in header order, so the value written to column
                            // columnaActual always belongs to the header above it.
                            foreach (var mapeo in columnasMapeo)
                            {
                                // "N/A" remains only when the cell holds DBNull. Any other value
                                // replaces it.
                                string valor = "N/A";

                                if (row.Table.Columns.Contains(mapeo.nombreColumna))
                                {
                                    if (row[mapeo.nombreColumna] != DBNull.Value)
                                    {
                                        valor = row[mapeo.nombreColumna].ToString();

                                        // Formatear fechas si es necesario
                                        if (mapeo.nombreColumna == "fecha_entrada" || mapeo.nombreColumna == "fecha_caducidad")
                                        {
                                            DateTime fecha;
                                            // The date is turned into text and parsed back with
                                            // the current culture, then rewritten as
                                            // day/month/year. Text that does not parse is left as
                                            // it was.
                                            if (DateTime.TryParse(valor, out fecha))
                                            {
                                                valor = fecha.ToString("dd/MM/yyyy");
                                            }
                                        }

                                        // Ajustar texto largo PFD
                                        if (mapeo.nombreColumna == "clase" && valor.Length > 25)
                                            valor = valor.Substring(0, 25) + "...";
                                        else if (mapeo.nombreColumna == "nombre_producto" && valor.Length > 30)
                                            valor = valor.Substring(0, 30) + "...";
                                    }
                                }

                                // Escribir valor en celda
                                worksheet.Cell(filaActual, columnaActual).Value = valor;

                                // Aplicar color de texto PFD
                                if (mapeo.esNegrita)
                                {
                                    // Bold dark grey applies only to mappings flagged esNegrita:
                                    // the SAI key and the quantity.
                                    worksheet.Cell(filaActual, columnaActual).Style.Font.Bold = true;
                                    worksheet.Cell(filaActual, columnaActual).Style.Font.FontColor = XLColor.DarkGray;
                                }

                                // Centered for mappings flagged esEntero and left-aligned for the
                                // rest. Of the mapped columns, only the class and the product name
                                // are left-aligned.
                                worksheet.Cell(filaActual, columnaActual).Style.Alignment.Horizontal =
                                    mapeo.esEntero ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.Left;
                                worksheet.Cell(filaActual, columnaActual).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

                                worksheet.Cell(filaActual, columnaActual).Style.Fill.BackgroundColor = colorFondo;

                                columnaActual++;
                            }

                            // Configurar altura de fila para mejor espaciado
                            worksheet.Row(filaActual).Height = 20;

                            filaActual++;
                            filaCount++;
                        }

                        // ============ BORDES PFD ============
                        if (numColumnas > 0)
                        {
                            // The borders cover the header row through the last data row, and only
                            // when at least one column was mapped.
                            var rangoTabla = worksheet.Range(filaInicio, 1, filaActual - 1, numColumnas);
                            rangoTabla.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                            rangoTabla.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                            rangoTabla.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                        }

                        // ============ RESUMEN ESTADÍSTICO ============
                        worksheet.Row(filaInicio).Height = 20;

                        // Same spacing as in the products sheet: two blank rows between the table
                        // and the summary header.
                        int filaResumen = filaActual + 2;
                        worksheet.Cell(filaResumen, 1).Value = "RESUMEN GENERAL";
                        worksheet.Cell(filaResumen, 1).Style.Font.Bold = true;
                        worksheet.Cell(filaResumen, 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell(filaResumen, 1).Style.Fill.BackgroundColor = headerColor;
                        worksheet.Cell(filaResumen, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        // The merge is capped at the table width when the table has fewer than
                        // four columns. With 3 columns it spans 1 to 3, and with 6 it spans 1 to
                        // 4.
                        worksheet.Range(filaResumen, 1, filaResumen, Math.Min(4, numColumnas)).Merge();

                        // Calcular estadísticas
                        int totalEntradas = datos.Rows.Count;
                        // Quantities are summed as decimal. The three sets count distinct values
                        // of lot, product and class.
                        decimal totalEntradasCantidad = 0;
                        HashSet<string> lotesUnicos = new HashSet<string>();
                        HashSet<string> productosUnicos = new HashSet<string>();
                        HashSet<string> clasesUnicas = new HashSet<string>();

                        foreach (DataRow row in datos.Rows)
                        {
                            // DBNull quantities are skipped. Any other value that
                            // Convert.ToDecimal cannot handle throws and ends the export through
                            // the catch.
                            if (tieneCantidad && row["cantidad"] != DBNull.Value)
                            {
                                totalEntradasCantidad += Convert.ToDecimal(row["cantidad"]);
                            }
                            if (tieneLote && row["numero_lote"] != DBNull.Value)
                            {
                                // Values are compared by their ToString text with the default
                                // case-sensitive string comparer, so "L1" and "l1" count as two
                                // lots.
                                lotesUnicos.Add(row["numero_lote"].ToString());
                            }
                            if (tieneProducto && row["nombre_producto"] != DBNull.Value)
                            {
                                productosUnicos.Add(row["nombre_producto"].ToString());
                            }
                            if (tieneClase && row["clase"] != DBNull.Value)
                            {
                                clasesUnicas.Add(row["clase"].ToString());
                            }
                        }

                        // Llenar resumen con cuadros de colores PFD
                        filaResumen++;

                        // Cuadro 1: Total entradas
                        AddCellResumenExcel(worksheet, filaResumen, 1, "📥 Total Entradas", totalEntradas.ToString(), XLColor.LightGray);

                        if (tieneCantidad)
                        {
                            // Cuadro 2: Cantidad total
                            AddCellResumenExcel(worksheet, filaResumen, 3, "📦 Cantidad Total", totalEntradasCantidad.ToString("#,##0"), XLColor.FromArgb(255, 218, 185));
                        }

                        // Segunda fila
                        filaResumen++;

                        // A present column whose cells are all DBNull leaves the set empty, so the
                        // box is left out rather than showing zero.
                        if (tieneLote && lotesUnicos.Count > 0)
                        {
                            // Cuadro 3: Lotes únicos
                            AddCellResumenExcel(worksheet, filaResumen, 1, "🏷️ Lotes Únicos", lotesUnicos.Count.ToString(), XLColor.FromArgb(173, 216, 230));
                        }

                        if (tieneClase && clasesUnicas.Count > 0)
                        {
                            // Cuadro 4: Clases únicas
                            AddCellResumenExcel(worksheet, filaResumen, 3, "📁 Clases Únicas", clasesUnicas.Count.ToString(), XLColor.FromArgb(255, 182, 193));
                        }

                        // A third summary row is added only when product names exist. This also
                        // moves the footer one row further down.
                        if (tieneProducto && productosUnicos.Count > 0)
                        {
                            // Tercera fila
                            filaResumen++;

                            // Cuadro 5: Productos únicos
                            AddCellResumenExcel(worksheet, filaResumen, 1, "📋 Productos Únicos", productosUnicos.Count.ToString(), XLColor.FromArgb(200, 230, 201));
                        }

                        // Fecha de generación
                        int filaGeneracion = filaResumen + 2;
                        // The footer goes two rows below whichever summary row was used last. It
                        // always states the row count, and adds the unit total only when a
                        // quantity column exists.
                        string mensajeFinal = $"Enviado por correo el {DateTime.Now:dd/MM/yyyy HH:mm} • {totalEntradas} entradas registradas";
                        if (tieneCantidad)
                        {
                            mensajeFinal += $" • {totalEntradasCantidad:#,##0} unidades totales";
                        }

                        worksheet.Cell(filaGeneracion, 1).Value = mensajeFinal;
                        worksheet.Cell(filaGeneracion, 1).Style.Font.Italic = true;
                        worksheet.Cell(filaGeneracion, 1).Style.Font.FontColor = XLColor.Gray;
                        worksheet.Cell(filaGeneracion, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        // The footer is merged across the table width. With no mapped columns it
                        // stays in A alone.
                        if (numColumnas > 0)
                        {
                            worksheet.Range(filaGeneracion, 1, filaGeneracion, numColumnas).Merge();
                        }
                    }
                    else
                    {
                        // This branch handles both a null table and a table with no rows. The
                        // notice is merged over A to H, the widest the table can be, and the title
                        // and timestamp stay unmerged.
                        worksheet.Cell("A4").Value = "No hay datos de entradas para mostrar";
                        worksheet.Cell("A4").Style.Font.Bold = true;
                        worksheet.Cell("A4").Style.Font.FontColor = XLColor.Gray;
                        worksheet.Cell("A4").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        worksheet.Range("A4:H4").Merge();
                    }

                    // Guardar archivo
                    workbook.SaveAs(rutaArchivo);
                }
            }
            catch (Exception ex)
            {
                // Same handling as in the products method: the message goes to the debug output
                // and the original exception is rethrown unchanged.
                Debug.WriteLine("Error generando Excel entradas: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes one summary box as two adjacent cells: a coloured label cell at columna and a
        /// white value cell at columna + 1. Both are bold, vertically centered and thinly bordered,
        /// and only the label is set to 9 point. The caller must leave columna + 1 free, which is
        /// why the boxes are placed at columns 1 and 3.
        /// </summary>
        private void AddCellResumenExcel(IXLWorksheet hoja, int fila, int columna, string titulo, string valor, XLColor color)
        {
            hoja.Cell(fila, columna).Value = titulo;
            hoja.Cell(fila, columna).Style.Fill.BackgroundColor = color;
            hoja.Cell(fila, columna).Style.Font.FontColor = XLColor.Black;
            hoja.Cell(fila, columna).Style.Font.Bold = true;
            hoja.Cell(fila, columna).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            hoja.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            hoja.Cell(fila, columna).Style.Font.FontSize = 9;
            hoja.Cell(fila, columna).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center; // Centrado vertical PFD

            hoja.Cell(fila, columna + 1).Value = valor;
            hoja.Cell(fila, columna + 1).Style.Fill.BackgroundColor = XLColor.White;
            hoja.Cell(fila, columna + 1).Style.Font.Bold = true;
            hoja.Cell(fila, columna + 1).Style.Font.FontColor = XLColor.DarkGray;
            hoja.Cell(fila, columna + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            hoja.Cell(fila, columna + 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            hoja.Cell(fila, columna + 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center; // Centrado vertical PFD
        }
    }
}
