/*
 * Exercises the login form, the main window it opens, and the privilege checks, with two seeded
 * users. One is a global administrator whose privileges JSON uses lowercase keys and the name
 * crearRespaldos. The other is a warehouse-2 user with VerHistorial set to false. Login fills the
 * fields and clicks the button; each test then finds the MainForm through Application.OpenForms
 * and closes it in finally, so no window is left for later tests.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Inicio de sesión, ventana principal y privilegios.</summary>
    public class InicioTests
    {
        public InicioTests()
        {
            Util.LimpiarBD();
            // The admin's id_almacen is NULL, and the session is expected to report it as 0.
            Util.Ejecutar(@"INSERT INTO usuarios (nombre, usuario, password, rol, almacen, id_almacen, privilegios) VALUES
                ('Admin', 'admin', 'clave1', 'ADMINISTRADOR_GENERAL', 'GLOBAL', NULL, '{""verProductos"": true, ""verHistorial"": true, ""crearRespaldos"": true, ""ConfigurarCorreo"": true}'),
                ('Ana', 'ana', 'clave2', 'USUARIO', 'SUCURSAL NORTE', 2, '{""VerProductos"": true, ""VerHistorial"": false}')");
            // Only warehouse 1 has an SMTP sender; Home shows it for the global admin.
            Util.Ejecutar("INSERT INTO configuracion_smtp (id_almacen, correo_smtp) VALUES (1, 'alertas@matriz.test')");
        }

        /// <summary>
        /// Returns the login form so that callers can read lblError after a failed attempt.
        /// </summary>
        private static LoginForm Login(string usuario, string clave, bool recordar = false)
        {
            var login = new LoginForm();
            login.Show();
            Util.Campo<TextBox>(login, "txtUsuario").Text = usuario;
            Util.Campo<TextBox>(login, "txtContraseña").Text = clave;
            Util.Campo<CheckBox>(login, "chkRecordar").Checked = recordar;
            Util.Campo<Button>(login, "btnIniciar").PerformClick();
            return login;
        }

        [Fact]
        public void IniciaSesionYMuestraHomeConSusDatos()
        {
            // Remember is ticked so that the next LoginForm comes up with the fields already
            // filled.
            Login("admin", "clave1", recordar: true);
            // Exactly one MainForm must be open after a successful login; Single throws otherwise.
            var main = Application.OpenForms.OfType<MainForm>().Single();
            try
            {
                Assert.Equal("admin", Sesion.UsuarioActual.Nombre);
                Assert.Equal(0, Sesion.UsuarioActual.IdAlmacen);
                var home = Util.Campo<Panel>(main, "pnlContenido").Controls.OfType<Home>().Single();
                Assert.Contains("admin", Util.Campo<Label>(home, "labeluser").Text);
                Assert.Contains("ADMINISTRADOR_GENERAL", Util.Campo<Label>(home, "labelrol").Text);
                Assert.Contains("alertas@matriz.test", Util.Campo<Label>(home, "labelcorreoalert").Text);

                // "Recordar" llena los campos en el siguiente inicio.
                var otro = new LoginForm();
                // LoginForm_Load is invoked by reflection without showing the form, which is
                // enough to run the code that restores the remembered credentials.
                Util.Llamar(otro, "LoginForm_Load", null, System.EventArgs.Empty);
                Assert.Equal("admin", Util.Campo<TextBox>(otro, "txtUsuario").Text);
                Assert.Equal("clave1", Util.Campo<TextBox>(otro, "txtContraseña").Text);
            }
            finally { main.Close(); }
        }

        [Fact]
        public void RechazaCamposVaciosYContrasenaIncorrecta()
        {
            var vacio = Login("admin", "");
            // An empty password is rejected before any credential check, with its own message.
            Assert.Equal("Completa todos los campos.", Util.Campo<Label>(vacio, "lblError").Text);
            var mala = Login("admin", "otra");
            Assert.Equal("Usuario o contraseña incorrectos.", Util.Campo<Label>(mala, "lblError").Text);
            // No failed attempt may leave a main window open.
            Assert.Empty(Application.OpenForms.OfType<MainForm>());
        }

        [Fact]
        public void CadaBotonAbreSuPantallaYHistorialPideSuPrivilegio()
        {
            Login("admin", "clave1");
            var main = Application.OpenForms.OfType<MainForm>().Single();
            try
            {
                main.Show();
                var contenido = Util.Campo<Panel>(main, "pnlContenido");
                var home = contenido.Controls.OfType<Home>().Single();
                // Home's own buttons swap the view inside pnlContenedor, while MainForm's buttons
                // replace pnlContenido.
                Util.Campo<Button>(home, "btnSoporte").PerformClick();
                Assert.IsType<Support>(Util.Campo<Panel>(home, "pnlContenedor").Controls[0]);
                Util.Campo<Button>(home, "btnHistorial").PerformClick();
                Assert.IsType<Historial>(Util.Campo<Panel>(home, "pnlContenedor").Controls[0]);

                Util.Campo<Button>(main, "btnProductos").PerformClick();
                Assert.IsType<GestionarProductos>(contenido.Controls[0]);
                // Sin VerEntradas ni AccesoReportes: el aviso y la vista se queda.
                var textos = Util.ConDialogos(() => Util.Campo<Button>(main, "btnEntradas").PerformClick());
                Assert.Contains(textos, t => t.Contains("Acceso denegado"));
                Assert.IsType<GestionarProductos>(contenido.Controls[0]);
                Util.Campo<Button>(main, "btnDashboard").PerformClick();
                Assert.IsType<DashboardControl>(contenido.Controls[0]);
                // Respaldo raises exactly one dialog, and it is not the denial: crearRespaldos in
                // the admin's JSON counts as the backup privilege.
                textos = Util.ConDialogos(() => Util.Campo<Button>(main, "btnRespaldo").PerformClick());
                Assert.Single(textos);
                Assert.DoesNotContain("Acceso denegado", textos[0]);
            }
            finally { main.Close(); }

            // Ana's VerHistorial is false, so the Historial button warns and InfoDeA stays in the
            // container.
            Login("ana", "clave2");
            main = Application.OpenForms.OfType<MainForm>().Single();
            try
            {
                main.Show();
                var home = Util.Campo<Panel>(main, "pnlContenido").Controls.OfType<Home>().Single();
                var textos = Util.ConDialogos(() => Util.Campo<Button>(home, "btnHistorial").PerformClick());
                Assert.Contains(textos, t => t.Contains("No tienes permiso para acceder al historial."));
                Assert.IsType<InfoDeA>(Util.Campo<Panel>(home, "pnlContenedor").Controls[0]);
            }
            finally { main.Close(); }
        }

        [Fact]
        public void HasPrivilegeLeeLasDosGrafias()
        {
            // The granted names mix a lowercase first letter, a chk prefix and crearRespaldos;
            // HasPrivilege must map them to VerProductos, GenerarCodigo and AccesoBackup.
            Util.Sesion("USUARIO", 2, "SUCURSAL NORTE", "verProductos", "chkGenerarCodigo", "crearRespaldos");
            Assert.True(MainForm.HasPrivilege("VerProductos"));
            Assert.True(MainForm.HasPrivilege("GenerarCodigo"));
            Assert.True(MainForm.HasPrivilege("AccesoBackup"));
            Assert.False(MainForm.HasPrivilege("EliminarProductos"));
            // With no session, HasPrivilege returns false instead of throwing.
            Sesion.UsuarioActual = null;
            Assert.False(MainForm.HasPrivilege("VerProductos"));
        }
    }
}
