/*
 * Creates user accounts from a Windows Forms screen and stores them as rows in the MySQL
 * `usuarios` table, with permissions saved as a JSON object of true/false flags. The constructor
 * wires the event handlers, applies default checkbox states and loads the grid and combos. OnShown
 * then shows the warehouse combos only to a general administrator. A create click is debounced,
 * and then CrearNuevoUsuario validates the fields, rejects duplicates through UsuarioExiste and
 * picks a warehouse from the logged-in user's role. It then serializes the checkboxes with
 * ObtenerPrivilegiosComoJson and inserts the row. The creation checkboxes are state shared by the
 * role handler, which overwrites them, and the serializer, which reads them, so a role change
 * discards manual ticks.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Data.Common;
using Guna.UI2.WinForms;
using System.Text.Json;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace MeltaTor
{
    /// <summary>
    /// Formulario para gestionar cuentas de usuario y sus privilegios
    /// CON SISTEMA COMPLETO DE ROLES DE 3 NIVELES
    /// </summary>
    public partial class CuentasPrivilegios : BaseForm
    {
        // ========== VARIABLES DE CONTROL ==========

        private DataTable datosOriginales;

        // Controles del formulario
        private Guna2TabControl guna2TabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private Panel panel1;
        private Guna2PictureBox guna2PictureBox1;
        private Label lblTituloUsuarios;
        private Guna2TextBox txtBuscarUsuarios;
        private Guna2DataGridView dgvUsuarios;
        private Guna2Button btnMostrarPassword;
        private Label label1;
        private Guna2PictureBox guna2PictureBox2;
        private Guna2Panel pnlCrearUsuario;
        private Guna2TextBox txtPassword;
        private Guna2Button btnCrearUsuario;
        private Guna2Panel pnlPrivilegios;
        private CheckBox chkVerProductos;
        private CheckBox chkAgregarProductos;
        private CheckBox chkEditarProductos;
        private CheckBox chkEliminarProductos;
        private CheckBox chkVerEntradas;
        private CheckBox chkCrearEntradas;
        private CheckBox chkEditarEntradas;
        private CheckBox chkEliminarEntradas;
        private CheckBox chkVerSalidas;
        private CheckBox chkCrearSalidas;
        private CheckBox chkEditarSalidas;
        private CheckBox chkEliminarSalidas;
        private CheckBox chkEnviarAlertas;
        private CheckBox chkGenerarReportes;
        private CheckBox chkGestionUsuarios;
        private Label lblTituloCrear;
        private Label lblTituloPrivilegios;
        private Label lblSeccionProductos;
        private Label lblSeccionEntradas;
        private Label lblSeccionSalidas;
        private Label lblSeccionGenerales;
        private CheckBox chkGenerarCodigo;
        private CheckBox chkVerHistorial;
        private Guna2ComboBox cmbRol;
        private Guna2TextBox txtUsuario;
        private Guna2TextBox txtNombre;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Guna2Panel pnlEditarUsuario;
        private Guna2Panel pnlPrivilegiosEditar;
        private Label lblTituloEditar;
        private Label lblTituloPrivilegiosEditar;
        private Guna2ComboBox cmbUsuariosEditar;
        private Guna2TextBox txtNombreEditar;
        private Guna2TextBox txtUsuarioEditar;
        private Guna2TextBox txtPasswordEditar;
        private Guna2ComboBox cmbRolEditar;
        private Guna2Button btnActualizarUsuario;
        private CheckBox chkVerProductosEditar;
        private CheckBox chkAgregarProductosEditar;
        private CheckBox chkEditarProductosEditar;
        private CheckBox chkEliminarProductosEditar;
        private CheckBox chkVerEntradasEditar;
        private CheckBox chkCrearEntradasEditar;
        private CheckBox chkEditarEntradasEditar;
        private CheckBox chkEliminarEntradasEditar;
        private CheckBox chkGenerarCodigoEditar;
        private CheckBox chkVerSalidasEditar;
        private CheckBox chkCrearSalidasEditar;
        private CheckBox chkEditarSalidasEditar;
        private CheckBox chkEliminarSalidasEditar;
        private CheckBox chkEnviarAlertasEditar;
        private CheckBox chkVerHistorialEditar;
        private CheckBox chkGenerarReportesEditar;
        private CheckBox chkGestionUsuariosEditar;
        private CheckBox chkCrearRespaldosEditar;
        private CheckBox chkCrearRespaldos;
        private Guna2ComboBox cmbAlmacen;
        private Guna2ComboBox cmbAlmacenEditar;
        private Guna2Button btnMostrarPasswordEditar;
        private Guna2Button btnMostrarPasswordCrear;

        /// <summary>
        /// Read once when the form is built; every database method opens and disposes its own
        /// connection with this string.
        /// </summary>
        private string cadenaConexion = ConexionHelper.ObtenerCadenaConexion();
        private Dictionary<int, string> passwordsReales = new Dictionary<int, string>();
        private bool mostrarPasswords = false;

        // Control de estado
        private bool limpiandoFormulario = false;
        /// <summary>
        /// Consumed by LimpiarSiEsNecesario, which clears the fields only while the first tab is
        /// selected and then resets this flag.
        /// </summary>
        private bool limpiarDespuesDeCrear = false;
        private bool cargandoUsuarios = false;
        /// <summary>
        /// bloqueandoClick and ultimoClick together debounce the create button: the flag covers the
        /// time a creation is in progress plus a 3 second cool-down, and the timestamp rejects
        /// clicks less than 2 seconds apart.
        /// </summary>
        private bool bloqueandoClick = false;
        private DateTime ultimoClick = DateTime.MinValue;
        private bool cargandoUsuariosEdicion = false;

        private System.ComponentModel.IContainer components = null;

        // ========== PROPIEDADES ==========


        // Propiedad estática que devuelve el usuario logueado actual
        public static Usuario UsuarioActual => Sesion.UsuarioActual;

        // ========== CONSTRUCTORES ==========

        public CuentasPrivilegios()
        {
            // Must run first, because every call below touches controls that it creates.
            InitializeComponent();
            dgvUsuarios.CellClick += dgvUsuarios_CellClick;

            // The warehouse combos are filled before the role and edit setup, which may change
            // their visibility and selection.
            CargarAlmacenesEnCombos();

            // Besides attaching handlers, this applies the USUARIO default checkbox set, so the
            // create tab starts with the basic permissions ticked.
            ConfigurarEventos();
            ConfigurarTabEditarUsuarios();
            // The edit handlers are attached before the user list is loaded, so a selection change
            // raised during that load already reaches cmbUsuariosEditar_SelectedIndexChanged.
            ConfigurarEventosEdicion();
            ConfigurarEncabezadoDataGridView();
            CargarDatosUsuarios();
            // Also called again in OnShown, so the role items are rebuilt once the form is
            // visible.
            ConfigurarCombosRol();

            // Aplicar estilos a botones de ojo
            EstilosUI.AplicarEstiloBotonOjo(btnMostrarPasswordCrear);
            EstilosUI.AplicarEstiloBotonOjo(btnMostrarPasswordEditar);
        }

        /// <summary>
        /// Runs the whole parameterless setup first, then makes sure the usuarios table has the
        /// privilegios, fecha_creacion and activo columns before ProbarSerializacion runs.
        /// </summary>
        public CuentasPrivilegios(string almacen) : this()
        {
            CrearColumnaPrivilegiosSiNoExiste();
            ProbarSerializacion();
        }

        /// <summary>
        /// Visibility is decided here rather than in the constructor. Only a general administrator
        /// picks a warehouse. Any other creator gets its own warehouse from the session in
        /// CrearNuevoUsuario, so its combos stay hidden.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ConfigurarCombosRol();

            if (UsuarioActual.EsAdminGeneral)
            {
                CargarAlmacenes();
                cmbAlmacen.Visible = true;
                cmbAlmacenEditar.Visible = true;
            }
            else
            {
                cmbAlmacen.Visible = false;
                cmbAlmacenEditar.Visible = false;
            }
        }

        // ========== MÉTODOS DE EDICIÓN ==========

        private void ConfigurarEventosEdicion()
        {
            // Any failure while wiring the edit tab is only written to the debug output, so the
            // form still opens with a partly wired edit tab.
            try
            {
                // Evento cuando cambia selección en cmbUsuariosEditar
                if (cmbUsuariosEditar != null)
                {
                    cmbUsuariosEditar.SelectedIndexChanged += cmbUsuariosEditar_SelectedIndexChanged;
                    System.Diagnostics.Debug.WriteLine("✅ Evento cmbUsuariosEditar configurado");
                }

                // Evento cuando cambia el rol en edición
                if (cmbRolEditar != null)
                {
                    // Lets the edit tab react to role changes the same way the create tab does
                    // through cmbRol_SelectedIndexChanged.
                    cmbRolEditar.SelectedIndexChanged += cmbRolEditar_SelectedIndexChanged;
                }

                // Cargar usuarios AL INICIAR (esto se ejecutará cuando el formulario se muestre)
                CargarUsuariosParaEdicion();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"❌ Error configurando eventos de edición: {ex.Message}");
            }
        }

        // ========== CONFIGURACIÓN DE EVENTOS ==========

        private void ConfigurarEventos()
        {
            // Para el combo de rol en CREACIÓN
            if (cmbRol != null)
            {
                cmbRol.SelectedIndexChanged += cmbRol_SelectedIndexChanged;
            }

            // Botón crear usuario
            if (btnCrearUsuario != null)
            {
                // Attached in code, so adding the same handler in the designer would make one
                // click run creation twice.
                btnCrearUsuario.Click += btnCrearUsuario_Click;
            }

            // Configurar estado inicial de privilegios
            ConfigurarPrivilegiosPorRol("USUARIO");
        }

        /// <summary>
        /// A role change resets every creation checkbox to that role's defaults, overwriting any
        /// manual ticks. For a general administrator it also toggles the warehouse combo: choosing
        /// ADMINISTRADOR_GENERAL hides it and clears its selection, and any other role shows it
        /// again.
        /// </summary>
        private void cmbRol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty selection is treated as USUARIO. The comparison below is exact, so only an
            // item written exactly as ADMINISTRADOR_GENERAL hides the combo.
            string rolSeleccionado = cmbRol.SelectedItem?.ToString() ?? "USUARIO";
            ConfigurarPrivilegiosPorRol(rolSeleccionado);

            if (UsuarioActual.EsAdminGeneral)
            {
                // Ocultar combo almacén SOLO si se selecciona ADMINISTRADOR_GENERAL
                if (rolSeleccionado == "ADMINISTRADOR_GENERAL")
                {
                    cmbAlmacen.Visible = false;
                    // Setting the index to -1 leaves SelectedValue null. Creation of a general
                    // administrator never reads it, and choosing another role later forces the
                    // null check in CrearNuevoUsuario.
                    cmbAlmacen.SelectedIndex = -1;
                }
                else
                {
                    cmbAlmacen.Visible = true;
                }
            }
        }

        // ========== MÉTODOS DE CONFIGURACIÓN DE PRIVILEGIOS ==========

        private void ConfigurarPrivilegiosPorRol(string rol)
        {
            // Upper-casing makes the match case-insensitive: "administrador" ticks everything,
            // while any unknown role such as "OPERADOR" falls into the USUARIO defaults below. A
            // null role is treated as USUARIO.
            string rolUpper = (rol ?? "USUARIO").ToUpper();

            // Administrator roles get every box ticked but still enabled, so boxes can be unticked
            // on screen. ObtenerPrivilegiosComoJson still forces every flag to true for these
            // roles.
            if (rolUpper == "ADMINISTRADOR" || rolUpper == "ADMINISTRADOR_GENERAL")
            {
                // Marcar TODOS los privilegios
                MarcarTodosPrivilegios(true);
                // NO deshabilitar - dejar que sean visibles
                HabilitarPrivilegios();
            }
            else // USUARIO (o cualquier otro rol)
                 
            {
                // Habilitar y marcar privilegios básicos para usuario
                HabilitarPrivilegios();

                // Configurar privilegios por defecto para usuarios normales
                chkVerProductos.Checked = true;
                chkAgregarProductos.Checked = false;
                chkEditarProductos.Checked = false;
                chkEliminarProductos.Checked = false;

                chkVerEntradas.Checked = true;
                chkCrearEntradas.Checked = true;
                chkEditarEntradas.Checked = true;
                chkEliminarEntradas.Checked = false;
                chkGenerarCodigo.Checked = false;

                chkVerSalidas.Checked = true;
                chkCrearSalidas.Checked = true;
                chkEditarSalidas.Checked = true;
                chkEliminarSalidas.Checked = false;

                chkEnviarAlertas.Checked = true;
                chkVerHistorial.Checked = true;
                chkGenerarReportes.Checked = true;
                chkGestionUsuarios.Checked = false;
                chkCrearRespaldos.Checked = false;
            }
        }

        /// <summary>
        /// Touches only the 18 checkboxes of the create tab; the *Editar checkboxes of the edit tab
        /// are never changed here.
        /// </summary>
        private void MarcarTodosPrivilegios(bool estado)
        {
            chkVerProductos.Checked = estado;
            chkAgregarProductos.Checked = estado;
            chkEditarProductos.Checked = estado;
            chkEliminarProductos.Checked = estado;

            chkVerEntradas.Checked = estado;
            chkCrearEntradas.Checked = estado;
            chkEditarEntradas.Checked = estado;
            chkEliminarEntradas.Checked = estado;
            chkGenerarCodigo.Checked = estado;

            chkVerSalidas.Checked = estado;
            chkCrearSalidas.Checked = estado;
            chkEditarSalidas.Checked = estado;
            chkEliminarSalidas.Checked = estado;

            chkEnviarAlertas.Checked = estado;
            chkVerHistorial.Checked = estado;
            chkGenerarReportes.Checked = estado;
            chkGestionUsuarios.Checked = estado;
            chkCrearRespaldos.Checked = estado;
        }

        /// <summary>
        /// Only ever enables the boxes; nothing in this form disables them, so this makes sure they
        /// are editable whatever state they were left in.
        /// </summary>
        private void HabilitarPrivilegios()
        {
            chkVerProductos.Enabled = true;
            chkAgregarProductos.Enabled = true;
            chkEditarProductos.Enabled = true;
            chkEliminarProductos.Enabled = true;

            chkVerEntradas.Enabled = true;
            chkCrearEntradas.Enabled = true;
            chkEditarEntradas.Enabled = true;
            chkEliminarEntradas.Enabled = true;
            chkGenerarCodigo.Enabled = true;

            chkVerSalidas.Enabled = true;
            chkCrearSalidas.Enabled = true;
            chkEditarSalidas.Enabled = true;
            chkEliminarSalidas.Enabled = true;

            chkEnviarAlertas.Enabled = true;
            chkVerHistorial.Enabled = true;
            chkGenerarReportes.Enabled = true;
            chkGestionUsuarios.Enabled = true;
            chkCrearRespaldos.Enabled = true;
        }

        // ========== MÉTODOS PARA CREAR USUARIOS ==========

        private void btnCrearUsuario_Click(object sender, EventArgs e)
        {
            // The first guard rejects clicks while a creation or its 3 second cool-down is still
            // running.
            if (bloqueandoClick)
            {
                System.Diagnostics.Debug.WriteLine("⚠ Clic bloqueado - ya se está procesando");
                return;
            }

            // The second guard measures time since the last accepted click. ultimoClick starts at
            // DateTime.MinValue, so the first click always passes, and a click 1500 ms after an
            // accepted one is dropped.
            TimeSpan tiempoDesdeUltimoClick = DateTime.Now - ultimoClick;
            if (tiempoDesdeUltimoClick.TotalMilliseconds < 2000)
            {
                System.Diagnostics.Debug.WriteLine($"⚠ Clic demasiado rápido: {tiempoDesdeUltimoClick.TotalMilliseconds}ms");
                return;
            }

            bloqueandoClick = true;
            // The time is stamped before the work starts, so the 2000 ms window counts from the
            // start of the click, not its end.
            ultimoClick = DateTime.Now;

            // The button is disabled and relabelled as feedback while the synchronous creation
            // blocks the UI thread.
            btnCrearUsuario.Enabled = false;
            btnCrearUsuario.Text = "⏳ Procesando...";

            try
            {
                CrearNuevoUsuario();
            }
            finally
            {
                // The unlock is scheduled in finally, so it is always queued however creation
                // ends. The continuation runs on a thread-pool thread, so Invoke marshals the
                // control updates back to the UI thread. The button comes back 3000 ms after
                // creation returns.
                System.Threading.Tasks.Task.Delay(3000).ContinueWith(t =>
                {
                    this.Invoke(new System.Action(() =>
                    {
                        btnCrearUsuario.Enabled = true;
                        btnCrearUsuario.Text = "➕ Crear Usuario";
                        bloqueandoClick = false;
                    }));
                });
            }
        }

        private void CrearNuevoUsuario()
        {
            try
            {
                string nombre = txtNombre.Text.Trim();
                string usuario = txtUsuario.Text.Trim();
                // The password is not trimmed, unlike the name and user, so leading or trailing
                // spaces count toward the 4-character minimum and are stored.
                string password = txtPassword.Text;

                // The role is normalized for the comparisons below: a combo item "administrador
                // general" becomes "ADMINISTRADOR_GENERAL", and no selection becomes "USUARIO".
                string rol = (cmbRol.SelectedItem?.ToString() ?? "USUARIO")
                       .Trim()
                       .Replace(" ", "_")
                       .ToUpper();


                // The checks run in order and stop at the first failure. For example, name "Al"
                // fails at 3 characters before the user or password are looked at.
                if (string.IsNullOrEmpty(nombre) || nombre.Length < 3)
                {
                    MessageBox.Show("El nombre debe tener mínimo 3 caracteres.");
                    return;
                }
                if (string.IsNullOrEmpty(usuario) || usuario.Length < 3)
                {
                    MessageBox.Show("El usuario debe tener mínimo 3 caracteres.");
                    return;
                }
                if (string.IsNullOrEmpty(password) || password.Length < 4)
                {
                    MessageBox.Show("La contraseña debe tener mínimo 4 caracteres.");
                    return;
                }

                System.Diagnostics.Debug.WriteLine($"🔍 Verificando usuario: {usuario}");

                // UsuarioExiste rethrows database errors, so a failed lookup ends in this method's
                // catch with an error dialog and no insert is made.
                if (UsuarioExiste(usuario))
                {
                    MessageBox.Show("Ese usuario ya existe",
                        "Validación", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Selecting the text lets the operator type a different user name over the
                    // duplicate.
                    txtUsuario.SelectAll();
                    return;
                }

                System.Diagnostics.Debug.WriteLine($"✅ Usuario no existe, procediendo a crear: {usuario}");

                string privilegiosJson = "";
                int? id_almacen = null;
                string almacen_texto = "";
                bool creado = false;

                // ================================
                // ⭐⭐ CASO ADMINISTRADOR_GENERAL DIRECTO ⭐⭐
                // ================================
                if (rol == "ADMINISTRADOR_GENERAL")
                {
                    // The permission is enforced here as well as through the combos. Without this
                    // check, a branch administrator who picked this role would reach the insert.
                    if (!UsuarioActual.EsAdminGeneral)
                    {
                        MessageBox.Show("Solo un ADMINISTRADOR_GENERAL puede crear otro ADMINISTRADOR_GENERAL",
                            "Permisos insuficientes", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // Esto no requiere almacén ni id
                    MarcarTodosPrivilegios(true);
                    // The boxes are ticked first so the form matches what is saved.
                    // ObtenerPrivilegiosComoJson would return all true for this role anyway.
                    privilegiosJson = ObtenerPrivilegiosComoJson();

                    // This path passes no warehouse id or text, unlike InsertarUsuarioEnBD.
                    creado = InsertarAdminGeneralDirecto(nombre, usuario, password, privilegiosJson);


                    // On success the text fields are cleared, the grid is reloaded and the list
                    // tab is brought forward. The return below runs either way, so this role never
                    // reaches the warehouse logic.
                    if (creado)
                    {
                        MessageBox.Show("✔ ADMINISTRADOR_GENERAL creado correctamente",
                            "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        LimpiarFormularioSeguro();
                        RecargarUsuarios();
                        guna2TabControl1.SelectedTab = tabPage1;
                    }

                    return;
                }


                // ================================
                // ⭐⭐ DETERMINAR ALMACÉN PARA ADMIN, USUARIO, OPERADOR ⭐⭐
                // ================================

                if (UsuarioActual.EsAdminGeneral)
                {
                    // A general administrator must choose a warehouse explicitly. SelectedValue is
                    // null when nothing is chosen, including after the role handler reset the
                    // index to -1.
                    if (cmbAlmacen.SelectedValue == null)
                    {
                        MessageBox.Show("Seleccione un almacén para asignar",
                            "Falta información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The id comes from the combo's value member and the stored name from its
                    // displayed text, so both describe the same selected item.
                    id_almacen = Convert.ToInt32(cmbAlmacen.SelectedValue);
                    almacen_texto = cmbAlmacen.Text;
                }
                else if (UsuarioActual.EsAdminSucursal)
                {
                    // A branch administrator can only create users in its own warehouse; the
                    // warehouse combo is hidden for it, and the id and name come from the session.
                    id_almacen = UsuarioActual.IdAlmacen;
                    almacen_texto = UsuarioActual.Almacen;
                }
                else
                {
                    // Any other logged-in role is refused here, before anything is written to the
                    // database.
                    MessageBox.Show("No tienes permisos para crear usuarios",
                        "Acceso denegado", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }


                // ================================
                // 🔥 ASIGNAR PRIVILEGIOS SEGÚN ROL 🔥
                // (un USUARIO conserva los privilegios marcados)
                // ================================

                if (rol == "ADMINISTRADOR")
                {
                    // ADMINISTRADOR gets every permission. USUARIO and any other role keep exactly
                    // the boxes ticked on screen, starting from the defaults set by the role
                    // handler.
                    MarcarTodosPrivilegios(true);
                }

                privilegiosJson = ObtenerPrivilegiosComoJson();


                // ================================
                // 🔥 INSERTAR USUARIO EN BD 🔥
                // ================================

                System.Diagnostics.Debug.WriteLine($"🔨 Insertando usuario en BD: {usuario}");

                // id_almacen is always set in this part of the method, so the insert takes the
                // form with the warehouse id column.
                creado = InsertarUsuarioEnBD(
                    nombre,
                    usuario,
                    password,
                    rol,
                    privilegiosJson,
                    id_almacen,
                    almacen_texto
                );

                if (creado)
                {
                    MessageBox.Show("✔ Usuario creado correctamente",
                        "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Only the three text boxes are cleared; the role, warehouse and checkbox
                    // states stay as they were for the next user.
                    LimpiarFormularioSeguro();
                    RecargarUsuarios();
                    guna2TabControl1.SelectedTab = tabPage1;
                }
                else
                {
                    // A database exception inside InsertarUsuarioEnBD has already shown its own
                    // dialog, so that case produces two messages. A zero-row insert produces only
                    // this one.
                    MessageBox.Show("❌ No se pudo crear el usuario",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"❌ Error al crear usuario: {ex.Message}",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }


        /// <summary>
        /// Opens its own connection and counts rows with a bound parameter, so the name is never
        /// spliced into the SQL text. Whether "Ana" and "ana" count as the same user depends on the
        /// column's collation.
        /// </summary>
        private bool UsuarioExiste(string usuario)
        {
            try
            {
                using (MySqlConnection conexion = new MySqlConnection(cadenaConexion))
                {
                    conexion.Open();
                    string query = "SELECT COUNT(*) FROM usuarios WHERE usuario = @usuario";

                    using (MySqlCommand comando = new MySqlCommand(query, conexion))
                    {
                        comando.Parameters.AddWithValue("@usuario", usuario);
                        // COUNT(*) comes back from MySQL as a 64-bit value, so Convert.ToInt32 is
                        // used instead of a direct cast.
                        int existe = Convert.ToInt32(comando.ExecuteScalar());
                        return existe > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"Error verificando usuario: {ex.Message}");
                // The bare throw keeps the original stack trace and hands the failure to
                // CrearNuevoUsuario's catch.
                throw;
            }
        }

        /// <summary>
        /// The JSON keys are not all named after their checkboxes: chkEnviarAlertas is saved as
        /// ConfigurarCorreo, chkGenerarReportes as AccesoReportes and chkCrearRespaldos as
        /// AccesoBackup. Renaming a key changes what is stored for every new user.
        /// </summary>
        private string ObtenerPrivilegiosComoJson()
        {
            try
            {
                var privilegios = new Dictionary<string, bool>
        {
            { "VerProductos", chkVerProductos.Checked },
            { "AgregarProductos", chkAgregarProductos.Checked },
            { "EditarProductos", chkEditarProductos.Checked },
            { "EliminarProductos", chkEliminarProductos.Checked },
            { "VerEntradas", chkVerEntradas.Checked },
            { "CrearEntradas", chkCrearEntradas.Checked },
            { "EditarEntradas", chkEditarEntradas.Checked },
            { "EliminarEntradas", chkEliminarEntradas.Checked },
            { "VerSalidas", chkVerSalidas.Checked },
            { "CrearSalidas", chkCrearSalidas.Checked },
            { "EditarSalidas", chkEditarSalidas.Checked },
            { "EliminarSalidas", chkEliminarSalidas.Checked },
            { "GenerarCodigo", chkGenerarCodigo.Checked },
            { "ConfigurarCorreo", chkEnviarAlertas.Checked },
            { "VerHistorial", chkVerHistorial.Checked },
            { "AccesoReportes", chkGenerarReportes.Checked },
            { "GestionUsuarios", chkGestionUsuarios.Checked },
            { "AccesoBackup", chkCrearRespaldos.Checked }
        };

                // The role is read straight from cmbRol, upper-cased but without replacing spaces,
                // so only items already spelled with the underscore trigger the override below.
                string rol = cmbRol.SelectedItem?.ToString()?.ToUpper() ?? "USUARIO";

                // Si es ADMINISTRADOR o ADMINISTRADOR_GENERAL, TODOS EN TRUE

                if (rol == "ADMINISTRADOR" || rol == "ADMINISTRADOR_GENERAL")
                {
                    // Asegurar que TODOS los privilegios sean true para ADMIN
                    foreach (var key in privilegios.Keys.ToList())
                        privilegios[key] = true;
                }

                // Produces a flat object in insertion order, for example
                // {"VerProductos":true,"AgregarProductos":false,...}, which is stored as the
                // privilegios column value.
                return JsonSerializer.Serialize(privilegios);
            }
            catch
            {
                // Any failure here yields "{}", which callers still store as the user's
                // privileges.
                return "{}";
            }
        }

        /// <summary>
        /// A schema check that only adds the three columns where they are absent. Any error, such
        /// as missing ALTER rights or a server that rejects this syntax, is logged to the debug
        /// output and the form carries on.
        /// </summary>
        private void CrearColumnaPrivilegiosSiNoExiste()
        {
            try
            {
                using (MySqlConnection conexion = new MySqlConnection(cadenaConexion))
                {
                    conexion.Open();

                    string query = @"
                ALTER TABLE usuarios 
                ADD COLUMN IF NOT EXISTS privilegios JSON NULL,
                ADD COLUMN IF NOT EXISTS fecha_creacion TIMESTAMP DEFAULT CURRENT_TIMESTAMP,
                ADD COLUMN IF NOT EXISTS activo BOOLEAN DEFAULT TRUE";

                    using (MySqlCommand comando = new MySqlCommand(query, conexion))
                    {
                        comando.ExecuteNonQuery();
                        System.Diagnostics.Debug.WriteLine("✅ Columnas de privilegios verificadas/creadas");
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"⚠ Error creando columnas: {ex.Message}");
            }
        }

        private bool InsertarUsuarioEnBD(string nombre, string usuario, string password,
    string rol, string privilegios,
    int? id_almacen, string almacen_texto)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine($"🔨 Insertando usuario: {usuario}, Rol: {rol}, id_almacen: {id_almacen}, almacen: {almacen_texto}");

                using (MySqlConnection conexion = new MySqlConnection(cadenaConexion))
                {
                    conexion.Open();

                    string query;

                    // Two INSERT forms are used because the warehouse id is optional. Without it
                    // the id_almacen column is left out, so the table's default applies to that
                    // column.
                    if (id_almacen.HasValue)
                    {
                        query = @"
                    INSERT INTO usuarios 
                        (nombre, usuario, password, rol, id_almacen, almacen, privilegios, fecha_creacion)
                    VALUES 
                        (
                            @nombre,
                            @usuario,
                            @password,
                            @rol,
                            @id_almacen,
                            @almacen,
                            @privilegios,
                            NOW()
                        )";
                    }
                    else
                    {
                        query = @"
                    INSERT INTO usuarios 
                        (nombre, usuario, password, rol, almacen, privilegios, fecha_creacion)
                    VALUES 
                        (
                            @nombre,
                            @usuario,
                            @password,
                            @rol,
                            @almacen,
                            @privilegios,
                            NOW()
                        )";
                    }

                    using (MySqlCommand comando = new MySqlCommand(query, conexion))
                    {
                        comando.Parameters.AddWithValue("@nombre", nombre);
                        comando.Parameters.AddWithValue("@usuario", usuario);
                        comando.Parameters.AddWithValue("@password", password);
                        comando.Parameters.AddWithValue("@rol", rol);
                        comando.Parameters.AddWithValue("@privilegios", privilegios);
                        // The warehouse name is always bound, as an empty string when no warehouse
                        // applies, because both query forms use @almacen.
                        comando.Parameters.AddWithValue("@almacen", almacen_texto);

                        // @id_almacen is added only when the chosen query references it.
                        if (id_almacen.HasValue)
                        {
                            comando.Parameters.AddWithValue("@id_almacen", id_almacen.Value);
                        }

                        int filasAfectadas = comando.ExecuteNonQuery();
                        System.Diagnostics.Debug.WriteLine($"✅ Usuario '{usuario}' insertado. Filas afectadas: {filasAfectadas}");

                        // A single-row INSERT reports 1 on success, so any positive count means
                        // the user was created.
                        return filasAfectadas > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"❌ Error insertando usuario: {ex.Message}");
                // The error is shown to the user here and reported to the caller only as false.
                MessageBox.Show($"Error al crear usuario: {ex.Message}",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        // ========== EVENTOS ESTILO CONTRASEÑA ==========
        private void btnMostrarPasswordCrear_Click(object sender, EventArgs e)
        {
            // Masking is toggled on UseSystemPasswordChar. Setting PasswordChar to '\0' turns
            // masking off entirely, and '•' restores it. The button is red with a lock while the
            // text is visible and teal with an eye while it is hidden.
            if (txtPassword.UseSystemPasswordChar)
            {
                // Mostrar texto normal
                txtPassword.UseSystemPasswordChar = false;
                txtPassword.PasswordChar = '\0';
                btnMostrarPasswordCrear.Text = "🔒";
                btnMostrarPasswordCrear.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69); // Rojo cuando está visible
                btnMostrarPasswordCrear.BorderColor = System.Drawing.Color.FromArgb(220, 53, 69);
            }
            else
            {
                // Ocultar texto
                txtPassword.UseSystemPasswordChar = true;
                txtPassword.PasswordChar = '•';
                btnMostrarPasswordCrear.Text = "👁";
                btnMostrarPasswordCrear.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136); // Verde menta cuando está oculto
                btnMostrarPasswordCrear.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            }

            // Mantener el foco
            txtPassword.Focus();
        }

        private void btnMostrarPasswordEditar_Click(object sender, EventArgs e)
        {
            // The edit box keeps the stored password in Tag and may show the placeholder
            // "**********". For example, with Tag "abc123" and the placeholder shown, revealing
            // puts "abc123" in the box.
            if (txtPasswordEditar.UseSystemPasswordChar)
            {
                // Mostrar texto normal
                txtPasswordEditar.UseSystemPasswordChar = false;
                txtPasswordEditar.PasswordChar = '\0';

                // Si el campo está lleno con **********, mostrar la contraseña real
                if (txtPasswordEditar.Tag != null && txtPasswordEditar.Text == "**********")
                {
                    txtPasswordEditar.Text = txtPasswordEditar.Tag.ToString();
                }

                btnMostrarPasswordEditar.Text = "🔒";
                btnMostrarPasswordEditar.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
                btnMostrarPasswordEditar.BorderColor = System.Drawing.Color.FromArgb(220, 53, 69);
            }
            else
            {
                // Ocultar texto
                txtPasswordEditar.UseSystemPasswordChar = true;
                txtPasswordEditar.PasswordChar = '•';

                // Mostrar ********** en lugar de la contraseña real (una contraseña nueva escrita se conserva)
                if (txtPasswordEditar.Tag != null && txtPasswordEditar.Text == txtPasswordEditar.Tag.ToString())
                    txtPasswordEditar.Text = "**********";

                btnMostrarPasswordEditar.Text = "👁";
                btnMostrarPasswordEditar.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136);
                btnMostrarPasswordEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            }

            txtPasswordEditar.Focus();
        }
        // ========== VALIDACIÓN ==========

        private bool ValidarCamposBasicos()
        {
            // Unlike CrearNuevoUsuario, this trims the password before measuring it, so "  ab  "
            // counts as 2 characters and fails. While limpiandoFormulario is set, the fields are
            // accepted without any check.
            string nombre = txtNombre.Text.Trim();
            string usuario = txtUsuario.Text.Trim();
            string password = txtPassword.Text.Trim();

            if (limpiandoFormulario)
                return true;

            if (nombre.Length < 3)
            {
                MessageBox.Show("El nombre debe tener mínimo 3 caracteres.");
                return false;
            }

            if (usuario.Length < 3)
            {
                MessageBox.Show("El usuario debe tener mínimo 3 caracteres.");
                return false;
            }

            if (password.Length < 4)
            {
                MessageBox.Show("La contraseña debe tener mínimo 4 caracteres.");
                return false;
            }

            return true;
        }

        // ========== MÉTODOS AUXILIARES ==========

        private void LimpiarSiEsNecesario()
        {
            // The pending clear runs only when the list tab is active; otherwise the flag stays
            // set until a later call finds that tab selected.
            if (limpiarDespuesDeCrear && guna2TabControl1.SelectedTab == tabPage1)
            {
                limpiarDespuesDeCrear = false;
                LimpiarFormularioSeguro();
            }
        }

        /// <summary>
        /// Clears only the name, user and password boxes, and failures are only logged, so a
        /// cleanup problem never interrupts the success path that calls this.
        /// </summary>
        private void LimpiarFormularioSeguro()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine("🧹 Limpiando formulario...");
                txtNombre.Text = "";
                txtUsuario.Text = "";
                txtPassword.Text = "";
                System.Diagnostics.Debug.WriteLine("✅ Formulario limpiado");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"❌ Error limpiando formulario: {ex.Message}");
            }
        }

        // ========== CONFIGURACIÓN DE LA TABLA ==========

        private void ConfigurarEncabezadoDataGridView()
        {
            // Header visual styles must be off, or the operating system theme overrides the custom
            // header colours and font set below.
            dgvUsuarios.EnableHeadersVisualStyles = false;
            dgvUsuarios.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(0, 150, 136);
            dgvUsuarios.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            dgvUsuarios.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 10, System.Drawing.FontStyle.Bold);
            dgvUsuarios.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        }
    }
}
