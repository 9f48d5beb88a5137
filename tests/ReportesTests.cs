/*
 * Tests the report screen's queries and its Excel and CSV writers against seeded products, lots
 * and movements. The constructor clears the database, opens a global-admin session with
 * AccesoReportes, and shows a Reportes form; Dispose closes it, because xUnit creates a fresh
 * instance for every test. Producto, Lote and Movimiento are insert helpers other test classes can
 * also use. Consulta calls a private query method by reflection and casts its result to DataTable;
 * that table and a temp path then go to a generator method, and Columna reads the written workbook
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Guna.UI2.WinForms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Consultas de Reportes.FiltrosConsultas.cs y los libros que escriben los métodos que reciben datos y ruta.</summary>
    public class ReportesTests : IDisposable
    {
        private readonly Reportes form;

        public ReportesTests()
        {
            Util.LimpiarBD();
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "AccesoReportes");
            form = new Reportes();
            form.Show(); // Load llena los filtros
        }

        public void Dispose() => form.Close();

        /// <summary>
        /// Returns the new row's id through LAST_INSERT_ID; clase is always 10 and the unit PZA.
        /// </summary>
        internal static int Producto(int clave, string nombre, decimal stockMinimo, int almacen = 1) =>
            Convert.ToInt32(Util.Escalar(@"INSERT INTO productos (clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen)
                VALUES (@p0, 10, @p1, 'PZA', @p2, @p3); SELECT LAST_INSERT_ID();", clave, nombre, stockMinimo, almacen));

        /// <summary>
        /// The expiry date is today plus diasParaCaducar, so a negative value gives a lot that has
        /// already expired.
        /// </summary>
        internal static int Lote(int producto, string numero, int diasParaCaducar, decimal stock, int almacen = 1) =>
            Convert.ToInt32(Util.Escalar(@"INSERT INTO lotes (id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen)
                VALUES (@p0, @p1, DATE_ADD(CURDATE(), INTERVAL @p2 DAY), @p3, @p4); SELECT LAST_INSERT_ID();", producto, numero, diasParaCaducar, stock, almacen));

        /// <summary>
        /// The movement takes its warehouse from the lot through INSERT…SELECT, so the two always
        /// match; an unknown lot id inserts nothing.
        /// </summary>
        internal static void Movimiento(string tabla, int lote, DateTime fecha, decimal cantidad) =>
            Util.Ejecutar($"INSERT INTO {tabla} (id_lote, id_almacen, fecha, cantidad) SELECT id_lote, id_almacen, @p1, @p2 FROM lotes WHERE id_lote = @p0", lote, fecha, cantidad);

        private DataTable Consulta(string metodo, params object[] args) => (DataTable)Util.Llamar(form, metodo, args);

        // Valores de la columna con ese encabezado (fila 4), desde la fila 5 hasta la primera vacía.
        internal static List<string> Columna(string ruta, string encabezado)
        {
            using (var libro = new XLWorkbook(ruta))
            {
                var hoja = libro.Worksheet(1);
                // First throws if no cell in row 4 carries that header.
                int col = hoja.Row(4).CellsUsed().First(c => c.GetString() == encabezado).Address.ColumnNumber;
                var valores = new List<string>();
                // Reading stops at the first empty cell, so a gap in the column cuts the list
                // short.
                for (int fila = 5; !hoja.Cell(fila, col).IsEmpty(); fila++) valores.Add(hoja.Cell(fila, col).GetString());
                return valores;
            }
        }

        [Theory]
        [InlineData("Productos")]
        [InlineData("Entradas")]
        [InlineData("Salidas")]
        [InlineData("Almacén")]
        public void CadaPestanaEscribeSusFilasEnElExcel(string pestana)
        {
            // Paracetamol has minimum 10 and stock 80, Ibuprofeno minimum 500 and stock 30, so
            // only Ibuprofeno is under its minimum.
            int a = Producto(1001, "Paracetamol", 10), b = Producto(1002, "Ibuprofeno", 500);
            int la = Lote(a, "LA-1", 60, 80), lb = Lote(b, "LB-1", 400, 30);
            Movimiento("entradas", la, DateTime.Now, 80);
            Movimiento("entradas", lb, DateTime.Now, 30);
            Movimiento("salidas", la, DateTime.Now, 12);
            Movimiento("salidas", lb, DateTime.Now, 3);
            string ruta = Path.Combine(Path.GetTempPath(), $"reporte_{Guid.NewGuid():N}.xlsx");

            switch (pestana)
            {
                case "Productos":
                    // Con "Últimos 30 días" la salida de hace 100 días queda fuera, como en el gráfico.
                    Movimiento("salidas", lb, DateTime.Now.AddDays(-100), 50);
                    Util.Campo<Guna2ComboBox>(form, "guna2ComboBoxProductos").SelectedItem = "Productos más vendidos";
                    Util.Campo<Guna2ComboBox>(form, "guna2ComboBoxMasVendidos").SelectedItem = "Últimos 30 días";
                    Util.Llamar(form, "GenerarExcelProductosPersonalizado", Consulta("ObtenerDatosParaCorreo", "Productos"), ruta);
                    // Sales inside 30 days are 12 against 3 (the old 50 is left out), so
                    // Paracetamol comes first.
                    Assert.Equal(new[] { "Paracetamol", "Ibuprofeno" }, Columna(ruta, "PRODUCTO"));
                    Assert.Equal(new[] { 12m, 3m }, Columna(ruta, "SALIDAS").Select(decimal.Parse));
                    break;
                case "Entradas":
                    // Las fechas quedan como fechas de Excel, leídas con la cultura del programa (es-MX).
                    Util.Ejecutar("UPDATE lotes SET fecha_caducidad = '2027-02-12' WHERE id_lote = @p0", la);
                    Util.Llamar(form, "GenerarExcelEntradasPersonalizado", Consulta("ObtenerEntradasParaReporte", "Entradas hoy", null), ruta);
                    Assert.Equal(new[] { "LA-1", "LB-1" }, Columna(ruta, "LOTE").OrderBy(x => x));
                    Assert.All(Columna(ruta, "FECHA ENTRADA"), f => Assert.Equal(DateTime.Today, DateTime.Parse(f)));
                    Assert.Contains(new DateTime(2027, 2, 12), Columna(ruta, "CADUCIDAD").Select(DateTime.Parse));
                    break;
                case "Salidas":
                    Util.Llamar(form, "GenerarExcelSalidasPersonalizado", Consulta("ObtenerSalidasParaReporte", "Salidas del mes", null), ruta);
                    Assert.Equal(new[] { "Ibuprofeno", "Paracetamol" }, Columna(ruta, "PRODUCTO").OrderBy(x => x));
                    break;
                case "Almacén":
                    Util.Llamar(form, "GenerarExcelAlmacenPersonalizado", Consulta("ObtenerAlmacenParaReporte", "Stock Bajo", null), ruta);
                    Assert.Equal(new[] { "Ibuprofeno" }, Columna(ruta, "PRODUCTO"));
                    // Ibuprofeno's only lot expires in 400 days, past 365, so its band is Azul.
                    Assert.Equal(new[] { "Azul" }, Columna(ruta, "ESTADO"));
                    break;
            }
            File.Delete(ruta);
        }

        [Fact]
        public void LosFiltrosSeparanFechasVentasYBandasDeAlerta()
        {
            // A minimum of 0 keeps these products out of any low-stock result.
            int a = Producto(1, "A", 0), b = Producto(2, "B", 0), c = Producto(3, "C", 0);
            // L-A expired 5 days ago, L-B expires in 91 days and L-C in 366; the extra lots on
            // product A sit on each band border.
            int la = Lote(a, "L-A", -5, 10), lb = Lote(b, "L-B", 91, 10), lc = Lote(c, "L-C", 366, 10);
            int[] bordes = { 90, 180, 181, 365 };
            foreach (int dias in bordes) Lote(a, "D" + dias, dias, 1);

            // Entradas: hoy, el mes y un día elegido; la fecha sale como fecha_entrada.
            Movimiento("entradas", la, DateTime.Now, 5);
            // An entry on a fixed past day is left out of "today" and "this month" but found by
            // "Por fecha".
            Movimiento("entradas", lb, new DateTime(2020, 5, 10, 9, 30, 0), 7);
            Func<DataTable, string[]> lotes = t => t.AsEnumerable().Select(r => r["numero_lote"].ToString()).ToArray();
            Assert.Equal(new[] { "L-A" }, lotes(Consulta("ObtenerEntradasParaReporte", "Entradas hoy", null)));
            Assert.Equal(new[] { "L-A" }, lotes(Consulta("ObtenerEntradasParaReporte", "Entradas del mes", null)));
            DataTable dia = Consulta("ObtenerEntradasParaReporte", "Por fecha", new DateTime(2020, 5, 10));
            Assert.Equal(new[] { "L-B" }, lotes(dia));
            // The entry's time of day survives in fecha_entrada.
            Assert.Equal(new DateTime(2020, 5, 10, 9, 30, 0), Convert.ToDateTime(dia.Rows[0]["fecha_entrada"]));

            // Más y menos vendidos, y el periodo del gráfico (solo salidas recientes).
            Movimiento("salidas", la, DateTime.Now, 3);
            Movimiento("salidas", lb, DateTime.Now, 8);
            // C's 20 units are 100 days old: with no filter C leads (20 > 8 > 3), but the 30-day
            // clause drops it.
            Movimiento("salidas", lc, DateTime.Now.AddDays(-100), 20);
            var combo = Util.Campo<Guna2ComboBox>(form, "guna2ComboBoxProductos");
            Func<DataTable, string[]> nombres = t => t.AsEnumerable().Select(r => r["nombre"].ToString()).ToArray();
            combo.SelectedItem = "Productos más vendidos";
            Assert.Equal(new[] { "C", "B", "A" }, nombres(Consulta("ObtenerProductosParaReporte", "")));
            // The clause is passed as raw SQL and refers to the sales table through the alias s.
            Assert.Equal(new[] { "B", "A" }, nombres(Consulta("ObtenerProductosParaReporte", "WHERE s.fecha >= DATE_SUB(CURDATE(), INTERVAL 30 DAY)")));
            combo.SelectedItem = "Productos menos vendidos";
            DataTable menos = Consulta("ObtenerProductosParaReporte", "");
            // Least sold reverses the order: A with 3, B with 8, C with 20.
            Assert.Equal(new[] { "A", "B", "C" }, nombres(menos));
            Assert.True(menos.Columns.Contains("ruta_imagen"));

            // Bandas: ≤90 Roja (también vencidos), 91-180 Amarilla, 181-365 Verde, >365 Azul.
            var porLote = Consulta("ObtenerAlmacenParaReporte", "Alertas", new List<string> { "Roja", "Amarilla", "Verde", "Azul" })
                .AsEnumerable().ToDictionary(r => r["numero_lote"].ToString(), r => r["tipo_alerta"].ToString());
            Assert.Equal("Roja", porLote["L-A"]);
            Assert.Equal("Roja", porLote["D90"]);
            Assert.Equal("Amarilla", porLote["L-B"]);
            Assert.Equal("Amarilla", porLote["D180"]);
            Assert.Equal("Verde", porLote["D181"]);
            Assert.Equal("Verde", porLote["D365"]);
            Assert.Equal("Azul", porLote["L-C"]);
            // Asking only for Amarilla returns the two lots in 91–180 days.
            Assert.Equal(new[] { "D180", "L-B" }, lotes(Consulta("ObtenerAlmacenParaReporte", "Alertas", new List<string> { "Amarilla" })).OrderBy(x => x));
        }

        [Fact]
        public void LosLotesVaciadosSiguenEnVentasMovimientosYStockBajo()
        {
            // A vació su único lote; B conserva stock, bajo su mínimo.
            int a = Producto(1, "A", 10), b = Producto(2, "B", 25);
            // L-A is created with stock 0 and gets its own 40 in and 40 out, so it must still show
            // up in the sales and movement reports.
            int la = Lote(a, "L-A", 60, 0), lb = Lote(b, "L-B", 60, 20);
            Movimiento("entradas", la, DateTime.Now, 40);
            Movimiento("salidas", la, DateTime.Now, 40);
            Movimiento("salidas", lb, DateTime.Now, 5);
            Func<DataTable, string, string[]> col = (t, c) => t.AsEnumerable().Select(r => r[c].ToString()).ToArray();

            Util.Campo<Guna2ComboBox>(form, "guna2ComboBoxProductos").SelectedItem = "Productos más vendidos";
            // A sold 40 and B sold 5, so A ranks first.
            Assert.Equal(new[] { "A", "B" }, col(Consulta("ObtenerProductosParaReporte", "WHERE s.fecha >= DATE_SUB(CURDATE(), INTERVAL 30 DAY)"), "nombre"));
            Assert.Equal(new[] { "L-A", "L-B" }, col(Consulta("ObtenerSalidasParaReporte", "Salidas hoy", null), "numero_lote").OrderBy(x => x));
            Assert.Equal(new[] { "L-A" }, col(Consulta("ObtenerEntradasParaReporte", "Entradas hoy", null), "numero_lote"));

            // Stock Bajo: A sale con stock 0 y es el más corto (0 - 10); B, 20 - 25.
            DataTable bajo = Consulta("ObtenerAlmacenParaReporte", "Stock Bajo", null);
            Assert.Equal(new[] { "A", "B" }, col(bajo, "nombre"));
            // stock_actual is read through Convert.ToDecimal, so either numeric type passes.
            Assert.Equal(new[] { 0m, 20m }, bajo.AsEnumerable().Select(r => Convert.ToDecimal(r["stock_actual"])));
        }

        [Fact]
        public void ElCsvDeEntradasDejaElTotalEnUnaColumna()
        {
            Movimiento("entradas", Lote(Producto(1001, "Paracetamol", 10), "LA-1", 60, 1200), DateTime.Now, 1200);
            string ruta = Path.Combine(Path.GetTempPath(), $"entradas_{Guid.NewGuid():N}.csv");
            // Index 1 brings the Entradas tab into view, which is the tab btnRECSV acts on.
            Util.Campo<Guna2TabControl>(form, "tabControl1").SelectedIndex = 1;
            Util.ConDialogos(() => Util.Campo<Button>(form, "btnRECSV").PerformClick(), f => Pantalla.ElegirArchivo(f, ruta, "Save"));
            // The total must read 1200 with no thousands separator, so it stays a single CSV
            // field.
            Assert.Contains("Total Cantidad,1200", File.ReadAllLines(ruta));
            File.Delete(ruta);
        }

        [Fact]
        public void ElCsvDeSalidasEntrecomillaLosCamposConComaOComilla()
        {
            // The warehouse name, the product name and the class are given commas and a quote so
            // that each needs CSV quoting.
            Util.Ejecutar("UPDATE almacenes SET almacen = 'MATRIZ, CENTRO' WHERE id_almacen = 1");
            int p = Producto(1001, "Gasa 10x10, estéril", 10);
            Util.Ejecutar("UPDATE productos SET clase = 'Tubo 6\" grande' WHERE id_producto = @p0", p);
            Movimiento("salidas", Lote(p, "LG-01", 60, 80), DateTime.Now, 12);
            string ruta = Path.Combine(Path.GetTempPath(), $"salidas_{Guid.NewGuid():N}.csv");

            // El botón solo responde con su pestaña a la vista, como al pulsarlo.
            Util.Campo<Guna2TabControl>(form, "tabControl1").SelectedTab = Util.Campo<TabPage>(form, "tabPageSalidas");
            Util.ConDialogos(() => Util.Campo<Button>(form, "btnRSCSV").PerformClick(), f => Pantalla.ElegirArchivo(f, ruta, "Save"));

            string[] lineas = File.ReadAllLines(ruta);
            File.Delete(ruta);
            // The header is the fourth line, after three preamble lines.
            Assert.Equal("LOTE,CLAVE SAI,CLASE,PRODUCTO,CANTIDAD,F. SALIDA,F. CADUCIDAD,ALMACÉN", lineas[3]);
            // Fields with a comma or quote are wrapped in quotes with inner quotes doubled; dates
            // are written as yyyy-MM-dd and expiry is today plus 60 days.
            Assert.Equal($"LG-01,1001,\"Tubo 6\"\" grande\",\"Gasa 10x10, estéril\",12,{DateTime.Today:yyyy-MM-dd},{DateTime.Today.AddDays(60):yyyy-MM-dd},\"MATRIZ, CENTRO\"", lineas[4]);
        }
    }
}
