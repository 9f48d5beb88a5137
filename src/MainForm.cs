/*
 * Runs the main window: the side buttons either swap a view into the content panel or open modal
 * dialogs, and each one except Inicio and Dashboard is first gated by a privilege check against
 * the session user. Privileges are matched case-insensitively, with two alias spellings folded
 * together. Exits are handled here: the exit dialog's register button and barcode key events are
 * wired to methods that read and write the lotes and salidas tables. A successful exit or entry
 * rebuilds the dashboard, but only when it is the visible view.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace MeltaTor
{
    public partial class MainForm : BaseForm
    {
        /// <summary>
        /// Read once when the form is built; every query in this form opens its own connection with
        /// it.
        /// </summary>
        private readonly string conexionString = ConexionHelper.ObtenerCadenaConexion();
        /// <summary>
        /// The three session values are kept only to feed the home view each time it is reloaded.
        /// </summary>
        private readonly string nombre;
        private readonly string rol;
        private readonly string almacen;

        public MainForm(string nombre, string rol, string almacen)
        {
            InitializeComponent();
            this.nombre = nombre;
            this.rol = rol;
            this.almacen = almacen;

            // Inicio and Dashboard need no privilege; every other button goes through Permitido
            // first.
            btnInicio.Click += (s, e) => CargarHome();
            btnDashboard.Click += (s, e) => CargarUserControlEnPanel(new DashboardControl());
            btnProductos.Click += (s, e) =>
            {
                if (Permitido("VerProductos", "ver los productos"))
                    CargarUserControlEnPanel(new GestionarProductos());
            };
            btnEntradas.Click += (s, e) =>
            {
                if (!Permitido("VerEntradas", "ver las entradas")) return;
                var entradas = new RegistrarEntradas();
                // Each new RegistrarEntradas gets this handler, so a registered entry rebuilds the
                // dashboard only if the dashboard is the current view.
                entradas.EntradaRegistrada += RefrescarDashboard;
                CargarUserControlEnPanel(entradas);
            };
            btnSalidas.Click += (s, e) => AbrirSalidas();
            btnReportes.Click += (s, e) =>
            {
                // Reports, accounts and backup open as modal dialogs owned by this form and are
                // disposed when they close, instead of replacing the panel content.
                if (Permitido("AccesoReportes", "acceder a los reportes"))
                    using (var reportes = new Reportes()) reportes.ShowDialog(this);
            };
            btnCuentas.Click += (s, e) =>
            {
                if (Permitido("GestionUsuarios", "gestionar las cuentas"))
                    using (var cuentas = new CuentasPrivilegios()) cuentas.ShowDialog(this);
            };
            btnRespaldo.Click += (s, e) =>
            {
                if (Permitido("AccesoBackup", "hacer respaldos"))
                    using (var respaldo = new backup()) respaldo.ShowDialog(this);
            };

            CargarHome();
        }

        /// <summary>
        /// Los dos escritores de CuentasPrivilegios guardan los mismos derechos con otra grafía
        /// ("VerProductos" / "verProductos", "GenerarCodigo" / "chkGenerarCodigo",
        /// "AccesoBackup" / "crearRespaldos"), así que se comparan sin distinguir mayúsculas.
        /// </summary>
        public static bool HasPrivilege(string privilegio)
        {
            // When there is no user in session or no privilege list, the user has no rights at
            // all.
            var privilegios = Sesion.UsuarioActual?.Privilegios;
            if (privilegios == null) return false;
            // Both sides pass through NombreComun before the ignore-case compare. A stored
            // "crearRespaldos" and a requested "AccesoBackup" both become "AccesoBackup" and
            // match, and "verProductos" matches "VerProductos" by case alone.
            return privilegios.Any(p => string.Equals(NombreComun(p), NombreComun(privilegio), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Folds the two alias spellings onto the names the callers request; any other name passes
        /// through unchanged, and null stays null.
        /// </summary>
        private static string NombreComun(string privilegio)
        {
            if (string.Equals(privilegio, "chkGenerarCodigo", StringComparison.OrdinalIgnoreCase)) return "GenerarCodigo";
            if (string.Equals(privilegio, "crearRespaldos", StringComparison.OrdinalIgnoreCase)) return "AccesoBackup";
            return privilegio;
        }

        /// <summary>
        /// Se llama solo cuando HasPrivilege dijo que no: avisa al usuario y niega el acceso.
        /// </summary>
        public static bool AsegurarPrivilegio(Form owner, string privilegio, string accion)
        {
            // Always returns false after the warning, so it can end an || expression as the denial
            // branch.
            MessageBox.Show(owner, $"No tienes permiso para {accion}.", "Acceso denegado",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private bool Permitido(string privilegio, string accion)
        {
            // The || short-circuits: the warning appears only when HasPrivilege returns false, and
            // the result is then false.
            return HasPrivilege(privilegio) || AsegurarPrivilegio(this, privilegio, accion);
        }

        private void CargarHome()
        {
            var home = new Home();
            // The home view is docked into the panel before CargarDatos gives it the name, role
            // and warehouse.
            CargarUserControlEnPanel(home);
            home.CargarDatos(nombre, rol, almacen);
        }

        private void CargarUserControlEnPanel(UserControl userControl)
        {
            // Clearing first keeps only one view in the panel at a time; the new control then
            // fills the area beside the menu.
            pnlContenido.Controls.Clear();
            userControl.Dock = DockStyle.Fill;
            pnlContenido.Controls.Add(userControl);
        }

        // Entradas y salidas cambian los números del dashboard cuando es la vista actual.
        private void RefrescarDashboard()
        {
            // This checks the type of the control in the panel; when another view is showing,
            // nothing happens.
            if (pnlContenido.Controls.OfType<DashboardControl>().Any())
                CargarUserControlEnPanel(new DashboardControl());
        }

        //===============================================
        // Salidas
        //===============================================

        private void AbrirSalidas()
        {
            if (!Permitido("CrearSalidas", "registrar salidas")) return;

            using (var salidas = new DatosDeSalidas())
            {
                // All handlers are attached before ShowDialog blocks. The lambdas capture this
                // dialog instance, and the using disposes it once the modal loop ends.
                salidas.BtnRegistrar.Click += (s, e) => RegistrarSalida(salidas);
                salidas.CodigoBarrasKeyDown += (s, e) => SeleccionarLotePorCodigo(salidas);
                salidas.SalidaRegistrada += RefrescarDashboard;
                salidas.ShowDialog(this);
            }
        }

        private void RegistrarSalida(DatosDeSalidas frm)
        {
            // VALIDACIONES
            if (frm.ProductoCombo.SelectedIndex < 0)
            {
                MessageBox.Show("Selecciona un producto.");
                return;
            }
            if (frm.LoteCombo.SelectedIndex < 0 || frm.LoteCombo.SelectedValue == null)
            {
                MessageBox.Show("Selecciona un lote.");
                return;
            }
            // TryParse uses the current culture; zero, negative or non-numeric text is rejected
            // before any database work.
            if (!double.TryParse(frm.CantidadText.Text, out double cantidad) || cantidad <= 0)
            {
                MessageBox.Show("Cantidad inválida.");
                return;
            }

            // The lot id comes from the combo's SelectedValue, which was checked for null above.
            long idLote = Convert.ToInt64(frm.LoteCombo.SelectedValue);

            try
            {
                using (var conn = new MySqlConnection(conexionString))
                {
                    conn.Open();
                    using (var tx = conn.BeginTransaction())
                    {
                        double stockActual;
                        int idAlmacen;
                        // FOR UPDATE locks the lot row inside the transaction. A concurrent exit
                        // on the same lot waits until this one ends, so the stock check below sees
                        // the current value.
                        using (var cmd = new MySqlCommand("SELECT stock_actual, id_almacen FROM lotes WHERE id_lote = @id FOR UPDATE", conn, tx))
                        {
                            cmd.Parameters.AddWithValue("@id", idLote);
                            using (var r = cmd.ExecuteReader())
                            {
                                if (!r.Read())
                                {
                                    MessageBox.Show("El lote ya no existe.");
                                    // Returning here, or at the stock check, happens before any
                                    // insert or update has run, so nothing is written.
                                    return;
                                }
                                stockActual = r.GetDouble("stock_actual");
                                idAlmacen = r.GetInt32("id_almacen");
                            }
                        }

                        // La salida nunca deja el lote por debajo de cero.
                        if (cantidad > stockActual)
                        {
                            // For example, with stock 10 a quantity of 12 stops here. A quantity
                            // of 4 goes on, inserts the exit and leaves the lot at 6. A quantity
                            // equal to the stock is allowed and empties the lot.
                            MessageBox.Show($"Stock insuficiente. Disponible en el lote: {stockActual}");
                            return;
                        }

                        using (var cmd = new MySqlCommand(@"INSERT INTO salidas (id_lote, id_almacen, fecha, cantidad)
                                                            VALUES (@l, @a, NOW(), @c)", conn, tx))
                        {
                            cmd.Parameters.AddWithValue("@l", idLote);
                            // The warehouse recorded is the lot's own, read under the lock, not
                            // the session user's.
                            cmd.Parameters.AddWithValue("@a", idAlmacen);
                            cmd.Parameters.AddWithValue("@c", cantidad);
                            cmd.ExecuteNonQuery();
                        }

                        // The decrement is done in SQL after the locked read, so it matches the
                        // stock that was just checked.
                        using (var cmd = new MySqlCommand("UPDATE lotes SET stock_actual = stock_actual - @c WHERE id_lote = @id", conn, tx))
                        {
                            cmd.Parameters.AddWithValue("@c", cantidad);
                            cmd.Parameters.AddWithValue("@id", idLote);
                            cmd.ExecuteNonQuery();
                        }

                        // The insert and the decrement become visible together. An exception
                        // before Commit skips both, reaches the catch and only shows a message.
                        tx.Commit();
                    }
                }

                MessageBox.Show("✔ Salida registrada correctamente");
                // Listeners such as RefrescarDashboard are notified only after the commit, and
                // then the dialog's inputs are reset.
                frm.NotificarSalidaRegistrada();
                frm.Limpiar();
            }
            catch (Exception ex)
            {
                MessageBox.Show("❌ Error: " + ex.Message);
            }
        }

        /// <summary>
        /// El código de barras es el número de lote (CodigoBarrasHelper): selecciona su producto
        /// y su lote en los combos.
        /// </summary>
        private void SeleccionarLotePorCodigo(DatosDeSalidas frm)
        {
            string codigo = frm.CodigoBarrasText.Text.Trim();
            // An empty or whitespace-only code does nothing.
            if (codigo == "") return;

            try
            {
                // Only lots with stock left can match. Users who are not general admins are
                // limited to their own warehouse, and LIMIT 1 keeps a single row when several lots
                // share the number.
                string sql = "SELECT id_lote, id_producto, id_almacen FROM lotes WHERE numero_lote = @codigo AND stock_actual > 0";
                if (!Sesion.UsuarioActual.EsAdminGeneral)
                    sql += " AND id_almacen = @alm";

                using (var conn = new MySqlConnection(conexionString))
                using (var cmd = new MySqlCommand(sql + " LIMIT 1", conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@codigo", codigo);
                    // @alm is always bound, but the query uses it only when the warehouse filter
                    // was appended.
                    cmd.Parameters.AddWithValue("@alm", Sesion.UsuarioActual.IdAlmacen);
                    using (var r = cmd.ExecuteReader())
                    {
                        if (!r.Read())
                        {
                            MessageBox.Show("No se encontró un lote con ese código.");
                            return;
                        }

                        int idProducto = r.GetInt32("id_producto");
                        int idAlmacen = r.GetInt32("id_almacen");
                        // The lot's product must already be in the product combo with the same
                        // warehouse; otherwise the same not-found message is shown.
                        var producto = frm.ProductoCombo.Items.OfType<DatosDeSalidas.ProductoModeloSalida>()
                            .FirstOrDefault(p => p.Id == idProducto && p.IdAlmacen == idAlmacen);
                        if (producto == null)
                        {
                            MessageBox.Show("No se encontró un lote con ese código.");
                            return;
                        }
                        // The product is selected before the lot value is set.
                        frm.ProductoCombo.SelectedItem = producto;
                        frm.LoteCombo.SelectedValue = r.GetInt32("id_lote");
                    }
                }
                // This runs only when both were selected; the early returns leave the scanned code
                // in the box.
                frm.CodigoBarrasText.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show("❌ Error: " + ex.Message);
            }
        }
    }
}
