/*
 * Gives the user-accounts form its database work: adding a general administrator, reading a user's
 * stored password, checking whether a login name is already taken by someone else, turning the
 * edit-tab checkboxes into a privileges JSON string, saving an edited user, and filling both
 * warehouse combos. Every query method opens its own connection from cadenaConexion inside a using
 * block, so no connection is shared or left open between calls. Failures are handled in two ways:
 * insert, update and combo loading report the error themselves and return, while the password and
 * name-existence lookups rethrow so the edit flow's caller shows one message and stops.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Windows.Forms;
using System.Text.Json;
using ClosedXML.Excel;

namespace MeltaTor
{
    public partial class CuentasPrivilegios : BaseForm
    {

        #region Configuracion BD Y Admin General

        #region Insertar Admin General
        /// <summary>
        /// Inserts a row whose role is always ADMINISTRADOR_GENERAL and whose warehouse text is
        /// always GLOBAL, with the creation time taken from the server's NOW(). Returns true when
        /// at least one row was written; any exception is only written to debug output and turned
        /// into false, so the caller must check the result to know whether the account exists.
        /// </summary>
        private bool InsertarAdminGeneralDirecto(string nombre, string usuario, string password, string privilegios)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();

                    string query = @"
                INSERT INTO usuarios 
                    (nombre, usuario, password, rol, almacen, privilegios, fecha_creacion)
                VALUES 
                    (
                        @nombre,
                        @usuario,
                        @password,
                        'ADMINISTRADOR_GENERAL',
                        'GLOBAL',
                        @privilegios,
                        NOW()
                    )";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@nombre", nombre);
                        cmd.Parameters.AddWithValue("@usuario", usuario);
                        cmd.Parameters.AddWithValue("@password", password);
                        cmd.Parameters.AddWithValue("@privilegios", privilegios);

                        int filasAfectadas = cmd.ExecuteNonQuery();

                        System.Diagnostics.Debug.WriteLine($"✅ ADMINISTRADOR_GENERAL '{usuario}' insertado. Filas afectadas: {filasAfectadas}");
                        // ExecuteNonQuery gives the number of inserted rows, so 1 means success
                        // and 0 means nothing was stored.
                        return filasAfectadas > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // No dialog appears on this path; the only trace of the failure is the debug line
                // and the false return value.
                System.Diagnostics.Debug.WriteLine("❌ Error insertando ADMINISTRADOR_GENERAL: " + ex.Message);
                return false;
            }
        }
        #endregion

        #region Obtener Clave Actual
        /// <summary>
        /// Returns the password column for the given user as text. When no row matches,
        /// ExecuteScalar yields null and the result is an empty string; a NULL column also converts
        /// to an empty string through DBNull's ToString. Database errors propagate to
        /// ActualizarUsuario, whose catch shows them before anything is written.
        /// </summary>
        private string ObtenerPasswordActual(int idUsuario)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query = "SELECT password FROM usuarios WHERE id_usuario=@id";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", idUsuario);
                        return cmd.ExecuteScalar()?.ToString() ?? "";
                    }
                }
            }
            catch
            {
                // Sin leer la contraseña actual no se actualiza: el llamador muestra el error
                throw;
            }
        }
        #endregion

        #region Verificar Usuario existe
        /// <summary>
        /// Counts rows that share the login name but belong to a different id, so a user keeping
        /// their own name is not reported as a clash. Example: renaming user 7 to a name already
        /// held by user 3 gives a count of 1 and true; leaving user 7 with a name nobody else has
        /// gives 0 and false. Errors are logged and rethrown.
        /// </summary>
        private bool UsuarioExiste(string usuario, int idUsuarioExcluir)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query = "SELECT COUNT(*) FROM usuarios WHERE usuario = @usuario AND id_usuario != @idUsuarioExcluir";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@usuario", usuario);
                        cmd.Parameters.AddWithValue("@idUsuarioExcluir", idUsuarioExcluir);

                        // COUNT(*) always returns one row, so ExecuteScalar yields a number here
                        // and the conversion gives 0 or more.
                        int count = Convert.ToInt32(cmd.ExecuteScalar());
                        return count > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error verificando usuario: " + ex.Message);
                throw;
            }
        }
        #endregion

        #region Privilegios de Usuario
        /// <summary>
        /// Builds a PrivilegiosUsuario from the current Checked state of every edit-tab checkbox
        /// and serializes it with default options, so the JSON keys are the property names as
        /// declared. The checkboxes must already exist, which ConfigurarPanelPrivilegiosEdicion
        /// ensures; disabled boxes are still read, so an administrator role saves whatever is
        /// checked for it.
        /// </summary>
        private string ObtenerPrivilegiosComoJsonEdicion()
        {
            // Several checkbox names differ from their property: alerts map to ConfigurarCorreo,
            // reports to AccesoReportes, backups to CrearRespaldo, and the barcode box to the
            // property chkGenerarCodigo, which CargarPrivilegiosDesdeJson reads back alongside
            // GenerarCodigo.
            var privilegios = new PrivilegiosUsuario
            {
                VerProductos = chkVerProductosEditar.Checked,
                AgregarProductos = chkAgregarProductosEditar.Checked,
                EditarProductos = chkEditarProductosEditar.Checked,
                EliminarProductos = chkEliminarProductosEditar.Checked,
                VerEntradas = chkVerEntradasEditar.Checked,
                CrearEntradas = chkCrearEntradasEditar.Checked,
                EditarEntradas = chkEditarEntradasEditar.Checked,
                EliminarEntradas = chkEliminarEntradasEditar.Checked,
                chkGenerarCodigo = chkGenerarCodigoEditar.Checked,
                VerSalidas = chkVerSalidasEditar.Checked,
                CrearSalidas = chkCrearSalidasEditar.Checked,
                EditarSalidas = chkEditarSalidasEditar.Checked,
                EliminarSalidas = chkEliminarSalidasEditar.Checked,
                ConfigurarCorreo = chkEnviarAlertasEditar.Checked,
                VerHistorial = chkVerHistorialEditar.Checked,
                AccesoReportes = chkGenerarReportesEditar.Checked,
                GestionUsuarios = chkGestionUsuariosEditar.Checked,
                CrearRespaldo = chkCrearRespaldosEditar.Checked
            };

            return JsonSerializer.Serialize(privilegios);
        }
        #endregion

        #region Actualizar Usuario en BD / Almacen
        /// <summary>
        /// Overwrites name, login, password, role, privileges and warehouse for one user id and
        /// returns true when the UPDATE reports an affected row. An idAlmacen of null writes SQL
        /// NULL to id_almacen while almacen_texto is still stored, for example "GLOBAL" for a
        /// general administrator. Exceptions are shown in a dialog and turned into false.
        /// </summary>
        private bool ActualizarUsuarioEnBD(int idUsuario, string nombre, string usuario, string password,
                                          string rol, string privilegios, int? idAlmacen, string almacen_texto)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();

                    string query;

                    // Two statements are kept so that a missing warehouse is written as a literal
                    // NULL rather than through a parameter.
                    if (idAlmacen.HasValue)
                    {
                        query = @"
                    UPDATE usuarios SET 
                        nombre = @nombre,
                        usuario = @usuario,
                        password = @password,
                        rol = @rol,
                        privilegios = @privilegios,
                        id_almacen = @idAlmacen,
                        almacen = @almacen
                    WHERE id_usuario = @idUsuario";
                    }
                    else
                    {
                        query = @"
                    UPDATE usuarios SET 
                        nombre = @nombre,
                        usuario = @usuario,
                        password = @password,
                        rol = @rol,
                        privilegios = @privilegios,
                        id_almacen = NULL,
                        almacen = @almacen
                    WHERE id_usuario = @idUsuario";
                    }

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@idUsuario", idUsuario);
                        cmd.Parameters.AddWithValue("@nombre", nombre);
                        cmd.Parameters.AddWithValue("@usuario", usuario);
                        cmd.Parameters.AddWithValue("@password", password);
                        cmd.Parameters.AddWithValue("@rol", rol);
                        cmd.Parameters.AddWithValue("@privilegios", privilegios);
                        cmd.Parameters.AddWithValue("@almacen", almacen_texto);

                        // @idAlmacen only appears in the first statement, so it is added only on
                        // that path.
                        if (idAlmacen.HasValue)
                        {
                            cmd.Parameters.AddWithValue("@idAlmacen", idAlmacen.Value);
                        }

                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller sees only false, and ActualizarUsuario then shows a second, generic
                // error dialog after this one.
                MessageBox.Show($"Error al actualizar en BD: {ex.Message}");
                return false;
            }
        }
        #endregion

        #region Cargar Almacenes en combos
        /// <summary>
        /// Reads all warehouses sorted by name and binds them to the create combo and the edit
        /// combo. If the table is empty, a warning is shown and both combos keep whatever they had
        /// before.
        /// </summary>
        private void CargarAlmacenesEnCombos()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query = "SELECT id_almacen, almacen FROM almacenes ORDER BY almacen";

                    using (MySqlDataAdapter da = new MySqlDataAdapter(query, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        if (dt.Rows.Count == 0)
                        {
                            MessageBox.Show("⚠ No hay almacenes registrados. Cree uno primero.",
                                "Sin almacenes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Each combo gets its own copy of the table; binding both to one object
                        // would make them share the form's binding position, so choosing a
                        // warehouse in one would move the other.
                        cmbAlmacen.DataSource = dt.Copy();
                        cmbAlmacen.DisplayMember = "almacen";
                        cmbAlmacen.ValueMember = "id_almacen";
                        // Index -1 leaves nothing selected, so the user must choose explicitly;
                        // DropDownList keeps them from typing a name that has no id behind it.
                        cmbAlmacen.SelectedIndex = -1;
                        cmbAlmacen.DropDownStyle = ComboBoxStyle.DropDownList;

                        cmbAlmacenEditar.DataSource = dt.Copy();
                        cmbAlmacenEditar.DisplayMember = "almacen";
                        cmbAlmacenEditar.ValueMember = "id_almacen";
                        cmbAlmacenEditar.SelectedIndex = -1;
                        cmbAlmacenEditar.DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar almacenes: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Carga los almacenes
        /// <summary>
        /// Binds the same two combos as CargarAlmacenesEnCombos but orders by id, shows no warning
        /// on an empty table and leaves the drop-down style unchanged; an empty result simply
        /// leaves both combos with no items.
        /// </summary>
        private void CargarAlmacenes()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    string query = "SELECT id_almacen, almacen FROM almacenes ORDER BY id_almacen";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        cmbAlmacen.DataSource = dt.Copy();
                        cmbAlmacen.DisplayMember = "almacen";
                        cmbAlmacen.ValueMember = "id_almacen";
                        cmbAlmacen.SelectedIndex = -1;

                        cmbAlmacenEditar.DataSource = dt.Copy();
                        cmbAlmacenEditar.DisplayMember = "almacen";
                        cmbAlmacenEditar.ValueMember = "id_almacen";
                        cmbAlmacenEditar.SelectedIndex = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error cargando almacenes: " + ex.Message);
            }
        }
        #endregion
        #endregion

        #region Verificar Estructura de BD
        /// <summary>
        /// Writes the login and raw privileges JSON of the first user with a non-null privileges
        /// value to debug output, to show how the stored JSON looks; LIMIT 1 without ORDER BY
        /// leaves the choice of row to the server. Every exception is caught and only logged, so
        /// this does not interrupt the form.
        /// </summary>
        private void VerificarEstructuraPrivilegiosEnBD()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();

                    // Obtener un usuario con privilegios para verificar estructura
                    string query = "SELECT id_usuario, usuario, privilegios FROM usuarios WHERE privilegios IS NOT NULL LIMIT 1";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            System.Diagnostics.Debug.WriteLine($"📊 Estructura de privilegios en BD para {reader["usuario"]}:");
                            System.Diagnostics.Debug.WriteLine(reader["privilegios"].ToString());
                        }
                        else
                        {
                            System.Diagnostics.Debug.WriteLine("📊 No hay usuarios con privilegios en la BD");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("❌ Error verificando estructura: " + ex.Message);
            }
        }
        #endregion

        #region MÉTODO DISPOSE
        /// <summary>
        /// Disposes the designer component container only when called from Dispose() rather than a
        /// finalizer, then lets BaseForm release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
