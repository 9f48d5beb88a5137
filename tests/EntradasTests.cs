/*
 * Tests the entries screen that MainForm loads: registering entries, editing and deleting through
 * the grid icons, and generating barcode images and PDF labels. Registrar runs the manual-entry
 * dialog once through Pantalla.UnaVez and returns the texts of every dialog joined together. Each
 * test resets the database, seeds SQL rows, signs in with specific privileges and checks both the
 * tables and the screen. Etiquetas reads lot names back out of the generated PDF.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Entradas y códigos de barras desde RegistrarEntradas, como lo carga MainForm.</summary>
    public class EntradasTests
    {
        /// <summary>
        /// Barcode PNGs and CodigosBarras_Todos.pdf are written here; the barcode test deletes it
        /// first so every file it finds is new.
        /// </summary>
        private static string Carpeta => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CodigosBarras");

        /// <summary>Registra una entrada con DatosDeEntrada; devuelve los textos de los diálogos.</summary>
        private static string Registrar(RegistrarEntradas re, string producto, string lote, string cantidad)
        {
            // Clicks manual registration and fills the DatosDeEntrada dialog once: product by
            // name, lot, quantity and a fixed expiry of 30 June 2027.
            var textos = Util.ConDialogos(() => Util.Campo<Button>(re, "btnRegistroManual").PerformClick(),
                Pantalla.UnaVez<DatosDeEntrada>(de =>
                {
                    de.ProductoCombo.SelectedItem = de.ProductoCombo.Items.Cast<DatosDeEntrada.ProductoModelo>().First(p => p.Nombre == producto);
                    de.LoteText.Text = lote;
                    de.CantidadText.Text = cantidad;
                    de.FechaCaducidad.Value = new DateTime(2027, 6, 30);
                    de.BtnRegistrar.PerformClick();
                }));
            // El anfitrión no libera el formulario; Mono fallaría al finalizarlo con su dueño ya liberado.
            Util.Campo<DatosDeEntrada>(re, "datosEntrada")?.Dispose();
            // The texts are joined with " // " so one Contains call can match any of the dialogs.
            return string.Join(" // ", textos);
        }

        [Fact]
        public void RegistrarEntrada_EnLoteExistenteYEnLoteNuevo()
        {
            Util.LimpiarBD();
            Util.Ejecutar(@"INSERT INTO productos (id_producto, clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen)
                            VALUES (1, 1001, '10', 'Paracetamol', 'Pza', 5, 1), (2, 2002, '15', 'Ibuprofeno', 'Pza', 4, 2);
                            INSERT INTO lotes (id_lote, id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen) VALUES (1, 1, 'L-1', '2027-01-31', 10, 1);
                            INSERT INTO entradas (id_lote, id_almacen, fecha, cantidad) VALUES (1, 1, NOW(), 10);");
            // El administrador general (IdAlmacen 0) registra en el almacén de cada producto.
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "VerEntradas", "CrearEntradas");
            using (var main = Pantalla.Abrir())
            {
                var re = Pantalla.Cargar<RegistrarEntradas>(main, "btnEntradas");

                // L-1 already exists: its stock goes from 10 to 15 and a second entry row is added
                // for it.
                Assert.Contains("Entrada registrada correctamente", Registrar(re, "Paracetamol", "L-1", "5"));
                Assert.Equal(15m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 1"));
                Assert.Equal(2L, Convert.ToInt64(Util.Escalar("SELECT COUNT(*) FROM entradas WHERE id_lote = 1 AND id_almacen = 1")));

                // N-1 is new, so a lot is created in Ibuprofeno's warehouse 2 with stock 7, and
                // the entry row also records warehouse 2.
                Assert.Contains("Entrada registrada correctamente", Registrar(re, "Ibuprofeno", "N-1", "7"));
                Assert.Equal("7.00|2", Util.Escalar("SELECT CONCAT(stock_actual, '|', id_almacen) FROM lotes WHERE numero_lote = 'N-1' AND id_producto = 2"));
                Assert.Equal("7.00|2", Util.Escalar("SELECT CONCAT(e.cantidad, '|', e.id_almacen) FROM entradas e JOIN lotes l ON l.id_lote = e.id_lote WHERE l.numero_lote = 'N-1'"));

                // An empty quantity is rejected before any lot is created.
                Assert.Contains("Cantidad inválida.", Registrar(re, "Ibuprofeno", "N-2", ""));
                Assert.Equal(0L, Convert.ToInt64(Util.Escalar("SELECT COUNT(*) FROM lotes WHERE numero_lote = 'N-2'")));
                // Three rows: the seeded entry plus the two registered.
                Assert.Equal(3, Util.Campo<DataGridView>(re, "dgvEntradas").Rows.Count);
            }

            // El usuario de la sucursal ve las entradas de su almacén.
            Util.Sesion("USUARIO", 2, "SUCURSAL NORTE", "VerEntradas");
            using (var main = Pantalla.Abrir())
            {
                var dgv = Util.Campo<DataGridView>(Pantalla.Cargar<RegistrarEntradas>(main, "btnEntradas"), "dgvEntradas");
                // Signed in to warehouse 2, the user sees only the N-1 entry.
                Assert.Equal(new[] { "N-1" }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["numero_lote"].Value.ToString()));
            }
        }

        [Fact]
        public void EditarYEliminarDesdeLosIconosDelGrid()
        {
            Util.LimpiarBD();
            // Both lots are named L-1 but belong to different products and warehouses; lot 2 holds
            // 12 from entries of 10 and 4 minus an exit of 2.
            Util.Ejecutar(@"INSERT INTO productos (id_producto, clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen)
                            VALUES (1, 1001, '10', 'Paracetamol', 'Pza', 5, 1), (2, 2002, '15', 'Ibuprofeno', 'Pza', 4, 2);
                            INSERT INTO lotes (id_lote, id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen) VALUES
                            (1, 2, 'L-1', '2027-05-31', 10, 2), (2, 1, 'L-1', '2027-01-31', 12, 1);
                            INSERT INTO entradas (id_lote, id_almacen, fecha, cantidad) VALUES
                            (1, 2, NOW() - INTERVAL 2 DAY, 10), (2, 1, NOW(), 10), (2, 1, NOW() - INTERVAL 1 DAY, 4);
                            INSERT INTO salidas (id_lote, id_almacen, fecha, cantidad) VALUES (2, 1, NOW(), 2);");
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "VerEntradas", "EditarEntradas", "EliminarEntradas");
            using (var main = Pantalla.Abrir())
            {
                var dgv = Util.Campo<DataGridView>(Pantalla.Cargar<RegistrarEntradas>(main, "btnEntradas"), "dgvEntradas");

                // El lápiz abre la entrada; la nueva cantidad mueve el stock de su lote con la diferencia,
                // aunque otro producto de otro almacén tenga un lote con el mismo número.
                string cargado = null;
                // Row 0 turns out to be lot 2's entry of 10; changing it to 15 moves lot 2 from 12
                // to 17 (12 + 15 − 10), while lot 1 keeps 10.
                Util.ConDialogos(() => Pantalla.ClicCelda(dgv, "Editar", 0), Pantalla.UnaVez<EditarEntradaForm>(ed =>
                {
                    cargado = Util.Campo<Guna2TextBox>(ed, "txtLote").Text + "|" + Util.Campo<Guna2TextBox>(ed, "txtCantidad").Text;
                    Util.Campo<Guna2TextBox>(ed, "txtCantidad").Text = "15";
                    Util.Campo<Guna2Button>(ed, "btnGuardar").PerformClick();
                }));
                Assert.Equal("L-1|10", cargado);
                // Lists each entry as lot:quantity|lot stock, ordered by entry id.
                const string lotes = "SELECT GROUP_CONCAT(CONCAT(l.id_lote, ':', e.cantidad, '|', l.stock_actual) ORDER BY e.id_entrada) FROM entradas e JOIN lotes l ON l.id_lote = e.id_lote";
                Assert.Equal("1:10.00|10.00,2:15.00|17.00,2:4.00|17.00", Util.Escalar(lotes));

                // La papelera pide confirmación y quita el lote con todas sus entradas y sus salidas;
                // el lote del mismo número en el otro almacén queda.
                Util.ConDialogos(() => Pantalla.ClicCelda(dgv, "Eliminar", 0), f => f.Text == "Confirmar eliminación total" && Pantalla.Pulsar(f, "Yes"));
                Assert.Equal("1:10.00|10.00", Util.Escalar(lotes));
                // The sum is zero only if lot 2, its entries and every exit are gone.
                Assert.Equal(0L, Convert.ToInt64(Util.Escalar("SELECT (SELECT COUNT(*) FROM entradas WHERE id_lote <> 1) + (SELECT COUNT(*) FROM lotes WHERE id_lote <> 1) + (SELECT COUNT(*) FROM salidas)")));
                Assert.Equal(1, dgv.Rows.Count);
            }
        }

        [Fact]
        public void GenerarCodigos_PngCodigoEnElLoteYPdfDeEtiquetas_YReimpresion()
        {
            Util.LimpiarBD();
            // Warehouse 2 holds B-1 (5), B-2 (3) and B-3 (0); warehouse 1 holds M-1 and another
            // B-1.
            Util.Ejecutar(@"INSERT INTO productos (id_producto, clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen)
                            VALUES (1, 1001, '10', 'Paracetamol', 'Pza', 5, 2), (2, 3003, '20', 'Amoxicilina', 'Pza', 5, 1);
                            INSERT INTO lotes (id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen) VALUES
                            (1, 'B-1', '2027-01-31', 5, 2), (1, 'B-2', '2027-02-28', 3, 2), (1, 'B-3', '2027-03-31', 0, 2), (2, 'M-1', '2027-03-31', 4, 1),
                            (2, 'B-1', '2027-04-30', 6, 1);");
            if (Directory.Exists(Carpeta)) Directory.Delete(Carpeta, true);
            string pdf = Path.Combine(Carpeta, "CodigosBarras_Todos.pdf");

            Util.Sesion("USUARIO", 2, "SUCURSAL NORTE", "VerEntradas", "GenerarCodigo");
            using (var main = Pantalla.Abrir())
            {
                var re = Pantalla.Cargar<RegistrarEntradas>(main, "btnEntradas");
                var boton = Util.Campo<Button>(re, "btnGenerarCodigoBarras");

                // Lotes nuevos con existencia del almacén: PNG, codigo_barras y una etiqueta por lote.
                // El B-1 de MATRIZ sigue sin código para cuando ese almacén genere los suyos.
                Util.ConDialogos(() => boton.PerformClick());
                Assert.True(File.Exists(Path.Combine(Carpeta, "B-1.png")) && File.Exists(Path.Combine(Carpeta, "B-2.png")));
                Assert.False(File.Exists(Path.Combine(Carpeta, "B-3.png")) || File.Exists(Path.Combine(Carpeta, "M-1.png")));
                // CONCAT gives NULL for a lot without a code and GROUP_CONCAT drops NULLs, so this
                // lists only the coded lots.
                Assert.Equal("B-1|2,B-2|2", Util.Escalar("SELECT GROUP_CONCAT(CONCAT(codigo_barras, '|', id_almacen) ORDER BY numero_lote) FROM lotes"));
                Assert.Equal(0L, Convert.ToInt64(Util.Escalar("SELECT COUNT(*) FROM lotes WHERE id_almacen = 1 AND codigo_generado = 1")));
                Assert.Equal(new[] { "B-1", "B-2" }, Etiquetas(pdf));

                // Sin lotes nuevos: se ofrece reimprimir; el PNG que falta se rehace y el PDF se escribe otra vez.
                File.Delete(Path.Combine(Carpeta, "B-1.png"));
                File.Delete(pdf);
                ReimprimirCodigoForm reimprimir = null;
                var textos = Util.ConDialogos(() => boton.PerformClick(), Pantalla.UnaVez<ReimprimirCodigoForm>(rf =>
                {
                    reimprimir = rf;
                    var lista = Util.Campo<CheckedListBox>(rf, "clbLotes");
                    // Checks the item whose text starts with "B-1 "; if none matches, FindIndex
                    // returns -1 and SetItemChecked throws.
                    lista.SetItemChecked(lista.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith("B-1 ")), true);
                    Util.Campo<Guna2Button>(rf, "btnReimprimir").PerformClick();
                }));
                // Disposed here for the same reason as datosEntrada in Registrar.
                reimprimir?.Dispose();
                Assert.Contains(textos, t => t.Contains("No hay lotes nuevos"));
                Assert.True(File.Exists(Path.Combine(Carpeta, "B-1.png")));
                Assert.Equal(new[] { "B-1" }, Etiquetas(pdf));
            }
        }

        /// <summary>Los lotes que rotula el PDF ("Lote: X" en el contenido de cada página).</summary>
        private static string[] Etiquetas(string pdf)
        {
            // Reads each page's raw content stream as ASCII and collects the "(Lote: X)" string
            // literals, which only works while labels are written as plain literal text.
            var lector = new iTextSharp.text.pdf.PdfReader(pdf);
            var contenido = string.Concat(Enumerable.Range(1, lector.NumberOfPages).Select(p => Encoding.ASCII.GetString(lector.GetPageContent(p))));
            lector.Close();
            return System.Text.RegularExpressions.Regex.Matches(contenido, @"\(Lote: ([^)]*)\)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
