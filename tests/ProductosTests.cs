/*
 * Drives product management the way MainForm loads it. It adds, edits and deletes a product
 * through the real forms, checks the grid's rounded-corner region after a resize, and imports an
 * Excel sheet that updates and adds products for the session's warehouse. Pantalla holds the
 * shared steps: Abrir builds MainForm from the current session, and Cargar clicks a menu button
 * and returns the view it loaded. ElegirAlmacen, ElegirArchivo, Pulsar and UnaVez act as handlers
 * for Util.ConDialogos, each returning true only when it recognised the form it was given.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Guna.UI2.WinForms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Productos desde GestionarProductos, como lo carga MainForm.</summary>
    public class ProductosTests
    {
        [Fact]
        public void AltaEdicionYBajaDesdeGestionarProductos()
        {
            // No constructor here, so each test clears the database and sets its own session.
            Util.LimpiarBD();
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "VerProductos", "AgregarProductos", "EditarProductos", "EliminarProductos");
            using (var main = Pantalla.Abrir())
            {
                var gp = Pantalla.Cargar<GestionarProductos>(main, "btnProductos");
                var dgv = Util.Campo<DataGridView>(gp, "dgvProductos");

                // Alta sin nombre: el formulario la rechaza y sigue abierto.
                Util.Campo<Button>(gp, "btnRegistroManual").PerformClick();
                // The manual-entry form is shown without blocking, so the test finds it in
                // OpenForms and fills its public text boxes directly.
                var frm = Application.OpenForms.OfType<DatosDeProducto>().Single();
                frm.txtClaveSAI.Text = "1001"; frm.txtClase.Text = "10"; frm.txtStockMinimo.Text = "5";
                var textos = Util.ConDialogos(() => Util.Campo<Guna2Button>(frm, "btnRegistrar").PerformClick());
                Assert.Contains(textos, t => t.Contains("Ingresa el nombre del producto."));
                // The rejected save must insert nothing; COUNT comes back as a long.
                Assert.Equal(0L, Convert.ToInt64(Util.Escalar("SELECT COUNT(*) FROM productos")));

                // Con nombre: el administrador general elige el almacén.
                frm.txtNombre.Text = "Paracetamol 500mg";
                // For a global administrator, saving asks for a warehouse; the handler picks
                // SUCURSAL NORTE, which must be stored as id_almacen 2.
                Util.ConDialogos(() => Util.Campo<Guna2Button>(frm, "btnRegistrar").PerformClick(), f => Pantalla.ElegirAlmacen(f, "SUCURSAL NORTE"));
                Assert.Equal(2, Convert.ToInt32(Util.Escalar("SELECT id_almacen FROM productos WHERE clave_sai = 1001 AND nombre = 'Paracetamol 500mg'")));
                Assert.Equal(1, dgv.Rows.Count);

                // Editar desde la columna Editar: el formulario carga el producto y lo guarda.
                string cargado = null;
                // The Editar cell is clicked through the grid's own mouse handlers; the modal
                // editor is handled once from inside its own loop, reading the loaded name before
                // replacing it.
                Util.ConDialogos(() => Pantalla.ClicCelda(dgv, "Editar", 0),
                    Pantalla.UnaVez<EditarProductoForm>(ed =>
                    {
                        cargado = Util.Campo<Guna2TextBox>(ed, "txtNombre").Text;
                        Util.Campo<Guna2TextBox>(ed, "txtNombre").Text = "Paracetamol 750mg";
                        Util.Campo<Guna2Button>(ed, "btnRegistrar").PerformClick();
                    }));
                Assert.Equal("Paracetamol 500mg", cargado);
                Assert.Equal("Paracetamol 750mg", Util.Escalar("SELECT nombre FROM productos WHERE clave_sai = 1001"));

                // Eliminar, confirmando con Sí.
                Util.ConDialogos(() => Pantalla.ClicCelda(dgv, "Eliminar", 0),
                    f => f.Text == "Confirmar eliminación" && Pantalla.Pulsar(f, "Yes"));
                Assert.Equal(0L, Convert.ToInt64(Util.Escalar("SELECT COUNT(*) FROM productos")));
                // After the delete the grid reloads with no rows.
                Assert.Equal(0, dgv.Rows.Count);
            }
        }

        [Fact]
        public void VentanaAgrandada_LaRegionDeLaTablaLaCubreEntera()
        {
            Util.LimpiarBD();
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "VerProductos");
            using (var main = Pantalla.Abrir())
            {
                var dgv = Util.Campo<DataGridView>(Pantalla.Cargar<GestionarProductos>(main, "btnProductos"), "dgvProductos");

                // La región de esquinas redondeadas recorta la tabla: con la ventana agrandada
                // tiene el tamaño nuevo de la tabla.
                main.Size = new System.Drawing.Size(1900, 1000);
                // Pumping lets layout and resize handlers rebuild the region before it is
                // measured.
                Application.DoEvents();
                using (var g = dgv.CreateGraphics())
                    Assert.Equal(dgv.Size, System.Drawing.Size.Round(dgv.Region.GetBounds(g).Size));
            }
        }

        [Fact]
        public void ImportarExcel_ClaveExistenteEnElMismoAlmacenSeActualiza()
        {
            Util.LimpiarBD();
            // Clave 1001 exists in both warehouse 2 and warehouse 1; an import by a warehouse-2
            // user must change only the warehouse-2 row.
            Util.Ejecutar(@"INSERT INTO productos (clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen)
                            VALUES (1001, '10', 'Paracetamol', 'Pza', 1, 2), (1001, '10', 'Paracetamol matriz', 'Pza', 1, 1)");
            string xlsx = Path.Combine(Path.GetTempPath(), "productos_importar.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Productos");
                // Only two header cells are filled, so data is read by column position: clave,
                // clase, nombre, unidad, stock mínimo.
                ws.Cell(1, 1).Value = "Clave SAI"; ws.Cell(1, 3).Value = "Nombre";
                ws.Cell(2, 1).Value = 1001; ws.Cell(2, 2).Value = 10; ws.Cell(2, 3).Value = "Paracetamol 500mg"; ws.Cell(2, 4).Value = "Pza"; ws.Cell(2, 5).Value = 8;
                ws.Cell(3, 1).Value = 3003; ws.Cell(3, 2).Value = 20; ws.Cell(3, 3).Value = "Amoxicilina"; ws.Cell(3, 4).Value = "Pza"; ws.Cell(3, 5).Value = 3;
                wb.SaveAs(xlsx);
            }

            // The session's warehouse 2 decides where new rows land, as the last assert checks for
            // clave 3003.
            Util.Sesion("ADMINISTRADOR", 2, "SUCURSAL NORTE", "VerProductos", "AgregarProductos");
            using (var main = Pantalla.Abrir())
            {
                var gp = Pantalla.Cargar<GestionarProductos>(main, "btnProductos");
                var textos = Util.ConDialogos(() => Util.Campo<Button>(gp, "btnImportarExcel").PerformClick(), f => Pantalla.ElegirArchivo(f, xlsx));
                // The summary counts 3003 as new and the warehouse-2 row of 1001 as updated.
                Assert.Contains(textos, t => t.Contains("Nuevos: 1") && t.Contains("Actualizados: 1"));
            }

            // Three rows means the two seeded rows plus the single new one.
            Assert.Equal(3L, Convert.ToInt64(Util.Escalar("SELECT COUNT(*) FROM productos")));
            Assert.Equal("Paracetamol 500mg", Util.Escalar("SELECT nombre FROM productos WHERE clave_sai = 1001 AND id_almacen = 2"));
            // stock_minimo comes back as a decimal, so 8m is compared.
            Assert.Equal(8m, Util.Escalar("SELECT stock_minimo FROM productos WHERE clave_sai = 1001 AND id_almacen = 2"));
            Assert.Equal("Paracetamol matriz", Util.Escalar("SELECT nombre FROM productos WHERE clave_sai = 1001 AND id_almacen = 1"));
            Assert.Equal(2, Convert.ToInt32(Util.Escalar("SELECT id_almacen FROM productos WHERE clave_sai = 3003")));
        }
    }

    /// <summary>
    /// La ventana principal como tras el inicio de sesión, y respuestas a los diálogos modales
    /// (SeleccionarAlmacenForm, el diálogo de archivo de Mono, MessageBox, formularios propios).
    /// </summary>
    internal static class Pantalla
    {
        /// <summary>
        /// Reads the current session, so Util.Sesion must run first; with no session u is null and
        /// the constructor call throws.
        /// </summary>
        public static MainForm Abrir()
        {
            var u = Sesion.UsuarioActual;
            var main = new MainForm(u.Nombre, u.Rol, u.Almacen);
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static T Cargar<T>(MainForm main, string boton) where T : Control
        {
            // Single throws if the button did not load exactly one view of type T.
            Util.Campo<Button>(main, boton).PerformClick();
            Application.DoEvents();
            return Util.Campo<Panel>(main, "pnlContenido").Controls.OfType<T>().Single();
        }

        /// <summary>Un clic del ratón en el centro de la celda, por los eventos del propio grid.</summary>
        public static void ClicCelda(DataGridView dgv, string columna, int fila)
        {
            // The rectangle is only meaningful for a visible cell, and the click goes to its
            // centre.
            var r = dgv.GetCellDisplayRectangle(dgv.Columns[columna].Index, fila, false);
            var raton = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            // The protected handlers are invoked by reflection so the grid runs its own click
            // handling, as a real mouse press would.
            Util.Llamar(dgv, "OnMouseDown", raton);
            Util.Llamar(dgv, "OnMouseUp", raton);
        }

        public static bool ElegirAlmacen(Form f, string almacen)
        {
            // Any other form gets false, so another handler can claim it.
            if (!(f is SeleccionarAlmacenForm s)) return false;
            var cb = Util.Campo<Guna2ComboBox>(s, "cbAlmacen");
            // The item is matched by its displayed text; First throws if that warehouse is not
            // listed.
            cb.SelectedIndex = Enumerable.Range(0, cb.Items.Count).First(i => cb.GetItemText(cb.Items[i]) == almacen);
            Util.Campo<Guna2Button>(s, "btnAceptar").PerformClick();
            return true;
        }

        /// <summary>
        /// El OpenFileDialog de Mono es un formulario: se escribe la ruta y se pulsa Open (Save en
        /// el SaveFileDialog).
        /// </summary>
        public static bool ElegirArchivo(Form f, string ruta, string boton = "Open")
        {
            var abrir = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == boton);
            var etiqueta = f.Controls.OfType<Label>().FirstOrDefault(l => l.Text == "File name:");
            if (abrir == null || etiqueta == null) return false;
            // The file-name box is the ComboBox at the same Top as its label.
            f.Controls.OfType<ComboBox>().First(c => c.Top == etiqueta.Top).Text = ruta;
            abrir.PerformClick();
            return true;
        }

        public static bool Pulsar(Form f, string texto)
        {
            var boton = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == texto);
            // Returns whether a button with that caption existed and was pressed.
            boton?.PerformClick();
            return boton != null;
        }

        /// <summary>
        /// Contesta una vez a un formulario modal de tipo T: la acción corre desde su propio bucle
        /// (así sus MessageBox se cierran), y si el formulario sigue abierto después se cierra.
        /// </summary>
        public static Func<Form, bool> UnaVez<T>(Action<T> accion) where T : Form
        {
            // hecho is captured per returned handler, so the action runs once even if the same
            // form is offered again; later calls still return true, so the form stays claimed.
            bool hecho = false;
            return f =>
            {
                if (!(f is T t)) return false;
                if (!hecho)
                {
                    hecho = true;
                    // BeginInvoke queues the action until the modal loop is running, so the form's
                    // own message boxes can show and be answered; if the action left the form
                    // open, it is closed to end the modal call.
                    t.BeginInvoke(new Action(() => { accion(t); if (!t.IsDisposed) t.Close(); }));
                }
                return true;
            };
        }
    }
}
