/*
 * Builds and drives the edit-user tab: it creates the privilege checkboxes in code, lists the
 * users the signed-in account may edit, loads a chosen user into the form and writes the changes
 * back through the query methods. Control flows from CargarUsuariosParaEdicion to
 * cmbUsuariosEditar_SelectedIndexChanged to CargarDatosUsuarioParaEdicion, which fills text boxes,
 * role, warehouse and checkboxes; ActualizarUsuario then validates, resolves warehouse and
 * password, and calls ActualizarUsuarioEnBD. The cargandoUsuariosEdicion flag and a detached event
 * handler keep selection changes during a reload from loading data.
 * ConfigurarPanelPrivilegiosEdicion must run before any method that touches the checkbox fields,
 * since they are only assigned there.
 */
using Guna.UI2.WinForms;
using MySql.Data.MySqlClient;
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;

namespace MeltaTor
{
    public partial class CuentasPrivilegios : BaseForm
    {

        /// <summary>
        /// Builds the privileges panel once: the title and every checkbox are added to
        /// pnlPrivilegiosEditar, so a later call sees a non-empty panel and returns without
        /// creating a second set. Sections are stacked with yPos: a header takes 25 px, each
        /// checkbox 30 px, and a section ends with 40 px. Traced: PRODUCTOS at 70, its boxes at 95,
        /// 125, 155 and 185, ENTRADAS at 225, the barcode box at 380, SALIDAS at 420, GENERALES at
        /// 575 and the backup box at 720.
        /// </summary>
        private void ConfigurarPanelPrivilegiosEdicion()
        {
            // The guard also means the checkbox fields are assigned only on the first call, so
            // references taken from them later stay the same controls.
            if (pnlPrivilegiosEditar.Controls.Count > 0)
                return;

            // 1. Agrega todo el panel
            tabPage3.Controls.Add(pnlPrivilegiosEditar);

            // TÍTULO
            lblTituloPrivilegiosEditar = new Label();
            lblTituloPrivilegiosEditar.Text = "Privilegios del Usuario";
            lblTituloPrivilegiosEditar.Font = new Font("Segoe UI", 14, FontStyle.Bold);
            lblTituloPrivilegiosEditar.ForeColor = Color.FromArgb(255, 193, 7);
            lblTituloPrivilegiosEditar.Location = new Point(20, 20);
            lblTituloPrivilegiosEditar.Size = new Size(250, 30);
            pnlPrivilegiosEditar.Controls.Add(lblTituloPrivilegiosEditar);

            // Starting offset below the title, which sits at 20 with a height of 30.
            int yPos = 70;

            // PRODUCTOS
            Label lblProductos = new Label
            {
                Text = "📦 PRODUCTOS",
                Location = new Point(20, yPos),
                Size = new Size(200, 20),
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                ForeColor = Color.FromArgb(0, 123, 255)
            };
            pnlPrivilegiosEditar.Controls.Add(lblProductos);
            yPos += 25;

            chkVerProductosEditar = CrearCheckBoxEdicion("Ver productos", 30, yPos);
            yPos += 30;
            chkAgregarProductosEditar = CrearCheckBoxEdicion("Agregar productos", 30, yPos);
            yPos += 30;
            chkEditarProductosEditar = CrearCheckBoxEdicion("Editar productos", 30, yPos);
            yPos += 30;
            chkEliminarProductosEditar = CrearCheckBoxEdicion("Eliminar productos", 30, yPos);
            // 40 instead of 30 leaves extra space before the next section header.
            yPos += 40;

            // ENTRADAS
            Label lblEntradas = new Label
            {
                Text = "📥 ENTRADAS",
                Location = new Point(20, yPos),
                Size = new Size(200, 20),
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                ForeColor = Color.FromArgb(40, 167, 69)
            };
            pnlPrivilegiosEditar.Controls.Add(lblEntradas);
            yPos += 25;

            chkVerEntradasEditar = CrearCheckBoxEdicion("Ver entradas", 30, yPos);
            yPos += 30;
            chkCrearEntradasEditar = CrearCheckBoxEdicion("Crear entradas", 30, yPos);
            yPos += 30;
            chkEditarEntradasEditar = CrearCheckBoxEdicion("Editar entradas", 30, yPos);
            yPos += 30;
            chkEliminarEntradasEditar = CrearCheckBoxEdicion("Eliminar entradas", 30, yPos);
            yPos += 40;
            chkGenerarCodigoEditar = CrearCheckBoxEdicion("Generar código de barras", 30, yPos);
            // The barcode box belongs to ENTRADAS after its own 40 px gap, and the gap after it
            // leads into SALIDAS.
            yPos += 40;

            // SALIDAS
            Label lblSalidas = new Label
            {
                Text = "📤 SALIDAS",
                Location = new Point(20, yPos),
                Size = new Size(200, 20),
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                ForeColor = Color.FromArgb(255, 193, 7)
            };
            pnlPrivilegiosEditar.Controls.Add(lblSalidas);
            yPos += 25;

            chkVerSalidasEditar = CrearCheckBoxEdicion("Ver salidas", 30, yPos);
            yPos += 30;
            chkCrearSalidasEditar = CrearCheckBoxEdicion("Crear salidas", 30, yPos);
            yPos += 30;
            chkEditarSalidasEditar = CrearCheckBoxEdicion("Editar salidas", 30, yPos);
            yPos += 30;
            chkEliminarSalidasEditar = CrearCheckBoxEdicion("Eliminar salidas", 30, yPos);
            yPos += 40;

            // GENERALES
            Label lblGenerales = new Label
            {
                Text = "⚙️ GENERALES",
                Location = new Point(20, yPos),
                Size = new Size(200, 20),
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                ForeColor = Color.FromArgb(108, 117, 125)
            };
            pnlPrivilegiosEditar.Controls.Add(lblGenerales);
            yPos += 25;

            chkEnviarAlertasEditar = CrearCheckBoxEdicion("Enviar alertas", 30, yPos);
            yPos += 30;
            chkVerHistorialEditar = CrearCheckBoxEdicion("Ver historial", 30, yPos);
            yPos += 30;
            chkGenerarReportesEditar = CrearCheckBoxEdicion("Generar reportes", 30, yPos);
            yPos += 30;
            chkGestionUsuariosEditar = CrearCheckBoxEdicion("Gestionar usuarios", 30, yPos);
            yPos += 30;
            chkCrearRespaldosEditar = CrearCheckBoxEdicion("Crear Respaldos", 30, yPos);


            // DEBUG: Verificar que se crearon
            System.Diagnostics.Debug.WriteLine("✅ Controles de privilegios creados");

            // DEBUG: Verificar controles
            VerificarControlesPrivilegios();
        }

