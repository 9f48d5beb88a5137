/*
 * Checks a user name and password against the usuarios table in MySQL. On success it builds the
 * session user, opens the main window and hides itself. The connection string is read once in the
 * constructor. A click on the start button runs the lookup, stamps the last-connection time
 * through a second connection, saves or clears the remembered credentials, and turns the stored
 * privilege JSON into a set of granted names. It stores the result in Sesion.UsuarioActual before
 * creating MainForm. The load handler refills the fields from the same saved settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;

namespace MeltaTor
{
    public class LoginForm : BaseForm
    {
        string cadenaConexion;

        private Panel TitleBar;
        private PictureBox btnMinimized;
        private PictureBox btnClose;
        private Label label1;
        private TextBox txtUsuario;
        private TextBox txtContraseña;
        private Label label2;
        private Button btnIniciar;
        private Label lblError;
        private CheckBox chkRecordar;
        private PictureBox pictureBox1;
        private Label label3;
        private IContainer components = null;

        public LoginForm()
        {
            InitializeComponent();
            lblError.Visible = false;
            // The drag handler is attached here, while the designer routine wires only the click
            // and load events.
            TitleBar.MouseDown += TitleBar_MouseDown;

            try
            {
                cadenaConexion = ConexionHelper.ObtenerCadenaConexion();
            }
            catch (Exception ex)
            {
                // If the configuration cannot be read, the user is told and the application is
                // asked to exit. cadenaConexion then stays null.
                MessageBox.Show("Error al leer configuración:\n" + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }
        [DllImport("user32.DLL", EntryPoint = "ReleaseCapture")]
        private extern static void ReleaseCapture();

        [DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private extern static void SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// The form has no system border, so this handler stands in for a native title bar. It
        /// releases the mouse capture the press gave the panel, then sends a message to the form's
        /// own window handle.
        /// </summary>
        private void TitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, 0x112, 0xf012, 0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnMinimized_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void btnIniciar_Click(object sender, EventArgs e) => IniciarSesion();

        private void button1_Click(object sender, EventArgs e) => IniciarSesion();

        void IniciarSesion()
        {
            // Only the user name is trimmed. The password is taken exactly as typed, so
            // surrounding spaces are part of it, and a password made only of spaces passes the
            // empty check.
            string usuario = txtUsuario.Text.Trim();
            string pass = txtContraseña.Text;

            if (usuario == "" || pass == "")
            {
                lblError.Text = "Completa todos los campos.";
                lblError.Visible = true;
                return;
            }

            try
            {
                using (var conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();

                    // The typed values travel as parameters rather than inside the SQL text. LIMIT
                    // 1 means at most one row is read even if several rows match.
                    string query =
                        @"SELECT 
                    id_usuario,
                    usuario,
                    rol,
                    almacen,
                    id_almacen,
                    privilegios
               FROM usuarios
               WHERE usuario=@usuario AND password=@pass
               LIMIT 1";



                    using (var cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@usuario", usuario);
                        cmd.Parameters.AddWithValue("@pass", pass);
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                int idUsuario = Convert.ToInt32(reader["id_usuario"]);
                                string nombre = reader["usuario"].ToString();
                                // The role is normalised so the comparisons below can use exact
                                // upper-case strings; for example, ' Administrador ' becomes
                                // 'ADMINISTRADOR'.
                                string rol = reader["rol"].ToString()
                                             .Trim().ToUpper();
                                string almacen = reader["almacen"].ToString();

                                try
                                {
                                    // A separate connection is needed because the first one still
                                    // has this reader open, and a MySQL connection cannot run
                                    // another command while a reader is active.
                                    using (var conn2 = new MySqlConnection(cadenaConexion))
                                    {
                                        conn2.Open();

                                        string updateConexion = @"UPDATE usuarios SET ultima_conexion = NOW() WHERE usuario = @usuario";

                                        using (var cmdUpd = new MySqlCommand(updateConexion, conn2))
                                        {
                                            cmdUpd.Parameters.AddWithValue("@usuario", nombre);
                                            cmdUpd.ExecuteNonQuery();
                                        }
                                    }
                                }
                                catch
                                {
                                    // Silenciamos cualquier error aquí para
                                    // no impedir el inicio de sesión.
                                }

                                /* Guardamos o borramos según el checkbox */
                                if (chkRecordar.Checked)
                                {
                                    // The trimmed name and the raw password are stored together
                                    // with the flag that LoginForm_Load checks.
                                    Properties.Settings.Default.Usuario = txtUsuario.Text.Trim();
                                    Properties.Settings.Default.Password = txtContraseña.Text;
                                    Properties.Settings.Default.Recordar = true;
                                }
                                else
                                {
                                    Properties.Settings.Default.Usuario = "";
                                    Properties.Settings.Default.Password = "";
                                    Properties.Settings.Default.Recordar = false;
                                }

                                // Save runs on both branches, so unticking the box also wipes
                                // previously stored values.
                                Properties.Settings.Default.Save();
                                /* =============================
                                   PRIVILEGIOS DEL USUARIO
                                   ============================= */

                                string jsonPriv = reader["privilegios"] == DBNull.Value
                                                  ? "{}"
                                                  : reader["privilegios"].ToString();
                                // A NULL column becomes an empty object. A value that does not
                                // parse as string-to-bool pairs, or that parses to null, also
                                // yields an empty dictionary, so a bad value never stops the
                                // login.
                                Dictionary<string, bool> dict;
                                try
                                {
                                    dict = JsonConvert.DeserializeObject<Dictionary<string, bool>>(jsonPriv)
                                           ?? new Dictionary<string, bool>();
                                }
                                catch
                                {
                                    dict = new Dictionary<string, bool>();
                                }

                                /* HashSet que contendrá los privilegios marcados en TRUE */
                                HashSet<string> setPriv = new HashSet<string>();
                                // Only keys set to true are kept; for example,
                                // {"VerProductos":true,"EditarProductos":false} gives a set
                                // holding just VerProductos.
                                foreach (var kv in dict)
                                    if (kv.Value) setPriv.Add(kv.Key);

                                /* Fallback: si no tiene privilegios, un ADMIN o ADMIN_GENERAL recibe TODO */
                                if (setPriv.Count == 0 &&
                                    (rol == "ADMINISTRADOR" ||
                                     rol == "ADMINISTRADOR_GENERAL"))
                                {
                                    // This applies only when no privilege came out true and the
                                    // normalised role is one of the two administrator names. An
                                    // administrator with false stored for every key therefore
                                    // still receives the full list of 17.
                                    setPriv = new HashSet<string>
                                    {
                                        "VerProductos","AgregarProductos","EditarProductos","EliminarProductos",
                                        "VerEntradas","CrearEntradas","EditarEntradas","EliminarEntradas",
                                        "VerSalidas","CrearSalidas","EditarSalidas","EliminarSalidas",
                                        "GenerarCodigo","GestionUsuarios","ConfigurarCorreo",
                                        "AccesoReportes","AccesoBackup"
                                    };
                                }

                                int almId = reader["id_almacen"] == DBNull.Value
                                            ? 0 : Convert.ToInt32(reader["id_almacen"]);

                                // ADMINISTRADOR_GENERAL always gets IdAlmacen 0 and IdAlmacenSMTP
                                // 1, whatever the row holds. Any other role gets the row's id in
                                // both, for example 3 and 3, or 0 and 0 when the column is NULL.
                                var u = new Usuario
                                {
                                    IdUsuario = idUsuario,
                                    Nombre = nombre,
                                    Rol = rol,
                                    Almacen = almacen,

                                    IdAlmacen = (rol == "ADMINISTRADOR_GENERAL")
                                                    ? 0
                                                    : almId,

                                    IdAlmacenSMTP = (rol == "ADMINISTRADOR_GENERAL")
                                                    ? 1
                                                    : almId,

                                    Privilegios = setPriv
                                };

                                // The session user is set before MainForm is created, so it is
                                // already in place when the main window's constructor runs.
                                Sesion.UsuarioActual = u;

                                var mainForm = new MainForm(nombre, rol, almacen);

                                mainForm.Show();
                                this.Hide();
                                // The login form is only hidden, so closing the main window closes
                                // it too rather than leaving it alive and unseen.
                                mainForm.FormClosed += (s, e) => this.Close();

                            }
                            else
                            {
                                // A missing match gives the same message whether the name or the
                                // password was wrong.
                                lblError.Text = "Usuario o contraseña incorrectos.";
                                lblError.Visible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures to open or query, and any other exception not caught inside the success
                // path, end here as a message box and leave the login form as it is.
                MessageBox.Show("Error al conectar con la base de datos:\n" + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // Refills both boxes and the tick only when the flag was saved as true; otherwise the
            // designer defaults stay.
            if (Properties.Settings.Default.Recordar)
            {
                txtUsuario.Text = Properties.Settings.Default.Usuario;
                txtContraseña.Text = Properties.Settings.Default.Password;
                chkRecordar.Checked = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and sizes come from the form's resource file through ApplyResources. Only the
        /// close, minimise, start-button and Load events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
            TitleBar = new Panel();
            btnClose = new PictureBox();
            btnMinimized = new PictureBox();
            label1 = new Label();
            txtUsuario = new TextBox();
            txtContraseña = new TextBox();
            label2 = new Label();
            btnIniciar = new Button();
            lblError = new Label();
            chkRecordar = new CheckBox();
            pictureBox1 = new PictureBox();
            label3 = new Label();
            TitleBar.SuspendLayout();
            ((ISupportInitialize)btnClose).BeginInit();
            ((ISupportInitialize)btnMinimized).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // TitleBar
            // 
            TitleBar.BackColor = Color.FromArgb(39, 39, 58);
            TitleBar.Controls.Add(btnClose);
            TitleBar.Controls.Add(btnMinimized);
            resources.ApplyResources(TitleBar, "TitleBar");
            TitleBar.Name = "TitleBar";
            // 
            // btnClose
            // 
            btnClose.Image = Properties.Resources.x;
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.Name = "btnClose";
            btnClose.TabStop = false;
            btnClose.Click += btnClose_Click;
            // 
            // btnMinimized
            // 
            btnMinimized.Image = Properties.Resources.minimized;
            resources.ApplyResources(btnMinimized, "btnMinimized");
            btnMinimized.Name = "btnMinimized";
            btnMinimized.TabStop = false;
            btnMinimized.Click += btnMinimized_Click;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.ForeColor = Color.LightGray;
            label1.Name = "label1";
            // 
            // txtUsuario
            // 
            resources.ApplyResources(txtUsuario, "txtUsuario");
            txtUsuario.ForeColor = Color.Silver;
            txtUsuario.Name = "txtUsuario";
            // 
            // txtContraseña
            // 
            resources.ApplyResources(txtContraseña, "txtContraseña");
            txtContraseña.ForeColor = Color.Silver;
            txtContraseña.Name = "txtContraseña";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = Color.LightGray;
            label2.Name = "label2";
            // 
            // btnIniciar
            // 
            btnIniciar.BackColor = Color.FromArgb(39, 39, 58);
            btnIniciar.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(btnIniciar, "btnIniciar");
            btnIniciar.ForeColor = Color.White;
            btnIniciar.Name = "btnIniciar";
            btnIniciar.UseVisualStyleBackColor = false;
            btnIniciar.Click += btnIniciar_Click;
            // 
            // lblError
            // 
            resources.ApplyResources(lblError, "lblError");
            lblError.ForeColor = Color.DarkRed;
            lblError.Name = "lblError";
            // 
            // chkRecordar
            // 
            resources.ApplyResources(chkRecordar, "chkRecordar");
            chkRecordar.ForeColor = SystemColors.ControlLightLight;
            chkRecordar.Name = "chkRecordar";
            chkRecordar.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Properties.Resources.usuario;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.ForeColor = SystemColors.ControlLightLight;
            label3.Name = "label3";
            // 
            // LoginForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(0, 150, 136);
            Controls.Add(label3);
            Controls.Add(chkRecordar);
            Controls.Add(lblError);
            Controls.Add(pictureBox1);
            Controls.Add(btnIniciar);
            Controls.Add(label2);
            Controls.Add(txtContraseña);
            Controls.Add(txtUsuario);
            Controls.Add(label1);
            Controls.Add(TitleBar);
            FormBorderStyle = FormBorderStyle.None;
            Name = "LoginForm";
            Opacity = 0.95D;
            Load += LoginForm_Load;
            TitleBar.ResumeLayout(false);
            ((ISupportInitialize)btnClose).EndInit();
            ((ISupportInitialize)btnMinimized).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
