/*
 * Builds an inventory dashboard from MySQL data: four expiry-alert counts, daily entry and exit
 * totals for the last seven days, a pie of lots by expiry band, the three products with the most
 * stock, and a grid of low-stock products. The designer part lays out a three-row table of labels,
 * charts and a grid, and the Load handler then fills each one in a fixed order. Every loader opens
 * its own connection and clears its chart or grid before filling it, so calling a loader again
 * replaces the old content instead of adding to it. For users who are not general admins, every
 * query gets an extra condition bound to the @almacen parameter, which limits the data to the
 * session's warehouse.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;

namespace MeltaTor
{
    public partial class DashboardControl : UserControl
    {
        /// <summary>
        /// InitializeComponent creates and places these controls: the alert labels go in the first
        /// row, the entry and exit charts in the second, and the expiry pie plus a nested table
        /// holding the top-products chart and the low-stock grid panel in the third.
        /// </summary>
        private TableLayoutPanel tblMain;
        private TableLayoutPanel tblAlertas;
        private TableLayoutPanel tblTopCharts;
        private TableLayoutPanel tblBottomCharts;
        private TableLayoutPanel tblRightBottom;
        private Label lblAlertaRoja;
        private Label lblAlertaAmarilla;
        private Label lblAlertaVerde;
        private Label lblAlertaAzul;
        private Chart chartEntradas;
        private Chart chartSalidas;
        private Chart chartSemaforo;
        private Chart chartTopProductos;
        private Panel pnlDgvStockbajo;
        private DataGridView dgvStockBajo;

        /// <summary>
        /// Returns a GDI region handle for a rectangle whose corners are rounded by an ellipse of
        /// the given width and height. ConfigurarDgvStockBajo uses it to shape the low-stock panel.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect,
            int nWidthEllipse,
            int nHeightEllipse);

        //===============================================
        // Conexión y filtros por usuario/admin
        //===============================================
        private string conexionString = ConexionHelper.ObtenerCadenaConexion();
        /// <summary>
        /// Field initializers read the admin flag and the warehouse from the current session when
        /// the control is constructed, so a user must already be in Sesion.UsuarioActual by then.
        /// Later loaders use these captured values, except CargarChartTopProductos, which reads the
        /// session again on each call.
        /// </summary>
        private bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;
        private string almacenActual = Sesion.UsuarioActual.Almacen;

        /// <summary>
        /// Field initializers run before this body, so the connection string and session values are
        /// already set when InitializeComponent runs and the Load handler is attached.
        /// </summary>
        public DashboardControl()
        {
            InitializeComponent();
            // Load fires once, when the control is first created for display, and runs every
            // loader in DashboardControl_Load.
            Load += new EventHandler(DashboardControl_Load);
        }

        //===============================================
        // Métodos utilitarios
        //===============================================

        private int ContarAlertas(string color)
        {
            // Maps a color name to a condition on the days left until expiry. A lot that expires
            // in 100 days gets 100 from DATEDIFF and matches only "Amarilla" (more than 90, at
            // most 180). Lots already past their date give a negative number and count as "Roja".
            string filtroAlerta = "";
            switch (color)
            {
                // The four bands do not overlap and together cover every integer: 90 days or
                // fewer, 91 to 180, 181 to 365, and more than 365.
                case "Roja":
                    filtroAlerta = "DATEDIFF(l.fecha_caducidad, CURDATE()) <= 90";
                    break;
                case "Amarilla":
                    filtroAlerta = "DATEDIFF(l.fecha_caducidad, CURDATE()) > 90 AND DATEDIFF(l.fecha_caducidad, CURDATE()) <= 180";
                    break;
                case "Verde":
                    filtroAlerta = "DATEDIFF(l.fecha_caducidad, CURDATE()) > 180 AND DATEDIFF(l.fecha_caducidad, CURDATE()) <= 365";
                    break;
                case "Azul":
                    filtroAlerta = "DATEDIFF(l.fecha_caducidad, CURDATE()) > 365";
                    break;
            }

            // Admins get no warehouse condition. Because almacenes is LEFT JOINed, admins also
            // count lots whose product has no matching warehouse, while the filtered query drops
            // those rows since a NULL a.almacen never equals @almacen.
            string filtroAlmacen = "";
            if (!esAdminGeneral)
                filtroAlmacen = "AND a.almacen = @almacen";

            // Only lots with stock left and with an expiry date are counted. The band condition is
            // pasted into the SQL text, while the warehouse value is passed as a parameter.
            string query = @"
        SELECT COUNT(*) 
        FROM lotes l
        INNER JOIN productos p ON l.id_producto = p.id_producto
        LEFT JOIN almacenes a ON p.id_almacen = a.id_almacen
        WHERE l.stock_actual > 0
          AND l.fecha_caducidad IS NOT NULL
          AND " + filtroAlerta + @"
          " + filtroAlmacen + ";";

            using (MySqlConnection con = new MySqlConnection(conexionString))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                con.Open();
                if (!esAdminGeneral) cmd.Parameters.AddWithValue("@almacen", almacenActual);
                // COUNT(*) always returns exactly one row, and Convert narrows that value to int.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Runs four separate COUNT queries, one per band, each on a new connection.
        /// </summary>
        private void CargarAlertas()
        {
            lblAlertaRoja.Text = "Lotes Alerta Roja: " + ContarAlertas("Roja").ToString();
            lblAlertaAmarilla.Text = "Lotes en Alerta Amarilla: " + ContarAlertas("Amarilla").ToString();
            lblAlertaAzul.Text = "Lotes en Alerta Azul: " + ContarAlertas("Azul").ToString();
            lblAlertaVerde.Text = "Lotes en Alerta Verde: " + ContarAlertas("Verde").ToString();
        }

        /// <summary>
        /// Sums entradas.cantidad per calendar day and draws one column per day for today and the
        /// six days before it.
        /// </summary>
        private void CargarGraficoEntradas()
        {
            using (MySqlConnection con = new MySqlConnection(conexionString))
            {
                con.Open();
                // For non-admins the warehouse condition follows the date condition inside the
                // same WHERE, which is why it starts with AND.
                string filtroAlmacen = esAdminGeneral ? "" : "AND a.almacen = @almacen";
                string query = @"
            SELECT DATE(e.fecha) AS dia, SUM(e.cantidad) AS total
            FROM entradas e
            INNER JOIN almacenes a ON e.id_almacen = a.id_almacen
            WHERE e.fecha >= DATE_SUB(CURDATE(), INTERVAL 7 DAY)
            " + filtroAlmacen + @"
            GROUP BY DATE(e.fecha)
            ORDER BY dia;
        ";

                using (MySqlCommand cmd = new MySqlCommand(query, con))
                {
                    if (!esAdminGeneral) cmd.Parameters.AddWithValue("@almacen", almacenActual);
                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        // Clears the series and titles so a reload does not pile up old columns.
                        // The designer's ChartArea1 and Legend1 stay in place.
                        chartEntradas.Series.Clear();
                        chartEntradas.Titles.Clear();

                        Series series = new Series("Entradas")
                        {
                            ChartType = SeriesChartType.Column,
                            Color = Color.SeaGreen
                        };

                        // Generar todos los días de los últimos 7 días
                        DateTime hoy = DateTime.Today;
                        // Range(0,7) produces today and the six previous days. After sorting, the
                        // oldest comes first; if today is the 10th, the x axis runs from the 4th
                        // to the 10th.
                        var ultimos7DiasOrdenados = Enumerable.Range(0, 7)
                            .Select(i => hoy.AddDays(-i))
                            .OrderBy(d => d)
                            .ToList();

                        // Convertir resultados de SQL en diccionario
                        var resultadosPorDia = dt.AsEnumerable()
                            .ToDictionary(
                                r => Convert.ToDateTime(r["dia"]).Date,
                                r => Convert.ToInt32(r["total"])
                            );

                        // Insertar siempre los 7 días en orden cronológico
                        foreach (var dia in ultimos7DiasOrdenados)
                        {
                            // Days with no row from SQL are plotted as 0, so the axis always shows
                            // seven columns. The SQL window begins at CURDATE() minus 7 days, so
                            // that earliest day's row is fetched but never looked up. The
                            // dictionary keys come from SQL dates, and the lookup keys come from
                            // the client's DateTime.Today.
                            int total = resultadosPorDia.ContainsKey(dia) ? resultadosPorDia[dia] : 0;
                            // The x value is text such as "04-Mar", with the month abbreviation
                            // taken from the current culture, so the points are placed in the
                            // order they are added.
                            series.Points.AddXY(dia.ToString("dd-MMM"), total);
                        }

                        chartEntradas.Series.Add(series);
                        chartEntradas.Titles.Add("Entradas últimos 7 días");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as CargarGraficoEntradas, but reads the salidas table and draws
        /// red columns.
        /// </summary>
        private void CargarGraficoSalidas()
        {
            using (MySqlConnection con = new MySqlConnection(conexionString))
            {
                con.Open();
                string filtroAlmacen = esAdminGeneral ? "" : "AND a.almacen = @almacen";
                string query = @"
            SELECT DATE(s.fecha) AS dia, SUM(s.cantidad) AS total
            FROM salidas s
            INNER JOIN almacenes a ON s.id_almacen = a.id_almacen
            WHERE s.fecha >= DATE_SUB(CURDATE(), INTERVAL 7 DAY)
            " + filtroAlmacen + @"
            GROUP BY DATE(s.fecha)
            ORDER BY dia;
        ";

                using (MySqlCommand cmd = new MySqlCommand(query, con))
                {
                    if (!esAdminGeneral) cmd.Parameters.AddWithValue("@almacen", almacenActual);
                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        chartSalidas.Series.Clear();
                        chartSalidas.Titles.Clear();

                        Series series = new Series("Salidas")
                        {
                            ChartType = SeriesChartType.Column,
                            Color = Color.IndianRed
                        };

                        DateTime hoy = DateTime.Today;
                        var ultimos7DiasOrdenados = Enumerable.Range(0, 7)
                            .Select(i => hoy.AddDays(-i))
                            .OrderBy(d => d)
                            .ToList();

                        // GROUP BY DATE(s.fecha) returns at most one row per day, so ToDictionary
                        // finds no duplicate key.
                        var resultadosPorDia = dt.AsEnumerable()
                            .ToDictionary(
                                r => Convert.ToDateTime(r["dia"]).Date,
                                r => Convert.ToInt32(r["total"])
                            );

                        foreach (var dia in ultimos7DiasOrdenados)
                        {
                            // A missing day becomes a zero-height column, so the chart keeps seven
                            // evenly spaced categories.
                            int total = resultadosPorDia.ContainsKey(dia) ? resultadosPorDia[dia] : 0;
                            series.Points.AddXY(dia.ToString("dd-MMM"), total);
                        }

                        chartSalidas.Series.Add(series);
                        chartSalidas.Titles.Add("Salidas últimos 7 días");
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid's three columns on every call, then fills one row per low-stock
        /// product, or one message row when none are found.
        /// </summary>
        private void CargarStockBajoDataGrid()
        {
            // Limpiar el DataGridView y establecer columnas
            dgvStockBajo.Rows.Clear();
            // Clearing the columns also removes any leftover rows, so a repeated call starts from
            // an empty grid.
            dgvStockBajo.Columns.Clear();
            dgvStockBajo.Columns.Add("Producto", "Producto");
            dgvStockBajo.Columns.Add("StockActual", "Stock Actual");
            dgvStockBajo.Columns.Add("StockMinimo", "Stock Mínimo");

            // Consulta a la base de datos
            using (MySqlConnection con = new MySqlConnection(conexionString))
            {
                con.Open();
                // This query has no other WHERE condition, so the warehouse filter begins with
                // WHERE instead of AND.
                string filtroAlmacen = esAdminGeneral ? "" : "WHERE a.almacen = @almacen";

                // <= means a product exactly at its minimum also counts as low. The lowest totals
                // come first. A product without lots sums to 0, not NULL, and is listed too.
                string query = @"
            SELECT 
                p.nombre AS nombre_producto,
                COALESCE(SUM(l.stock_actual), 0) AS stock_total,
                p.stock_minimo
            FROM productos p
            LEFT JOIN lotes l ON l.id_producto = p.id_producto
            INNER JOIN almacenes a ON p.id_almacen = a.id_almacen
            " + filtroAlmacen + @"
            GROUP BY p.id_producto
            HAVING COALESCE(SUM(l.stock_actual), 0) <= p.stock_minimo
            ORDER BY stock_total ASC;
        ";

                // The table is filled while the connection is open and read afterwards; only the
                // adapter and the command are disposed inside the using blocks.
                DataTable dt = new DataTable();
                using (MySqlCommand cmd = new MySqlCommand(query, con))
                {
                    if (!esAdminGeneral) cmd.Parameters.AddWithValue("@almacen", almacenActual);
                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                }

                // Llenar el DataGridView o mostrar mensaje si no hay datos
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // Values are added in the column order Producto, StockActual, StockMinimo,
                        // matching the SELECT order.
                        dgvStockBajo.Rows.Add(
                            row["nombre_producto"],
                            row["stock_total"],
                            row["stock_minimo"]
                        );
                    }
                }
                else
                {
                    // Mostrar mensaje cuando no hay productos en stock bajo
                    dgvStockBajo.Rows.Add("No hay productos en stock bajo", "", "");
                }
            }

            
        }

        /// <summary>
        /// Reads the session again on each call, draws the three products with the largest total
        /// lot stock, and reports any error in a message box instead of throwing. It is the only
        /// loader wrapped in try/catch.
        /// </summary>
        public void CargarChartTopProductos()
        {
            try
            {
                bool esAdmin = Sesion.UsuarioActual.EsAdminGeneral;
                string almacenSesion = Sesion.UsuarioActual.Almacen;

                chartTopProductos.Series.Clear();
                // The designer adds no chart area to this chart. This line removes any area from
                // an earlier call, and the one created below is the only one.
                chartTopProductos.ChartAreas.Clear();
                chartTopProductos.Titles.Clear();
                chartTopProductos.BackColor = Color.FromArgb(51, 51, 76);

                ChartArea chartArea = new ChartArea("MainArea");
                chartArea.BackColor = Color.FromArgb(51, 51, 76);
                chartArea.AxisX.LabelStyle.ForeColor = Color.White;
                chartArea.AxisY.LabelStyle.ForeColor = Color.White;
                chartArea.AxisX.MajorGrid.Enabled = false;
                chartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(80, 80, 100);
                // An interval of 1 makes every product name appear on the x axis instead of every
                // other one.
                chartArea.AxisX.Interval = 1;
                chartArea.AxisX.Title = "Productos";
                chartArea.AxisX.TitleFont = new Font("Segoe UI", 9, FontStyle.Bold);
                chartArea.AxisX.TitleForeColor = Color.White;
                chartArea.AxisY.Title = "Cantidad en inventario";
                chartArea.AxisY.TitleFont = new Font("Segoe UI", 9, FontStyle.Bold);
                chartArea.AxisY.TitleForeColor = Color.White;

                chartTopProductos.ChartAreas.Add(chartArea);

                Series series = new Series("TopProductos");
                series.ChartType = SeriesChartType.Column;
                series.Color = Color.FromArgb(0, 150, 136);
                series.Font = new Font("Segoe UI", 9, FontStyle.Bold);
                series.IsValueShownAsLabel = true;
                series.LabelForeColor = Color.White;

                // === Construir filtro según admin o usuario normal ===
                string filtroAlmacen = esAdmin ? "" : "WHERE a.almacen = @almacen";

                // The INNER JOIN to lotes leaves out products that have no lots. ORDER BY DESC
                // with LIMIT 3 keeps the three largest sums, so the chart shows between zero and
                // three columns.
                string query = @"
            SELECT 
                p.nombre AS producto, 
                SUM(l.stock_actual) AS total_stock
            FROM lotes l
            INNER JOIN productos p ON l.id_producto = p.id_producto
            INNER JOIN almacenes a ON p.id_almacen = a.id_almacen
            " + filtroAlmacen + @"
            GROUP BY p.id_producto
            ORDER BY total_stock DESC
            LIMIT 3;
        ";

                using (MySqlConnection con = new MySqlConnection(conexionString))
                {
                    con.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, con))
                    {
                        if (!esAdmin)
                            cmd.Parameters.AddWithValue("@almacen", almacenSesion);

                        using (MySqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                string producto = dr["producto"].ToString();
                                // SUM on a DECIMAL or integer column comes back as a wider numeric
                                // type, and Convert.ToInt32 narrows it to int.
                                int cantidad = Convert.ToInt32(dr["total_stock"]);
                                series.Points.AddXY(producto, cantidad);
                            }
                        }
                    }
                }

                chartTopProductos.Series.Add(series);
                chartTopProductos.Titles.Add("Top 3 productos en almacén");
                // The title is added just before this line, and the chart's titles were cleared
                // earlier, so index 0 is that title.
                chartTopProductos.Titles[0].ForeColor = Color.White;
                chartTopProductos.Titles[0].Font = new Font("Segoe UI", 11, FontStyle.Bold);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar el gráfico de productos: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a pie with four slices, one per expiry band, using the same counts as the alert
        /// labels. This runs the four COUNT queries again rather than reusing the results from
        /// CargarAlertas.
        /// </summary>
        private void CargarGraficoSemaforo()
        {
            chartSemaforo.Series.Clear();
            chartSemaforo.ChartAreas.Clear();
            chartSemaforo.Titles.Clear();

            // Área del gráfico
            ChartArea area = new ChartArea("AreaSemaforo");
            // chartSemaforo has no chart area from the designer, so the series below needs this
            // one to have somewhere to be drawn.
            chartSemaforo.ChartAreas.Add(area);

            // Serie tipo pastel
            Series serie = new Series("Semaforo");
            serie.ChartType = SeriesChartType.Pie;

            // Obtener totales
            int rojo = ContarAlertas("Roja");
            int amarillo = ContarAlertas("Amarilla");
            int azul = ContarAlertas("Azul");
            int verde = ContarAlertas("Verde");

            // Example: counts of 3 red, 1 yellow, 0 blue and 6 green give a total of 10, and the
            // red slice is labelled "3 (30.0%)".
            int total = rojo + amarillo + azul + verde;
            // Sin lotes fechados cada etiqueta queda en "0 (0.0%)" en lugar de NaN%.
            if (total == 0) total = 1;

            // Añadir puntos con valor + porcentaje
            serie.Points.Add(new DataPoint(0, rojo)
            {
                Label = $"{rojo} ({(rojo * 100.0 / total):0.0}%)",
                Color = Color.Red
            });
            // Every point is added with x = 0. In a pie only the y value sets the slice size, and
            // each slice's color and text are given directly on the point.
            serie.Points.Add(new DataPoint(0, amarillo)
            {
                Label = $"{amarillo} ({(amarillo * 100.0 / total):0.0}%)",
                Color = Color.Yellow
            });
            serie.Points.Add(new DataPoint(0, azul)
            {
                Label = $"{azul} ({(azul * 100.0 / total):0.0}%)",
                Color = Color.SkyBlue
            });
            serie.Points.Add(new DataPoint(0, verde)
            {
                Label = $"{verde} ({(verde * 100.0 / total):0.0}%)",
                Color = Color.Green
            });

            serie.IsValueShownAsLabel = true;

            chartSemaforo.Series.Add(serie);
            chartSemaforo.Titles.Add("Distribución de productos por caducidad");
        }


        /// <summary>
        /// Shapes and styles the low-stock panel and its grid, adds a title label once, and then
        /// loads the grid data, so this method is the only step in Load that fills the grid.
        /// </summary>
        public void ConfigurarDgvStockBajo()
        {
            // The rounded shape is computed from the panel's size at the moment of the call. An
            // ellipse of 20 by 20 gives corners with a radius of about 10 pixels.
            IntPtr hRgn = CreateRoundRectRgn(0, 0, pnlDgvStockbajo.Width, pnlDgvStockbajo.Height, 20, 20);
            pnlDgvStockbajo.Region = Region.FromHrgn(hRgn);
            // FromHrgn copia la región: el handle de GDI se libera aquí.
            pnlDgvStockbajo.Region.ReleaseHrgn(hRgn);

            // Fondo del panel
            pnlDgvStockbajo.BackColor = Color.FromArgb(0, 150, 136);
            pnlDgvStockbajo.Padding = new Padding(5);

            // Título solo si no existe
            if (!pnlDgvStockbajo.Controls.OfType<Label>().Any())
            {
                // The label is added after the grid, which places it behind the grid in z-order.
                // Docking handles controls from the back first, so the Top label takes the first
                // 30 pixels and the Fill grid takes the space below it.
                Label lblTituloStock = new Label()
                {
                    Text = "Productos en stock bajo",
                    ForeColor = Color.White,
                    Font = new Font("Segoe UI", 12, FontStyle.Bold),
                    AutoSize = false,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Dock = DockStyle.Top,
                    Height = 30
                };
                pnlDgvStockbajo.Controls.Add(lblTituloStock);
            }

            // Configurar DataGridView
            dgvStockBajo.Dock = DockStyle.Fill;
            dgvStockBajo.Margin = new Padding(5);
            dgvStockBajo.BackgroundColor = Color.FromArgb(0, 150, 136);
            dgvStockBajo.BorderStyle = BorderStyle.None;
            dgvStockBajo.EnableHeadersVisualStyles = false;

            // Estilo encabezados
            dgvStockBajo.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(0, 150, 136);
            dgvStockBajo.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dgvStockBajo.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 9, FontStyle.Bold);
            dgvStockBajo.ColumnHeadersHeight = 30;

            // Estilo filas
            dgvStockBajo.RowTemplate.Height = 30;
            dgvStockBajo.DefaultCellStyle.BackColor = Color.FromArgb(0, 150, 136);
            dgvStockBajo.DefaultCellStyle.ForeColor = Color.White;
            dgvStockBajo.DefaultCellStyle.SelectionBackColor = Color.FromArgb(51, 51, 76);
            dgvStockBajo.DefaultCellStyle.SelectionForeColor = Color.White;

            // Otros ajustes
            dgvStockBajo.ReadOnly = true;
            dgvStockBajo.AllowUserToAddRows = false;
            dgvStockBajo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvStockBajo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // Cargar datos
            CargarStockBajoDataGrid();
        }

        /// <summary>
        /// Runs every loader on the UI thread in this order. An exception in any step before
        /// CargarChartTopProductos stops the steps that come after it.
        /// </summary>
        public void DashboardControl_Load(object sender, EventArgs e)
        {
            CargarAlertas();
            CargarGraficoEntradas();
            CargarGraficoSalidas();
            CargarGraficoSemaforo();
            ConfigurarDgvStockBajo();
            CargarChartTopProductos();
        }
    }
}