        /// <summary>
        /// Writes to debug output whether each listed checkbox field has been assigned; it changes
        /// no control.
        /// </summary>
        private void VerificarControlesPrivilegios()
        {
            System.Diagnostics.Debug.WriteLine("📋 Controles de privilegios:");
            System.Diagnostics.Debug.WriteLine($"   chkVerProductosEditar: {chkVerProductosEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkAgregarProductosEditar: {chkAgregarProductosEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkEditarProductosEditar: {chkEditarProductosEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkEliminarProductosEditar: {chkEliminarProductosEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkVerEntradasEditar: {chkVerEntradasEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkCrearEntradasEditar: {chkCrearEntradasEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkGenerarCodigoEditar: {chkGenerarCodigoEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkVerSalidasEditar: {chkVerSalidasEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkCrearSalidasEditar: {chkCrearSalidasEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   chkEnviarAlertasEditar: {chkEnviarAlertasEditar != null}");
        }

       
        /// <summary>
        /// Serializes a fixed sample PrivilegiosUsuario with indentation, writes it to debug output
        /// and deserializes it back, logging whether an object came out. CrearRespaldo is not set,
        /// so it keeps the type's default. Errors only produce a debug line.
        /// </summary>
        private void ProbarSerializacion()
        {
            try
            {
                var privilegios = new PrivilegiosUsuario
                {
                    VerProductos = true,
                    AgregarProductos = false,
                    EditarProductos = true,
                    EliminarProductos = false,
                    VerEntradas = true,
                    CrearEntradas = true,
                    EditarEntradas = false,
                    EliminarEntradas = false,
                    chkGenerarCodigo = true,
                    VerSalidas = true,
                    CrearSalidas = false,
                    EditarSalidas = true,
                    EliminarSalidas = false,
                    ConfigurarCorreo = true,
                    VerHistorial = false,
                    AccesoReportes = true,
                    GestionUsuarios = false
                };

                // WriteIndented changes only the layout; the keys are the same property names the
                // edit tab stores.
                var json = System.Text.Json.JsonSerializer.Serialize(privilegios, new System.Text.Json.JsonSerializerOptions { WriteIndented = true });
                System.Diagnostics.Debug.WriteLine("🧪 JSON de prueba:");
                System.Diagnostics.Debug.WriteLine(json);

                // Without options the property names must match exactly, which holds here because
                // the same type wrote the JSON.
                var deserializado = System.Text.Json.JsonSerializer.Deserialize<PrivilegiosUsuario>(json);
                System.Diagnostics.Debug.WriteLine(deserializado != null ? "✅ Deserialización exitosa" : "❌ Deserialización fallida");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("❌ Error en prueba de serialización: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates a checkbox at the given position with a fixed 200x20 size, adds it to
        /// pnlPrivilegiosEditar so it is shown, and returns it so the caller can keep it in a
        /// field.
        /// </summary>
        private CheckBox CrearCheckBoxEdicion(string texto, int x, int y)
        {
            CheckBox chk = new CheckBox();
            chk.Text = texto;
            chk.Location = new Point(x, y);
            chk.Size = new Size(200, 20);
            chk.Font = new Font("Segoe UI", 9F);
            chk.ForeColor = Color.FromArgb(64, 64, 64);
            pnlPrivilegiosEditar.Controls.Add(chk);
            return chk;
        }

        /// <summary>
        /// Refills cmbUsuariosEditar with the users the signed-in account may edit and then loads
        /// the first one. A general administrator sees every user; any other account sees only
        /// users of its own warehouse, excluding general administrators. Exceptions from the query
        /// are not caught here, but the finally block still restores the flag and the handler
        /// before they reach the caller.
        /// </summary>
        private void CargarUsuariosParaEdicion()
        {
            try
            {
                // Clearing the items and selecting index 0 below both change the selection; the
                // flag and the detached handler together stop those changes from loading data
                // half-way through the refill.
                cargandoUsuariosEdicion = true;
                cmbUsuariosEditar.SelectedIndexChanged -= cmbUsuariosEditar_SelectedIndexChanged;
                cmbUsuariosEditar.Items.Clear();

                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query;

                    // Only the non-general query contains @idAlmacen, which is why the parameter
                    // is added under the same condition further down.
                    if (UsuarioActual.EsAdminGeneral)
                    {
                        // ✅ Admin general ve TODOS los usuarios
                        query = "SELECT id_usuario, nombre, usuario FROM usuarios ORDER BY nombre";
                    }
                    else
                    {
                        // ✅ Admin normal ve solo usuarios de su almacén
                        query = @"SELECT id_usuario, nombre, usuario
                    FROM usuarios
                    WHERE id_almacen = @idAlmacen
                      AND rol <> 'ADMINISTRADOR_GENERAL'
                    ORDER BY nombre";
                    }

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        if (!UsuarioActual.EsAdminGeneral)
                            cmd.Parameters.AddWithValue("@idAlmacen", UsuarioActual.IdAlmacen);

                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Each entry keeps the id for later lookups and the login for
                                // logging; the display text combines both as "name (login)".
                                cmbUsuariosEditar.Items.Add(new UsuarioItem
                                {
                                    Id = Convert.ToInt32(reader["id_usuario"]),
                                    Usuario = reader["usuario"].ToString(),
                                    DisplayText = $"{reader["nombre"]} ({reader["usuario"]})"
                                });
                            }
                        }
                    }
                }

                // Selecting here fires no load because the handler is detached, so the method
                // calls the handler itself once it is reattached; an empty list leaves
                // SelectedIndex at -1 and nothing is loaded.
                if (cmbUsuariosEditar.Items.Count > 0)
                    cmbUsuariosEditar.SelectedIndex = 0;
            }
            finally
            {
                // Removing before the load and adding here means a reload never adds a second
                // subscription when at most one existed on entry.
                cargandoUsuariosEdicion = false;
                cmbUsuariosEditar.SelectedIndexChanged += cmbUsuariosEditar_SelectedIndexChanged;
            }

