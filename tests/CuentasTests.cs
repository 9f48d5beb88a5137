/*
 * Tests the user accounts and privileges window. The constructor resets the database, inserts a
 * global administrator 'admin' and signs in as ADMINISTRADOR_GENERAL with GestionUsuarios, using
 * that row's id. Helpers open the window and pump messages, fill the Crear tab, pick a user on the
 * Editar tab, and log in through LoginForm to read the resulting session. Tests cover creation
 * with chosen privileges, an edit round trip, scoping for a branch administrator with
 * self-deletion refused, and password masking in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Cuentas de usuario y sus privilegios.</summary>
    public class CuentasTests
    {
        /// <summary>
        /// Id of the seeded 'admin' row, copied into the session so the window treats that row as
        /// the current user.
        /// </summary>
        private readonly int idAdmin;

        public CuentasTests()
        {
            Util.LimpiarBD();
            Util.Ejecutar(@"INSERT INTO usuarios (nombre, usuario, password, rol, almacen, id_almacen) VALUES ('Admin', 'admin', 'clave1', 'ADMINISTRADOR_GENERAL', 'GLOBAL', NULL)");
            idAdmin = Convert.ToInt32(Util.Escalar("SELECT id_usuario FROM usuarios WHERE usuario = 'admin'"));
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "GestionUsuarios");
            Sesion.UsuarioActual.IdUsuario = idAdmin;
        }

        /// <summary>La ventana como la abre MainForm (GestionUsuarios).</summary>
        private static CuentasPrivilegios Abrir()
        {
            var c = new CuentasPrivilegios();
            c.Show();
            // 100 ms of message pumping lets the window's load-time work finish before the test
            // reads its controls.
            Esperar(100);
            return c;
        }

        /// <summary>
        /// A busy wait that keeps processing window messages, so pending events and timers still
        /// run during the pause.
        /// </summary>
        private static void Esperar(int ms)
        {
            var fin = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < fin) { Application.DoEvents(); Thread.Sleep(10); }
        }

        private static List<string> Clic(Form c, string boton) => Util.ConDialogos(() => Util.Campo<Button>(c, boton).PerformClick());

        /// <summary>
        /// Pestaña Crear: llena los campos, invierte las casillas de privilegios nombradas y pulsa el
        /// botón (que admite un clic cada 3 s).
        /// </summary>
        private static List<string> Crear(CuentasPrivilegios c, string nombre, string usuario, string rol, string almacen, params string[] alternar)
        {
            Util.Campo<TabControl>(c, "guna2TabControl1").SelectedIndex = 1;
            Util.Campo<TextBox>(c, "txtNombre").Text = nombre;
            Util.Campo<TextBox>(c, "txtUsuario").Text = usuario;
            // The password is derived from the user name, e.g. "jperez" gives "clavejperez", which
            // the first test then uses to log in.
            Util.Campo<TextBox>(c, "txtPassword").Text = "clave" + usuario;
            Util.Campo<ComboBox>(c, "cmbRol").SelectedItem = rol;
            // Each named box is flipped from its current state, not set, so the outcome depends on
            // the defaults the window applies for the chosen role.
            foreach (var nombreCasilla in alternar)
                Util.Campo<CheckBox>(c, nombreCasilla).Checked = !Util.Campo<CheckBox>(c, nombreCasilla).Checked;
            var cmbAlmacen = Util.Campo<ComboBox>(c, "cmbAlmacen");
            // FindStringExact returns -1 for an unknown warehouse name, which leaves no warehouse
            // selected.
            cmbAlmacen.SelectedIndex = cmbAlmacen.FindStringExact(almacen);
            var textos = Clic(c, "btnCrearUsuario");
            // Waits 3.1 s so that a following Crear is past the 3 s click limit and isn't ignored.
            Esperar(3100);
            return textos;
        }

        private static Usuario IniciarSesion(string usuario, string clave)
        {
            var login = new LoginForm();
            login.Show();
            Util.Campo<TextBox>(login, "txtUsuario").Text = usuario;
            Util.Campo<TextBox>(login, "txtContraseña").Text = clave;
            Util.Campo<Button>(login, "btnIniciar").PerformClick();
            // A successful login opens MainForm; closing it leaves Sesion.UsuarioActual populated
            // for the assertions.
            foreach (var main in Application.OpenForms.OfType<MainForm>().ToList()) main.Close();
            return Sesion.UsuarioActual;
        }

        /// <summary>
        /// Counts only check boxes placed directly on pnlPrivilegiosEditar.
        /// </summary>
        private static List<CheckBox> Marcadas(CuentasPrivilegios c) =>
            Util.Campo<Panel>(c, "pnlPrivilegiosEditar").Controls.OfType<CheckBox>().Where(x => x.Checked).ToList();

        private static void Editar(CuentasPrivilegios c, string usuario)
        {
            Util.Campo<TabControl>(c, "guna2TabControl1").SelectedIndex = 2;
            var combo = Util.Campo<ComboBox>(c, "cmbUsuariosEditar");
            // Users are matched by the "(usuario)" text in the combo item; First throws if that
            // user is not listed.
            combo.SelectedItem = combo.Items.Cast<object>().First(i => i.ToString().Contains("(" + usuario + ")"));
        }

        [Fact]
        public void CreaUsuariosYElNuevoIniciaSesionConSusPrivilegios()
        {
            var c = Abrir();
            // The empty name is rejected, and the same user name is created on the next call, so
            // the failed attempt stored nothing.
            Assert.Contains(Crear(c, "", "jperez", "USUARIO", "MATRIZ"), t => t.Contains("El nombre debe tener mínimo 3 caracteres."));
            // Los privilegios de un USUARIO son los marcados, no los de su rol.
            Assert.Contains(Crear(c, "Juan Pérez", "jperez", "USUARIO", "MATRIZ", "chkVerHistorial", "chkGenerarCodigo"), t => t.Contains("Usuario creado correctamente"));
            Assert.Contains(Crear(c, "Ana Norte", "anorte", "ADMINISTRADOR", "SUCURSAL NORTE"), t => t.Contains("Usuario creado correctamente"));
            // Three records: the seeded admin plus the two created.
            Assert.Equal("Lista de Usuarios (3 registros)", Util.Campo<Label>(c, "lblTituloUsuarios").Text);
            // SUCURSAL NORTE is saved as id_almacen 2 for the administrator.
            Assert.Equal(2, Util.Escalar("SELECT id_almacen FROM usuarios WHERE usuario = 'anorte' AND rol = 'ADMINISTRADOR'"));
            c.Close();

            var u = IniciarSesion("jperez", "clavejperez");
            // MATRIZ gives warehouse 1 for jperez.
            Assert.Equal(1, u.IdAlmacen);
            // GenerarCodigo is present and VerHistorial absent, which reflects the two boxes
            // flipped in Crear; both sides are sorted so the order is ignored.
            Assert.Equal(new[] { "ConfigurarCorreo", "CrearEntradas", "CrearSalidas", "EditarEntradas", "EditarSalidas", "AccesoReportes",
                                 "GenerarCodigo", "VerEntradas", "VerProductos", "VerSalidas" }.OrderBy(p => p), u.Privilegios.OrderBy(p => p));
        }

        [Fact]
        public void EditarMuestraLosPrivilegiosGuardadosYLosConserva()
        {
            // Privilegios como los escribe la pestaña Crear para un ADMINISTRADOR: todos, en PascalCase.
            Util.Ejecutar(@"INSERT INTO usuarios (nombre, usuario, password, rol, almacen, id_almacen, privilegios) VALUES ('Ana', 'anorte', 'clave2', 'ADMINISTRADOR', 'SUCURSAL NORTE', 2,
                '{""VerProductos"":true,""AgregarProductos"":true,""EditarProductos"":true,""EliminarProductos"":true,""VerEntradas"":true,""CrearEntradas"":true,""EditarEntradas"":true,""EliminarEntradas"":true,""VerSalidas"":true,""CrearSalidas"":true,""EditarSalidas"":true,""EliminarSalidas"":true,""GenerarCodigo"":true,""ConfigurarCorreo"":true,""VerHistorial"":true,""AccesoReportes"":true,""GestionUsuarios"":true,""AccesoBackup"":true}')");
            var c = Abrir();
            // La pestaña abre con el primer usuario de la lista ya cargado.
            Util.Campo<TabControl>(c, "guna2TabControl1").SelectedIndex = 2;
            // The first user in the list is the seeded 'Admin'.
            Assert.Equal("Admin", Util.Campo<TextBox>(c, "txtNombreEditar").Text);
            Editar(c, "anorte");
            Assert.Equal(18, Marcadas(c).Count);

            Util.Campo<TextBox>(c, "txtNombreEditar").Text = "Ana Ruiz";
            Util.Campo<ComboBox>(c, "cmbRolEditar").SelectedItem = "USUARIO";
            Util.Campo<CheckBox>(c, "chkVerHistorialEditar").Checked = false;
            Util.Campo<CheckBox>(c, "chkGenerarCodigoEditar").Checked = true;
            // Snapshot of the checked boxes after the edits; it is compared with what a reload
            // shows and with the privilege count at login.
            var mostradas = Marcadas(c).Select(x => x.Text).ToList();
            var textos = Clic(c, "btnActualizarUsuario");
            // Assert.Single fails if saving shows more than one dialog.
            Assert.Contains("Usuario actualizado", Assert.Single(textos)); // se guarda una sola vez

            Editar(c, "anorte");
            // Reloading the user must show the same boxes checked, in the same order.
            Assert.Equal(mostradas, Marcadas(c).Select(x => x.Text));
            // Una contraseña nueva escrita sobrevive a mostrarla y ocultarla.
            Util.Campo<TextBox>(c, "txtPasswordEditar").Text = "nueva2";
            // Two clicks show and then hide the password again; the typed text must survive both.
            Clic(c, "btnMostrarPasswordEditar");
            Clic(c, "btnMostrarPasswordEditar");
            Assert.Contains("Usuario actualizado", Assert.Single(Clic(c, "btnActualizarUsuario")));
            // The column holds exactly the typed text.
            Assert.Equal("nueva2", Util.Escalar("SELECT password FROM usuarios WHERE usuario = 'anorte'"));

            // Un error de la base al cargar otro usuario se muestra.
            Editar(c, "anorte");
            // Reflection swaps the private connection string for one with the same server and
            // credentials but a nonexistent database, so the next user load fails.
            typeof(CuentasPrivilegios).GetField("cadenaConexion", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(c, new MySql.Data.MySqlClient.MySqlConnectionStringBuilder(Util.Cadena) { Database = "no_existe" }.ConnectionString);
            var combo = Util.Campo<ComboBox>(c, "cmbUsuariosEditar");
            // Changing the selection triggers a user load through the broken connection.
            textos = Util.ConDialogos(() => combo.SelectedIndex = 0);
            Assert.Contains(textos, t => t.Contains("Error al cargar usuario"));
            c.Close();
            var u = IniciarSesion("anorte", "nueva2");
            Assert.Equal("USUARIO", u.Rol);
            // The login gets as many privileges as boxes were checked when saving.
            Assert.Equal(mostradas.Count, u.Privilegios.Count);
            // HasPrivilege is static and reads the session set by IniciarSesion.
            Assert.False(MainForm.HasPrivilege("VerHistorial"));
            Assert.True(MainForm.HasPrivilege("GenerarCodigo"));
            Assert.False(MainForm.HasPrivilege("AccesoBackup"));
            Assert.Equal("Ana Ruiz", Util.Escalar("SELECT nombre FROM usuarios WHERE usuario = 'anorte'"));
        }

        [Fact]
        public void AdministradorDeSucursalVeSoloSuAlmacenYNadieSeEliminaASiMismo()
        {
            Util.Ejecutar(@"INSERT INTO usuarios (nombre, usuario, password, rol, almacen, id_almacen) VALUES
                ('Juan', 'jperez', 'c1', 'USUARIO', 'MATRIZ', 1), ('Ana', 'anorte', 'c2', 'ADMINISTRADOR', 'SUCURSAL NORTE', 2), ('Luis', 'lnorte', 'c3', 'USUARIO', 'SUCURSAL NORTE', 2)");
            int idAna = Convert.ToInt32(Util.Escalar("SELECT id_usuario FROM usuarios WHERE usuario = 'anorte'"));
            // Signs in as the SUCURSAL NORTE administrator (warehouse 2) with Ana's id, so row 0
            // is her own account.
            Util.Sesion("ADMINISTRADOR", 2, "SUCURSAL NORTE", "GestionUsuarios");
            Sesion.UsuarioActual.IdUsuario = idAna;
            var c = Abrir();
            var grid = Util.Campo<DataGridView>(c, "dgvUsuarios");
            // Only warehouse 2 accounts are listed; admin and jperez are hidden.
            Assert.Equal(new[] { "anorte", "lnorte" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["usuario"].Value));

            // Eliminar: la propia fila se niega, la de otro se borra tras confirmar.
            Func<Form, bool> si = f =>
            {
                // Accepts either an English or a Spanish "Yes" button, with the '&' accelerator
                // marks removed; returning whether one was found tells the caller if the dialog
                // was answered.
                var b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == "Yes" || x.Text.Replace("&", "") == "Sí");
                b?.PerformClick();
                return b != null;
            };
            // Calls the private cell-click handler directly with the Eliminar column, row 0, which
            // is the signed-in user.
            var textos = Util.ConDialogos(() => Util.Llamar(c, "dgvUsuarios_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["Eliminar"].Index, 0)), si);
            Assert.Contains(textos, t => t.Contains("No puedes eliminar tu propio usuario."));
            textos = Util.ConDialogos(() => Util.Llamar(c, "dgvUsuarios_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["Eliminar"].Index, 1)), si);
            Assert.Contains(textos, t => t.Contains("Usuario eliminado correctamente"));
            // Three remain: admin, jperez and anorte.
            Assert.Equal(3L, Util.Escalar("SELECT COUNT(*) FROM usuarios"));
            Assert.Equal(0L, Util.Escalar("SELECT COUNT(*) FROM usuarios WHERE usuario = 'lnorte'"));
            c.Close();

            // Sin la columna ultima_conexion la lista sigue limitada a su almacén y con las contraseñas ocultas.
            Util.Ejecutar("ALTER TABLE usuarios DROP COLUMN ultima_conexion");
            try
            {
                c = Abrir();
                grid = Util.Campo<DataGridView>(c, "dgvUsuarios");
                // lnorte was deleted above, so only anorte is left.
                Assert.Equal(new[] { "anorte" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["usuario"].Value));
                Assert.Equal("No registrada", grid.Rows[0].Cells["ultima_conexion"].Value);
                // The mask is eight bullets whatever the password length.
                Assert.Equal(new string('•', 8), grid.Rows[0].Cells["password"].Value);
                c.Close();
            }
            finally { Util.Ejecutar("ALTER TABLE usuarios ADD COLUMN ultima_conexion DATETIME NULL AFTER privilegios"); }
        }

        [Fact]
        public void LasContrasenasMostradasSeOcultanAlVolverALaLista()
        {
            var c = Abrir();
            var grid = Util.Campo<DataGridView>(c, "dgvUsuarios");
            var boton = Util.Campo<Button>(c, "btnMostrarPassword");
            boton.PerformClick();
            // After pressing the button the real password of the seeded row is shown.
            Assert.Equal("clave1", grid.Rows[0].Cells["password"].Value);
            var tabs = Util.Campo<TabControl>(c, "guna2TabControl1");
            // Leaving the list tab and returning must mask the passwords again and restore the
            // button's "Mostrar" text.
            tabs.SelectedIndex = 1;
            tabs.SelectedIndex = 0;
            Assert.Contains("Mostrar", boton.Text);
            Assert.Equal(new string('•', 8), grid.Rows[0].Cells["password"].Value);
            c.Close();
        }
    }
}
