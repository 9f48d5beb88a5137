/*
 * Exercises the stock-withdrawal form end to end against the database. The constructor reseeds
 * products, lots and entries before each test. EnSalidas opens DatosDeSalidas through MainForm's
 * button and returns the dialog texts collected while it is open. Registrar repeats the
 * scan-then-register sequence. The asserts check those texts together with the rows in lotes and
 * salidas.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Salidas registradas desde DatosDeSalidas, como MainForm lo abre.</summary>
    public class SalidasTests
    {
        public SalidasTests()
        {
            // xUnit builds a new instance for every test, so each test starts from emptied tables
            // and the same seed: lot 10 with 20 units and lot 20 with 8, both in almacen 2.
            Util.LimpiarBD();
            Util.Ejecutar(@"INSERT INTO productos (id_producto, clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen) VALUES
                (1, 100, '1', 'Aspirina', 'Pza', 5, 2), (2, 200, '1', 'Gasas', 'Pza', 5, 2);
                INSERT INTO lotes (id_lote, id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen) VALUES
                (10, 1, 'L-ASP', '2030-01-01', 20, 2), (20, 2, 'L-GAS', '2030-01-01', 8, 2);
                INSERT INTO entradas (id_lote, id_almacen, fecha, cantidad) VALUES (10, 2, NOW(), 20), (20, 2, NOW(), 8);");
            // The session's almacen 2 matches the seeded lots, so the form works on that
            // warehouse.
            Util.Sesion("ADMINISTRADOR", 2, "SUCURSAL NORTE", "CrearSalidas");
        }

        /// <summary>Abre Salidas desde MainForm y trabaja sobre el formulario abierto.</summary>
        private static System.Collections.Generic.List<string> EnSalidas(Action<DatosDeSalidas> accion)
        {
            using (var main = new MainForm("ana", "ADMINISTRADOR", "SUCURSAL NORTE"))
            {
                main.Show();
                // Clicking btnSalidas opens the form; the callback runs the action only on a
                // DatosDeSalidas form, and the texts collected by ConDialogos are returned to the
                // test.
                return Util.ConDialogos(() => Util.Campo<Button>(main, "btnSalidas").PerformClick(),
                    f => { if (f is DatosDeSalidas d) accion(d); return false; });
            }
        }

        private static void Registrar(DatosDeSalidas d, string lote, string cantidad)
        {
            d.CodigoBarrasText.Text = lote;
            // Return in the barcode box looks the lot up by its number before a quantity is typed;
            // the handler is private, so it is invoked by name.
            Util.Llamar(d, "txtCodigoBarras_KeyDown", d.CodigoBarrasText, new KeyEventArgs(Keys.Return));
            d.CantidadText.Text = cantidad;
            d.BtnRegistrar.PerformClick();
        }

        [Fact]
        public void RegistraSalidasDeDosLotesPorSuCodigo()
        {
            int avisos = 0;
            var textos = EnSalidas(d =>
            {
                d.SalidaRegistrada += () => avisos++;
                Registrar(d, "L-GAS", "3");
                Registrar(d, "L-ASP", "5");
            });

            Assert.Equal(2, textos.Count(t => t.Contains("Salida registrada")));
            Assert.Equal(2, avisos);
            // Lot 10 held 20 units and 5 were taken, leaving 15; lot 20 held 8 and 3 were taken,
            // leaving 5.
            Assert.Equal(15m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 10"));
            Assert.Equal(5m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 20"));
            Assert.Equal(2L, Util.Escalar("SELECT COUNT(*) FROM salidas WHERE id_almacen = 2 AND DATE(fecha) = CURDATE()"));
        }

        [Fact]
        public void RechazaMasQueElStockYUnCodigoDesconocido()
        {
            var textos = EnSalidas(d =>
            {
                // 9 exceeds lot 20's 8 units, so registering is rejected, its stock stays 8 and no
                // salidas row is written.
                Registrar(d, "L-GAS", "9");
                d.CodigoBarrasText.Text = "NO-EXISTE";
                Util.Llamar(d, "txtCodigoBarras_KeyDown", d.CodigoBarrasText, new KeyEventArgs(Keys.Return));
            });

            Assert.Contains(textos, t => t.Contains("Stock insuficiente"));
            Assert.Contains(textos, t => t.Contains("No se encontró un lote con ese código."));
            Assert.Equal(8m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 20"));
            Assert.Equal(0L, Util.Escalar("SELECT COUNT(*) FROM salidas"));
        }

        /// <summary>Lotes que el combo ofrece al elegir el producto con ese texto.</summary>
        private static string[] LotesDe(DatosDeSalidas d, string producto)
        {
            // Selecting the product refills LoteCombo, whose items are read back as DataRowView
            // rows.
            d.ProductoCombo.SelectedItem = d.ProductoCombo.Items.Cast<object>().First(p => p.ToString() == producto);
            return d.LoteCombo.Items.Cast<System.Data.DataRowView>().Select(r => r["numero_lote"].ToString()).ToArray();
        }

        [Fact]
        public void ElProductoConLotesEnDosAlmacenesSoloOfreceLosDeSuAlmacen()
        {
            Util.Ejecutar(@"INSERT INTO lotes (id_lote, id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen) VALUES (30, 1, 'L-ASP-M', '2030-01-01', 50, 1);
                INSERT INTO entradas (id_lote, id_almacen, fecha, cantidad) VALUES (30, 1, NOW(), 50);");
            string[] sucursal = null, matriz = null, norte = null;
            EnSalidas(d => sucursal = LotesDe(d, "Aspirina"));
            // With almacen 0 and a GLOBAL session, the product is listed once per warehouse with
            // the warehouse name appended, and each entry offers only that warehouse's lots.
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "CrearSalidas");
            EnSalidas(d => { matriz = LotesDe(d, "Aspirina - MATRIZ"); norte = LotesDe(d, "Aspirina - SUCURSAL NORTE"); });

            Assert.Equal(new[] { "L-ASP" }, sucursal);
            Assert.Equal(new[] { "L-ASP-M" }, matriz);
            Assert.Equal(new[] { "L-ASP" }, norte);
        }
    }
}
