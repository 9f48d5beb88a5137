/*
 * Tests the dashboard counts and charts. The constructor seeds three products across warehouses 1
 * and 2, five lots expiring 30, 120, 200 and 400 days ahead plus one that expired 3 days ago, and
 * a few entries and exits. Abrir signs in, opens MainForm, clicks the dashboard button and returns
 * the control it placed in the content panel. Tests read labels, chart points and the low-stock
 * grid, first for the global view and then for warehouse 2.
 */
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>El dashboard cuenta lo que hay en la base para el almacén del usuario.</summary>
    public class DashboardTests
    {
        public DashboardTests()
        {
            Util.LimpiarBD();
            // Lots 1 to 4 expire 30, 120, 200 and 400 days ahead and lot 5 expired 3 days ago,
            // giving the global counts of 2 red, 1 yellow, 1 green and 1 blue checked below.
            Util.Ejecutar(@"INSERT INTO productos (id_producto, clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen) VALUES
                (1, 1, '1', 'Aspirina', 'Pza', 50, 1), (2, 2, '1', 'Gasas', 'Pza', 1, 1), (3, 3, '1', 'Jeringas', 'Pza', 100, 2);
                INSERT INTO lotes (id_lote, id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen) VALUES
                (1, 1, 'R', CURDATE() + INTERVAL 30 DAY, 10, 1),
                (2, 2, 'A', CURDATE() + INTERVAL 120 DAY, 40, 1),
                (3, 2, 'V', CURDATE() + INTERVAL 200 DAY, 5, 1),
                (4, 3, 'Z', CURDATE() + INTERVAL 400 DAY, 7, 2),
                (5, 3, 'R2', CURDATE() - INTERVAL 3 DAY, 2, 2);
                INSERT INTO entradas (id_lote, id_almacen, fecha, cantidad) VALUES
                (1, 1, NOW(), 10), (2, 1, NOW() - INTERVAL 2 DAY, 40), (4, 2, NOW() - INTERVAL 1 DAY, 7),
                (3, 1, NOW() - INTERVAL 7 DAY, 99);
                INSERT INTO salidas (id_lote, id_almacen, fecha, cantidad) VALUES
                (1, 1, NOW(), 4), (4, 2, NOW() - INTERVAL 6 DAY, 3);");
        }

        private static DashboardControl Abrir(string rol, int idAlmacen, string almacen)
        {
            Util.Sesion(rol, idAlmacen, almacen);
            // DoEvents lets the dashboard finish loading before it is fetched; Single fails unless
            // exactly one dashboard is in the panel.
            var main = new MainForm("u", rol, almacen);
            main.Show();
            Util.Campo<Button>(main, "btnDashboard").PerformClick();
            Application.DoEvents();
            return Util.Campo<Panel>(main, "pnlContenido").Controls.OfType<DashboardControl>().Single();
        }

        private static string[] Etiquetas(DashboardControl d) =>
            Util.Campo<Chart>(d, "chartSemaforo").Series[0].Points.Select(p => p.Label).ToArray();

        private static int Puntos(DashboardControl d, string chart) =>
            Util.Campo<Chart>(d, chart).Series[0].Points.Count;

        [Fact]
        public void MuestraLosConteosYGraficasDelAlmacen()
        {
            var d = Abrir("ADMINISTRADOR_GENERAL", 0, "GLOBAL");
            try
            {
                Assert.Equal("Lotes Alerta Roja: 2", Util.Campo<Label>(d, "lblAlertaRoja").Text);
                Assert.Equal("Lotes en Alerta Amarilla: 1", Util.Campo<Label>(d, "lblAlertaAmarilla").Text);
                Assert.Equal("Lotes en Alerta Verde: 1", Util.Campo<Label>(d, "lblAlertaVerde").Text);
                Assert.Equal("Lotes en Alerta Azul: 1", Util.Campo<Label>(d, "lblAlertaAzul").Text);
                // Each label is a count and its share of all lots: 2 of 5 is 40.0% and 1 of 5 is
                // 20.0%.
                Assert.Equal(new[] { "2 (40.0%)", "1 (20.0%)", "1 (20.0%)", "1 (20.0%)" }, Etiquetas(d));
                Assert.Equal(7, Puntos(d, "chartEntradas"));
                Assert.Equal(7, Puntos(d, "chartSalidas"));
                // Three products have stock movements globally; in warehouse 2 only Jeringas does,
                // hence the single point checked later.
                Assert.Equal(3, Puntos(d, "chartTopProductos"));
                var bajo = Util.Campo<DataGridView>(d, "dgvStockBajo");
                // Jeringas has at most 9 units against a minimum of 100 and Aspirina 10 against
                // 50; Gasas, at 45 against 1, stays out.
                Assert.Equal(new[] { "Jeringas", "Aspirina" }, bajo.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
            }
            finally { d.FindForm().Close(); }

            d = Abrir("USUARIO", 2, "SUCURSAL NORTE");
            try
            {
                Assert.Equal("Lotes Alerta Roja: 1", Util.Campo<Label>(d, "lblAlertaRoja").Text);
                Assert.Equal("Lotes en Alerta Amarilla: 0", Util.Campo<Label>(d, "lblAlertaAmarilla").Text);
                // Warehouse 2 has two lots, so each slice holding one of them shows 50.0%.
                Assert.Equal(new[] { "1 (50.0%)", "0 (0.0%)", "1 (50.0%)", "0 (0.0%)" }, Etiquetas(d));
                Assert.Equal(1, Puntos(d, "chartTopProductos"));
            }
            finally { d.FindForm().Close(); }
        }

        [Fact]
        public void SinLotesElPastelNoMuestraNaNYCadaProductoQuedaEnStockBajo()
        {
            // With no lots the total is zero; every label must still read 0 (0.0%), and every
            // product, now at 0 stock, falls below its minimum.
            Util.Ejecutar("DELETE FROM lotes");
            var d = Abrir("ADMINISTRADOR_GENERAL", 0, "GLOBAL");
            try
            {
                Assert.All(Etiquetas(d), e => Assert.Equal("0 (0.0%)", e));
                var bajo = Util.Campo<DataGridView>(d, "dgvStockBajo").Rows.Cast<DataGridViewRow>();
                Assert.Equal(new[] { "Aspirina", "Gasas", "Jeringas" }, bajo.Select(r => r.Cells[0].Value.ToString()).OrderBy(n => n));
                Assert.All(bajo, r => Assert.Equal(0m, System.Convert.ToDecimal(r.Cells[1].Value)));
            }
            finally { d.FindForm().Close(); }
        }
    }
}
