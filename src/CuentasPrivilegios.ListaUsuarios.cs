/*
 * Loads the user accounts the signed-in user may see from MySQL into datosOriginales, binds them
 * to dgvUsuarios and styles the grid row by row. A fallback query serves databases whose usuarios
 * table has no ultima_conexion column. Passwords are copied into passwordsReales, keyed by
 * id_usuario, so AplicarFormatoPasswords can overwrite the grid cells with dots and later put the
 * real text back when mostrarPasswords is toggled. Every change of DataSource, from a reload or
 * from the live search, must be followed by AplicarFormatoColumnas, because all colouring is set
 * per cell. The file also handles deleting a user from the grid, switching tabs and building the
 * edit-user tab's controls once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace MeltaTor
{
    public partial class CuentasPrivilegios : BaseForm
    {
        /// <summary>
        /// Carga los datos de los usuarios desde la base de datos y los muestra en el DataGridView
        /// </summary>
        private void CargarDatosUsuarios()
        {
            // There are two exception paths. A MySqlException whose message mentions
            // ultima_conexion is treated as a missing column and sent to the fallback loader. Any
            // other error is only shown to the user, and the grid stays as it was.
            try
            {
                // cargandoUsuarios is true only while a load is running. The finally block clears
                // it even when the query fails or the fallback is taken.
                cargandoUsuarios = true;
                // Consulta SQL para obtener todos los usuarios
                using (MySqlConnection conexion = new MySqlConnection(cadenaConexion))
                {
                    conexion.Open();
                    // Both branches of the WHERE are driven by parameters, so one statement serves
                    // both kinds of session. Example: with @esAdminGeneral = 1 every row matches;
                    // with 0 and @idAlmacen = 3, only users of warehouse 3 whose rol is not
                    // ADMINISTRADOR_GENERAL are returned.
                    string consulta = @"
            SELECT
                id_usuario,
                nombre,
                usuario,
                password,
                rol,
                almacen,
                ultima_conexion
            FROM usuarios
            WHERE
            (
                @esAdminGeneral = 1
            )
            OR
            (
                @esAdminGeneral = 0
                AND rol <> 'ADMINISTRADOR_GENERAL'
                AND id_almacen = @idAlmacen
            )
            ORDER BY nombre";


                        using (MySqlCommand comando = new MySqlCommand(consulta, conexion))
                        {
                            // The flag is sent as 1 or 0 so it can be compared with the integer
                            // literals in the WHERE clause.
                            comando.Parameters.AddWithValue("@esAdminGeneral", Sesion.UsuarioActual.EsAdminGeneral ? 1 : 0);
                            // This is bound for every session because the statement names the
                            // parameter in both branches, even though a general administrator's
                            // result does not depend on it.
                            comando.Parameters.AddWithValue("@idAlmacen", Sesion.UsuarioActual.IdAlmacen);

                        using (MySqlDataAdapter adaptador = new MySqlDataAdapter(comando))
                        {
                            // A fresh table is created on each load, so rows from an earlier load
                            // or from a filtered copy never mix with the new ones.
                            datosOriginales = new DataTable();
                            // The table's column names come from the SELECT list. Those are the
                            // names the hand-built grid columns use as DataPropertyName and the
                            // names the loops below index by.
                            adaptador.Fill(datosOriginales);

                            // Forzar que columnas sean string y evitar DBNull
                            foreach (DataRow row in datosOriginales.Rows)
                            {
                                // Nulls become empty strings so the later ToString, ToLower and
                                // Contains calls in the filter and formatting code always get
                                // text.
                                if (row["nombre"] == DBNull.Value) row["nombre"] = "";
                                if (row["usuario"] == DBNull.Value) row["usuario"] = "";
                                if (row["password"] == DBNull.Value) row["password"] = "";
                                if (row["rol"] == DBNull.Value) row["rol"] = "";
                                // A null or blank warehouse is shown as GLOBAL, so users with no
                                // warehouse can still be found by searching for global.
                                if (row["almacen"] == DBNull.Value || string.IsNullOrWhiteSpace(row["almacen"].ToString()))
                                    row["almacen"] = "GLOBAL";
                            }

                            // Guardar passwords reales en un diccionario
                            passwordsReales.Clear();
                            // This second pass runs after null passwords were replaced, so every
                            // id maps to a non-null string. The dictionary was cleared just
                            // before, so ids from an earlier load do not linger, and a repeated id
                            // keeps only its last value.
                            foreach (DataRow row in datosOriginales.Rows)
                            {
                                int idUsuario = Convert.ToInt32(row["id_usuario"]);
                                string password = row["password"]?.ToString() ?? "";
                                passwordsReales[idUsuario] = password;
                            }

                            // Configurar el DataGridView y datos
                            ConfigurarDataGridView();
                            // ConfigurarDataGridView must run first. It clears the columns and
                            // turns off auto-generation, so this binding fills only the hand-built
                            // columns.
                            dgvUsuarios.DataSource = datosOriginales;
                            // Formatting runs after binding because it walks the grid rows, which
                            // exist only once the data source is set. This call also masks the
                            // passwords.
                            AplicarFormatoColumnas();

                            // The count covers the whole loaded table, before any search text is
                            // applied.
                            MostrarConteoUsuarios(datosOriginales.Rows.Count);
                        }
                    }
                }
            }
            catch (MySqlException ex) when (ex.Message.Contains("ultima_conexion"))
            {
                // Si la columna no existe, usar consulta sin ultima_conexion
                CargarDatosUsuariosSinUltimaConexion();
            }
            catch (Exception ex)
            {
                // Any failure not about ultima_conexion ends here, including connection errors,
                // and the grid keeps its previous contents.
                MessageBox.Show($"Error al cargar los usuarios: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cargandoUsuarios = false;
            }
        }

        /// <summary>
        /// Método alternativo si la columna ultima_conexion no existe
        /// </summary>
        private void CargarDatosUsuariosSinUltimaConexion()
        {
            // This repeats the load of CargarDatosUsuarios without reading ultima_conexion. It is
            // called from that method's filtered catch, and its own errors are shown rather than
            // retried.
            try
            {
                cargandoUsuarios = true;
                using (MySqlConnection conexion = new MySqlConnection(cadenaConexion))
                {
                    conexion.Open();
                    // The visibility rule is the same as in the main query: a general
                    // administrator sees everyone, and anyone else sees the users of their own
                    // id_almacen who are not general administrators. The parameter is spelled
                    // @isAdminGeneral here, so the AddWithValue call below must use that exact
                    // name.
                    string consulta = @"
                SELECT 
                    id_usuario,
                    nombre,
                    usuario,
                    password,
                    rol,
                    almacen
                FROM usuarios
                WHERE 
                    (@isAdminGeneral = 1)
                    OR
                    (rol <> 'ADMINISTRADOR_GENERAL' AND id_almacen = @idAlmacen)
                ORDER BY nombre";

                    using (MySqlCommand comando = new MySqlCommand(consulta, conexion))
                    {
                        comando.Parameters.AddWithValue("@isAdminGeneral", Sesion.UsuarioActual.EsAdminGeneral ? 1 : 0);
                        comando.Parameters.AddWithValue("@idAlmacen", Sesion.UsuarioActual.IdAlmacen);

                        using (MySqlDataAdapter adaptador = new MySqlDataAdapter(comando))
                        {
                            datosOriginales = new DataTable();
                            adaptador.Fill(datosOriginales);

                            foreach (DataRow row in datosOriginales.Rows)
                            {
                                if (row["nombre"] == DBNull.Value) row["nombre"] = "";
                                if (row["usuario"] == DBNull.Value) row["usuario"] = "";
                                if (row["password"] == DBNull.Value) row["password"] = "";
                                if (row["rol"] == DBNull.Value) row["rol"] = "";
                                // Here only a null warehouse becomes GLOBAL; a blank but non-null
                                // value is kept as it is.
                                if (row["almacen"] == DBNull.Value) row["almacen"] = "GLOBAL";
                            }

                            // Guardar passwords reales en un diccionario
                            passwordsReales.Clear();
                            // Null passwords were already replaced with empty strings above, so
                            // ToString always has a value to convert.
                            foreach (DataRow row in datosOriginales.Rows)
                                passwordsReales[Convert.ToInt32(row["id_usuario"])] = row["password"].ToString();

                            // The column is added so the grid column whose DataPropertyName is
                            // ultima_conexion still has data to bind to.
                            if (!datosOriginales.Columns.Contains("ultima_conexion"))
                                datosOriginales.Columns.Add("ultima_conexion", typeof(string));

                            // Every row gets the literal No registrada, which
                            // AplicarFormatoColumnas recognises and draws in grey italics.
                            foreach (DataRow row in datosOriginales.Rows)
                                row["ultima_conexion"] = "No registrada";

                            // This uses the same order as the main loader: rebuild the columns,
                            // bind, format, then show the count.
                            ConfigurarDataGridView();
                            dgvUsuarios.DataSource = datosOriginales;
                            AplicarFormatoColumnas();
                            MostrarConteoUsuarios(datosOriginales.Rows.Count);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al cargar los usuarios: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cargandoUsuarios = false;
            }
        }

        /// <summary>
        /// Configura el DataGridView con las columnas necesarias
        /// </summary>
        private void ConfigurarDataGridView()
        {
            // Columns are rebuilt on every load, so widths or styles changed at runtime are reset
            // each time.
            dgvUsuarios.Columns.Clear();
            // Without this, binding a DataTable would add a second, generated set of columns next
            // to the hand-built ones.
            dgvUsuarios.AutoGenerateColumns = false;

            // Columna ID (oculta)
            DataGridViewTextBoxColumn colId = new DataGridViewTextBoxColumn
            {
                Name = "id_usuario",
                HeaderText = "ID",
                DataPropertyName = "id_usuario",
                Visible = false
            };

            // Columna NOMBRE
            DataGridViewTextBoxColumn colNombre = new DataGridViewTextBoxColumn
            {
                Name = "nombre",
                HeaderText = "👤 Nombre Completo",
                DataPropertyName = "nombre",
                Width = 180
            };

            // Columna USUARIO
            DataGridViewTextBoxColumn colUsuario = new DataGridViewTextBoxColumn
            {
                Name = "usuario",
                HeaderText = "📝 Usuario",
                DataPropertyName = "usuario",
                Width = 120
            };

            // Columna PASSWORD
            DataGridViewTextBoxColumn colPassword = new DataGridViewTextBoxColumn
            {
                Name = "password",
                HeaderText = "🔒 Contraseña",
                DataPropertyName = "password",
                Width = 120,
                DefaultCellStyle = new DataGridViewCellStyle
                {
                    Font = new Font("Segoe UI", 9F, FontStyle.Italic),
                    ForeColor = Color.Gray
                }
            };

            // Columna ROL
            DataGridViewTextBoxColumn colRol = new DataGridViewTextBoxColumn
            {
                Name = "rol",
                HeaderText = "🎯 Rol",
                DataPropertyName = "rol",
                Width = 130
            };

            // Columna ALMACÉN
            DataGridViewTextBoxColumn colAlmacen = new DataGridViewTextBoxColumn
            {
                Name = "almacen",
                HeaderText = "🏪 Almacén",
                DataPropertyName = "almacen",
                Width = 120
            };

            // Columna ÚLTIMA CONEXIÓN
            DataGridViewTextBoxColumn colUltimaConexion = new DataGridViewTextBoxColumn
            {
                Name = "ultima_conexion",
                HeaderText = "🕐 Última Conexión",
                DataPropertyName = "ultima_conexion",
                Width = 150,
                DefaultCellStyle = new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    Font = new Font("Segoe UI", 8.5F, FontStyle.Regular)
                }
            };

            // Agregar todas las columnas de datos
            dgvUsuarios.Columns.AddRange(new DataGridViewColumn[]
            {
        colId, colNombre, colUsuario, colPassword, colRol, colAlmacen, colUltimaConexion
            });

            // Columna de acciones (Eliminar)
            if (!dgvUsuarios.Columns.Contains("Eliminar"))
            {
                // The image column has no DataPropertyName, so it stays unbound and every row
                // shows the same icon. dgvUsuarios_CellClick recognises this column by its Name,
                // Eliminar.
                DataGridViewImageColumn colEliminar = new DataGridViewImageColumn();
                colEliminar.Name = "Eliminar";
                colEliminar.HeaderText = "🗑";
                colEliminar.Width = 60;
                colEliminar.ImageLayout = DataGridViewImageCellLayout.Zoom;
                colEliminar.ToolTipText = "Eliminar Usuario";
                colEliminar.Image = Properties.Resources.eliminar;
                dgvUsuarios.Columns.Add(colEliminar);
            }
        }

        /// <summary>
        /// Fills both role combos. Either may still be null here, because cmbRolEditar is created
        /// in ConfigurarTabEditarUsuarios.
        /// </summary>
        private void ConfigurarCombosRol()
        {
            // These base roles are offered in every session. ADMINISTRADOR_GENERAL is appended
            // below only for a general administrator, so any other user cannot pick it from these
            // combos.
            string[] roles = { "USUARIO", "ADMINISTRADOR" };

            if (cmbRol != null)
            {
                cmbRol.Items.Clear();
                cmbRol.Items.AddRange(roles);

                if (Sesion.UsuarioActual != null && Sesion.UsuarioActual.EsAdminGeneral)
                {
                    cmbRol.Items.Add("ADMINISTRADOR_GENERAL");
                }

                // After Items.Clear the selected index is -1, so this selects USUARIO, the first
                // role.
                if (cmbRol.Items.Count > 0 && cmbRol.SelectedIndex < 0)
                    cmbRol.SelectedIndex = 0;
            }

            if (cmbRolEditar != null)
            {
                cmbRolEditar.Items.Clear();
                cmbRolEditar.Items.AddRange(roles);

                if (Sesion.UsuarioActual != null && Sesion.UsuarioActual.EsAdminGeneral)
                {
                    cmbRolEditar.Items.Add("ADMINISTRADOR_GENERAL");
                }

                if (cmbRolEditar.Items.Count > 0 && cmbRolEditar.SelectedIndex < 0)
                    cmbRolEditar.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Aplica formato visual a las columnas (colores, negritas, etc.)
        /// </summary>
        private void AplicarFormatoColumnas()
        {
            // Formato de contraseñas (ocultar/mostrar)
            AplicarFormatoPasswords();

            // Formato columna Rol
            if (dgvUsuarios.Columns["rol"] != null)
            {
                // Color y negrita según rol
                dgvUsuarios.Columns["rol"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // Each row gets its own style object because the colour depends on that row's
                // role, which a column-wide default cannot do.
                foreach (DataGridViewRow row in dgvUsuarios.Rows)
                {
                    if (!row.IsNewRow && row.Cells["rol"].Value != null)
                    {
                        // ToUpper makes the checks below case-insensitive, and their order
                        // matters. ADMINISTRADOR and ADMINISTRADOR_GENERAL both contain ADMIN, so
                        // they turn red before the other tests run. SUPERVISOR turns yellow,
                        // USUARIO turns green, and anything else, including an empty role, turns
                        // blue.
                        string rol = row.Cells["rol"].Value.ToString().ToUpper();
                        var style = new DataGridViewCellStyle
                        {
                            Font = new Font("Segoe UI", 9F, FontStyle.Bold),
                            Alignment = DataGridViewContentAlignment.MiddleCenter
                        };

                        // Color según rol
                        if (rol.Contains("ADMIN"))
                        {
                            style.ForeColor = Color.FromArgb(220, 53, 69); // Rojo
                        }
                        else if (rol.Contains("SUPERVISOR") || rol.Contains("SUPER"))
                        {
                            style.ForeColor = Color.FromArgb(255, 193, 7); // Amarillo
                        }
                        else if (rol.Contains("USER") || rol.Contains("USUARIO"))
                        {
                            style.ForeColor = Color.FromArgb(40, 167, 69); // Verde
                        }
                        else
                        {
                            style.ForeColor = Color.FromArgb(0, 123, 255); // Azul
                        }

                        row.Cells["rol"].Style = style;
                    }
                }
            }

            // Formato columna Almacén
            if (dgvUsuarios.Columns["almacen"] != null)
            {
                // The warehouse column only gets centred text; its rows are not coloured.
                dgvUsuarios.Columns["almacen"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }

            // Formato columna Última Conexión
            if (dgvUsuarios.Columns["ultima_conexion"] != null)
            {
                foreach (DataGridViewRow row in dgvUsuarios.Rows)
                {
                    // A DBNull date is not null, so it passes this check. Its ToString gives an
                    // empty string, which the test below treats the same as No registrada.
                    if (!row.IsNewRow && row.Cells["ultima_conexion"].Value != null)
                    {
                        string ultimaConexion = row.Cells["ultima_conexion"].Value.ToString();
                        var style = new DataGridViewCellStyle
                        {
                            Alignment = DataGridViewContentAlignment.MiddleCenter,
                            Font = new Font("Segoe UI", 8.5F, FontStyle.Regular)
                        };

                        // Color para "No registrada"
                        if (ultimaConexion == "No registrada" || string.IsNullOrEmpty(ultimaConexion))
                        {
                            // Grey italics mark a user with no recorded connection; a real date
                            // gets plain grey-blue text instead.
                            style.ForeColor = Color.Gray;
                            style.Font = new Font("Segoe UI", 8.5F, FontStyle.Italic);
                        }
                        else
                        {
                            // Color normal para fechas
                            style.ForeColor = Color.FromArgb(108, 117, 125);
                        }

                        row.Cells["ultima_conexion"].Style = style;
                    }
                }
            }

            // Colores alternados para filas
            dgvUsuarios.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(245, 245, 245);
        }
        /// <summary>
        /// Aplica formato especial a las contraseñas (ocultar/mostrar)
        /// </summary>
        private void AplicarFormatoPasswords()
        {
            // Each row is matched through its hidden id_usuario cell, not its position. That gives
            // the right password on the full table and on a filtered copy alike.
            if (dgvUsuarios.Columns["password"] != null)
            {
                foreach (DataGridViewRow row in dgvUsuarios.Rows)
                {
                    if (!row.IsNewRow && row.Cells["id_usuario"].Value != null)
                    {
                        try
                        {
                            int idUsuario = Convert.ToInt32(row.Cells["id_usuario"].Value);

                            // When shown, the real password is written back into the cell in
                            // green. Because the cell text itself is replaced when masked,
                            // passwordsReales is the only place the original survives while it is
                            // hidden.
                            if (mostrarPasswords && passwordsReales.ContainsKey(idUsuario))
                            {
                                // Mostrar contraseña real
                                row.Cells["password"].Value = passwordsReales[idUsuario];
                                row.Cells["password"].Style = new DataGridViewCellStyle
                                {
                                    Font = new Font("Segoe UI", 9F, FontStyle.Regular),
                                    ForeColor = Color.FromArgb(40, 167, 69) // Verde para contraseña visible
                                };
                            }
                            else
                            {
                                // Ocultar contraseña (mostrar puntos)
                                if (passwordsReales.ContainsKey(idUsuario) && !string.IsNullOrEmpty(passwordsReales[idUsuario]))
                                {
                                    // Every non-empty password becomes exactly eight dots, so all
                                    // masked passwords look the same length. An empty password is
                                    // left untouched and shows as an empty cell.
                                    row.Cells["password"].Value = new string('•', 8); // 8 puntos
                                    row.Cells["password"].Style = new DataGridViewCellStyle
                                    {
                                        Font = new Font("Segoe UI", 9F, FontStyle.Italic),
                                        ForeColor = Color.Gray
                                    };
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A row whose id cannot be converted is skipped and only logged to
                            // debug output; the remaining rows are still processed.
                            System.Diagnostics.Debug.WriteLine($"Error aplicando formato password: {ex.Message}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maneja el clic en las celdas del DataGridView
        /// </summary>
        private void dgvUsuarios_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header was clicked, which is ignored.
            if (e.RowIndex < 0) return;

            // Si se hizo clic en el botón de eliminar
            if (dgvUsuarios.Columns[e.ColumnIndex].Name == "Eliminar")
            {
                // The id and name are read from the clicked row before the confirmation, so the
                // dialog names the user who will be deleted.
                int id = Convert.ToInt32(dgvUsuarios.Rows[e.RowIndex].Cells["id_usuario"].Value);
                string nombre = dgvUsuarios.Rows[e.RowIndex].Cells["nombre"].Value.ToString();

                if (MessageBox.Show($"¿Eliminar al usuario '{nombre}'?", "Confirmar eliminación",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    EliminarUsuario(id);
                }
            }
        }

        /// <summary>
        /// Elimina un usuario de la base de datos
        /// </summary>
        private void EliminarUsuario(int id)
        {
            // The self-deletion check runs before any connection is opened.
            try
            {
                // Evitar que un usuario se elimine a sí mismo
                if (id == Sesion.UsuarioActual.IdUsuario)
                {
                    MessageBox.Show("No puedes eliminar tu propio usuario.", "Acción no permitida",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                using (MySqlConnection conexion = new MySqlConnection(cadenaConexion))
                {
                    conexion.Open();
                    string consulta = "DELETE FROM usuarios WHERE id_usuario = @id";

                    using (MySqlCommand comando = new MySqlCommand(consulta, conexion))
                    {
                        comando.Parameters.AddWithValue("@id", id);

                        // ExecuteNonQuery returns the number of rows deleted. A value of 0 means
                        // no row had that id, for example when it was already removed.
                        int filasAfectadas = comando.ExecuteNonQuery();

                        // On success the whole list is reloaded from the database and the grid is
                        // rebound to the full table.
                        if (filasAfectadas > 0)
                        {
                            MessageBox.Show("✔ Usuario eliminado correctamente", "Éxito",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // Recargar la lista
                            CargarDatosUsuarios();
                        }
                        else
                        {
                            MessageBox.Show("No se pudo eliminar el usuario.", "Aviso",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Database errors are reported without reloading, so the grid still shows the
                // user.
                MessageBox.Show($"Error eliminando usuario: {ex.Message}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Muestra el conteo de usuarios en el título
        /// </summary>
        private void MostrarConteoUsuarios(int totalUsuarios)
        {
            // Example: with 12 rows shown, the title reads Lista de Usuarios (12 registros).
            lblTituloUsuarios.Text = $"Lista de Usuarios ({totalUsuarios} registros)";
        }

        /// <summary>
        /// Maneja el cambio de texto en el buscador
        /// </summary>
        private void txtBuscarUsuarios_TextChanged(object sender, EventArgs e)
        {
            // The search runs again on every change of the text.
            FiltrarUsuarios();
        }

        /// <summary>
        /// Filtra los usuarios en tiempo real según el texto de búsqueda
        /// </summary>
        private void FiltrarUsuarios()
        {
            if (datosOriginales != null)
            {
                // The text is trimmed and lower-cased once, so the match below is
                // case-insensitive. Typing " Adm " matches a rol of ADMINISTRADOR.
                string textoBusqueda = txtBuscarUsuarios.Text.Trim().ToLower();

                // Empty text rebinds the original table itself. Otherwise only nombre, usuario,
                // rol and almacen are searched, as substrings; passwords never take part in the
                // match.
                if (string.IsNullOrEmpty(textoBusqueda))
                {
                    // Mostrar todos los datos si no hay texto
                    dgvUsuarios.DataSource = datosOriginales;
                }
                else
                {
                    // Filtrar datos según el texto
                    var datosFiltrados = datosOriginales.AsEnumerable()
                        .Where(row =>
                            row["nombre"].ToString().ToLower().Contains(textoBusqueda) ||
                            row["usuario"].ToString().ToLower().Contains(textoBusqueda) ||
                            row["rol"].ToString().ToLower().Contains(textoBusqueda) ||
                            row["almacen"].ToString().ToLower().Contains(textoBusqueda)
                        );

                    // CopyToDataTable throws on an empty sequence. When nothing matches, a Clone
                    // of the table is bound instead, which has the same columns and no rows.
                    if (datosFiltrados.Any())
                    {
                        // The filtered result is a separate table, so masking its password cells
                        // does not touch datosOriginales, which stays the source for the next
                        // search.
                        DataTable tablaFiltrada = datosFiltrados.CopyToDataTable();
                        dgvUsuarios.DataSource = tablaFiltrada;
                    }
                    else
                    {
                        // Mostrar tabla vacía si no hay resultados
                        dgvUsuarios.DataSource = datosOriginales.Clone(); // Tabla vacía con misma estructura
                    }
                }

                AplicarFormatoColumnas();
                // The cast holds because every branch above binds a DataTable. The count is of the
                // rows now shown, so a search with no matches reports 0.
                MostrarConteoUsuarios(((DataTable)dgvUsuarios.DataSource).Rows.Count);
            }
        }

        /// <summary>
        /// Only the password cells are restyled here, since the rest of the formatting does not
        /// depend on mostrarPasswords.
        /// </summary>
        private void btnMostrarPassword_Click(object sender, EventArgs e)
        {
            // The flag is flipped first because AplicarFormatoPasswords reads it at the end of
            // this handler.
            mostrarPasswords = !mostrarPasswords;

            // The button shows what the next click will do: red Ocultar while passwords are
            // visible, teal Mostrar while they are hidden.
            if (mostrarPasswords)
            {
                btnMostrarPassword.Text = "🔒 Ocultar";
                btnMostrarPassword.FillColor = Color.FromArgb(220, 53, 69);
                btnMostrarPassword.ForeColor = Color.White;

                // Mostrar mensaje
                ToolTip toolTip = new ToolTip();
                toolTip.SetToolTip(btnMostrarPassword, "Las contraseñas están visibles. Click para ocultar.");
            }
            else
            {
                btnMostrarPassword.Text = "👁️ Mostrar";
                btnMostrarPassword.FillColor = Color.FromArgb(0, 150, 136);
                btnMostrarPassword.ForeColor = Color.White;

                // Mostrar mensaje
                ToolTip toolTip = new ToolTip();
                toolTip.SetToolTip(btnMostrarPassword, "Las contraseñas están ocultas. Click para mostrar.");
            }

            // Reaplicar formato con el nuevo estado
            AplicarFormatoPasswords();
        }

        private void guna2PictureBox1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void guna2TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returning to the list tab always starts with passwords hidden. The flag is cleared
            // before the reload so the new rows are masked as they are formatted.
            if (guna2TabControl1.SelectedTab == tabPage1)
            {
                mostrarPasswords = false;
                CargarDatosUsuarios();
                // The search box is emptied after the reload so the rows and count shown belong to
                // the full list.
                txtBuscarUsuarios.Clear();
                LimpiarSiEsNecesario();
                // The button is reset directly to its hidden look rather than through
                // btnMostrarPassword_Click, which would flip the flag back.
                btnMostrarPassword.Text = "👁️ Mostrar";
                btnMostrarPassword.FillColor = Color.FromArgb(0, 150, 136);
            }
            else if (guna2TabControl1.SelectedTab == tabPage3) // Pestaña de Editar Usuario
            {
                // Each visit to the edit tab reloads the users, so deletions made on the list tab
                // are reflected there.
                System.Diagnostics.Debug.WriteLine("📌 TabPage3 seleccionado - Recargando usuarios para edición...");

                // Recargar usuarios desde la base de datos
                CargarUsuariosParaEdicion();

                // Verificar privilegios en BD
                VerificarEstructuraPrivilegiosEnBD();
            }
        }

        /// <summary>
        /// Public entry point that repeats the list-tab reset: passwords hidden before reloading,
        /// search cleared, button restored. Unlike the tab handler, it does not call
        /// LimpiarSiEsNecesario.
        /// </summary>
        public void RecargarUsuarios()
        {
            mostrarPasswords = false;
            CargarDatosUsuarios();
            txtBuscarUsuarios.Clear();
            btnMostrarPassword.Text = "👁️ Mostrar";
            btnMostrarPassword.FillColor = Color.FromArgb(0, 150, 136);
        }
        /*ESTO ES PARA LA PESTAÑA DE EDITAR USUARIO */
        private void ConfigurarTabEditarUsuarios()
        {
            // The edit tab is built entirely in code, into pnlEditarUsuario.
            try
            {
                // Evitar duplicar controles si se reconfigura
                if (pnlEditarUsuario.Controls.Count > 0)
                    return;

                // The panel is placed on tabPage3 before it is filled. Once it holds controls, the
                // guard above makes any later call return at once, so the fields are never created
                // twice.
                tabPage3.Controls.Add(pnlEditarUsuario);

                // Título
                lblTituloEditar = new Label();
                lblTituloEditar.Text = "Editar Usuario";
                lblTituloEditar.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
                lblTituloEditar.ForeColor = Color.FromArgb(255, 193, 7); // Color amarillo
                lblTituloEditar.Location = new Point(20, 20);
                lblTituloEditar.Size = new Size(250, 30);
                pnlEditarUsuario.Controls.Add(lblTituloEditar);


                // 1. Seleccionar Usuario a Editar
                Label lblSeleccionarUsuario = new Label
                {
                    Text = "Seleccionar Usuario:",
                    Location = new Point(30, 70),
                    Size = new Size(150, 20),
                    Font = new Font("Segoe UI", 9F, FontStyle.Bold)
                };

                // Layout rule: labels sit at x 30, stepping 75 pixels down from y 70, and each
                // field sits 25 pixels under its label, 390 wide and 35 high.
                cmbUsuariosEditar = new Guna2ComboBox();
                cmbUsuariosEditar.Location = new Point(30, 95);
                cmbUsuariosEditar.Size = new Size(390, 35);
                cmbUsuariosEditar.BorderRadius = 10;
                // DropDownList lets a user only be picked from the list, never typed.
                cmbUsuariosEditar.DropDownStyle = ComboBoxStyle.DropDownList;
                EstilosUI.AplicarEstiloComboBox(cmbUsuariosEditar);

                pnlEditarUsuario.Controls.Add(lblSeleccionarUsuario);
                pnlEditarUsuario.Controls.Add(cmbUsuariosEditar);

                // 2. Nombre Completo
                Label lblNombreEditar = new Label
                {
                    Text = "Nombre Completo:",
                    Location = new Point(30, 145),
                    Size = new Size(150, 20),
                    Font = new Font("Segoe UI", 9F, FontStyle.Bold)
                };

                txtNombreEditar = new Guna2TextBox();
                txtNombreEditar.Location = new Point(30, 170);
                txtNombreEditar.Size = new Size(390, 35);
                txtNombreEditar.PlaceholderText = "Ingrese el nombre completo";
                txtNombreEditar.BorderRadius = 10;
                EstilosUI.AplicarEstiloTextBox(txtNombreEditar);

                pnlEditarUsuario.Controls.Add(lblNombreEditar);
                pnlEditarUsuario.Controls.Add(txtNombreEditar);

                // 3. Usuario
                Label lblUsuarioEditar = new Label
                {
                    Text = "Usuario:",
                    Location = new Point(30, 220),
                    Size = new Size(150, 20),
                    Font = new Font("Segoe UI", 9F, FontStyle.Bold)
                };

                txtUsuarioEditar = new Guna2TextBox();
                txtUsuarioEditar.Location = new Point(30, 245);
                txtUsuarioEditar.Size = new Size(390, 35);
                txtUsuarioEditar.PlaceholderText = "Nombre de usuario";
                txtUsuarioEditar.BorderRadius = 10;
                EstilosUI.AplicarEstiloTextBox(txtUsuarioEditar);

                pnlEditarUsuario.Controls.Add(lblUsuarioEditar);
                pnlEditarUsuario.Controls.Add(txtUsuarioEditar);

                // 4. Contraseña
                Label lblPasswordEditar = new Label
                {
                    Text = "Contraseña:",
                    Location = new Point(30, 295),
                    Size = new Size(150, 20),
                    Font = new Font("Segoe UI", 9F, FontStyle.Bold)
                };

                txtPasswordEditar = new Guna2TextBox();
                txtPasswordEditar.Location = new Point(30, 320);
                txtPasswordEditar.Size = new Size(390, 35);
                txtPasswordEditar.PlaceholderText = "Dejar vacío para mantener actual";
                txtPasswordEditar.BorderRadius = 10;
                // The typed password is masked. The placeholder tells the user that leaving the
                // field empty keeps the current password.
                txtPasswordEditar.UseSystemPasswordChar = true;
                EstilosUI.AplicarEstiloTextBoxPassword(txtPasswordEditar);

                pnlEditarUsuario.Controls.Add(lblPasswordEditar);
                pnlEditarUsuario.Controls.Add(txtPasswordEditar);

                // 5. Rol
                Label lblRolEditar = new Label
                {
                    Text = "Rol:",
                    Location = new Point(30, 370),
                    Size = new Size(150, 20),
                    Font = new Font("Segoe UI", 9F, FontStyle.Bold)
                };

                // The new role combo starts with no items; ConfigurarCombosRol fills it once it
                // exists, which is why that method checks for null.
                cmbRolEditar = new Guna2ComboBox();
                cmbRolEditar.Location = new Point(30, 395);
                cmbRolEditar.Size = new Size(390, 35);
                cmbRolEditar.BorderRadius = 10;
                cmbRolEditar.SelectedIndexChanged += cmbRolEditar_SelectedIndexChanged;
                EstilosUI.AplicarEstiloComboBox(cmbRolEditar);

                pnlEditarUsuario.Controls.Add(lblRolEditar);
                pnlEditarUsuario.Controls.Add(cmbRolEditar);



                // Botón Actualizar
                btnActualizarUsuario = new Guna2Button();
                // The button sits at y 530, leaving the space from 430 to 530 below the role field
                // free.
                btnActualizarUsuario.Location = new Point(30, 530);
                btnActualizarUsuario.Size = new Size(390, 40);
                btnActualizarUsuario.Text = "💾 Actualizar Usuario";
                btnActualizarUsuario.BorderRadius = 10;
                btnActualizarUsuario.FillColor = Color.FromArgb(255, 193, 7);
                btnActualizarUsuario.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
                btnActualizarUsuario.ForeColor = Color.White;
                btnActualizarUsuario.Click += btnActualizarUsuario_Click;

                pnlEditarUsuario.Controls.Add(btnActualizarUsuario);

                // ===============================
                // Panel Privilegios (Edición)
                // ===============================
                ConfigurarPanelPrivilegiosEdicion();
                // The message is logged only after every field and the privileges panel exist.
                // VerificarControlesEdicion and CargarUsuariosParaEdicion then run against the
                // finished panel.
                System.Diagnostics.Debug.WriteLine("✅ Todos los controles de edición creados");

                // Verificar visibilidad
                VerificarControlesEdicion();

                // Cargar usuarios
                CargarUsuariosParaEdicion();
            }
            catch (Exception ex)
            {
                // Any failure while building is shown in a dialog, and controls added before the
                // failure stay on the panel.
                MessageBox.Show($"Error configurando pestaña editar usuarios: {ex.Message}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
