/*
 * Builds the filter controls of the Reportes form and the queries behind its products, entries,
 * exits and warehouse reports, and exports the products report to PDF. The combo box handlers only
 * switch the visibility of secondary combos, date pickers and four coloured alert check boxes,
 * which are created in code inside panelFiltro. Each Obtener...ParaReporte method first asks
 * ObtenerIdAlmacenReporte for a warehouse id, then composes SQL text from WHERE fragments and
 * hands it to ConexionHelper.ObtenerDatos. GenerarPDFProductos takes the products table, asks
 * whether to include images and where to save, writes a landscape A4 table with iTextSharp using
 * CeldaTexto for the data cells, and opens the finished file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        #region EVENTOS Y MÉTODOS

        /// <summary>
        /// Creates the four alert check boxes and stores them in the form's fields, so this must
        /// run before guna2ComboBoxAlmacen_SelectedIndexChanged, which sets Visible on all four of
        /// them. The sizes depend on panelFiltro.Width at call time; ReajustarCheckboxes repeats
        /// the same formulas, so both must be changed together.
        /// </summary>
        private void InicializarFiltrosReportes()
        {
            int anchoPanel = panelFiltro.Width;
            // Each box takes 22% of the panel width and the gaps take 1%. Example: a 1000 px panel
            // gives boxes 220 px wide and 10 px gaps, so the boxes sit at x = 10, 240, 470 and
            // 700, and the last one ends at 920.
            int anchoCheckBox = (int)(anchoPanel * 0.22);
            int altoCheckBox = 62;
            int espaciado = (int)(anchoPanel * 0.01);
            int topMargen = 18;

            chkBoxAlertaRoja = new RoundCheckBox
            {
                Text = "Alerta Roja\r\n< 3 meses",
                Location = new Point(espaciado, topMargen),
                Size = new Size(anchoCheckBox, altoCheckBox),
                ActiveColor = Color.FromArgb(220, 53, 69),
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Segoe UI", 8.2f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                AutoSize = false
            };

            chkBoxAlertaAmarilla = new RoundCheckBox
            {
                Text = "Alerta Amarilla\r\n3-6 meses",
                Location = new Point(espaciado * 2 + anchoCheckBox, topMargen),
                Size = new Size(anchoCheckBox, altoCheckBox),
                ActiveColor = Color.FromArgb(255, 193, 7),
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Segoe UI", 8.2f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                AutoSize = false
            };

            chkBoxAlertaVerde = new RoundCheckBox
            {
                Text = "Alerta Verde\r\n6-12 meses",
                Location = new Point(espaciado * 3 + anchoCheckBox * 2, topMargen),
                Size = new Size(anchoCheckBox, altoCheckBox),
                ActiveColor = Color.FromArgb(40, 167, 69),
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Segoe UI", 8.2f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                AutoSize = false
            };

            chkBoxAlertaAzul = new RoundCheckBox
            {
                Text = "Alerta Azul\r\n+12 meses",
                Location = new Point(espaciado * 4 + anchoCheckBox * 3, topMargen),
                Size = new Size(anchoCheckBox, altoCheckBox),
                ActiveColor = Color.FromArgb(0, 123, 255),
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Segoe UI", 8.2f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                AutoSize = false
            };

            panelFiltro.Controls.Add(chkBoxAlertaRoja);
            panelFiltro.Controls.Add(chkBoxAlertaAmarilla);
            panelFiltro.Controls.Add(chkBoxAlertaVerde);
            panelFiltro.Controls.Add(chkBoxAlertaAzul);

            // Rebuilds only size and location on every resize. Text, colours and font stay as they
            // were set above.
            panelFiltro.Resize += (s, e) => ReajustarCheckboxes();
        }

        private void ReajustarCheckboxes()
        {
            // Returns without doing anything when the boxes have not been created yet, so a resize
            // that happens before InicializarFiltrosReportes cannot touch null fields.
            if (chkBoxAlertaRoja == null) return;

            int anchoPanel = panelFiltro.Width;
            int anchoCheckBox = (int)(anchoPanel * 0.22);
            int altoCheckBox = 62;
            int espaciado = (int)(anchoPanel * 0.01);
            int topMargen = 18;

            chkBoxAlertaRoja.Size = new Size(anchoCheckBox, altoCheckBox);
            chkBoxAlertaRoja.Location = new Point(espaciado, topMargen);

            chkBoxAlertaAmarilla.Size = new Size(anchoCheckBox, altoCheckBox);
            chkBoxAlertaAmarilla.Location = new Point(espaciado * 2 + anchoCheckBox, topMargen);

            chkBoxAlertaVerde.Size = new Size(anchoCheckBox, altoCheckBox);
            chkBoxAlertaVerde.Location = new Point(espaciado * 3 + anchoCheckBox * 2, topMargen);

            chkBoxAlertaAzul.Size = new Size(anchoCheckBox, altoCheckBox);
            chkBoxAlertaAzul.Location = new Point(espaciado * 4 + anchoCheckBox * 3, topMargen);
        }

        /// <summary>
        /// The texts compared here must match the combo items exactly, accents included. Only the
        /// two sales options enable btnRPImagen and show their own period combo.
        /// </summary>
        private void guna2ComboBoxProductos_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selected = guna2ComboBoxProductos.SelectedItem?.ToString() ?? "";

            btnRPImagen.Enabled = (selected == "Productos más vendidos" || selected == "Productos menos vendidos");

            if (selected == "Productos más vendidos")
            {
                guna2ComboBoxMasVendidos.Visible = true;
                guna2ComboBoxMenosVendidos.Visible = false;
            }
            else if (selected == "Productos menos vendidos")
            {
                guna2ComboBoxMasVendidos.Visible = false;
                guna2ComboBoxMenosVendidos.Visible = true;
            }
            else
            {
                guna2ComboBoxMasVendidos.Visible = false;
                guna2ComboBoxMenosVendidos.Visible = false;
            }

            // The date picker depends on the period combo that is now visible. Changing the main
            // combo does not raise the period combos' own events, so their current selection is
            // checked here instead.
            if ((selected == "Productos más vendidos" && guna2ComboBoxMasVendidos.SelectedItem?.ToString() == "Por Fecha") ||
                (selected == "Productos menos vendidos" && guna2ComboBoxMenosVendidos.SelectedItem?.ToString() == "Por Fecha"))
            {
                guna2DateTimePickerFiltro.Visible = true;
            }
            else
            {
                guna2DateTimePickerFiltro.Visible = false;
            }
        }

        private void guna2ComboBoxEntradas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the entries date picker only for the exact item "Entradas por Fecha".
            guna2DateTimePickerEntradas.Visible =
                guna2ComboBoxEntradas.SelectedItem.ToString() == "Entradas por Fecha";
        }

        private void guna2ComboBoxSalidas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the exits date picker only for the exact item "Salidas por Fecha".
            guna2DateTimePickerSalidas.Visible =
                guna2ComboBoxSalidas.SelectedItem.ToString() == "Salidas por Fecha";
        }

        private void guna2ComboBoxAlmacen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All four alert boxes are shown or hidden together, only for the "Alertas" view.
            bool esAlertas = guna2ComboBoxAlmacen.SelectedItem.ToString() == "Alertas";

            chkBoxAlertaRoja.Visible = esAlertas;
            chkBoxAlertaAmarilla.Visible = esAlertas;
            chkBoxAlertaVerde.Visible = esAlertas;
            chkBoxAlertaAzul.Visible = esAlertas;
        }

        private void guna2ComboBoxMasVendidos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler and the one for the least-sold combo share guna2DateTimePickerFiltro.
            // Whichever combo changed last decides whether the picker is visible.
            if (guna2ComboBoxMasVendidos.SelectedItem.ToString() == "Por Fecha")
                guna2DateTimePickerFiltro.Visible = true;
            else
                guna2DateTimePickerFiltro.Visible = false;
        }

        private void guna2ComboBoxMenosVendidos_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (guna2ComboBoxMenosVendidos.SelectedItem.ToString() == "Por Fecha")
                guna2DateTimePickerFiltro.Visible = true;
            else
                guna2DateTimePickerFiltro.Visible = false;
        }

        // ==================== MÉTODOS DE DATOS ====================
        private int ObtenerIdAlmacenReporte()
        {
            // Returns 0 for a general administrator. Every caller treats only an id greater than 0
            // as a warehouse restriction, so 0 means all warehouses.
            if (Sesion.UsuarioActual.EsAdminGeneral)
                return 0;
            return Sesion.UsuarioActual.IdAlmacen;
        }

        private DataTable ObtenerProductosParaReporte(string filtroFecha = "")
        {
            int idAlmacen = ObtenerIdAlmacenReporte();
            bool filtrarPorAlmacen = idAlmacen > 0;

            // With nothing selected, the method falls back to the full product listing.
            string productoSeleccionado = guna2ComboBoxProductos.SelectedItem?.ToString() ?? "Todos los Productos";

            // FORZAR que solo se incluyan productos con stock disponible
            string filtroBase = " WHERE l.stock_actual > 0 ";
            if (filtrarPorAlmacen)
                filtroBase += $" AND l.id_almacen = {idAlmacen} ";

            string sql = "";

            if (productoSeleccionado == "Todos los Productos")
            {
                // Rows are grouped by product and warehouse, so a product stocked in two
                // warehouses gives two rows. Example: lots holding 5 and 7 units in the same
                // warehouse sum to a single row with stock_actual 12.
                sql = @"
SELECT 
    p.clave_sai,
    p.clase,
    p.nombre,
    p.unidad_medida,
    p.stock_minimo,
    p.ruta_imagen,
    SUM(l.stock_actual) AS stock_actual,
    a.almacen
FROM productos p
JOIN lotes l ON l.id_producto = p.id_producto
JOIN almacenes a ON a.id_almacen = l.id_almacen
" + filtroBase + @"
GROUP BY p.id_producto, a.almacen
ORDER BY p.nombre";
            }
            else if (productoSeleccionado == "Productos más vendidos" || productoSeleccionado == "Productos menos vendidos")
            {
                // Most-sold sorts by total exits in descending order, and least-sold sorts in
                // ascending order.
                string orden = (productoSeleccionado == "Productos más vendidos") ? "DESC" : "ASC";
                // Las salidas de lotes que ya se vaciaron también son ventas: aquí no se pide
                // stock disponible, solo el almacén.
                string filtroVentas = " WHERE 1=1 " + (filtrarPorAlmacen ? $" AND l.id_almacen = {idAlmacen} " : "");

                // The date fragment is appended after "WHERE 1=1" with every WHERE in it turned
                // into AND, so "WHERE cond" becomes "AND cond". numero_salidas adds up exit
                // quantities rather than counting exits: exits of 3 and 4 units give 7. A product
                // with no exits at all has no row here, because the query starts from salidas.
                sql = @"
SELECT 
    p.clave_sai,
    p.clase,
    p.nombre,
    p.unidad_medida,
    p.stock_minimo,
    p.ruta_imagen,
    a.almacen,
    SUM(s.cantidad) AS numero_salidas
FROM salidas s
JOIN lotes l ON s.id_lote = l.id_lote
JOIN productos p ON l.id_producto = p.id_producto
JOIN almacenes a ON a.id_almacen = l.id_almacen
" + filtroVentas + filtroFecha.Replace("WHERE", "AND") + @"
GROUP BY p.id_producto, a.almacen
ORDER BY numero_salidas " + orden;
            }

            // Returns whatever table ConexionHelper.ObtenerDatos produces for the composed SQL.
            return ConexionHelper.ObtenerDatos(sql);
        }

        /// <summary>
        /// Lists one row per entry, joined to its lot, product and warehouse. filtro selects the
        /// date condition and fechaSeleccionada is read only for "Por fecha".
        /// </summary>
        private DataTable ObtenerEntradasParaReporte(string filtro, DateTime? fechaSeleccionada)
        {
            int idAlmacen = ObtenerIdAlmacenReporte();
            bool filtrarPorAlmacen = idAlmacen > 0;

            // Los movimientos de lotes ya vaciados siguen en el reporte: no se filtra por stock.
            string filtroFecha = "WHERE 1=1 ";
            if (filtrarPorAlmacen)
                filtroFecha += $" AND l.id_almacen = {idAlmacen} ";

            // An unrecognised filter, or "Por fecha" without a date, adds no date condition, so
            // all entries of the warehouse are returned.
            switch (filtro)
            {
                case "Entradas hoy":
                    // DATE() removes the time of day, so every entry made on the database server's
                    // current date matches.
                    filtroFecha += " AND DATE(e.fecha) = CURDATE()";
                    break;
                case "Entradas del mes":
                    // Year and month are compared together, so the same month in earlier years is
                    // left out.
                    filtroFecha += " AND YEAR(e.fecha)=YEAR(CURDATE()) AND MONTH(e.fecha)=MONTH(CURDATE())";
                    break;
                case "Por fecha":
                    if (fechaSeleccionada.HasValue)
                    {
                        // Only the calendar day of the chosen value is used; its time part is
                        // dropped and replaced by the whole-day range from 00:00:00 to 23:59:59.
                        string fechaFormateada = fechaSeleccionada.Value.ToString("yyyy-MM-dd");
                        filtroFecha += $" AND e.fecha BETWEEN '{fechaFormateada} 00:00:00' AND '{fechaFormateada} 23:59:59'";
                    }
                    break;
            }

            // The filter text already starts with WHERE, so it is placed directly after the joins.
            // Rows come out newest first.
            string sql = $@"
SELECT 
    e.id_entrada,
    a.almacen,
    l.numero_lote,
    p.clave_sai,
    p.clase,
    p.nombre AS nombre_producto,
    e.cantidad,
    p.ruta_imagen,
    e.fecha AS fecha_entrada,
    l.fecha_caducidad
FROM entradas e
JOIN lotes l ON e.id_lote = l.id_lote
JOIN productos p ON l.id_producto = p.id_producto
JOIN almacenes a ON l.id_almacen = a.id_almacen
{filtroFecha}
ORDER BY e.fecha DESC";

            return ConexionHelper.ObtenerDatos(sql);
        }

        /// <summary>
        /// Same structure as ObtenerEntradasParaReporte, but it reads salidas and filters on
        /// s.fecha. Here too, an unknown filter, or "Por fecha" without a date, returns every exit
        /// of the warehouse.
        /// </summary>
        private DataTable ObtenerSalidasParaReporte(string filtro, DateTime? fechaSeleccionada)
        {
            int idAlmacen = ObtenerIdAlmacenReporte();
            bool filtrarPorAlmacen = idAlmacen > 0;

            // Los movimientos de lotes ya vaciados siguen en el reporte: no se filtra por stock.
            string filtroFecha = "WHERE 1=1 ";
            if (filtrarPorAlmacen)
                filtroFecha += $" AND l.id_almacen = {idAlmacen} ";

            switch (filtro)
            {
                case "Salidas hoy":
                    // Matches exits dated on the database server's current day, whatever their
                    // time.
                    filtroFecha += " AND DATE(s.fecha) = CURDATE()";
                    break;
                case "Salidas del mes":
                    filtroFecha += " AND YEAR(s.fecha)=YEAR(CURDATE()) AND MONTH(s.fecha)=MONTH(CURDATE())";
                    break;
                case "Por fecha":
                    if (fechaSeleccionada.HasValue)
                    {
                        // Builds a whole-day range from the chosen calendar day, as in the entries
                        // report.
                        string fechaFormateada = fechaSeleccionada.Value.ToString("yyyy-MM-dd");
                        filtroFecha += $" AND s.fecha BETWEEN '{fechaFormateada} 00:00:00' AND '{fechaFormateada} 23:59:59'";
                    }
                    break;
            }

            // Rows come out newest first. Unlike the entries query, the date column is not given
            // an alias.
            string sql = $@"
SELECT 
    s.id_salida,
    a.almacen,
    l.numero_lote,
    p.clave_sai,
    p.clase,
    p.nombre AS nombre_producto,
    s.cantidad,
    p.ruta_imagen,
    l.fecha_caducidad,
    s.fecha
FROM salidas s
JOIN lotes l ON s.id_lote = l.id_lote
JOIN productos p ON l.id_producto = p.id_producto
JOIN almacenes a ON l.id_almacen = a.id_almacen
{filtroFecha}
ORDER BY s.fecha DESC";

            return ConexionHelper.ObtenerDatos(sql);
        }

        /// <summary>
        /// tipoReporte picks between the per-product low-stock query and the per-lot expiry query.
        /// alertasSeleccionadas holds colour names and is read only when tipoReporte is "Alertas".
        /// </summary>
        private DataTable ObtenerAlmacenParaReporte(string tipoReporte = "Alertas", List<string> alertasSeleccionadas = null)
        {
            int idAlmacen = ObtenerIdAlmacenReporte();
            bool filtrarPorAlmacen = idAlmacen > 0;

            string filtroAlmacen = "";
            // The condition starts with AND because both queries below already have a WHERE clause
            // before it.
            if (filtrarPorAlmacen)
                filtroAlmacen = $" AND l.id_almacen = {idAlmacen} ";

            // With no usable alert selection, the condition stays true and every lot with stock is
            // listed.
            string condicionTipoAlerta = "1=1";

            if (tipoReporte == "Alertas" && alertasSeleccionadas != null && alertasSeleccionadas.Count > 0)
            {
                var listaCondiciones = new List<string>();

                foreach (string alerta in alertasSeleccionadas)
                {
                    // DATEDIFF counts the days from today until the lot expires. Roja also catches
                    // lots that have already expired, since their count is negative. Example: a
                    // lot expiring in 120 days is Amarilla, and one expiring in 200 days is Verde.
                    // Unknown names add nothing.
                    switch (alerta)
                    {
                        case "Roja":
                            listaCondiciones.Add("DATEDIFF(l.fecha_caducidad, CURDATE()) <= 90");
                            break;
                        case "Amarilla":
                            listaCondiciones.Add("DATEDIFF(l.fecha_caducidad, CURDATE()) BETWEEN 91 AND 180");
                            break;
                        case "Verde":
                            listaCondiciones.Add("DATEDIFF(l.fecha_caducidad, CURDATE()) BETWEEN 181 AND 365");
                            break;
                        case "Azul":
                            listaCondiciones.Add("DATEDIFF(l.fecha_caducidad, CURDATE()) > 365");
                            break;
                    }
                }

                // The conditions are joined with OR and wrapped in parentheses, so the "AND
                // l.stock_actual > 0" that follows applies to every chosen colour rather than only
                // the last one.
                if (listaCondiciones.Count > 0)
                    condicionTipoAlerta = "(" + string.Join(" OR ", listaCondiciones) + ")";
            }

            string sql;

            // Only the exact text "Stock Bajo" selects the consolidated query. Any other value,
            // "Alertas" included, takes the per-lot branch. In the consolidated query, tipo_alerta
            // follows the earliest expiry among the grouped lots, with the same thresholds used
            // below.
            if (tipoReporte == "Stock Bajo")
            {
                // Low stock gives one consolidated row per product and warehouse. HAVING keeps
                // totals at or below the minimum, so diferencia_stock is zero or negative and the
                // most short products come first. Example: 4 units in stock against a minimum of
                // 10 gives -6. Only lots with stock are summed and counted in total_lotes; a
                // product whose lots in the warehouse are all empty keeps them, so it shows with
                // stock 0.
                sql = $@"
SELECT 
    a.almacen,
    p.clave_sai,
    p.clase,
    p.nombre,
    p.ruta_imagen,
    'CONSOLIDADO' AS numero_lote,
    MIN(l.fecha_caducidad) AS fecha_caducidad_mas_proxima,
    SUM(l.stock_actual) AS stock_actual,
    p.stock_minimo,
    (SUM(l.stock_actual) - p.stock_minimo) AS diferencia_stock,
    MIN(DATEDIFF(l.fecha_caducidad, CURDATE())) AS dias_restantes_minimos,
    CASE WHEN MIN(DATEDIFF(l.fecha_caducidad, CURDATE())) <= 90 THEN 'Roja' WHEN MIN(DATEDIFF(l.fecha_caducidad, CURDATE())) <= 180 THEN 'Amarilla' WHEN MIN(DATEDIFF(l.fecha_caducidad, CURDATE())) <= 365 THEN 'Verde' ELSE 'Azul' END AS tipo_alerta,
    COUNT(l.id_lote) AS total_lotes
FROM lotes l
JOIN productos p ON l.id_producto = p.id_producto
JOIN almacenes a ON l.id_almacen = a.id_almacen
WHERE (l.stock_actual > 0 OR NOT EXISTS (SELECT 1 FROM lotes l2 WHERE l2.id_producto = l.id_producto AND l2.id_almacen = l.id_almacen AND l2.stock_actual > 0))
{filtroAlmacen}
GROUP BY p.id_producto, a.almacen
HAVING SUM(l.stock_actual) <= p.stock_minimo
ORDER BY diferencia_stock ASC";
            }
            else
            {
                // One row per lot with stock, with the earliest expiry first. The CASE thresholds
                // match the alert conditions built above, so a lot picked by a colour box carries
                // that same colour in tipo_alerta.
                sql = $@"
SELECT 
    a.almacen,
    p.clave_sai,
    p.clase,
    p.nombre,
    p.ruta_imagen,
    l.numero_lote,
    l.fecha_caducidad,
    l.stock_actual,
    p.stock_minimo,
    DATEDIFF(l.fecha_caducidad, CURDATE()) AS dias_restantes,
    CASE 
        WHEN DATEDIFF(l.fecha_caducidad, CURDATE()) <= 90 THEN 'Roja'
        WHEN DATEDIFF(l.fecha_caducidad, CURDATE()) <= 180 THEN 'Amarilla'
        WHEN DATEDIFF(l.fecha_caducidad, CURDATE()) <= 365 THEN 'Verde'
        ELSE 'Azul'
    END AS tipo_alerta
FROM lotes l
JOIN productos p ON l.id_producto = p.id_producto
JOIN almacenes a ON l.id_almacen = a.id_almacen
WHERE {condicionTipoAlerta}
AND l.stock_actual > 0
{filtroAlmacen}
ORDER BY l.fecha_caducidad ASC";
            }

            return ConexionHelper.ObtenerDatos(sql);
        }

        private void GenerarPDFProductos()
        {
            try
            {
                // The fragment returned by ObtenerFiltroPeriodoVentas is passed as the sales date
                // filter, and its out value is thrown away.
                DataTable tabla = ObtenerProductosParaReporte(ObtenerFiltroPeriodoVentas(out _));
                // An empty result shows a notice and returns before the user is asked anything or
                // any file is created.
                if (tabla.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para generar el PDF.", "Aviso",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Administrators get an extra ALMACÉN column. Its header, width and cell are all
                // added under this same flag.
                bool esAdmin = Sesion.UsuarioActual.EsAdminGeneral;

                // Preguntar si incluir imágenes
                DialogResult resultImagenes = MessageBox.Show(
                    "¿Desea incluir las imágenes en el PDF?",
                    "Incluir imágenes",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                );

                bool incluirImagenes = (resultImagenes == DialogResult.Yes);

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "PDF Files|*.pdf";
                    sfd.Title = "Guardar reporte de productos";
                    sfd.FileName = "ReporteProductos.pdf";
                    // If the user cancels the save dialog, nothing is written.
                    if (sfd.ShowDialog() != DialogResult.OK) return;
                    string rutaArchivo = sfd.FileName;

                    // The writer leaves its stream open, so the file has its own using.
                    using (FileStream archivoPdf = new FileStream(rutaArchivo, FileMode.Create))
                    using (Document doc = new Document(PageSize.A4.Rotate(), 10f, 10f, 15f, 15f))
                    {
                        // The writer has to be attached before Open so that the content added
                        // afterwards is written to the file. The margins are 10 points left and
                        // right and 15 points top and bottom.
                        PdfWriter.GetInstance(doc, archivoPdf);
                        doc.Open();

                        // Título
                        Paragraph titulo = new Paragraph("REPORTE COMPLETO DE PRODUCTOS",
                            FontFactory.GetFont("Arial", 14, iTextSharp.text.Font.BOLD, BaseColor.DarkGray))
                        { Alignment = Element.ALIGN_CENTER, SpacingAfter = 5f };
                        doc.Add(titulo);

                        // The subtitle adds the period chosen in the matching sales combo, or
                        // "Siempre" when that combo has no selection.
                        string tipoVenta = guna2ComboBoxProductos.SelectedItem?.ToString() ?? "Todos los Productos";
                        string periodo = "";
                        if (tipoVenta == "Productos más vendidos")
                            periodo = " - " + (guna2ComboBoxMasVendidos.SelectedItem?.ToString() ?? "Siempre");
                        else if (tipoVenta == "Productos menos vendidos")
                            periodo = " - " + (guna2ComboBoxMenosVendidos.SelectedItem?.ToString() ?? "Siempre");

                        Paragraph subtitulo = new Paragraph($"{tipoVenta}{periodo}",
                            FontFactory.GetFont("Arial", 10, iTextSharp.text.Font.NORMAL, BaseColor.Gray))
                        { Alignment = Element.ALIGN_CENTER, SpacingAfter = 12f };
                        doc.Add(subtitulo);

                        // Columnas: IMG opcional, CLAVE SAI, CLASE, PRODUCTO, UNIDAD, STOCK MIN [, ALMACÉN] [+ SALIDAS si más vendidos/menos vendidos]
                        bool tieneNumeroSalidas = tabla.Columns.Contains("numero_salidas");
                        // The column count has to equal the number of widths, headers and cells
                        // added per row. Example: with images, as an administrator and with a
                        // sales query, the count is 1 + 5 + 1 + 1 = 8, with widths 6, 14, 16, 40,
                        // 12, 12, 12, 10.
                        int columnas = (incluirImagenes ? 1 : 0) + 5 + (esAdmin ? 1 : 0) + (tieneNumeroSalidas ? 1 : 0);
                        PdfPTable tablaPDF = new PdfPTable(columnas) { WidthPercentage = 100, HorizontalAlignment = Element.ALIGN_CENTER };

                        List<float> widths = new List<float>();
                        if (incluirImagenes) widths.Add(6f);
                        widths.AddRange(new float[] { 14, 16, 40, 12, 12 });
                        if (esAdmin) widths.Add(12f);
                        if (tieneNumeroSalidas) widths.Add(10f);
                        // The widths are relative values, and SetWidths requires exactly one width
                        // for each column.
                        tablaPDF.SetWidths(widths.ToArray());

                        BaseColor headerBg = new BaseColor(0, 150, 136);
                        BaseColor headerFont = BaseColor.White;

                        // The headers are added in the same order as the cells in each data row
                        // below.
                        List<string> headers = new List<string>();
                        if (incluirImagenes) headers.Add("IMG");
                        headers.Add("CLAVE SAI");
                        headers.Add("CLASE");
                        headers.Add("PRODUCTO");
                        headers.Add("UNIDAD");
                        headers.Add("STOCK MIN");
                        if (esAdmin) headers.Add("ALMACÉN");
                        if (tieneNumeroSalidas) headers.Add("SALIDAS");

                        foreach (string head in headers)
                        {
                            PdfPCell cell = new PdfPCell(new Phrase(head,
                                FontFactory.GetFont("Arial", 7f, iTextSharp.text.Font.BOLD, headerFont)))
                            {
                                BackgroundColor = headerBg,
                                HorizontalAlignment = Element.ALIGN_CENTER,
                                VerticalAlignment = Element.ALIGN_MIDDLE,
                                Padding = 4,
                                BorderWidth = 0.5f,
                                MinimumHeight = 20
                            };
                            tablaPDF.AddCell(cell);
                        }

                        BaseColor colorFilaAlterna = new BaseColor(245, 245, 245);
                        BaseColor colorBlanco = BaseColor.White;
                        int contador = 0;

                        foreach (DataRow row in tabla.Rows)
                        {
                            // Even rows are white and odd rows are light gray. contador goes up
                            // once per DataRow.
                            BaseColor bg = (contador % 2 == 0) ? colorBlanco : colorFilaAlterna;

                            // Imagen opcional
                            if (incluirImagenes)
                            {
                                string rutaImagen = row["ruta_imagen"]?.ToString();
                                try
                                {
                                    iTextSharp.text.Image img = null;

                                    if (!string.IsNullOrWhiteSpace(rutaImagen) &&
                                        (rutaImagen.StartsWith("http://") || rutaImagen.StartsWith("https://")))
                                    {
                                        img = iTextSharp.text.Image.GetInstance(new Uri(rutaImagen));
                                    }
                                    else if (!string.IsNullOrWhiteSpace(rutaImagen) && File.Exists(rutaImagen))
                                    {
                                        img = iTextSharp.text.Image.GetInstance(rutaImagen);
                                    }

                                    if (img != null)
                                    {
                                        // Every image is forced into a 14 by 14 point square,
                                        // whatever its proportions.
                                        img.ScaleAbsolute(14f, 14f);
                                        PdfPCell cellImg = new PdfPCell(img)
                                        {
                                            BackgroundColor = bg,
                                            HorizontalAlignment = Element.ALIGN_CENTER,
                                            VerticalAlignment = Element.ALIGN_MIDDLE,
                                            Padding = 2,
                                            BorderWidth = 0.3f
                                        };
                                        tablaPDF.AddCell(cellImg);
                                    }
                                    else
                                    {
                                        tablaPDF.AddCell(new PdfPCell(new Phrase("-", FontFactory.GetFont("Arial", 7f)))
                                        { BackgroundColor = bg, HorizontalAlignment = Element.ALIGN_CENTER });
                                    }
                                }
                                catch
                                {
                                    tablaPDF.AddCell(new PdfPCell(new Phrase("X", FontFactory.GetFont("Arial", 7f)))
                                    { BackgroundColor = bg, HorizontalAlignment = Element.ALIGN_CENTER });
                                }
                            }

                            // Datos del producto
                            tablaPDF.AddCell(CeldaTexto(row["clave_sai"].ToString(), bg, Element.ALIGN_CENTER));
                            tablaPDF.AddCell(CeldaTexto(row["clase"].ToString(), bg, Element.ALIGN_LEFT));

                            // Nombre recortado a 28 caracteres
                            string nombre = row["nombre"].ToString();
                            // Example: a 35-character name keeps its first 28 characters plus
                            // "...", giving 31 characters.
                            if (nombre.Length > 28) nombre = nombre.Substring(0, 28) + "...";
                            tablaPDF.AddCell(CeldaTexto(nombre, bg, Element.ALIGN_LEFT));

                            tablaPDF.AddCell(CeldaTexto(row["unidad_medida"].ToString(), bg, Element.ALIGN_CENTER));
                            tablaPDF.AddCell(CeldaTexto(row["stock_minimo"].ToString(), bg, Element.ALIGN_CENTER));

                            // Almacén solo para admin
                            if (esAdmin)
                            {
                                // Both product queries select almacen, so "N/A" appears only if a
                                // table without that column reaches this point.
                                string alm = tabla.Columns.Contains("almacen") ? row["almacen"].ToString() : "N/A";
                                tablaPDF.AddCell(CeldaTexto(alm, bg, Element.ALIGN_CENTER));
                            }

                            if (tieneNumeroSalidas)
                            {
                                // This column appears only for the sales queries, which are the
                                // only ones that return numero_salidas.
                                tablaPDF.AddCell(CeldaTexto(row["numero_salidas"].ToString(), bg, Element.ALIGN_CENTER));
                            }

                            contador++;
                        }

                        doc.Add(tablaPDF);

                        // Fecha de generación
                        Paragraph fechaRep = new Paragraph(
                            $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm}",
                            FontFactory.GetFont("Arial", 7, iTextSharp.text.Font.ITALIC, BaseColor.Gray)
                        )
                        { Alignment = Element.ALIGN_CENTER, SpacingBefore = 12f };
                        doc.Add(fechaRep);

                        // The document is closed here, before the surrounding using blocks dispose
                        // the file stream, so the PDF is finished when the stream is released.
                        doc.Close();
                    }

                    // The file is opened only after both using blocks have ended. UseShellExecute
                    // hands it to the default PDF program.
                    Process.Start(new ProcessStartInfo { FileName = rutaArchivo, UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while querying, loading images or writing the file ends the
                // export with this message.
                MessageBox.Show("Error al generar PDF: " + ex.Message);
            }
        }

        // Helper optimizado para celdas de datos
        private PdfPCell CeldaTexto(string texto, BaseColor fondo, int align = Element.ALIGN_CENTER)
        {
            // Every data cell uses 7 point black Arial, is centred vertically, and has padding 3
            // and a 0.3 point border. Only the background colour and the horizontal alignment
            // change from cell to cell.
            return new PdfPCell(new Phrase(texto, FontFactory.GetFont("Arial", 7f, iTextSharp.text.Font.NORMAL, BaseColor.Black)))
            {
                BackgroundColor = fondo,
                HorizontalAlignment = align,
                VerticalAlignment = Element.ALIGN_MIDDLE,
                Padding = 3,
                BorderWidth = 0.3f
            };
        }

        // Helper para celdas de resumen optimizadas
        private void AddCellResumenCompacto(PdfPTable tabla, string titulo, string valor, BaseColor color)
        {
            // Celda título
            PdfPCell cellTitulo = new PdfPCell(new Phrase(titulo, FontFactory.GetFont("Arial", 8f, iTextSharp.text.Font.BOLD, BaseColor.Black)))
            {
                // The title cell takes the colour passed in, while the value cell next to it is
                // always white. In a table with an even number of columns, each call fills one
                // title and value pair.
                BackgroundColor = color,
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_MIDDLE,
                Padding = 4,
                BorderWidth = 0.3f
            };
            // The title cell is added before the value cell, so the title always sits to the left
            // of its value in the table.
            tabla.AddCell(cellTitulo);

            // Celda valor
            PdfPCell cellValor = new PdfPCell(new Phrase(valor, FontFactory.GetFont("Arial", 8f, iTextSharp.text.Font.BOLD, BaseColor.DarkGray)))
            {
                BackgroundColor = BaseColor.White,
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_MIDDLE,
                Padding = 4,
                BorderWidth = 0.3f
            };
            tabla.AddCell(cellValor);
        }

        #endregion
    }
}