            // Con el evento ya conectado, cargar los datos del usuario seleccionado
            if (cmbUsuariosEditar.SelectedIndex >= 0)
                cmbUsuariosEditar_SelectedIndexChanged(cmbUsuariosEditar, EventArgs.Empty);
        }

        /// <summary>
        /// Reads one user by id and fills the edit form. It returns without changing anything when
        /// the row is missing or when a branch administrator may not see it, so the form can keep
        /// showing the previous user in those cases. Errors propagate to
        /// cmbUsuariosEditar_SelectedIndexChanged, which shows them.
        /// </summary>
        private void CargarDatosUsuarioParaEdicion(int idUsuario)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query = @"
SELECT
    id_usuario,
    nombre,
    usuario,
    password,
    rol,
    id_almacen,
    almacen,
    privilegios
FROM usuarios
WHERE id_usuario = @idUsuario";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@idUsuario", idUsuario);

                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (!reader.Read())
                                return;

                            string rolUsuarioEditado = reader["rol"].ToString();

                            // A NULL id_almacen becomes a null int?, so the comparison below uses
                            // lifted operators.
                            int? idAlmacenUsuarioEditado = reader["id_almacen"] != DBNull.Value
                                ? Convert.ToInt32(reader["id_almacen"])
                                : (int?)null;

                            // ⚠️ BLOQUEO CRÍTICO
                            if (UsuarioActual.EsAdminSucursal &&
                                rolUsuarioEditado == "ADMINISTRADOR_GENERAL")
                                return;

                            // Lifted != treats null as different from any number: a target user
                            // with no warehouse compared to a branch administrator's warehouse 5
                            // gives true, so that user is skipped too.
                            if (UsuarioActual.EsAdminSucursal &&
                                idAlmacenUsuarioEditado != UsuarioActual.IdAlmacen)
                                return;

                            // DATOS NORMALES
                            txtNombreEditar.Text = reader["nombre"].ToString();
                            txtUsuarioEditar.Text = reader["usuario"].ToString();

                            // The stored password goes into the Tag and the box shows a fixed mask
                            // of ten asterisks; ActualizarUsuario compares the text with that same
                            // mask to decide to keep the password, which it then reads from the
                            // database rather than from the Tag.
                            string password = reader["password"]?.ToString();
                            txtPasswordEditar.Tag = password;
                            txtPasswordEditar.Text = "**********";
                            txtPasswordEditar.UseSystemPasswordChar = true;

                            // The role is set before the privileges are loaded, so the stored
                            // values written by CargarPrivilegiosDesdeJson replace any defaults a
                            // role-change handler puts on the checkboxes.
                            cmbRolEditar.SelectedItem = rolUsuarioEditado;

                            // These run after the role is set, so their visibility replaces
                            // whatever cmbRolEditar_SelectedIndexChanged set if it ran on that
                            // change; a general administrator always ends with the combo shown and
                            // usable.
                            cmbAlmacenEditar.Enabled = UsuarioActual.EsAdminGeneral;
                            cmbAlmacenEditar.Visible = UsuarioActual.EsAdminGeneral;

                            // SelectedValue is set only for a general administrator viewing a user
                            // with a warehouse; otherwise the combo keeps its previous selection.
                            if (UsuarioActual.EsAdminGeneral && idAlmacenUsuarioEditado.HasValue)
                                cmbAlmacenEditar.SelectedValue = idAlmacenUsuarioEditado.Value;

                            // An empty or missing privileges value leaves the checkboxes as they
                            // were, whether from role defaults or the previously loaded user.
                            string privilegiosJson = reader["privilegios"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(privilegiosJson))
                                CargarPrivilegiosDesdeJson(privilegiosJson);
                        }
                    }
                }
            }
            catch
            {
                // El llamador muestra el error
                throw;
            }
        }

        /// <summary>
        /// Loads the selected user, or clears the form when the selection is not a UsuarioItem, for
        /// example at index -1. Every failure from loading is shown here in one dialog.
        /// </summary>
        private void cmbUsuariosEditar_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Set by CargarUsuariosParaEdicion while it refills the list.
            if (cargandoUsuariosEdicion) return;

            try
            {
                System.Diagnostics.Debug.WriteLine("🔍 Evento cmbUsuariosEditar_SelectedIndexChanged disparado");

                if (cmbUsuariosEditar.SelectedItem is UsuarioItem u)
                {
                    System.Diagnostics.Debug.WriteLine($"📝 Usuario seleccionado para edición: {u.Usuario} (ID: {u.Id})");
                    
                    CargarDatosUsuarioParaEdicion(u.Id);
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("⚠ No se seleccionó ningún usuario válido");
                    LimpiarFormularioEdicion();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"❌ Error en cmbUsuariosEditar_SelectedIndexChanged: {ex.Message}");
                MessageBox.Show($"Error al cargar usuario: {ex.Message}", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Empties the text fields, resets the role combo to its first item and unchecks every
        /// privilege.
        /// </summary>
        private void LimpiarFormularioEdicion()
        {
            txtNombreEditar.Clear();
            txtUsuarioEditar.Clear();
            txtPasswordEditar.Clear();
            // The role combo must hold at least one item, or setting index 0 throws.
            cmbRolEditar.SelectedIndex = 0;
            MarcarTodosPrivilegiosEdicion(false);
        }

        /// <summary>
        /// Applies role defaults to the checkboxes and hides the warehouse combo for
        /// ADMINISTRADOR_GENERAL, which is stored without a warehouse; every other role shows it. A
        /// null selection is treated as USUARIO.
        /// </summary>
        private void cmbRolEditar_SelectedIndexChanged(object sender, EventArgs e)
        {
            string rol = cmbRolEditar.SelectedItem?.ToString() ?? "USUARIO";

            ConfigurarPrivilegiosPorRolEdicion(rol);

            if (rol == "ADMINISTRADOR_GENERAL")
            {
                cmbAlmacenEditar.Visible = false;
                
            }
            else
            {
                    cmbAlmacenEditar.Visible = true;
            }

        }


        /// <summary>
        /// Administrator roles get every privilege checked and locked; any other role gets the
        /// boxes unlocked and a fixed default set. The role is upper-cased first, so
        /// "administrador" matches too. Because disabled boxes keep Checked true,
        /// ObtenerPrivilegiosComoJsonEdicion saves all privileges for administrators.
        /// </summary>
        private void ConfigurarPrivilegiosPorRolEdicion(string rol)
        {
            System.Diagnostics.Debug.WriteLine($"⚙ Configurando privilegios por rol: {rol}");
            string rolUpper = (rol ?? "USUARIO").ToUpper();

            if (rolUpper == "ADMINISTRADOR" || rolUpper == "ADMINISTRADOR_GENERAL")
            {
                MarcarTodosPrivilegiosEdicion(true);
                DeshabilitarPrivilegiosEdicion();
            }
            else
            {
                // Default for other roles: viewing everywhere, creating and editing entries and
                // exits, alerts, history and reports; no product changes, no deletions, no
                // barcode, no user management and no backups.
                HabilitarPrivilegiosEdicion();
                chkVerProductosEditar.Checked = true;
                chkAgregarProductosEditar.Checked = false;
                chkEditarProductosEditar.Checked = false;
                chkEliminarProductosEditar.Checked = false;
                chkVerEntradasEditar.Checked = true;
                chkCrearEntradasEditar.Checked = true;
                chkEditarEntradasEditar.Checked = true;
                chkEliminarEntradasEditar.Checked = false;
                chkGenerarCodigoEditar.Checked = false;
                chkVerSalidasEditar.Checked = true;
                chkCrearSalidasEditar.Checked = true;
                chkEditarSalidasEditar.Checked = true;
                chkEliminarSalidasEditar.Checked = false;
                chkEnviarAlertasEditar.Checked = true;
                chkVerHistorialEditar.Checked = true;
                chkGenerarReportesEditar.Checked = true;
                chkGestionUsuariosEditar.Checked = false;
                chkCrearRespaldosEditar.Checked = false;
            }
           
        }

        /// <summary>
        /// Writes to debug output whether each main edit control is assigned; it changes nothing.
        /// </summary>
        private void VerificarControlesEdicion()
        {
            System.Diagnostics.Debug.WriteLine("🔍 Verificando controles de edición:");
            System.Diagnostics.Debug.WriteLine($"   cmbUsuariosEditar: {cmbUsuariosEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   txtNombreEditar: {txtNombreEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   txtUsuarioEditar: {txtUsuarioEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   txtPasswordEditar: {txtPasswordEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   cmbRolEditar: {cmbRolEditar != null}");
            System.Diagnostics.Debug.WriteLine($"   btnActualizarUsuario: {btnActualizarUsuario != null}");
        }

        /// <summary>
        /// Sets Checked on all eighteen privilege boxes to the same value without touching Enabled.
        /// </summary>
        private void MarcarTodosPrivilegiosEdicion(bool estado)
        {
            chkVerProductosEditar.Checked = estado;
            chkAgregarProductosEditar.Checked = estado;
            chkEditarProductosEditar.Checked = estado;
            chkEliminarProductosEditar.Checked = estado;
            chkVerEntradasEditar.Checked = estado;
            chkCrearEntradasEditar.Checked = estado;
            chkEditarEntradasEditar.Checked = estado;
            chkEliminarEntradasEditar.Checked = estado;
            chkGenerarCodigoEditar.Checked = estado;
            chkVerSalidasEditar.Checked = estado;
            chkCrearSalidasEditar.Checked = estado;
            chkEditarSalidasEditar.Checked = estado;
            chkEliminarSalidasEditar.Checked = estado;
            chkEnviarAlertasEditar.Checked = estado;
            chkVerHistorialEditar.Checked = estado;
            chkGenerarReportesEditar.Checked = estado;
            chkGestionUsuariosEditar.Checked = estado;
            chkCrearRespaldosEditar.Checked = estado;
        }

        /// <summary>
        /// Unlocks all eighteen boxes without changing their checked state.
        /// </summary>
        private void HabilitarPrivilegiosEdicion()
        {
            chkVerProductosEditar.Enabled = true;
            chkAgregarProductosEditar.Enabled = true;
            chkEditarProductosEditar.Enabled = true;
            chkEliminarProductosEditar.Enabled = true;
            chkVerEntradasEditar.Enabled = true;
            chkCrearEntradasEditar.Enabled = true;
            chkEditarEntradasEditar.Enabled = true;
            chkEliminarEntradasEditar.Enabled = true;
            chkGenerarCodigoEditar.Enabled = true;
            chkVerSalidasEditar.Enabled = true;
            chkCrearSalidasEditar.Enabled = true;
            chkEditarSalidasEditar.Enabled = true;
            chkEliminarSalidasEditar.Enabled = true;
            chkEnviarAlertasEditar.Enabled = true;
            chkVerHistorialEditar.Enabled = true;
            chkGenerarReportesEditar.Enabled = true;
            chkGestionUsuariosEditar.Enabled = true;
            chkCrearRespaldosEditar.Enabled = true;
        }

        /// <summary>
        /// Locks all eighteen boxes; their checked state still counts when saving.
        /// </summary>
        private void DeshabilitarPrivilegiosEdicion()
        {
            chkVerProductosEditar.Enabled = false;
            chkAgregarProductosEditar.Enabled = false;
            chkEditarProductosEditar.Enabled = false;
            chkEliminarProductosEditar.Enabled = false;
            chkVerEntradasEditar.Enabled = false;
            chkCrearEntradasEditar.Enabled = false;
            chkEditarEntradasEditar.Enabled = false;
            chkEliminarEntradasEditar.Enabled = false;
            chkGenerarCodigoEditar.Enabled = false;
            chkVerSalidasEditar.Enabled = false;
            chkCrearSalidasEditar.Enabled = false;
            chkEditarSalidasEditar.Enabled = false;
            chkEliminarSalidasEditar.Enabled = false;
            chkEnviarAlertasEditar.Enabled = false;
            chkVerHistorialEditar.Enabled = false;
            chkGenerarReportesEditar.Enabled = false;
            chkGestionUsuariosEditar.Enabled = false;
            chkCrearRespaldosEditar.Enabled = false;
        }

        /// <summary>
        /// Copies a stored privileges JSON into the checkboxes. Keys are matched without case
        /// sensitivity, and a key missing from the JSON keeps the default of PrivilegiosUsuario for
        /// that property. A JSON literal null gives a null object and leaves every box unchanged.
        /// </summary>
        private void CargarPrivilegiosDesdeJson(string json)
        {
            try
            {
                // Sin distinguir mayúsculas: lee también las claves PascalCase de la pestaña de creación
                var p = JsonSerializer.Deserialize<PrivilegiosUsuario>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                if (p == null) return;

                chkVerProductosEditar.Checked = p.VerProductos;
                chkAgregarProductosEditar.Checked = p.AgregarProductos;
                chkEditarProductosEditar.Checked = p.EditarProductos;
                chkEliminarProductosEditar.Checked = p.EliminarProductos;

                chkVerEntradasEditar.Checked = p.VerEntradas;
                chkCrearEntradasEditar.Checked = p.CrearEntradas;
                chkEditarEntradasEditar.Checked = p.EditarEntradas;
                chkEliminarEntradasEditar.Checked = p.EliminarEntradas;
                // Either of two keys turns the barcode box on: chkGenerarCodigo, as written by the
                // edit tab, or GenerarCodigo.
                chkGenerarCodigoEditar.Checked = p.chkGenerarCodigo || p.GenerarCodigo;

                chkVerSalidasEditar.Checked = p.VerSalidas;
                chkCrearSalidasEditar.Checked = p.CrearSalidas;
                chkEditarSalidasEditar.Checked = p.EditarSalidas;
                chkEliminarSalidasEditar.Checked = p.EliminarSalidas;

                chkEnviarAlertasEditar.Checked = p.ConfigurarCorreo;
                chkVerHistorialEditar.Checked = p.VerHistorial;
                chkGenerarReportesEditar.Checked = p.AccesoReportes;
                chkGestionUsuariosEditar.Checked = p.GestionUsuarios;
                // Backups likewise accept CrearRespaldo or AccesoBackup, so true in either one
                // checks the box.
                chkCrearRespaldosEditar.Checked = p.CrearRespaldo || p.AccesoBackup;

                System.Diagnostics.Debug.WriteLine("✔ Privilegios restaurados correctamente desde DB");
            }
            catch (Exception ex)
            {
                // Malformed JSON is logged and rethrown, reaching the error dialog of
                // cmbUsuariosEditar_SelectedIndexChanged through CargarDatosUsuarioParaEdicion.
                System.Diagnostics.Debug.WriteLine("❌ Error al leer privilegios JSON: " + ex.Message);
                throw;
            }
        }



        /// <summary>
        /// Button handler; all work and its error handling live in ActualizarUsuario.
        /// </summary>
        private void btnActualizarUsuario_Click(object sender, EventArgs e)
        {
            ActualizarUsuario();
        }
        /// <summary>
        /// Validates the edit form, decides the warehouse and password to store, serializes the
        /// privileges and writes the user. Validation stops at the first failure with a warning and
        /// focus on that field. Any exception from the lookups it calls, such as UsuarioExiste or
        /// ObtenerPasswordActual, ends in the catch dialog with nothing written.
        /// </summary>
        private void ActualizarUsuario()
        {
            try
            {
                var userItem = cmbUsuariosEditar.SelectedItem as UsuarioItem;
                if (userItem == null)
                {
                    MessageBox.Show("Por favor seleccione un usuario para editar", "Validación",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Validaciones
                if (string.IsNullOrWhiteSpace(txtNombreEditar.Text) || txtNombreEditar.Text.Length < 3)
                {
                    // Length is measured on the text as typed, while the name passed to the update
                    // is trimmed.
                    MessageBox.Show("El nombre debe tener al menos 3 caracteres", "Validación",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtNombreEditar.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtUsuarioEditar.Text) || txtUsuarioEditar.Text.Length < 3)
                {
                    MessageBox.Show("El usuario debe tener al menos 3 caracteres", "Validación",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtUsuarioEditar.Focus();
                    return;
                }

                // Validación de caracteres
                if (txtUsuarioEditar.Text.Any(ch => !char.IsLetterOrDigit(ch) && ch != '_' && ch != '.'))
                {
                    // char.IsLetterOrDigit follows Unicode, so accented letters count as letters;
                    // "j.perez_2" passes, "j perez" fails on the space and "j-perez" on the
                    // hyphen.
                    MessageBox.Show("El usuario solo puede contener letras, números, _ y .", "Validación",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtUsuarioEditar.Focus();
                    return;
                }

                // Verificar si el nombre de usuario ya existe
                if (UsuarioExiste(txtUsuarioEditar.Text, userItem.Id))
                {
                    // Passing the edited user's id excludes their own row, so saving without
                    // renaming does not count as a clash.
                    MessageBox.Show("El nombre de usuario ya existe.", "Advertencia",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtUsuarioEditar.Focus();
                    txtUsuarioEditar.SelectAll();
                    return;
                }

                // Warehouse resolution, first match wins: a target role of ADMINISTRADOR_GENERAL
                // always gets no id and GLOBAL; otherwise a general administrator must pick one in
                // the combo; a branch administrator can only assign their own; any other account
                // keeps what the user already has in the database.
                string rol = cmbRolEditar.SelectedItem?.ToString() ?? "USUARIO";
                int? idAlmacenFinal = null;
                string nombreAlmacenFinal = "";

                if (rol == "ADMINISTRADOR_GENERAL")
                {
                    idAlmacenFinal = null;
                    nombreAlmacenFinal = "GLOBAL";
                }
                else  if (UsuarioActual.EsAdminGeneral)
                {
                    // SelectedValue is null when nothing is selected, for example right after the
                    // combos are loaded with index -1.
                    if (cmbAlmacenEditar.SelectedValue == null)
                    {
                        MessageBox.Show("Seleccione un almacén para asignar");
                        return;
                    }
                    idAlmacenFinal = Convert.ToInt32(cmbAlmacenEditar.SelectedValue);
                    nombreAlmacenFinal = cmbAlmacenEditar.Text;
                }

                else if (UsuarioActual.EsAdminSucursal)
                {
                    // Any combo choice is ignored on this path, so a branch administrator cannot
                    // move a user to another warehouse.
                    idAlmacenFinal = UsuarioActual.IdAlmacen;
                    nombreAlmacenFinal = UsuarioActual.Almacen;
                }
                else
                {
                    // CASO NORMAL (usuario puede editar datos sin cambiar almacén)
                    idAlmacenFinal = ObtenerAlmacenUsuarioActual(userItem.Id);
                    // Both values are read again from the stored row, so id and text stay as they
                    // were; a missing row gives null and "SIN ASIGNAR".
                    nombreAlmacenFinal = ObtenerNombreAlmacenUsuarioActual(userItem.Id);
                }


                // OBTENER CONTRASEÑA (puede estar vacía)
                string passwordFinal = txtPasswordEditar.Text.Trim();

                // Si el campo está vacío o conserva el marcador, mantener la contraseña actual
                if (string.IsNullOrEmpty(passwordFinal) || txtPasswordEditar.Text == "**********")
                {
                    // The mask check uses the untrimmed text, and a whitespace-only entry trims to
                    // empty, so it also keeps the current password.
                    passwordFinal = ObtenerPasswordActual(userItem.Id);
                }

                // Obtener privilegios
                string privilegios = ObtenerPrivilegiosComoJsonEdicion();

                // Actualizar en BD
                bool resultado = ActualizarUsuarioEnBD(userItem.Id,
                    txtNombreEditar.Text.Trim(),
                    txtUsuarioEditar.Text.Trim(),
                    passwordFinal,
                    cmbRolEditar.SelectedItem?.ToString() ?? "USUARIO",
                    privilegios,
                    idAlmacenFinal,
                    nombreAlmacenFinal);


                // On success the lists are reloaded so the new name and login appear, and the view
                // returns to tabPage1. On false, ActualizarUsuarioEnBD may already have shown its
                // own dialog before this one.
                if (resultado)
                {
                    MessageBox.Show($"✔ Usuario actualizado con éxito", "Correcto",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    RecargarUsuarios(); // 🔥 ACTUALIZA LA LISTA DE USUARIOS AUTOMÁTICAMENTE
                    // Reloading selects the first user again and loads it, replacing what was just
                    // edited in the form.
                    CargarUsuariosParaEdicion(); // Recargar lista
                    guna2TabControl1.SelectedTab = tabPage1; // Volver a la primera pestaña

                }
                else
                {
                    MessageBox.Show("❌ Error al actualizar usuario", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Catches errors from the validation lookups and the password and warehouse reads;
                // the update itself reports through its return value instead.
                MessageBox.Show($"Error: {ex.Message}");
            }
        }

        /// <summary>
        /// Returns the user's current id_almacen, or null when the row is missing or the column is
        /// NULL.
        /// </summary>
        private int? ObtenerAlmacenUsuarioActual(int idUsuario)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query = "SELECT id_almacen FROM usuarios WHERE id_usuario = @idUsuario";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@idUsuario", idUsuario);
                        object result = cmd.ExecuteScalar();
                        return (result == null || result == DBNull.Value) ? (int?)null : Convert.ToInt32(result);
                    }
                }
            }
            catch
            {
                // Sin leer el almacén no se actualiza: el llamador muestra el error
                throw;
            }
        }

        /// <summary>
        /// Returns the user's stored warehouse text. Only a missing row gives "SIN ASIGNAR"; a NULL
        /// column converts through DBNull to an empty string.
        /// </summary>
        private string ObtenerNombreAlmacenUsuarioActual(int idUsuario)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query = "SELECT almacen FROM usuarios WHERE id_usuario = @idUsuario";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@idUsuario", idUsuario);
                        object result = cmd.ExecuteScalar();
                        return result?.ToString() ?? "SIN ASIGNAR";
                    }
                }
            }
            catch
            {
                // Sin leer el almacén no se actualiza: el llamador muestra el error
                throw;
            }
        }
    }
}
