/*
 * Backs up the MySQL inventory database to .sql files and restores it from them, with the scope
 * set by the session user's role. Backups run mysqldump as a child process. A global dump writes
 * straight to a file through --result-file. Per-store and section dumps run one mysqldump per
 * table and append its standard output to a single file. Restores read a .sql file as text, split
 * it into statements or pull out each table's CREATE TABLE and INSERT commands, and run them over
 * one MySqlConnection and transaction. Button handlers validate on the UI thread, then hand the
 * slow work to Task.Run, and the progress helpers marshal back through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using MySql.Data.MySqlClient;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using Guna.UI2.WinForms;

namespace MeltaTor
{
    /// <summary>
    /// Form that holds both tabs. Backup and restore share the connection string, the table lists,
    /// the progress helpers and the mysqldump lookup, so a change to any of these affects both
    /// flows.
    /// </summary>
    public class backup : Form
    {
        /// <summary>
        /// Holds only the process started by EjecutarMysqldump, so the close handlers can kill it.
        /// The per-table dump helpers and CrearRespaldoSeguridad start their own local processes,
        /// which nothing here can reach.
        /// </summary>
        private Process procesoMysqldump;
        private Process procesoMysql;
        /// <summary>
        /// Created in ConfigurarEventosRestaurar rather than in InitializeComponent, so it stays
        /// null until the constructor has run that step.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private Panel panelSuperior;
        private Guna2PictureBox guna2PictureBox1;
        private Guna2PictureBox btnClose;
        private Guna2TabControl guna2TabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label lblTitulo;
        private Guna2Panel pnlContenidoRespaldo;
        private Guna2GroupBox grpRespaldoCompleto;
        private Guna2Button btnRespaldoCompleto;
        private Label lblInfoCompleto;
        private Guna2GroupBox grpRespaldoSecciones;
        private Guna2Panel pnlCheckboxes;
        private Guna2CheckBox chkSalidas;
        private Guna2CheckBox chkEntradas;
        private Guna2CheckBox chkProductos;
        private Guna2CheckBox chkLotes;
        private Guna2CheckBox chkHistorialAlertas;
        private Guna2CheckBox chkControlAlertas;
        private Guna2CheckBox chkConfiguracionSMTP;
        private Guna2Button btnRespaldoSeleccionado;
        private Label lblInfoSecciones;
        private Guna2GroupBox grpConfiguracion;
        private Guna2TextBox txtRutaRespaldo;
        private Label lblRuta;
        private Guna2Panel pnlProgreso;
        private Label lblProgreso;
        private Guna2ProgressBar progressBar;
        private ToolTip toolTip;
        private FolderBrowserDialog folderBrowserDialog;
        private Guna2Panel pnlContenidoRestaurar;
        private Guna2GroupBox grpSeleccionArchivo;
        private Label lblArchivoInfo;
        private Guna2TextBox txtArchivoRestaurar;
        private Guna2Button btnExaminarRestaurar;
        private Guna2GroupBox grpRestauracionCompleta;
        private Label lblInfoRestCompleta;
        private Guna2Button btnRestaurarCompleto;
        private Guna2GroupBox grpRestauracionSecciones;
        private Label lblInfoRestSecciones;
        private Guna2Button btnRestaurarSecciones;
        private Guna2Panel pnlCheckboxesRest;
        private Guna2CheckBox chkSalidasR;
        private Guna2CheckBox chkEntradasR;
        private Guna2CheckBox chkProductosR;
        private Guna2CheckBox chkLotesR;
        private Guna2CheckBox chkHistorialAlertasR;
        private Guna2CheckBox chkControlAlertasR;
        private Guna2CheckBox chkConfiguracionR;
        private Guna2Panel pnlRespaldoR;
        private Label label1;
        private Guna2ProgressBar progressBarR;
        private Guna2Button btnExaminar;
        private Guna2CheckBox chkUsuariosR;

        // PROPIEDADES AGREGADAS PARA CONTROL POR ROLES
        private bool EsAdminGeneral => Sesion.UsuarioActual.EsAdminGeneral;
        /// <summary>
        /// The store that non-AdminGeneral users are always limited to, for both backup and
        /// restore.
        /// </summary>
        private int IdAlmacenActual => Sesion.UsuarioActual.IdAlmacen;

        /// <summary>
        /// Read once when the form is built. Every dump and restore parses it again with
        /// MySqlConnectionStringBuilder to get host, port, user, password and database.
        /// </summary>
        private string cadenaConexion = ConexionHelper.ObtenerCadenaConexion();
        /// <summary>
        /// Used only to build output file names. The database that is actually dumped is always the
        /// one named in the connection string.
        /// </summary>
        private string nombreBaseDatos = "inventario";

        // MAPEO DE TABLAS
        private Dictionary<string, string[]> mapeoTablas = new Dictionary<string, string[]>
        {
            {"Configuración SMTP", new[] {"configuracion_smtp"}},
            {"Control Alertas", new[] {"control_alertas"}},
            {"Historial Alertas", new[] {"historial_alertas"}},
            {"Lotes", new[] {"lotes"}},
            {"Productos", new[] {"productos"}},
            {"Entradas", new[] {"entradas"}},
            {"Salidas", new[] {"salidas"}},
            {"Usuarios", new[] {"usuarios"}}
        };

        /// <summary>
        /// Owns the ToolTip created in InitializeComponent, so Dispose can release it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because both configuration steps attach handlers to
        /// controls it creates and ConfigurarEventos also sets checkbox states.
        /// </summary>
        public backup()
        {
            InitializeComponent();
            ConfigurarEventos();
            ConfigurarEventosRestaurar();
        }

        /// <summary>
        /// Wires the backup tab. btnClose already gets btnClose_Click_1 from InitializeComponent,
        /// so a click runs both handlers, and this one first kills the tracked dump process.
        /// </summary>
        private void ConfigurarEventos()
        {
            btnRespaldoCompleto.Click += BtnRespaldoCompleto_Click;
            btnRespaldoSeleccionado.Click += BtnRespaldoSeleccionado_Click;
            btnExaminar.Click += BtnExaminar_Click;
            btnClose.Click += BtnClose_Click;
            // All seven backup section boxes start checked. The restore boxes keep their designer
            // default, which is unchecked.
            SeleccionarTodasLasSecciones(true);
        }

        /// <summary>
        /// Only stores the chosen folder. ValidarConfiguracion checks it, or creates it, when a
        /// backup is started.
        /// </summary>
        private void BtnExaminar_Click(object sender, EventArgs e)
        {
            try
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtRutaRespaldo.Text = folderBrowserDialog.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                MostrarError($"Error al seleccionar carpeta: {ex.Message}");
            }
        }

        /// <summary>
        /// Runs on the UI thread. Because this is async void, exceptions thrown inside Task.Run
        /// resurface at the await and land in the catch below instead of crashing the app.
        /// </summary>
        private async void BtnRespaldoCompleto_Click(object sender, EventArgs e)
        {
            // Validation runs before the button is disabled, so a bad path leaves the UI
            // untouched.
            if (!ValidarConfiguracion()) return;

            try
            {
                btnRespaldoCompleto.Enabled = false;
                MostrarProgreso(true);

                // CONTROL: si es AdminGeneral, elige almacén
                if (EsAdminGeneral)
                {
                    // The store dialog must be shown on the UI thread, so it opens before
                    // Task.Run. Cancelling it returns from inside the try, so finally still
                    // re-enables the button and hides the progress panel.
                    using (var frm = new SeleccionarAlmacenForm())
                    {
                        if (frm.ShowDialog() != DialogResult.OK) return;
                        // Copied into a local variable so the worker lambda never reads the
                        // dialog. Null means no store was chosen, which triggers the global dump;
                        // a value gives a per-store dump.
                        int? idAlmacenSeleccionado = frm.IdAlmacenSeleccionado;
                        await Task.Run(() =>
                        {
                            if (idAlmacenSeleccionado.HasValue)
                                CrearRespaldoCompletoPorAlmacen(idAlmacenSeleccionado.Value);
                            else
                                CrearRespaldoCompleto(); // global (AdminGeneral)
                        });
                    }
                }
                else
                {
                    // almacén fijo: Encargado/Admin
                    await Task.Run(() => CrearRespaldoCompletoPorAlmacen(IdAlmacenActual));
                }

                // Reached only when no exception occurred and the dialog was not cancelled. After
                // the await it runs back on the UI thread, because await resumes on the WinForms
                // context.
                MostrarMensaje("✅ Respaldo completo creado exitosamente");
            }
            catch (Exception ex)
            {
                MostrarError($"Error en respaldo completo: {ex.Message}");
            }
            finally
            {
                btnRespaldoCompleto.Enabled = true;
                MostrarProgreso(false);
            }
        }
        // ----------------------------------------------
        // RESPALDO COMPLETO FILTRADO POR ALMACÉN
        // ----------------------------------------------
        private void CrearRespaldoCompletoPorAlmacen(int idAlmacen)
        {
            // Runs on a worker thread. It writes a header to a new file, then appends one filtered
            // mysqldump per table, so the result is a single script holding only the rows of this
            // store.
            try
            {
                // Gives a name such as inventario_almacen_3_<yyyyMMdd_HHmmss>.sql inside the
                // folder from txtRutaRespaldo.
                string rutaArchivo = GenerarNombreArchivo($"almacen_{idAlmacen}");
                ActualizarProgreso(10, "Preparando respaldo por almacén...");

                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(cadenaConexion);

                // Every table here is dumped with the id_almacen filter, so each must have that
                // column. Any mysqldump failure throws and stops the loop, leaving a partly
                // written file behind.
                string[] tablasConId = { "lotes", "productos", "entradas", "salidas", "control_alertas", "historial_alertas", "usuarios", "configuracion_smtp" };

                // iterar tablas
                File.WriteAllText(rutaArchivo, $"-- Respaldo almacén {idAlmacen}\n\n");

                int progreso = 20;
                // Integer division: 70 / 8 = 8, so after the eight tables progress reads 20 + 64 =
                // 84 before the final jump to 100. Math.Max only prevents a division by zero if
                // the list were empty.
                int pasoPorTabla = 70 / Math.Max(1, tablasConId.Length);

                foreach (var tabla in tablasConId)
                {
                    // idAlmacen is an int, so the interpolated condition holds only digits and an
                    // optional sign.
                    string where = $"id_almacen = {idAlmacen}";
                    // ejecutar mysqldump por tabla y anexar
                    EjecutarMySqlDumpFiltrado(builder, tabla, rutaArchivo, where);
                    progreso += pasoPorTabla;
                    ActualizarProgreso(progreso, $"Respaldando {tabla}...");
                }

                ActualizarProgreso(100, "Respaldo por almacén finalizado");
            }
            catch (Exception ex)
            {
                // Only the message is kept; the stack and the inner exception are dropped. The
                // click handler adds its own prefix, so the user sees "Error en respaldo completo:
                // Error respaldo por almacén: …".
                throw new Exception($"Error respaldo por almacén: {ex.Message}");
            }
        }

        // Util: ejecuta mysqldump para una tabla con where (append al archivo)
        private void EjecutarMySqlDumpFiltrado(MySqlConnectionStringBuilder cs, string tabla, string archivoSalida, string where)
        {
            // Looks up mysqldump again on every call, that is once per table. When none of the
            // fixed paths exist, that also means one extra `where` process per table.
            string mysqldumpPath = EncontrarMysqldump();
            if (string.IsNullOrEmpty(mysqldumpPath))
                throw new Exception("mysqldump no encontrado");

            // dump estructura + datos de la tabla, aplicando WHERE
            string args = $"--host={cs.Server} --port={cs.Port} --user={cs.UserID} --password={cs.Password} {cs.Database} {tabla} --where=\"{where}\" --skip-lock-tables --single-transaction";

            // Arguments put the database and then the table as positional names, with the row
            // filter in --where. The dump goes to standard output, decoded as UTF-8, instead of
            // being written to a file.
            var psi = new ProcessStartInfo
            {
                FileName = mysqldumpPath,
                Arguments = args,
                RedirectStandardOutput = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            // The process is local to this call, so BtnClose_Click and OnFormClosing cannot stop
            // it.
            using (Process p = Process.Start(psi))
            {
                // The whole table dump is held in memory as one string. Nothing is appended until
                // the exit code has been checked, so a failed table adds no partial output to the
                // file.
                string output = p.StandardOutput.ReadToEnd(); // dump to stdout
                string errors = p.StandardError.ReadToEnd();
                p.WaitForExit();

                // On a nonzero exit, the text from standard error becomes the exception message,
                // which callers wrap and finally show.
                if (p.ExitCode != 0)
                    throw new Exception(errors);

                // append output as UTF8
                File.AppendAllText(archivoSalida, output, System.Text.Encoding.UTF8);
            }
        }


        /// <summary>
        /// Same pattern as the full backup handler, but the store choice happens inside
        /// CrearRespaldoSecciones, which reaches the UI thread through Invoke.
        /// </summary>
        private async void BtnRespaldoSeleccionado_Click(object sender, EventArgs e)
        {
            if (!ValidarConfiguracion()) return;
            if (!ValidarSeleccion()) return;

            try
            {
                btnRespaldoSeleccionado.Enabled = false;
                MostrarProgreso(true);

                // False means the AdminGeneral cancelled the store dialog. The return inside the
                // try still runs finally, and no success message is shown.
                if (!await Task.Run(() => CrearRespaldoSecciones())) return; // cancelado

                MostrarMensaje("✅ Respaldo por secciones creado exitosamente");
            }
            catch (Exception ex)
            {
                MostrarError($"Error en respaldo por secciones: {ex.Message}");
            }
            finally
            {
                btnRespaldoSeleccionado.Enabled = true;
                MostrarProgreso(false);
            }
        }

        /// <summary>
        /// Rejects an empty or whitespace path. A missing folder is created, together with any
        /// missing parent folders; a failure there is reported and blocks the backup.
        /// </summary>
        private bool ValidarConfiguracion()
        {
            if (string.IsNullOrWhiteSpace(txtRutaRespaldo.Text))
            {
                MostrarError("Por favor selecciona una ruta para guardar el respaldo");
                return false;
            }

            if (!Directory.Exists(txtRutaRespaldo.Text))
            {
                try
                {
                    Directory.CreateDirectory(txtRutaRespaldo.Text);
                }
                catch (Exception ex)
                {
                    MostrarError($"No se pudo crear la carpeta destino: {ex.Message}");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks only the seven backup boxes. The backup tab has no usuarios box, so a section
        /// backup never contains that table, which matches ObtenerTablasSeleccionadas.
        /// </summary>
        private bool ValidarSeleccion()
        {
            bool algunaSeleccionada = chkConfiguracionSMTP.Checked || chkControlAlertas.Checked ||
                                    chkHistorialAlertas.Checked || chkLotes.Checked ||
                                    chkProductos.Checked || chkEntradas.Checked || chkSalidas.Checked;

            if (!algunaSeleccionada)
            {
                MostrarError("Por favor selecciona al menos una sección para respaldar");
                return false;
            }

            return true;
        }

        /// <summary>
        /// When called from a worker, Invoke re-enters this method on the UI thread and blocks the
        /// worker until it finishes. The bar is reset to 0 both when shown and when hidden, and
        /// DoEvents repaints right away.
        /// </summary>
        private void MostrarProgreso(bool mostrar)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(MostrarProgreso), mostrar);
                return;
            }

            pnlProgreso.Visible = mostrar;
            progressBar.Value = 0;
            Application.DoEvents();
        }

        /// <summary>
        /// Same marshalling as MostrarProgreso. Callers pass values from 0 to 100 together with a
        /// status text.
        /// </summary>
        private void ActualizarProgreso(int porcentaje, string mensaje)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int, string>(ActualizarProgreso), porcentaje, mensaje);
                return;
            }

            progressBar.Value = porcentaje;
            lblProgreso.Text = mensaje;
            Application.DoEvents();
        }

        /// <summary>
        /// Called only from button handlers and their catch blocks, which run on the UI thread
        /// after await.
        /// </summary>
        private void MostrarMensaje(string mensaje)
        {
            MessageBox.Show(mensaje, "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void MostrarError(string mensaje)
        {
            MessageBox.Show(mensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Kills only procesoMysqldump. Per-table dumps and the whole-database safety dump run in
        /// local processes and keep running until they finish.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Cancelar procesos de respaldo si están en ejecución
            if (procesoMysqldump != null && !procesoMysqldump.HasExited)
            {
                procesoMysqldump.Kill();
            }
            this.Close();
        }

        /// <summary>
        /// Global dump used only when an AdminGeneral picks no store. --databases adds the CREATE
        /// DATABASE and USE statements, and routines and events are included. mysqldump writes the
        /// file itself through --result-file.
        /// </summary>
        private void CrearRespaldoCompleto()
        {
            try
            {
                string rutaArchivo = GenerarNombreArchivo("completo");
                ActualizarProgreso(10, "Preparando respaldo completo...");

                // Usar MySqlConnectionStringBuilder para parsear la cadena
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(cadenaConexion);

                string servidor = builder.Server;
                string usuario = builder.UserID;
                string contrasena = builder.Password;

                ActualizarProgreso(30, "Ejecutando mysqldump...");

                // COMANDO MYSQLDUMP PARA RESPALDO COMPLETO
                string argumentos = $"--host={servidor} --port={builder.Port} " +
                                  $"--user={usuario} " +
                                  $"--password={contrasena} " +
                                  $"--databases {builder.Database} " +
                                  $"--result-file=\"{rutaArchivo}\" " +
                                  $"--skip-lock-tables " +
                                  $"--single-transaction " +
                                  $"--routines " +  // Incluir procedimientos almacenados
                                  $"--events";      // Incluir eventos

                // EjecutarMysqldump checks that the file exists and reports its size at 90 before
                // this final step.
                EjecutarMysqldump(argumentos, rutaArchivo);
                ActualizarProgreso(100, "Respaldo completo finalizado");
            }
            catch (Exception ex)
            {
                throw new Exception($"Error en respaldo completo: {ex.Message}");
            }
        }
        /// <summary>
        /// Runs on a worker thread. It returns true when done, false when the store dialog is
        /// cancelled, and throws on any other failure.
        /// </summary>
        private bool CrearRespaldoSecciones()
        {
            try
            {
                string rutaArchivo = GenerarNombreArchivo("secciones");
                ActualizarProgreso(10, "Preparando respaldo por secciones...");

                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(cadenaConexion);

                // Tables come back in a fixed order set in ObtenerTablasSeleccionadas, whatever
                // the on-screen order of the boxes.
                List<string> tablasSeleccionadas = ObtenerTablasSeleccionadas();

                // ValidarSeleccion already ensures at least one box is checked. This check also
                // protects the division used for the progress step below.
                if (tablasSeleccionadas.Count == 0)
                    throw new Exception("No se seleccionaron tablas para respaldar");

                int? idAlmacenFiltro = null;

                // Determinar almacén para filtrar (el diálogo se muestra en el hilo de la interfaz)
                if (Sesion.UsuarioActual.EsAdminGeneral)
                {
                    // Invoke runs the dialog on the UI thread and blocks this worker until it
                    // closes. idAlmacenFiltro is captured by the lambda, so the value set there is
                    // visible here once Invoke returns.
                    bool aceptado = (bool)Invoke(new Func<bool>(() =>
                    {
                        using (var frm = new SeleccionarAlmacenForm())
                        {
                            if (frm.ShowDialog() != DialogResult.OK) return false;
                            // A null selection leaves the filter empty, so every row of each
                            // selected table is dumped.
                            idAlmacenFiltro = frm.IdAlmacenSeleccionado;
                            return true;
                        }
                    }));
                    if (!aceptado) return false;
                }
                else
                {
                    // Non-AdminGeneral users always get their own store as the filter.
                    idAlmacenFiltro = Sesion.UsuarioActual.IdAlmacen;
                }

                ActualizarProgreso(30, $"Respaldando {tablasSeleccionadas.Count} tablas...");

                // Crear archivo vacío para ir añadiendo cada tabla
                File.WriteAllText(rutaArchivo, $"-- Respaldo por secciones\n-- Fecha: {DateTime.Now}\n\n");

                int progresoBase = 30;
                // Example: with 7 tables, 60 / 7 = 8, so progress moves 38, 46 … 86 and then jumps
                // to 100. Count is at least 1 here, so the division cannot be by zero.
                int pasoPorTabla = 60 / tablasSeleccionadas.Count;

                foreach (var tabla in tablasSeleccionadas)
                {
                    // Construir filtro WHERE si la tabla tiene id_almacen y se seleccionó un almacén
                    string whereClause = null;
                    // Every table that ObtenerTablasSeleccionadas can return is in the id_almacen
                    // list, so when a store is set, the filter applies to all selected tables.
                    if (idAlmacenFiltro.HasValue && TablaTieneIdAlmacen(tabla))
                    {
                        whereClause = $"id_almacen = {idAlmacenFiltro.Value}";
                    }

                    // Ejecutar mysqldump y anexar al archivo
                    EjecutarMySqlDumpSeccion(builder, tabla, rutaArchivo, whereClause);

                    progresoBase += pasoPorTabla;
                    ActualizarProgreso(progresoBase, $"Respaldando {tabla}...");
                }

                ActualizarProgreso(100, "Respaldo por secciones finalizado");
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception($"Error en respaldo por secciones: {ex.Message}");
            }
        }


        /// <summary>
        /// Same process handling as EjecutarMySqlDumpFiltrado, except that --where is added only
        /// when a filter is given. A null or empty filter dumps the whole table.
        /// </summary>
        private void EjecutarMySqlDumpSeccion(MySqlConnectionStringBuilder cs, string tabla, string archivoSalida, string where)
        {
            string mysqldumpPath = EncontrarMysqldump();
            if (string.IsNullOrEmpty(mysqldumpPath))
                throw new Exception("mysqldump no encontrado");

            // Construir argumentos con opción --where si existe
            string args = $"--host={cs.Server} --port={cs.Port} --user={cs.UserID} --password={cs.Password} {cs.Database} {tabla} --skip-lock-tables --single-transaction ";
            if (!string.IsNullOrEmpty(where))
                args += $"--where=\"{where}\" ";

            var psi = new ProcessStartInfo
            {
                FileName = mysqldumpPath,
                Arguments = args,
                RedirectStandardOutput = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            // Output is appended only after a zero exit code, so the file holds the sections
            // dumped so far plus nothing from the failing one.
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                string errors = p.StandardError.ReadToEnd();

                p.WaitForExit();

                if (p.ExitCode != 0)
                    throw new Exception(errors);

                // Añadir al archivo UTF8
                File.AppendAllText(archivoSalida, output, System.Text.Encoding.UTF8);
            }
        }


        /// <summary>
        /// The input is lowercased, so "Lotes" matches. Both the section backup and the per-store
        /// restore use this list to decide whether the id_almacen filter applies.
        /// </summary>
        private bool TablaTieneIdAlmacen(string tabla)
        {
            // Tablas que tienen id_almacen
            string[] tablasConAlmacen = { "productos", "lotes", "entradas", "salidas", "control_alertas", "historial_alertas", "usuarios", "configuracion_smtp" };
            return tablasConAlmacen.Contains(tabla.ToLower());
        }




        /// <summary>
        /// Maps each checked box through its mapeoTablas label to table names. The ContainsKey
        /// guard means that if a label key were renamed, that table would simply be left out rather
        /// than causing an error.
        /// </summary>
        private List<string> ObtenerTablasSeleccionadas()
        {
            var tablas = new List<string>();

            if (chkConfiguracionSMTP.Checked && mapeoTablas.ContainsKey("Configuración SMTP"))
                tablas.AddRange(mapeoTablas["Configuración SMTP"]);

            if (chkControlAlertas.Checked && mapeoTablas.ContainsKey("Control Alertas"))
                tablas.AddRange(mapeoTablas["Control Alertas"]);

            if (chkHistorialAlertas.Checked && mapeoTablas.ContainsKey("Historial Alertas"))
                tablas.AddRange(mapeoTablas["Historial Alertas"]);

            if (chkLotes.Checked && mapeoTablas.ContainsKey("Lotes"))
                tablas.AddRange(mapeoTablas["Lotes"]);

            if (chkProductos.Checked && mapeoTablas.ContainsKey("Productos"))
                tablas.AddRange(mapeoTablas["Productos"]);

            if (chkEntradas.Checked && mapeoTablas.ContainsKey("Entradas"))
                tablas.AddRange(mapeoTablas["Entradas"]);

            if (chkSalidas.Checked && mapeoTablas.ContainsKey("Salidas"))
                tablas.AddRange(mapeoTablas["Salidas"]);

            return tablas;
        }


        /// <summary>
        /// Shared by the global dump and the per-table safety dump. Both pass --result-file, so the
        /// dump goes to disk and only standard error is collected for the error message.
        /// </summary>
        private void EjecutarMysqldump(string argumentos, string rutaArchivo)
        {
            try
            {
                // Buscar mysqldump en ubicaciones comunes
                string mysqldumpPath = EncontrarMysqldump();

                if (string.IsNullOrEmpty(mysqldumpPath))
                {
                    throw new Exception("No se pudo encontrar mysqldump.exe. Asegúrate de que MySQL esté instalado.");
                }

                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = mysqldumpPath,
                    Arguments = argumentos,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };

                // Stored in the field rather than a local, so the close handlers can kill this
                // dump while it is running.
                procesoMysqldump = new Process { StartInfo = psi };
                procesoMysqldump.Start();

                string errores = procesoMysqldump.StandardError.ReadToEnd();
                procesoMysqldump.WaitForExit();

                if (procesoMysqldump.ExitCode != 0)
                {
                    throw new Exception($"Error en mysqldump: {errores}");
                }

                // Verificar que el archivo se creó
                if (!File.Exists(rutaArchivo))
                {
                    throw new Exception("No se pudo crear el archivo de respaldo");
                }

                FileInfo fileInfo = new FileInfo(rutaArchivo);
                // Integer division: a 1,536-byte file shows as "1 KB", and anything under 1,024
                // bytes shows as "0 KB".
                ActualizarProgreso(90, $"Respaldo creado: {(fileInfo.Length / 1024)} KB");
            }
            catch (Exception ex)
            {
                // Wraps the error again, so messages from here carry several prefixes by the time
                // the user sees them.
                throw new Exception($"Error ejecutando mysqldump: {ex.Message}");
            }
        }

        /// <summary>
        /// Search order: fixed install paths, then the bare "mysqldump.exe", then the `where`
        /// command, then every PATH folder for an extensionless "mysqldump". Returns null if
        /// nothing is found, and every caller turns that into an exception.
        /// </summary>
        private string EncontrarMysqldump()
        {
            // Rutas comunes donde buscar mysqldump
            string[] rutasPosibles = {
        @"C:\Program Files\MySQL\MySQL Server 8.0\bin\mysqldump.exe",
        @"C:\Program Files\MySQL\MySQL Server 5.7\bin\mysqldump.exe",
        @"C:\Program Files (x86)\MySQL\MySQL Server 8.0\bin\mysqldump.exe",
        @"C:\Program Files (x86)\MySQL\MySQL Server 5.7\bin\mysqldump.exe",
        @"C:\xampp\mysql\bin\mysqldump.exe",
        @"C:\wamp\bin\mysql\mysql8.0.21\bin\mysqldump.exe",
        "mysqldump.exe" // Si está en el PATH
    };

            foreach (string ruta in rutasPosibles)
            {
                // For the bare "mysqldump.exe" entry, File.Exists checks the current working
                // directory, not PATH.
                if (File.Exists(ruta))
                {
                    return ruta;
                }
            }

            // Verificar en el PATH del sistema
            try
            {
                // `where` is a Windows command. Where it is missing, Process.Start throws and the
                // empty catch below moves on to the PATH scan.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = "where",
                    Arguments = "mysqldump.exe",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };

                using (Process process = Process.Start(psi))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    if (!string.IsNullOrEmpty(output))
                    {
                        // When several copies are on PATH, the first one listed is used.
                        string[] rutas = output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (rutas.Length > 0 && File.Exists(rutas[0]))
                        {
                            return rutas[0];
                        }
                    }
                }
            }
            catch
            {
                // Ignorar errores de búsqueda en PATH
            }

            // Linux: mysqldump (mariadb-client) en alguna carpeta del PATH
            foreach (string carpeta in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                // Empty PATH segments are skipped, so an entry like "a;;b" does not make it test
                // the current directory.
                if (carpeta.Length > 0 && File.Exists(Path.Combine(carpeta, "mysqldump")))
                    return Path.Combine(carpeta, "mysqldump");
            }

            return null;
        }

        /// <summary>
        /// The timestamp has one-second resolution. Two backups of the same kind started in the
        /// same second get the same name, and the later WriteAllText or --result-file replaces the
        /// earlier file.
        /// </summary>
        private string GenerarNombreArchivo(string tipo)
        {
            string fecha = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            return Path.Combine(txtRutaRespaldo.Text, $"{nombreBaseDatos}_{tipo}_{fecha}.sql");
        }

        /// <summary>
        /// Sets the seven backup section boxes together; the restore tab boxes are not touched.
        /// </summary>
        private void SeleccionarTodasLasSecciones(bool seleccionar)
        {
            chkConfiguracionSMTP.Checked = seleccionar;
            chkControlAlertas.Checked = seleccionar;
            chkHistorialAlertas.Checked = seleccionar;
            chkLotes.Checked = seleccionar;
            chkProductos.Checked = seleccionar;
            chkEntradas.Checked = seleccionar;
            chkSalidas.Checked = seleccionar;
        }

        /// <summary>
        /// Wires the restore tab and builds the file dialog, which the designer code does not
        /// create.
        /// </summary>
        private void ConfigurarEventosRestaurar()
        {
            btnExaminarRestaurar.Click += BtnExaminarRestaurar_Click;
            btnRestaurarCompleto.Click += BtnRestaurarCompleto_Click;
            btnRestaurarSecciones.Click += BtnRestaurarSecciones_Click;

            // The dialog also allows "all files", but ValidarArchivoRespaldo rejects anything that
            // is not .sql before a restore can start.
            openFileDialog = new OpenFileDialog
            {
                Filter = "Archivos SQL (*.sql)|*.sql|Todos los archivos (*.*)|*.*",
                Title = "Seleccionar archivo de respaldo",
                Multiselect = false
            };
        }

        /// <summary>
        /// Picking a file fills the path box and refreshes the preview label. A path typed by hand
        /// gets no preview.
        /// </summary>
        private void BtnExaminarRestaurar_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtArchivoRestaurar.Text = openFileDialog.FileName;
                    // Only updates the label. A warning here does not block the restore.
                    VerificarArchivoRespaldo(openFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MostrarError($"Error al seleccionar archivo: {ex.Message}");
            }
        }

        /// <summary>
        /// Asks for confirmation, resolves the store on the UI thread, then runs
        /// RestaurarRespaldoCompleto on a worker thread.
        /// </summary>
        private async void BtnRestaurarCompleto_Click(object sender, EventArgs e)
        {
            if (!ValidarArchivoRespaldo()) return;

            var resultado = MessageBox.Show("⚠️ ADVERTENCIA:\n\nLa restauración completa reemplazará los datos permitidos según tu rol.\n\n¿Estás seguro de que deseas continuar?",
                                           "Confirmar Restauración Completa",
                                           MessageBoxButtons.YesNo,
                                           MessageBoxIcon.Warning);

            if (resultado != DialogResult.Yes) return;

            try
            {
                btnRestaurarCompleto.Enabled = false;
                MostrarProgresoRestaurar(true);

                // Si es AdminGeneral, elegir almacén para restaurar
                int? idAlmacenRestaurar = null;
                // For an AdminGeneral, a null choice from the dialog means a global restore of the
                // whole file.
                if (EsAdminGeneral)
                {
                    using (var frm = new SeleccionarAlmacenForm())
                    {
                        // Returning inside the try still runs finally, which re-enables the button
                        // and hides the progress panel.
                        if (frm.ShowDialog() != DialogResult.OK) return; // cancelar
                        idAlmacenRestaurar = frm.IdAlmacenSeleccionado;
                    }
                }
                else
                {
                    idAlmacenRestaurar = IdAlmacenActual;
                }

                // The store id is copied into the lambda, so the worker does not touch the dialog.
                await Task.Run(() => RestaurarRespaldoCompleto(idAlmacenRestaurar));

                MostrarMensaje("✅ Restauración completa finalizada exitosamente");
            }
            catch (Exception ex)
            {
                MostrarError($"Error en restauración completa: {ex.Message}");
            }
            finally
            {
                btnRestaurarCompleto.Enabled = true;
                MostrarProgresoRestaurar(false);
            }
        }


        /// <summary>
        /// The path may have been typed by hand, so existence and extension are checked again here.
        /// The lowercase comparison accepts ".SQL" as well.
        /// </summary>
        private bool ValidarArchivoRespaldo()
        {
            if (string.IsNullOrWhiteSpace(txtArchivoRestaurar.Text))
            {
                MostrarError("Por favor selecciona un archivo de respaldo");
                return false;
            }

            if (!File.Exists(txtArchivoRestaurar.Text))
            {
                MostrarError("El archivo de respaldo no existe o no es accesible");
                return false;
            }

            string extension = Path.GetExtension(txtArchivoRestaurar.Text).ToLower();
            if (extension != ".sql")
            {
                MostrarError("El archivo seleccionado no es un archivo SQL válido");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the backup tab, this checks eight boxes, including usuarios.
        /// </summary>
        private bool ValidarSeleccionRestaurar()
        {
            bool algunaSeleccionada = chkConfiguracionR.Checked || chkControlAlertasR.Checked ||
                                    chkHistorialAlertasR.Checked || chkLotesR.Checked ||
                                    chkProductosR.Checked || chkEntradasR.Checked || chkSalidasR.Checked ||
                                    chkUsuariosR.Checked;

            if (!algunaSeleccionada)
            {
                MostrarError("Por favor selecciona al menos una sección para restaurar");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: a 2,621,440-byte file is over 1,048,576 bytes, so it shows "2.5 MB". A
        /// 5,000-byte file gives 5000 / 1024 = 4 by long division, so it shows "4 KB". The decimal
        /// separator follows the current culture.
        /// </summary>
        private void VerificarArchivoRespaldo(string rutaArchivo)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(rutaArchivo);
                string nombreArchivo = Path.GetFileName(rutaArchivo);

                // Formatear tamaño simple
                string tamano = fileInfo.Length > 1024 * 1024 ?
                    $"{fileInfo.Length / (1024.0 * 1024):0.0} MB" :
                    $"{fileInfo.Length / 1024:0} KB";

                // DISEÑO MÁS COMPACTO Y BONITO:
                string mensaje = $"📄 {nombreArchivo}\n" +
                                $"📊 {tamano} • {fileInfo.LastWriteTime:dd/MM/yy HH:mm}";

                // Reads the whole file again to classify it. The result only picks the label's
                // text and colour.
                bool esArchivoValido = EsArchivoSQLValido(rutaArchivo);

                if (esArchivoValido)
                {
                    lblArchivoInfo.Text = "✅ Archivo SQL válido\n" + mensaje;
                    lblArchivoInfo.ForeColor = Color.Green;
                }
                else
                {
                    lblArchivoInfo.Text = "⚠️ Verificar archivo SQL\n" + mensaje;
                    lblArchivoInfo.ForeColor = Color.Orange;
                }
            }
            catch (Exception ex)
            {
                lblArchivoInfo.Text = "❌ Error: " + ex.Message;
                lblArchivoInfo.ForeColor = Color.Red;
            }
        }

        private bool EsArchivoSQLValido(string rutaArchivo)
        {
            try
            {
                // Verificar extensión
                string extension = Path.GetExtension(rutaArchivo).ToLower();
                if (extension != ".sql")
                    return false;

                // Verificar contenido típico de un dump SQL de MySQL
                using (StreamReader reader = new StreamReader(rutaArchivo))
                {
                    string contenido = reader.ReadToEnd();

                    // Verificar patrones comunes en dumps de MySQL
                    return contenido.Contains("CREATE TABLE") ||
                           contenido.Contains("INSERT INTO") ||
                           contenido.Contains("MySQL dump") ||
                           contenido.Contains("DROP TABLE") ||
                           contenido.Contains("/*!") ||
                           contenido.ToUpper().Contains("CREATE DATABASE");
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Restore-tab counterpart of MostrarProgreso, working on pnlRespaldoR and progressBarR.
        /// </summary>
        private void MostrarProgresoRestaurar(bool mostrar)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(MostrarProgresoRestaurar), mostrar);
                return;
            }

            pnlRespaldoR.Visible = mostrar;
            progressBarR.Value = 0;
            Application.DoEvents();
        }

        /// <summary>
        /// Restore-tab counterpart of ActualizarProgreso, writing its text to label1.
        /// </summary>
        private void ActualizarProgresoRestaurar(int porcentaje, string mensaje)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int, string>(ActualizarProgresoRestaurar), porcentaje, mensaje);
                return;
            }

            progressBarR.Value = porcentaje;
            label1.Text = mensaje;
            Application.DoEvents();
        }

        /// <summary>
        /// Runs on a worker thread. It opens one connection and transaction, takes a safety dump,
        /// replays the file globally or per store, and commits. On failure it rolls back and, for a
        /// global restore only, reloads the safety dump.
        /// </summary>
        private void RestaurarRespaldoCompleto(int? idAlmacen)
        {
            // idAlmacen == null indica que se restaurarán todos los almacenes (AdminGeneral restaurando global)
            MySqlConnection conn = null;
            MySqlTransaction transaction = null;
            string rutaRespaldoPrevio = null;

            try
            {
                string rutaArchivo = txtArchivoRestaurar.Text;

                ActualizarProgresoRestaurar(10, "Preparando restauración completa...");

                if (!File.Exists(rutaArchivo))
                    throw new Exception("El archivo de respaldo no existe");

                conn = new MySqlConnection(cadenaConexion);
                conn.Open();
                // Every statement below is sent with this transaction, apart from the safety-dump
                // reload, which passes none.
                transaction = conn.BeginTransaction();

                ActualizarProgresoRestaurar(25, "Creando respaldo de seguridad...");
                // Taken by a separate mysqldump process while the transaction is open. A null
                // result, meaning no safety copy, does not stop the restore; it only removes the
                // reload option on failure.
                rutaRespaldoPrevio = CrearRespaldoSeguridad();

                ActualizarProgresoRestaurar(40, "Procesando archivo SQL...");

                // Null means global: every statement in the file is run. A value means only that
                // store's rows are swapped in each known table.
                if (!idAlmacen.HasValue)
                {
                    // Restauración global
                    EjecutarArchivoSQLCompleto(conn, transaction, rutaArchivo);
                }
                else
                {
                    // Restauración filtrada por almacén:
                    EjecutarArchivoSQLPorAlmacen(conn, transaction, rutaArchivo, idAlmacen.Value);
                }

                // The temporary safety file is deleted only after this commit succeeds. On failure
                // it stays in the temp folder.
                transaction.Commit();
                ActualizarProgresoRestaurar(100, "Restauración completa finalizada");

                // limpiar seguridad
                try { if (!string.IsNullOrEmpty(rutaRespaldoPrevio) && File.Exists(rutaRespaldoPrevio)) File.Delete(rutaRespaldoPrevio); } catch { }
            }
            catch (Exception ex)
            {
                // Rollback and the progress update are best-effort. Errors here are swallowed so
                // the original exception is still the one reported.
                try { transaction?.Rollback(); ActualizarProgresoRestaurar(0, "Error - Restauración cancelada"); } catch { }
                // El DROP/CREATE del archivo se confirma de forma implícita y el rollback no lo deshace: se recarga el respaldo de seguridad
                if (!idAlmacen.HasValue && !string.IsNullOrEmpty(rutaRespaldoPrevio))
                    EjecutarArchivoSQLCompleto(conn, null, rutaRespaldoPrevio);
                // Thrown after the reload attempt. If the reload itself throws, that exception
                // replaces this one.
                throw new Exception($"Error en restauración completa: {ex.Message}");
            }
            finally
            {
                // Runs on every path, including after the safety-dump reload above, which reuses
                // this same open connection.
                conn?.Close();
            }
        }

        /// <summary>
        /// Passes every table from mapeoTablas, so a per-store restore always touches all eight
        /// tables that the file contains. If the middle call throws, the final FOREIGN_KEY_CHECKS
        /// reset is skipped and the caller closes the connection.
        /// </summary>
        private void EjecutarArchivoSQLPorAlmacen(MySqlConnection conn, MySqlTransaction transaction,
                                                 string rutaArchivo, int idAlmacen)
        {
            EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 0;");
            // Cada tabla que trae el archivo, sólo con las filas de ese almacén
            RestaurarTablasDesdeArchivoSQLPorAlmacen(conn, transaction, rutaArchivo, mapeoTablas.Values.SelectMany(t => t).ToList(), idAlmacen);
            EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 1;");
        }

        /// <summary>
        /// Replays a whole dump statement by statement. The transaction may be null, as when
        /// reloading the safety dump, in which case each statement runs on its own.
        /// </summary>
        private void EjecutarArchivoSQLCompleto(MySqlConnection conn, MySqlTransaction transaction, string rutaArchivo)
        {
            try
            {
                EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 0;");

                string contenidoCompleto = File.ReadAllText(rutaArchivo);
                // The split handles DELIMITER blocks, so procedures and events from a dump made
                // with --routines and --events are sent as single commands.
                string[] comandosSQL = DividirComandosSQL(contenidoCompleto);

                // The total counts every piece, including comment-only pieces and the trailing
                // remainder. Progress therefore tops out below 95 when pieces are skipped.
                int totalComandos = comandosSQL.Length;
                int comandosEjecutados = 0;

                foreach (string comando in comandosSQL)
                {
                    string comandoTrimmed = comando.Trim();

                    // SALTAR COMENTARIOS Y LÍNEAS VACÍAS
                    if (string.IsNullOrWhiteSpace(comandoTrimmed) ||
                        comandoTrimmed.StartsWith("--") ||
                        comandoTrimmed.StartsWith("/*"))
                    {
                        // Skips pieces that start with a block comment, such as mysqldump's
                        // version-conditional SET lines, so those settings are never run.
                        continue;
                    }

                    try
                    {
                        // AÑADIR punto y coma al final si no lo tiene
                        if (!comandoTrimmed.EndsWith(";")) comandoTrimmed += ";";

                        // The counter only counts statements that succeed. Statements that fail
                        // with a tolerated error are left out of it.
                        EjecutarComandoIndividual(conn, transaction, comandoTrimmed);
                        comandosEjecutados++;
                    }
                    catch (MySqlException ex)
                    {
                        // Ignorar errores específicos que no son críticos; cualquier otro detiene la restauración
                        string errorMsg = ex.Message.ToLower();
                        // Matched on the lowercased message text. A statement that fails with
                        // "already exists", "duplicate" or "doesn't exist" is skipped; any other
                        // MySQL error is logged and rethrown, which stops the replay.
                        if (!errorMsg.Contains("already exists") &&
                            !errorMsg.Contains("duplicate") &&
                            !errorMsg.Contains("doesn't exist"))
                        {
                            System.Diagnostics.Debug.WriteLine($"Advertencia: {ex.Message}");
                            throw;
                        }
                    }

                    // Example: 120 done out of 400 gives 50 + 5400 / 400 = 50 + 13 = 63. The total
                    // is never zero, because DividirComandosSQL always adds a final piece.
                    int progreso = 50 + ((comandosEjecutados * 45) / totalComandos);
                    ActualizarProgresoRestaurar(progreso, $"Ejecutando comandos... {comandosEjecutados}/{totalComandos}");
                }

                EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 1;");
                ActualizarProgresoRestaurar(95, $"Completado: {comandosEjecutados} comandos ejecutados");
            }
            catch (Exception ex)
            {
                // Intentar restaurar las restricciones
                try
                {
                    // Best-effort reset of the session flag after a failure, so the original error
                    // is still the one reported.
                    EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 1;");
                }
                catch { }

                throw new Exception($"Error ejecutando archivo SQL: {ex.Message}");
            }
        }

        // Separar el volcado en comandos: cada uno termina con el delimitador al final de una línea
        // (el volcado escapa los saltos de línea de los textos, así que un ';' dentro de un texto no
        // corta el comando); DELIMITER cambia el delimitador (procedimientos) y "--" es comentario
        private string[] DividirComandosSQL(string contenido)
        {
            // Example: after "DELIMITER ;;" the delimiter becomes ";;", so the lines of a CREATE
            // PROCEDURE gather until a line ending in ";;". The piece is stored without it, and
            // the following "DELIMITER ;" switches back.
            List<string> comandos = new List<string>();
            StringBuilder actual = new StringBuilder();
            string delimitador = ";";

            // Line endings are normalised first, so CRLF files split the same way as LF files.
            foreach (string linea in contenido.Replace("\r\n", "\n").Split('\n'))
            {
                // "--" lines are dropped anywhere. Blank lines are dropped only between commands
                // and are kept inside one.
                if (linea.StartsWith("--") || (actual.Length == 0 && string.IsNullOrWhiteSpace(linea))) continue;

                if (actual.Length == 0 && linea.StartsWith("DELIMITER ", StringComparison.OrdinalIgnoreCase))
                {
                    // Substring(10) skips the ten characters of "DELIMITER ", keeping the rest,
                    // trimmed, as the new terminator.
                    delimitador = linea.Substring(10).Trim();
                    continue;
                }

                actual.Append(linea).Append('\n');
                // TrimEnd lets trailing spaces after the delimiter still end the command.
                if (linea.TrimEnd().EndsWith(delimitador))
                {
                    string comando = actual.ToString().TrimEnd();
                    // The whole command was trimmed, so removing the delimiter's length removes
                    // exactly the delimiter: "INSERT …;" becomes "INSERT …".
                    comandos.Add(comando.Substring(0, comando.Length - delimitador.Length));
                    actual.Clear();
                }
            }

            // Always adds the leftover, even when it is empty. EjecutarComandoIndividual ignores
            // whitespace-only text.
            comandos.Add(actual.ToString());
            return comandos.ToArray();
        }

        // Ejecutar comando individual
        private void EjecutarComandoIndividual(MySqlConnection conn, MySqlTransaction transaction, string comandoSQL)
        {
            // Empty text and a lone ";" are no-ops, so callers can pass the leftover pieces of a
            // split without checking. A null transaction is allowed.
            if (string.IsNullOrWhiteSpace(comandoSQL) || comandoSQL.Trim() == ";") return;

            using (MySqlCommand cmd = new MySqlCommand(comandoSQL, conn, transaction))
            {
                // The timeout is in seconds. Large multi-row INSERTs from a dump can take longer
                // than the default.
                cmd.CommandTimeout = 120; // Más tiempo por si hay comandos largos

                cmd.ExecuteNonQuery();

                // Log para debugging - solo comandos importantes
                if (comandoSQL.ToUpper().StartsWith("CREATE") ||
                    comandoSQL.ToUpper().StartsWith("DROP") ||
                    comandoSQL.ToUpper().StartsWith("INSERT"))
                {
                    // Logs only the first 100 characters, so large INSERTs do not flood the debug
                    // output.
                    System.Diagnostics.Debug.WriteLine($"Ejecutado: {ObtenerFragmentoSeguro(comandoSQL)}");
                }
            }
        }

        // Fragmento corto del comando para el log
        private string ObtenerFragmentoSeguro(string comando)
        {
            // Commands of up to 100 characters come back whole; longer ones are cut to 100
            // characters with "..." added.
            if (string.IsNullOrEmpty(comando)) return string.Empty;

            return comando.Length <= 100 ?
                   comando :
                   comando.Substring(0, 100) + "...";
        }

        /// <summary>
        /// Never throws: any failure is logged and turns into null, which tells the caller there is
        /// no safety copy. It uses its own Process, so the close handlers cannot kill it.
        /// </summary>
        private string CrearRespaldoSeguridad()
        {
            try
            {
                string fecha = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                // The file goes in the user's temp folder with a one-second timestamp, the same
                // naming scheme as CrearRespaldoSeguridadTablas.
                string rutaTemp = Path.Combine(Path.GetTempPath(), $"respaldo_seguridad_{fecha}.sql");

                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(cadenaConexion);
                string servidor = builder.Server;
                string usuario = builder.UserID;
                string contrasena = builder.Password;
                string baseDatos = builder.Database;

                string mysqldumpPath = EncontrarMysqldump();
                if (string.IsNullOrEmpty(mysqldumpPath))
                {
                    throw new Exception("No se pudo encontrar mysqldump.exe para crear respaldo de seguridad");
                }

                // --databases makes the dump include CREATE DATABASE and USE, so reloading it
                // through EjecutarArchivoSQLCompleto targets the same database name.
                string args = $"--host={servidor} --port={builder.Port} --user={usuario} --password={contrasena} " +
                             $"--databases {baseDatos} --result-file=\"{rutaTemp}\" " +
                             $"--skip-lock-tables --single-transaction --routines --events";

                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = mysqldumpPath,
                    Arguments = args,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };

                using (Process proceso = new Process())
                {
                    proceso.StartInfo = psi;
                    proceso.Start();

                    string errores = proceso.StandardError.ReadToEnd();
                    proceso.WaitForExit();

                    if (proceso.ExitCode != 0)
                    {
                        throw new Exception($"Error en respaldo seguridad: {errores}");
                    }
                }

                // Verificar que el respaldo se creó y tiene contenido
                if (!File.Exists(rutaTemp) || new FileInfo(rutaTemp).Length == 0)
                {
                    // An empty file counts as a failure, just like a missing one.
                    throw new Exception("El respaldo de seguridad se creó vacío o no se creó");
                }

                return rutaTemp;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"ADVERTENCIA: No se pudo crear respaldo de seguridad: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Runs on a worker thread. A null filter rebuilds each selected table from the file; a
        /// store id swaps only that store's rows. A safety dump of just the selected tables is
        /// taken first.
        /// </summary>
        private void RestaurarRespaldoSecciones(int? idAlmacenFiltro)
        {
            MySqlConnection conn = null;
            MySqlTransaction transaction = null;
            string rutaRespaldoPrevio = null;

            try
            {
                string rutaArchivo = txtArchivoRestaurar.Text;

                ActualizarProgresoRestaurar(10, "Preparando restauración por secciones...");

                // Obtener tablas seleccionadas
                List<string> tablasParaRestaurar = ObtenerTablasSeleccionadasRestaurar();

                if (tablasParaRestaurar.Count == 0)
                    throw new Exception("No se seleccionaron tablas para restaurar");

                conn = new MySqlConnection(cadenaConexion);
                conn.Open();
                // Everything below shares this transaction, but DROP, CREATE and TRUNCATE still
                // commit on their own.
                transaction = conn.BeginTransaction();

                // Desactivar verificación de claves foráneas
                EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 0;");

                ActualizarProgresoRestaurar(30, "Creando respaldo de seguridad...");
                // Goes through EjecutarMysqldump, so this dump is tracked in procesoMysqldump and
                // can be killed on close.
                rutaRespaldoPrevio = CrearRespaldoSeguridadTablas(tablasParaRestaurar);

                ActualizarProgresoRestaurar(45, "Restaurando tablas...");

                // Si idAlmacenFiltro == null -> restaurar completo desde archivo
                if (!idAlmacenFiltro.HasValue)
                {
                    // Drops and recreates each selected table from the file's definitions before
                    // loading its rows.
                    RestaurarTablasDesdeArchivoSQL(conn, transaction, rutaArchivo, tablasParaRestaurar);
                }
                else
                {
                    // Restauración filtrada por almacén: solo reinsertar filas de cada tabla que tengan id_almacen
                    RestaurarTablasDesdeArchivoSQLPorAlmacen(conn, transaction, rutaArchivo, tablasParaRestaurar, idAlmacenFiltro.Value);
                }

                // Turned back on before the commit, while still inside the same session.
                EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 1;");
                transaction.Commit();
                ActualizarProgresoRestaurar(100, "Restauración por secciones finalizada");

                // Best-effort cleanup. A delete failure only leaves the temp file behind.
                try { if (!string.IsNullOrEmpty(rutaRespaldoPrevio) && File.Exists(rutaRespaldoPrevio)) File.Delete(rutaRespaldoPrevio); } catch { }
            }
            catch (Exception ex)
            {
                try
                {
                    EjecutarComandoIndividual(conn, transaction, "SET FOREIGN_KEY_CHECKS = 1;");
                    // The FOREIGN_KEY_CHECKS reset is sent before the rollback. Both are wrapped
                    // so that a broken connection does not hide the original error.
                    transaction?.Rollback();
                }
                catch { }

                // DROP/CREATE/TRUNCATE se confirman de forma implícita y el rollback no los deshace: se recarga el respaldo de seguridad
                if (!idAlmacenFiltro.HasValue && !string.IsNullOrEmpty(rutaRespaldoPrevio))
                    EjecutarArchivoSQLCompleto(conn, null, rutaRespaldoPrevio);
                // If the reload above throws, that exception is the one that reaches the handler
                // instead of this one.
                throw new Exception($"Error en restauración por secciones: {ex.Message}");
            }
            finally
            {
                conn?.Close();
            }
        }


        /// <summary>
        /// Swaps in one store's rows per table through a temporary staging table. Temporary tables
        /// do not force an implicit commit in MySQL, so this path stays inside the caller's
        /// transaction and its rollback undoes it.
        /// </summary>
        private void RestaurarTablasDesdeArchivoSQLPorAlmacen(MySqlConnection conn, MySqlTransaction transaction,
                                                           string rutaArchivo, List<string> tablas, int idAlmacen)
        {
            // Normalised to LF so that ExtraerInsertsParaTabla can find the ends of commands by
            // ";\n".
            string contenidoCompleto = File.ReadAllText(rutaArchivo).Replace("\r\n", "\n");

            foreach (string tabla in tablas)
            {
                // The progress value stays at 60 for every table; only the text changes.
                ActualizarProgresoRestaurar(60, $"Restaurando {tabla} (almacén {idAlmacen})...");

                // Una tabla que el archivo no trae se deja como está
                if (string.IsNullOrEmpty(ExtraerCreateTable(contenidoCompleto, tabla)))
                    continue;

                // Extraer inserts
                List<string> inserts = ExtraerInsertsParaTabla(contenidoCompleto, tabla);

                // Si la tabla tiene id_almacen, se reemplazan sólo las filas de ese almacén
                if (TablaTieneIdAlmacen(tabla))
                {
                    // Las filas del archivo van primero a una tabla temporal
                    EjecutarComandoIndividual(conn, transaction, $"DROP TEMPORARY TABLE IF EXISTS `tmp_{tabla}`; CREATE TEMPORARY TABLE `tmp_{tabla}` LIKE `{tabla}`;");
                    // Rewrites each INSERT to target the staging copy. Example: "INSERT INTO
                    // `lotes` VALUES (…);" becomes "INSERT INTO `tmp_lotes` VALUES (…);", by
                    // cutting after the first occurrence of the table name and dropping its
                    // closing backtick.
                    foreach (var insert in inserts)
                        EjecutarComandoIndividual(conn, transaction, $"INSERT INTO `tmp_{tabla}`" + insert.Substring(insert.IndexOf(tabla) + tabla.Length).TrimStart('`'));

                    // Borrar las filas actuales del almacén y copiar las suyas del archivo
                    using (MySqlCommand cmd = new MySqlCommand($"DELETE FROM `{tabla}` WHERE id_almacen = @id; INSERT INTO `{tabla}` SELECT * FROM `tmp_{tabla}` WHERE id_almacen = @id; DROP TEMPORARY TABLE `tmp_{tabla}`;", conn, transaction))
                    {
                        // The store id is passed as a parameter. SELECT * relies on the staging
                        // table matching the real one column for column, which the LIKE above
                        // ensures.
                        cmd.Parameters.AddWithValue("@id", idAlmacen);
                        cmd.ExecuteNonQuery();
                    }
                }
                else
                {
                    // Si la tabla no tiene id_almacen, simplemente ejecutar inserts normales
                    foreach (var insert in inserts)
                    {
                        // Each failing INSERT is silently skipped. Every table in mapeoTablas is
                        // in the id_almacen list, so this branch runs only if the two lists
                        // diverge.
                        try { EjecutarComandoIndividual(conn, transaction, insert); } catch { }
                    }
                }
            }
        }


        /// <summary>
        /// Same flow as the full restore, plus a check that at least one restore box is ticked.
        /// </summary>
        private async void BtnRestaurarSecciones_Click(object sender, EventArgs e)
        {
            if (!ValidarArchivoRespaldo()) return;
            if (!ValidarSeleccionRestaurar()) return;

            var resultado = MessageBox.Show($"La restauración por secciones reemplazará los datos seleccionados.\n\n¿Deseas continuar?",
                                           "Confirmar Restauración",
                                           MessageBoxButtons.YesNo,
                                           MessageBoxIcon.Warning);

            if (resultado != DialogResult.Yes) return;

            try
            {
                btnRestaurarSecciones.Enabled = false;
                MostrarProgresoRestaurar(true);

                // Determinar almacén (si admin general elige uno)
                int? idAlmacen = null;
                // An AdminGeneral picks a store or none. Null from the dialog sends every selected
                // table through the drop-and-recreate path.
                if (Sesion.UsuarioActual.EsAdminGeneral)
                {
                    using (var frm = new SeleccionarAlmacenForm())
                    {
                        if (frm.ShowDialog() != DialogResult.OK) return;
                        idAlmacen = frm.IdAlmacenSeleccionado;
                    }
                }
                else
                {
                    // Other roles are always limited to their own store.
                    idAlmacen = Sesion.UsuarioActual.IdAlmacen;
                }

                // Llamar a RestaurarRespaldoSecciones con el filtro de almacén
                await Task.Run(() => RestaurarRespaldoSecciones(idAlmacen));

                MostrarMensaje("✅ Restauración por secciones finalizada correctamente");
            }
            catch (Exception ex)
            {
                MostrarError($"Error en restauración por secciones: {ex.Message}");
            }
            finally
            {
                btnRestaurarSecciones.Enabled = true;
                MostrarProgresoRestaurar(false);
            }
        }


        /// <summary>
        /// For each table: DROP, then CREATE from the file, then TRUNCATE and the file's INSERTs.
        /// The first error for any table stops the loop and is rethrown with a prefix.
        /// </summary>
        private void RestaurarTablasDesdeArchivoSQL(MySqlConnection conn, MySqlTransaction transaction, string rutaArchivo, List<string> tablasSeleccionadas)
        {
            try
            {
                string contenidoCompleto = File.ReadAllText(rutaArchivo).Replace("\r\n", "\n");

                System.Diagnostics.Debug.WriteLine($"📁 Archivo leído: {contenidoCompleto.Length} caracteres");

                foreach (string tabla in tablasSeleccionadas)
                {
                    ActualizarProgresoRestaurar(45, $"Procesando tabla: {tabla}...");
                    System.Diagnostics.Debug.WriteLine($"🔄 Procesando tabla: {tabla}");

                    try
                    {
                        // Primero eliminar la tabla existente para evitar duplicados
                        if (contenidoCompleto.Contains($"DROP TABLE IF EXISTS `{tabla}`"))
                        {
                            System.Diagnostics.Debug.WriteLine($"🗑️ Ejecutando DROP TABLE para {tabla}");
                            // DROP runs only when the file itself contains mysqldump's exact
                            // backticked DROP line for this table.
                            EjecutarComandoIndividual(conn, transaction, $"DROP TABLE IF EXISTS `{tabla}`;");
                        }

                        // EXTRAER COMANDO CREATE TABLE PARA ESTA TABLA
                        string createTable = ExtraerCreateTable(contenidoCompleto, tabla);
                        // Without a definition in the file, the existing table is kept and only
                        // the row steps below apply.
                        if (!string.IsNullOrEmpty(createTable))
                        {
                            System.Diagnostics.Debug.WriteLine($"🏗️ Ejecutando CREATE TABLE para {tabla}");
                            EjecutarComandoIndividual(conn, transaction, createTable);
                        }
                        else
                        {
                            System.Diagnostics.Debug.WriteLine($"⚠️ No se encontró CREATE TABLE para {tabla}");
                        }

                        // EXTRAER COMANDOS INSERT PARA ESTA TABLA
                        List<string> insertsTabla = ExtraerInsertsParaTabla(contenidoCompleto, tabla);

                        // TRUNCATE runs only when the file has rows for the table. With no
                        // INSERTs, the table is left as the CREATE step left it.
                        if (insertsTabla.Count > 0)
                        {
                            System.Diagnostics.Debug.WriteLine($"📝 Encontrados {insertsTabla.Count} INSERT para {tabla}");

                            // LIMPIAR TABLA ANTES DE INSERTAR (para evitar duplicados)
                            EjecutarComandoIndividual(conn, transaction, $"TRUNCATE TABLE `{tabla}`;");

                            foreach (string insert in insertsTabla)
                            {
                                try
                                {
                                    EjecutarComandoIndividual(conn, transaction, insert);
                                }
                                catch (MySqlException ex)
                                {
                                    System.Diagnostics.Debug.WriteLine($"⚠️ Error en INSERT para {tabla}: {ex.Message}");
                                    // A failing INSERT stops this table and, through the outer
                                    // catch, the whole restore.
                                    throw;
                                }
                            }
                            System.Diagnostics.Debug.WriteLine($"✅ INSERTs completados para {tabla}");
                        }
                        else
                        {
                            System.Diagnostics.Debug.WriteLine($"ℹ️ No se encontraron INSERT para {tabla}");
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine($"❌ Error procesando tabla {tabla}: {ex.Message}");
                        // La restauración se detiene: el llamador deshace y avisa del error
                        throw;
                    }
                }

                ActualizarProgresoRestaurar(90, "Procesamiento de tablas completado");
            }
            catch (Exception ex)
            {
                // Adds one more prefix, so the user's message nests the handler's, this method's
                // and the table's errors.
                throw new Exception($"Error restaurando tablas desde archivo: {ex.Message}");
            }
        }

        /// <summary>
        /// Case-insensitive search, first for the backticked name and then for the bare name.
        /// Returns null when there is no match or no terminating ';', and also on any exception.
        /// </summary>
        private string ExtraerCreateTable(string contenidoCompleto, string tabla)
        {
            try
            {
                // Buscar el comando CREATE TABLE para esta tabla específica
                string patronCreate = $"CREATE TABLE `{tabla}`";
                int indiceCreateTable = contenidoCompleto.IndexOf(patronCreate, StringComparison.OrdinalIgnoreCase);

                if (indiceCreateTable == -1)
                {
                    // Intentar sin backticks
                    patronCreate = $"CREATE TABLE {tabla}";
                    indiceCreateTable = contenidoCompleto.IndexOf(patronCreate, StringComparison.OrdinalIgnoreCase);
                }

                if (indiceCreateTable == -1)
                    return null;

                // Encontrar el final del comando CREATE TABLE (buscar el primer ';' después)
                int finComando = contenidoCompleto.IndexOf(';', indiceCreateTable);

                if (finComando == -1)
                    return null;

                string createCompleto = contenidoCompleto.Substring(indiceCreateTable, finComando - indiceCreateTable + 1);
                System.Diagnostics.Debug.WriteLine($"🔍 CREATE TABLE encontrado para {tabla}: {createCompleto.Substring(0, Math.Min(100, createCompleto.Length))}...");
                // Example: "CREATE TABLE `lotes` (\n…\n) ENGINE=…;" is returned whole, which
                // EjecutarComandoIndividual runs as it is.
                return createCompleto.Trim();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"Error extrayendo CREATE TABLE para {tabla}: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Collects every INSERT for one table, each ending at a ';' that closes a line. Callers
        /// must pass LF-normalised text. On an exception, whatever was already collected is
        /// returned.
        /// </summary>
        private List<string> ExtraerInsertsParaTabla(string contenidoCompleto, string tabla)
        {
            List<string> inserts = new List<string>();

            try
            {
                // Buscar TODOS los INSERT INTO para esta tabla específica
                string patronInsert = $"INSERT INTO `{tabla}`";
                int indice = 0;

                // After the first miss on the backticked pattern, patronInsert stays switched to
                // the bare form for the rest of this loop.
                while (indice < contenidoCompleto.Length)
                {
                    // Buscar el próximo INSERT para esta tabla
                    int indiceInsert = contenidoCompleto.IndexOf(patronInsert, indice, StringComparison.OrdinalIgnoreCase);

                    // También probar sin backticks
                    if (indiceInsert == -1)
                    {
                        patronInsert = $"INSERT INTO {tabla}";
                        indiceInsert = contenidoCompleto.IndexOf(patronInsert, indice, StringComparison.OrdinalIgnoreCase);
                        if (indiceInsert == -1)
                        {
                            break; // No más inserts para esta tabla
                        }
                    }

                    // Encontrar el final del comando INSERT (el primer ';' al final de una línea: el volcado escapa los saltos de línea de los textos)
                    int finComando = contenidoCompleto.IndexOf(";\n", indiceInsert);
                    // Requires ";\n": a final INSERT with no newline after it is not collected.
                    if (finComando == -1)
                    {
                        break;
                    }

                    // Extraer el comando INSERT completo
                    string insertCompleto = contenidoCompleto.Substring(indiceInsert, finComando - indiceInsert + 1).Trim();

                    // Añadir a la lista
                    inserts.Add(insertCompleto);

                    System.Diagnostics.Debug.WriteLine($"🔍 INSERT encontrado para {tabla}: {insertCompleto.Substring(0, Math.Min(80, insertCompleto.Length))}...");

                    // Continuar búsqueda después de este INSERT
                    indice = finComando + 1;
                }

                // Si no se encontraron inserts con backticks, intentar sin backticks
                if (inserts.Count == 0)
                {
                    // Runs only when the first pass found nothing, and searches again from the
                    // start using the bare table name.
                    patronInsert = $"INSERT INTO {tabla}";
                    indice = 0;

                    while (indice < contenidoCompleto.Length)
                    {
                        int indiceInsert = contenidoCompleto.IndexOf(patronInsert, indice, StringComparison.OrdinalIgnoreCase);
                        if (indiceInsert == -1)
                        {
                            break;
                        }

                        int finComando = contenidoCompleto.IndexOf(";\n", indiceInsert);
                        if (finComando == -1)
                        {
                            break;
                        }

                        string insertCompleto = contenidoCompleto.Substring(indiceInsert, finComando - indiceInsert + 1).Trim();
                        inserts.Add(insertCompleto);

                        System.Diagnostics.Debug.WriteLine($"🔍 INSERT encontrado (sin backticks) para {tabla}: {insertCompleto.Substring(0, Math.Min(80, insertCompleto.Length))}...");

                        // Skips past this command's ';', so the next search cannot match inside
                        // it.
                        indice = finComando + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"Error extrayendo INSERTs para {tabla}: {ex.Message}");
            }

            System.Diagnostics.Debug.WriteLine($"📊 Total INSERTs encontrados para {tabla}: {inserts.Count}");
            return inserts;
        }

        /// <summary>
        /// Names are hard-coded rather than taken from mapeoTablas, and usuarios is included. The
        /// order is fixed whatever the on-screen order of the boxes.
        /// </summary>
        private List<string> ObtenerTablasSeleccionadasRestaurar()
        {
            var tablas = new List<string>();

            if (chkConfiguracionR.Checked)
            {
                tablas.Add("configuracion_smtp");
                System.Diagnostics.Debug.WriteLine("✅ configuracion_smtp seleccionada");
            }
            if (chkControlAlertasR.Checked)
            {
                tablas.Add("control_alertas");
                System.Diagnostics.Debug.WriteLine("✅ control_alertas seleccionada");
            }
            if (chkHistorialAlertasR.Checked)
            {
                tablas.Add("historial_alertas");
                System.Diagnostics.Debug.WriteLine("✅ historial_alertas seleccionada");
            }
            if (chkLotesR.Checked)
            {
                tablas.Add("lotes");
                System.Diagnostics.Debug.WriteLine("✅ lotes seleccionada");
            }
            if (chkProductosR.Checked)
            {
                tablas.Add("productos");
                System.Diagnostics.Debug.WriteLine("✅ productos seleccionada");
            }
            if (chkEntradasR.Checked)
            {
                tablas.Add("entradas");
                System.Diagnostics.Debug.WriteLine("✅ entradas seleccionada");
            }
            if (chkSalidasR.Checked)
            {
                tablas.Add("salidas");
                System.Diagnostics.Debug.WriteLine("✅ salidas seleccionada");
            }
            if (chkUsuariosR.Checked)
            {
                tablas.Add("usuarios");
                System.Diagnostics.Debug.WriteLine("✅ usuarios seleccionada");
            }

            System.Diagnostics.Debug.WriteLine($"📋 Total tablas seleccionadas: {tablas.Count}");
            return tablas;
        }

        /// <summary>
        /// Dumps only the given tables, without --databases, so the file has no CREATE DATABASE or
        /// USE. A reload runs against the connection's current database. Any error is logged and
        /// returned as null.
        /// </summary>
        private string CrearRespaldoSeguridadTablas(List<string> tablas)
        {
            try
            {
                string fecha = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                string rutaTemp = Path.Combine(Path.GetTempPath(), $"respaldo_seguridad_{fecha}.sql");

                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(cadenaConexion);
                string servidor = builder.Server;
                string usuario = builder.UserID;
                string contrasena = builder.Password;
                string baseDatos = builder.Database;

                // Construir lista de tablas para el respaldo de seguridad
                string tablasStr = string.Join(" ", tablas);

                string args = $"--host={servidor} --port={builder.Port} --user={usuario} --password={contrasena} " +
                             $"{baseDatos} {tablasStr} --result-file=\"{rutaTemp}\" " +
                             $"--skip-lock-tables --single-transaction --no-create-db";

                System.Diagnostics.Debug.WriteLine($"💾 Creando respaldo seguridad: {tablasStr}");

                // EjecutarMysqldump throws on a missing binary or a nonzero exit; the catch below
                // turns that into a null path.
                EjecutarMysqldump(args, rutaTemp);

                // A missing or empty file gives null, which disables the safety reload in
                // RestaurarRespaldoSecciones.
                if (File.Exists(rutaTemp) && new FileInfo(rutaTemp).Length > 0)
                {
                    System.Diagnostics.Debug.WriteLine($"✅ Respaldo seguridad creado: {rutaTemp}");
                    return rutaTemp;
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine($"⚠️ Respaldo seguridad se creó vacío");
                    return null;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"❌ Error creando respaldo seguridad: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Runs on every close path, including both btnClose handlers. Only processes still stored
        /// in the fields are killed and disposed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancelar procesos si están en ejecución
            if (procesoMysqldump != null && !procesoMysqldump.HasExited)
            {
                procesoMysqldump.Kill();
                procesoMysqldump.Dispose();
            }

            if (procesoMysql != null && !procesoMysql.HasExited)
            {
                procesoMysql.Kill();
                procesoMysql.Dispose();
            }

            // Calling the base method keeps the normal FormClosing event and its cancel handling
            // working.
            base.OnFormClosing(e);
        }
        /// <summary>
        /// Attached to btnClose by InitializeComponent. It runs alongside BtnClose_Click, which
        /// ConfigurarEventos adds.
        /// </summary>
        private void btnClose_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the components container, and through it the ToolTip. The base call disposes
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs, with the progress panels hidden until a backup or restore starts.
        /// Suspend and Resume wrap the setup so layout is computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelSuperior = new Panel();
            this.lblTitulo = new Label();
            this.guna2PictureBox1 = new Guna2PictureBox();
            this.btnClose = new Guna2PictureBox();
            this.guna2TabControl1 = new Guna2TabControl();
            this.tabPage1 = new TabPage();
            this.pnlContenidoRespaldo = new Guna2Panel();
            this.grpRespaldoCompleto = new Guna2GroupBox();
            this.lblInfoCompleto = new Label();
            this.btnRespaldoCompleto = new Guna2Button();
            this.grpRespaldoSecciones = new Guna2GroupBox();
            this.pnlCheckboxes = new Guna2Panel();
            this.chkSalidas = new Guna2CheckBox();
            this.chkEntradas = new Guna2CheckBox();
            this.chkProductos = new Guna2CheckBox();
            this.chkLotes = new Guna2CheckBox();
            this.chkHistorialAlertas = new Guna2CheckBox();
            this.chkControlAlertas = new Guna2CheckBox();
            this.chkConfiguracionSMTP = new Guna2CheckBox();
            this.btnRespaldoSeleccionado = new Guna2Button();
            this.lblInfoSecciones = new Label();
            this.grpConfiguracion = new Guna2GroupBox();
            this.txtRutaRespaldo = new Guna2TextBox();
            this.lblRuta = new Label();
            this.pnlProgreso = new Guna2Panel();
            this.lblProgreso = new Label();
            this.progressBar = new Guna2ProgressBar();
            this.tabPage2 = new TabPage();
            this.pnlContenidoRestaurar = new Guna2Panel();
            this.grpSeleccionArchivo = new Guna2GroupBox();
            this.lblArchivoInfo = new Label();
            this.txtArchivoRestaurar = new Guna2TextBox();
            this.btnExaminarRestaurar = new Guna2Button();
            this.grpRestauracionCompleta = new Guna2GroupBox();
            this.lblInfoRestCompleta = new Label();
            this.btnRestaurarCompleto = new Guna2Button();
            this.grpRestauracionSecciones = new Guna2GroupBox();
            this.lblInfoRestSecciones = new Label();
            this.btnRestaurarSecciones = new Guna2Button();
            this.toolTip = new ToolTip(this.components);
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.pnlCheckboxesRest = new Guna2Panel();
            this.chkSalidasR = new Guna2CheckBox();
            this.chkEntradasR = new Guna2CheckBox();
            this.chkProductosR = new Guna2CheckBox();
            this.chkLotesR = new Guna2CheckBox();
            this.chkHistorialAlertasR = new Guna2CheckBox();
            this.chkControlAlertasR = new Guna2CheckBox();
            this.chkConfiguracionR = new Guna2CheckBox();
            this.pnlRespaldoR = new Guna2Panel();
            this.label1 = new Label();
            this.progressBarR = new Guna2ProgressBar();
            this.btnExaminar = new Guna2Button();
            this.chkUsuariosR = new Guna2CheckBox();
            this.panelSuperior.SuspendLayout();
            ((ISupportInitialize)(this.guna2PictureBox1)).BeginInit();
            ((ISupportInitialize)(this.btnClose)).BeginInit();
            this.guna2TabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlContenidoRespaldo.SuspendLayout();
            this.grpRespaldoCompleto.SuspendLayout();
            this.grpRespaldoSecciones.SuspendLayout();
            this.pnlCheckboxes.SuspendLayout();
            this.grpConfiguracion.SuspendLayout();
            this.pnlProgreso.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pnlContenidoRestaurar.SuspendLayout();
            this.grpSeleccionArchivo.SuspendLayout();
            this.grpRestauracionCompleta.SuspendLayout();
            this.grpRestauracionSecciones.SuspendLayout();
            this.pnlCheckboxesRest.SuspendLayout();
            this.pnlRespaldoR.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSuperior
            // 
            this.panelSuperior.BackColor = Color.FromArgb(51, 51, 76);
            this.panelSuperior.Controls.Add(this.lblTitulo);
            this.panelSuperior.Controls.Add(this.guna2PictureBox1);
            this.panelSuperior.Controls.Add(this.btnClose);
            this.panelSuperior.Dock = DockStyle.Top;
            this.panelSuperior.Location = new Point(0, 0);
            this.panelSuperior.Name = "panelSuperior";
            this.panelSuperior.Size = new Size(1305, 57);
            this.panelSuperior.TabIndex = 0;
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(58, 15);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(209, 28);
            this.lblTitulo.TabIndex = 42;
            this.lblTitulo.Text = "Sistema de Respaldos";
            // 
            // guna2PictureBox1
            // 
            this.guna2PictureBox1.Image = Properties.Resources.backup;
            this.guna2PictureBox1.ImageRotate = 0F;
            this.guna2PictureBox1.Location = new Point(12, 12);
            this.guna2PictureBox1.Name = "guna2PictureBox1";
            this.guna2PictureBox1.Size = new Size(40, 33);
            this.guna2PictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.guna2PictureBox1.TabIndex = 41;
            this.guna2PictureBox1.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.Image = Properties.Resources.x;
            this.btnClose.ImageRotate = 0F;
            this.btnClose.Location = new Point(1253, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(40, 33);
            this.btnClose.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnClose.TabIndex = 40;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click_1);
            // 
            // guna2TabControl1
            // 
            this.guna2TabControl1.Alignment = TabAlignment.Left;
            this.guna2TabControl1.Controls.Add(this.tabPage1);
            this.guna2TabControl1.Controls.Add(this.tabPage2);
            this.guna2TabControl1.Dock = DockStyle.Fill;
            this.guna2TabControl1.ItemSize = new Size(180, 40);
            this.guna2TabControl1.Location = new Point(0, 57);
            this.guna2TabControl1.Name = "guna2TabControl1";
            this.guna2TabControl1.SelectedIndex = 0;
            this.guna2TabControl1.Size = new Size(1305, 596);
            this.guna2TabControl1.TabButtonHoverState.BorderColor = Color.Empty;
            this.guna2TabControl1.TabButtonHoverState.FillColor = Color.FromArgb(40, 52, 70);
            this.guna2TabControl1.TabButtonHoverState.Font = new Font("Segoe UI Semibold", 10F);
            this.guna2TabControl1.TabButtonHoverState.ForeColor = Color.White;
            this.guna2TabControl1.TabButtonHoverState.InnerColor = Color.FromArgb(40, 52, 70);
            this.guna2TabControl1.TabButtonIdleState.BorderColor = Color.Empty;
            this.guna2TabControl1.TabButtonIdleState.FillColor = Color.FromArgb(33, 42, 57);
            this.guna2TabControl1.TabButtonIdleState.Font = new Font("Segoe UI Semibold", 10F);
            this.guna2TabControl1.TabButtonIdleState.ForeColor = Color.FromArgb(156, 160, 167);
            this.guna2TabControl1.TabButtonIdleState.InnerColor = Color.FromArgb(33, 42, 57);
            this.guna2TabControl1.TabButtonSelectedState.BorderColor = Color.Empty;
            this.guna2TabControl1.TabButtonSelectedState.FillColor = Color.FromArgb(29, 37, 49);
            this.guna2TabControl1.TabButtonSelectedState.Font = new Font("Segoe UI Semibold", 10F);
            this.guna2TabControl1.TabButtonSelectedState.ForeColor = Color.White;
            this.guna2TabControl1.TabButtonSelectedState.InnerColor = Color.FromArgb(0, 150, 136);
            this.guna2TabControl1.TabButtonSize = new Size(180, 40);
            this.guna2TabControl1.TabIndex = 1;
            this.guna2TabControl1.TabMenuBackColor = Color.FromArgb(33, 42, 57);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = Color.FromArgb(248, 249, 250);
            this.tabPage1.Controls.Add(this.pnlContenidoRespaldo);
            this.tabPage1.Location = new Point(184, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(20);
            this.tabPage1.Size = new Size(1117, 588);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "📦 Crear Respaldo";
            // 
            // pnlContenidoRespaldo
            // 
            this.pnlContenidoRespaldo.BackColor = Color.Transparent;
            this.pnlContenidoRespaldo.BorderColor = Color.FromArgb(230, 230, 230);
            this.pnlContenidoRespaldo.BorderRadius = 15;
            this.pnlContenidoRespaldo.BorderThickness = 1;
            this.pnlContenidoRespaldo.Controls.Add(this.grpRespaldoCompleto);
            this.pnlContenidoRespaldo.Controls.Add(this.grpRespaldoSecciones);
            this.pnlContenidoRespaldo.Controls.Add(this.grpConfiguracion);
            this.pnlContenidoRespaldo.Controls.Add(this.pnlProgreso);
            this.pnlContenidoRespaldo.Dock = DockStyle.Fill;
            this.pnlContenidoRespaldo.FillColor = Color.White;
            this.pnlContenidoRespaldo.Location = new Point(20, 20);
            this.pnlContenidoRespaldo.Name = "pnlContenidoRespaldo";
            this.pnlContenidoRespaldo.Padding = new Padding(20);
            this.pnlContenidoRespaldo.Size = new Size(1077, 548);
            this.pnlContenidoRespaldo.TabIndex = 0;
            // 
            // grpRespaldoCompleto
            // 
            this.grpRespaldoCompleto.BorderColor = Color.FromArgb(0, 150, 136);
            this.grpRespaldoCompleto.BorderRadius = 12;
            this.grpRespaldoCompleto.BorderThickness = 2;
            this.grpRespaldoCompleto.Controls.Add(this.lblInfoCompleto);
            this.grpRespaldoCompleto.Controls.Add(this.btnRespaldoCompleto);
            this.grpRespaldoCompleto.CustomBorderColor = Color.FromArgb(0, 150, 136);
            this.grpRespaldoCompleto.CustomBorderThickness = new Padding(0, 0, 0, 1);
            this.grpRespaldoCompleto.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.grpRespaldoCompleto.ForeColor = Color.FromArgb(0, 150, 136);
            this.grpRespaldoCompleto.Location = new Point(23, 23);
            this.grpRespaldoCompleto.Name = "grpRespaldoCompleto";
            this.grpRespaldoCompleto.Size = new Size(485, 180);
            this.grpRespaldoCompleto.TabIndex = 0;
            this.grpRespaldoCompleto.Text = "🔄 Respaldo Completo";
            // 
            // lblInfoCompleto
            // 
            this.lblInfoCompleto.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInfoCompleto.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblInfoCompleto.Location = new Point(15, 50);
            this.lblInfoCompleto.Name = "lblInfoCompleto";
            this.lblInfoCompleto.Size = new Size(455, 60);
            this.lblInfoCompleto.TabIndex = 1;
            this.lblInfoCompleto.Text = "Crea una copia de seguridad completa de toda la base de datos. Incluye todas las tablas y configuraciones del sistema.";
            // 
            // btnRespaldoCompleto
            // 
            this.btnRespaldoCompleto.BorderRadius = 8;
            this.btnRespaldoCompleto.DisabledState.BorderColor = Color.DarkGray;
            this.btnRespaldoCompleto.DisabledState.CustomBorderColor = Color.DarkGray;
            this.btnRespaldoCompleto.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            this.btnRespaldoCompleto.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            this.btnRespaldoCompleto.FillColor = Color.FromArgb(0, 150, 136);
            this.btnRespaldoCompleto.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold);
            this.btnRespaldoCompleto.ForeColor = Color.White;
            this.btnRespaldoCompleto.Location = new Point(15, 120);
            this.btnRespaldoCompleto.Name = "btnRespaldoCompleto";
            this.btnRespaldoCompleto.Size = new Size(455, 45);
            this.btnRespaldoCompleto.TabIndex = 0;
            this.btnRespaldoCompleto.Text = "🔄 Crear Respaldo Completo";
            this.toolTip.SetToolTip(this.btnRespaldoCompleto, "Crear respaldo completo de toda la base de datos");
            // 
            // grpRespaldoSecciones
            // 
            this.grpRespaldoSecciones.BorderColor = Color.FromArgb(0, 150, 136);
            this.grpRespaldoSecciones.BorderRadius = 12;
            this.grpRespaldoSecciones.BorderThickness = 2;
            this.grpRespaldoSecciones.Controls.Add(this.pnlCheckboxes);
            this.grpRespaldoSecciones.Controls.Add(this.btnRespaldoSeleccionado);
            this.grpRespaldoSecciones.Controls.Add(this.lblInfoSecciones);
            this.grpRespaldoSecciones.CustomBorderColor = Color.FromArgb(0, 150, 136);
            this.grpRespaldoSecciones.CustomBorderThickness = new Padding(0, 0, 0, 1);
            this.grpRespaldoSecciones.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.grpRespaldoSecciones.ForeColor = Color.FromArgb(0, 150, 136);
            this.grpRespaldoSecciones.Location = new Point(523, 23);
            this.grpRespaldoSecciones.Name = "grpRespaldoSecciones";
            this.grpRespaldoSecciones.Size = new Size(485, 400);
            this.grpRespaldoSecciones.TabIndex = 1;
            this.grpRespaldoSecciones.Text = "📊 Respaldo por Secciones";
            // 
            // pnlCheckboxes
            // 
            this.pnlCheckboxes.AutoScroll = true;
            this.pnlCheckboxes.BackColor = Color.Transparent;
            this.pnlCheckboxes.BorderColor = Color.FromArgb(240, 240, 240);
            this.pnlCheckboxes.BorderRadius = 8;
            this.pnlCheckboxes.BorderThickness = 1;
            this.pnlCheckboxes.Controls.Add(this.chkSalidas);
            this.pnlCheckboxes.Controls.Add(this.chkEntradas);
            this.pnlCheckboxes.Controls.Add(this.chkProductos);
            this.pnlCheckboxes.Controls.Add(this.chkLotes);
            this.pnlCheckboxes.Controls.Add(this.chkHistorialAlertas);
            this.pnlCheckboxes.Controls.Add(this.chkControlAlertas);
            this.pnlCheckboxes.Controls.Add(this.chkConfiguracionSMTP);
            this.pnlCheckboxes.FillColor = Color.FromArgb(250, 250, 250);
            this.pnlCheckboxes.Location = new Point(15, 90);
            this.pnlCheckboxes.Name = "pnlCheckboxes";
            this.pnlCheckboxes.Size = new Size(455, 240);
            this.pnlCheckboxes.TabIndex = 2;
            // 
            // chkSalidas
            // 
            this.chkSalidas.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkSalidas.CheckedState.BorderRadius = 2;
            this.chkSalidas.CheckedState.BorderThickness = 0;
            this.chkSalidas.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkSalidas.Font = new Font("Segoe UI", 9F);
            this.chkSalidas.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkSalidas.Location = new Point(15, 195);
            this.chkSalidas.Name = "chkSalidas";
            this.chkSalidas.Size = new Size(425, 30);
            this.chkSalidas.TabIndex = 6;
            this.chkSalidas.Text = "📤 Salidas";
            this.chkSalidas.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkSalidas.UncheckedState.BorderRadius = 2;
            this.chkSalidas.UncheckedState.BorderThickness = 1;
            this.chkSalidas.UncheckedState.FillColor = Color.White;
            // 
            // chkEntradas
            // 
            this.chkEntradas.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkEntradas.CheckedState.BorderRadius = 2;
            this.chkEntradas.CheckedState.BorderThickness = 0;
            this.chkEntradas.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkEntradas.Font = new Font("Segoe UI", 9F);
            this.chkEntradas.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkEntradas.Location = new Point(15, 165);
            this.chkEntradas.Name = "chkEntradas";
            this.chkEntradas.Size = new Size(425, 30);
            this.chkEntradas.TabIndex = 5;
            this.chkEntradas.Text = "📥 Entradas";
            this.chkEntradas.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkEntradas.UncheckedState.BorderRadius = 2;
            this.chkEntradas.UncheckedState.BorderThickness = 1;
            this.chkEntradas.UncheckedState.FillColor = Color.White;
            // 
            // chkProductos
            // 
            this.chkProductos.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkProductos.CheckedState.BorderRadius = 2;
            this.chkProductos.CheckedState.BorderThickness = 0;
            this.chkProductos.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkProductos.Font = new Font("Segoe UI", 9F);
            this.chkProductos.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkProductos.Location = new Point(15, 135);
            this.chkProductos.Name = "chkProductos";
            this.chkProductos.Size = new Size(425, 30);
            this.chkProductos.TabIndex = 4;
            this.chkProductos.Text = "📦 Productos";
            this.chkProductos.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkProductos.UncheckedState.BorderRadius = 2;
            this.chkProductos.UncheckedState.BorderThickness = 1;
            this.chkProductos.UncheckedState.FillColor = Color.White;
            // 
            // chkLotes
            // 
            this.chkLotes.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkLotes.CheckedState.BorderRadius = 2;
            this.chkLotes.CheckedState.BorderThickness = 0;
            this.chkLotes.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkLotes.Font = new Font("Segoe UI", 9F);
            this.chkLotes.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkLotes.Location = new Point(15, 105);
            this.chkLotes.Name = "chkLotes";
            this.chkLotes.Size = new Size(425, 30);
            this.chkLotes.TabIndex = 3;
            this.chkLotes.Text = "🏷️ Lotes";
            this.chkLotes.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkLotes.UncheckedState.BorderRadius = 2;
            this.chkLotes.UncheckedState.BorderThickness = 1;
            this.chkLotes.UncheckedState.FillColor = Color.White;
            // 
            // chkHistorialAlertas
            // 
            this.chkHistorialAlertas.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkHistorialAlertas.CheckedState.BorderRadius = 2;
            this.chkHistorialAlertas.CheckedState.BorderThickness = 0;
            this.chkHistorialAlertas.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkHistorialAlertas.Font = new Font("Segoe UI", 9F);
            this.chkHistorialAlertas.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkHistorialAlertas.Location = new Point(15, 75);
            this.chkHistorialAlertas.Name = "chkHistorialAlertas";
            this.chkHistorialAlertas.Size = new Size(425, 30);
            this.chkHistorialAlertas.TabIndex = 2;
            this.chkHistorialAlertas.Text = "📋 Historial Alertas";
            this.chkHistorialAlertas.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkHistorialAlertas.UncheckedState.BorderRadius = 2;
            this.chkHistorialAlertas.UncheckedState.BorderThickness = 1;
            this.chkHistorialAlertas.UncheckedState.FillColor = Color.White;
            // 
            // chkControlAlertas
            // 
            this.chkControlAlertas.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkControlAlertas.CheckedState.BorderRadius = 2;
            this.chkControlAlertas.CheckedState.BorderThickness = 0;
            this.chkControlAlertas.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkControlAlertas.Font = new Font("Segoe UI", 9F);
            this.chkControlAlertas.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkControlAlertas.Location = new Point(15, 45);
            this.chkControlAlertas.Name = "chkControlAlertas";
            this.chkControlAlertas.Size = new Size(425, 30);
            this.chkControlAlertas.TabIndex = 1;
            this.chkControlAlertas.Text = "🔔 Control Alertas";
            this.chkControlAlertas.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkControlAlertas.UncheckedState.BorderRadius = 2;
            this.chkControlAlertas.UncheckedState.BorderThickness = 1;
            this.chkControlAlertas.UncheckedState.FillColor = Color.White;
            // 
            // chkConfiguracionSMTP
            // 
            this.chkConfiguracionSMTP.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkConfiguracionSMTP.CheckedState.BorderRadius = 2;
            this.chkConfiguracionSMTP.CheckedState.BorderThickness = 0;
            this.chkConfiguracionSMTP.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkConfiguracionSMTP.Font = new Font("Segoe UI", 9F);
            this.chkConfiguracionSMTP.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkConfiguracionSMTP.Location = new Point(15, 15);
            this.chkConfiguracionSMTP.Name = "chkConfiguracionSMTP";
            this.chkConfiguracionSMTP.Size = new Size(425, 30);
            this.chkConfiguracionSMTP.TabIndex = 0;
            this.chkConfiguracionSMTP.Text = "📧 Configuración SMTP";
            this.chkConfiguracionSMTP.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkConfiguracionSMTP.UncheckedState.BorderRadius = 2;
            this.chkConfiguracionSMTP.UncheckedState.BorderThickness = 1;
            this.chkConfiguracionSMTP.UncheckedState.FillColor = Color.White;
            // 
            // btnRespaldoSeleccionado
            // 
            this.btnRespaldoSeleccionado.BorderRadius = 8;
            this.btnRespaldoSeleccionado.DisabledState.BorderColor = Color.DarkGray;
            this.btnRespaldoSeleccionado.DisabledState.CustomBorderColor = Color.DarkGray;
            this.btnRespaldoSeleccionado.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            this.btnRespaldoSeleccionado.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            this.btnRespaldoSeleccionado.FillColor = Color.FromArgb(0, 150, 136);
            this.btnRespaldoSeleccionado.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold);
            this.btnRespaldoSeleccionado.ForeColor = Color.White;
            this.btnRespaldoSeleccionado.Location = new Point(15, 345);
            this.btnRespaldoSeleccionado.Name = "btnRespaldoSeleccionado";
            this.btnRespaldoSeleccionado.Size = new Size(455, 45);
            this.btnRespaldoSeleccionado.TabIndex = 1;
            this.btnRespaldoSeleccionado.Text = "💾 Crear Respaldo Seleccionado";
            this.toolTip.SetToolTip(this.btnRespaldoSeleccionado, "Crear respaldo solo de las secciones seleccionadas");
            // 
            // lblInfoSecciones
            // 
            this.lblInfoSecciones.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInfoSecciones.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblInfoSecciones.Location = new Point(15, 50);
            this.lblInfoSecciones.Name = "lblInfoSecciones";
            this.lblInfoSecciones.Size = new Size(455, 35);
            this.lblInfoSecciones.TabIndex = 0;
            this.lblInfoSecciones.Text = "Selecciona las secciones específicas que deseas respaldar:";
            // 
            // grpConfiguracion
            // 
            this.grpConfiguracion.BorderColor = Color.FromArgb(0, 150, 136);
            this.grpConfiguracion.BorderRadius = 12;
            this.grpConfiguracion.BorderThickness = 2;
            this.grpConfiguracion.Controls.Add(this.btnExaminar);
            this.grpConfiguracion.Controls.Add(this.txtRutaRespaldo);
            this.grpConfiguracion.Controls.Add(this.lblRuta);
            this.grpConfiguracion.CustomBorderColor = Color.FromArgb(0, 150, 136);
            this.grpConfiguracion.CustomBorderThickness = new Padding(0, 0, 0, 1);
            this.grpConfiguracion.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.grpConfiguracion.ForeColor = Color.FromArgb(0, 150, 136);
            this.grpConfiguracion.Location = new Point(23, 223);
            this.grpConfiguracion.Name = "grpConfiguracion";
            this.grpConfiguracion.Size = new Size(485, 200);
            this.grpConfiguracion.TabIndex = 2;
            this.grpConfiguracion.Text = "⚙️ Configuración";
            // 
            // txtRutaRespaldo
            // 
            this.txtRutaRespaldo.BorderColor = Color.FromArgb(200, 200, 200);
            this.txtRutaRespaldo.BorderRadius = 8;
            this.txtRutaRespaldo.Cursor = Cursors.IBeam;
            this.txtRutaRespaldo.DefaultText = "";
            this.txtRutaRespaldo.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            this.txtRutaRespaldo.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            this.txtRutaRespaldo.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            this.txtRutaRespaldo.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            this.txtRutaRespaldo.FocusedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.txtRutaRespaldo.Font = new Font("Segoe UI", 9F);
            this.txtRutaRespaldo.HoverState.BorderColor = Color.FromArgb(0, 150, 136);
            this.txtRutaRespaldo.Location = new Point(15, 105);
            this.txtRutaRespaldo.Margin = new Padding(3, 4, 3, 4);
            this.txtRutaRespaldo.Name = "txtRutaRespaldo";
            this.txtRutaRespaldo.PlaceholderText = "C:\\Respaldos\\";
            this.txtRutaRespaldo.SelectedText = "";
            this.txtRutaRespaldo.Size = new Size(300, 40);
            this.txtRutaRespaldo.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtRutaRespaldo, "Ruta donde se guardarán los archivos de respaldo");
            // 
            // lblRuta
            // 
            this.lblRuta.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblRuta.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblRuta.Location = new Point(15, 50);
            this.lblRuta.Name = "lblRuta";
            this.lblRuta.Size = new Size(455, 50);
            this.lblRuta.TabIndex = 0;
            this.lblRuta.Text = "Especifica la ruta donde deseas guardar los archivos de respaldo:";
            // 
            // pnlProgreso
            // 
            this.pnlProgreso.BackColor = Color.Transparent;
            this.pnlProgreso.BorderColor = Color.FromArgb(0, 150, 136);
            this.pnlProgreso.BorderRadius = 12;
            this.pnlProgreso.BorderThickness = 2;
            this.pnlProgreso.Controls.Add(this.lblProgreso);
            this.pnlProgreso.Controls.Add(this.progressBar);
            this.pnlProgreso.FillColor = Color.White;
            this.pnlProgreso.Location = new Point(23, 443);
            this.pnlProgreso.Name = "pnlProgreso";
            this.pnlProgreso.Size = new Size(985, 80);
            this.pnlProgreso.TabIndex = 3;
            this.pnlProgreso.Visible = false;
            // 
            // lblProgreso
            // 
            this.lblProgreso.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblProgreso.ForeColor = Color.FromArgb(0, 150, 136);
            this.lblProgreso.Location = new Point(20, 15);
            this.lblProgreso.Name = "lblProgreso";
            this.lblProgreso.Size = new Size(945, 20);
            this.lblProgreso.TabIndex = 1;
            this.lblProgreso.Text = "Preparando respaldo...";
            this.lblProgreso.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.BorderColor = Color.FromArgb(200, 200, 200);
            this.progressBar.BorderRadius = 5;
            this.progressBar.BorderThickness = 1;
            this.progressBar.FillColor = Color.FromArgb(240, 240, 240);
            this.progressBar.Location = new Point(20, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressColor = Color.FromArgb(0, 150, 136);
            this.progressBar.ProgressColor2 = Color.FromArgb(0, 180, 160);
            this.progressBar.Size = new Size(945, 25);
            this.progressBar.TabIndex = 0;
            this.progressBar.Text = "guna2ProgressBar1";
            this.progressBar.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = Color.FromArgb(248, 249, 250);
            this.tabPage2.Controls.Add(this.pnlContenidoRestaurar);
            this.tabPage2.Location = new Point(184, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(20);
            this.tabPage2.Size = new Size(1117, 588);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "🔁 Restaurar Respaldo";
            // 
            // pnlContenidoRestaurar
            // 
            this.pnlContenidoRestaurar.BackColor = Color.Transparent;
            this.pnlContenidoRestaurar.BorderColor = Color.FromArgb(230, 230, 230);
            this.pnlContenidoRestaurar.BorderRadius = 15;
            this.pnlContenidoRestaurar.BorderThickness = 1;
            this.pnlContenidoRestaurar.Controls.Add(this.pnlRespaldoR);
            this.pnlContenidoRestaurar.Controls.Add(this.grpSeleccionArchivo);
            this.pnlContenidoRestaurar.Controls.Add(this.grpRestauracionCompleta);
            this.pnlContenidoRestaurar.Controls.Add(this.grpRestauracionSecciones);
            this.pnlContenidoRestaurar.Dock = DockStyle.Fill;
            this.pnlContenidoRestaurar.FillColor = Color.White;
            this.pnlContenidoRestaurar.Location = new Point(20, 20);
            this.pnlContenidoRestaurar.Name = "pnlContenidoRestaurar";
            this.pnlContenidoRestaurar.Padding = new Padding(20);
            this.pnlContenidoRestaurar.Size = new Size(1077, 548);
            this.pnlContenidoRestaurar.TabIndex = 0;
            // 
            // grpSeleccionArchivo
            // 
            this.grpSeleccionArchivo.BorderColor = Color.FromArgb(0, 150, 136);
            this.grpSeleccionArchivo.BorderRadius = 12;
            this.grpSeleccionArchivo.BorderThickness = 2;
            this.grpSeleccionArchivo.Controls.Add(this.lblArchivoInfo);
            this.grpSeleccionArchivo.Controls.Add(this.txtArchivoRestaurar);
            this.grpSeleccionArchivo.Controls.Add(this.btnExaminarRestaurar);
            this.grpSeleccionArchivo.CustomBorderColor = Color.FromArgb(0, 150, 136);
            this.grpSeleccionArchivo.CustomBorderThickness = new Padding(0, 0, 0, 1);
            this.grpSeleccionArchivo.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold);
            this.grpSeleccionArchivo.ForeColor = Color.FromArgb(0, 150, 136);
            this.grpSeleccionArchivo.Location = new Point(23, 23);
            this.grpSeleccionArchivo.Name = "grpSeleccionArchivo";
            this.grpSeleccionArchivo.Size = new Size(985, 140);
            this.grpSeleccionArchivo.TabIndex = 0;
            this.grpSeleccionArchivo.Text = "📂 Seleccionar archivo de respaldo";
            // 
            // lblArchivoInfo
            // 
            this.lblArchivoInfo.Font = new Font("Segoe UI", 9F);
            this.lblArchivoInfo.ForeColor = Color.Gray;
            this.lblArchivoInfo.Location = new Point(20, 50);
            this.lblArchivoInfo.Name = "lblArchivoInfo";
            this.lblArchivoInfo.Size = new Size(700, 40);
            this.lblArchivoInfo.TabIndex = 0;
            this.lblArchivoInfo.Text = "Selecciona un archivo de respaldo válido (.sql o .db) para comenzar la restauración.";
            // 
            // txtArchivoRestaurar
            // 
            this.txtArchivoRestaurar.BorderRadius = 8;
            this.txtArchivoRestaurar.Cursor = Cursors.IBeam;
            this.txtArchivoRestaurar.DefaultText = "";
            this.txtArchivoRestaurar.Font = new Font("Segoe UI", 9F);
            this.txtArchivoRestaurar.Location = new Point(20, 95);
            this.txtArchivoRestaurar.Margin = new Padding(3, 4, 3, 4);
            this.txtArchivoRestaurar.Name = "txtArchivoRestaurar";
            this.txtArchivoRestaurar.PlaceholderText = "Selecciona el archivo de respaldo...";
            this.txtArchivoRestaurar.SelectedText = "";
            this.txtArchivoRestaurar.Size = new Size(750, 35);
            this.txtArchivoRestaurar.TabIndex = 1;
            // 
            // btnExaminarRestaurar
            // 
            this.btnExaminarRestaurar.BorderRadius = 8;
            this.btnExaminarRestaurar.FillColor = Color.FromArgb(0, 150, 136);
            this.btnExaminarRestaurar.Font = new Font("Segoe UI", 9F);
            this.btnExaminarRestaurar.ForeColor = Color.White;
            this.btnExaminarRestaurar.Location = new Point(780, 95);
            this.btnExaminarRestaurar.Name = "btnExaminarRestaurar";
            this.btnExaminarRestaurar.Size = new Size(150, 35);
            this.btnExaminarRestaurar.TabIndex = 2;
            this.btnExaminarRestaurar.Text = "📁 Examinar";
            // 
            // grpRestauracionCompleta
            // 
            this.grpRestauracionCompleta.BorderColor = Color.FromArgb(0, 150, 136);
            this.grpRestauracionCompleta.BorderRadius = 12;
            this.grpRestauracionCompleta.BorderThickness = 2;
            this.grpRestauracionCompleta.Controls.Add(this.lblInfoRestCompleta);
            this.grpRestauracionCompleta.Controls.Add(this.btnRestaurarCompleto);
            this.grpRestauracionCompleta.CustomBorderColor = Color.FromArgb(0, 150, 136);
            this.grpRestauracionCompleta.CustomBorderThickness = new Padding(0, 0, 0, 1);
            this.grpRestauracionCompleta.Font = new Font("Segoe UI Semibold", 10.2F);
            this.grpRestauracionCompleta.ForeColor = Color.FromArgb(0, 150, 136);
            this.grpRestauracionCompleta.Location = new Point(23, 180);
            this.grpRestauracionCompleta.Name = "grpRestauracionCompleta";
            this.grpRestauracionCompleta.Size = new Size(485, 180);
            this.grpRestauracionCompleta.TabIndex = 1;
            this.grpRestauracionCompleta.Text = "🔁 Restauración Completa";
            // 
            // lblInfoRestCompleta
            // 
            this.lblInfoRestCompleta.Font = new Font("Segoe UI", 9F);
            this.lblInfoRestCompleta.ForeColor = Color.Gray;
            this.lblInfoRestCompleta.Location = new Point(20, 50);
            this.lblInfoRestCompleta.Name = "lblInfoRestCompleta";
            this.lblInfoRestCompleta.Size = new Size(450, 40);
            this.lblInfoRestCompleta.TabIndex = 0;
            this.lblInfoRestCompleta.Text = "Restaurará toda la base de datos desde el archivo seleccionado.";
            // 
            // btnRestaurarCompleto
            // 
            this.btnRestaurarCompleto.BorderRadius = 8;
            this.btnRestaurarCompleto.FillColor = Color.FromArgb(0, 150, 136);
            this.btnRestaurarCompleto.Font = new Font("Segoe UI", 9F);
            this.btnRestaurarCompleto.ForeColor = Color.White;
            this.btnRestaurarCompleto.Location = new Point(20, 110);
            this.btnRestaurarCompleto.Name = "btnRestaurarCompleto";
            this.btnRestaurarCompleto.Size = new Size(440, 45);
            this.btnRestaurarCompleto.TabIndex = 1;
            this.btnRestaurarCompleto.Text = "🔁 Restaurar Respaldo Completo";
            // 
            // grpRestauracionSecciones
            // 
            this.grpRestauracionSecciones.BorderColor = Color.FromArgb(0, 150, 136);
            this.grpRestauracionSecciones.BorderRadius = 12;
            this.grpRestauracionSecciones.BorderThickness = 2;
            this.grpRestauracionSecciones.Controls.Add(this.pnlCheckboxesRest);
            this.grpRestauracionSecciones.Controls.Add(this.lblInfoRestSecciones);
            this.grpRestauracionSecciones.Controls.Add(this.btnRestaurarSecciones);
            this.grpRestauracionSecciones.CustomBorderColor = Color.FromArgb(0, 150, 136);
            this.grpRestauracionSecciones.CustomBorderThickness = new Padding(0, 0, 0, 1);
            this.grpRestauracionSecciones.Font = new Font("Segoe UI Semibold", 10.2F);
            this.grpRestauracionSecciones.ForeColor = Color.FromArgb(0, 150, 136);
            this.grpRestauracionSecciones.Location = new Point(523, 180);
            this.grpRestauracionSecciones.Name = "grpRestauracionSecciones";
            this.grpRestauracionSecciones.Size = new Size(485, 365);
            this.grpRestauracionSecciones.TabIndex = 2;
            this.grpRestauracionSecciones.Text = "📊 Restauración por Secciones";
            // 
            // lblInfoRestSecciones
            // 
            this.lblInfoRestSecciones.Font = new Font("Segoe UI", 9F);
            this.lblInfoRestSecciones.ForeColor = Color.Gray;
            this.lblInfoRestSecciones.Location = new Point(20, 32);
            this.lblInfoRestSecciones.Name = "lblInfoRestSecciones";
            this.lblInfoRestSecciones.Size = new Size(440, 25);
            this.lblInfoRestSecciones.TabIndex = 0;
            this.lblInfoRestSecciones.Text = "Selecciona las tablas que deseas restaurar desde el respaldo.";
            // 
            // btnRestaurarSecciones
            // 
            this.btnRestaurarSecciones.BorderRadius = 8;
            this.btnRestaurarSecciones.FillColor = Color.FromArgb(0, 150, 136);
            this.btnRestaurarSecciones.Font = new Font("Segoe UI", 9F);
            this.btnRestaurarSecciones.ForeColor = Color.White;
            this.btnRestaurarSecciones.Location = new Point(24, 308);
            this.btnRestaurarSecciones.Name = "btnRestaurarSecciones";
            this.btnRestaurarSecciones.Size = new Size(445, 45);
            this.btnRestaurarSecciones.TabIndex = 2;
            this.btnRestaurarSecciones.Text = "📊 Restaurar Secciones Seleccionadas";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 300;
            this.toolTip.ReshowDelay = 100;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Selecciona la carpeta donde guardar los respaldos";
            this.folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            // 
            // pnlCheckboxesRest
            // 
            this.pnlCheckboxesRest.AutoScroll = true;
            this.pnlCheckboxesRest.BackColor = Color.Transparent;
            this.pnlCheckboxesRest.BorderColor = Color.FromArgb(240, 240, 240);
            this.pnlCheckboxesRest.BorderRadius = 8;
            this.pnlCheckboxesRest.BorderThickness = 1;
            this.pnlCheckboxesRest.Controls.Add(this.chkUsuariosR);
            this.pnlCheckboxesRest.Controls.Add(this.chkSalidasR);
            this.pnlCheckboxesRest.Controls.Add(this.chkEntradasR);
            this.pnlCheckboxesRest.Controls.Add(this.chkProductosR);
            this.pnlCheckboxesRest.Controls.Add(this.chkLotesR);
            this.pnlCheckboxesRest.Controls.Add(this.chkHistorialAlertasR);
            this.pnlCheckboxesRest.Controls.Add(this.chkControlAlertasR);
            this.pnlCheckboxesRest.Controls.Add(this.chkConfiguracionR);
            this.pnlCheckboxesRest.FillColor = Color.FromArgb(250, 250, 250);
            this.pnlCheckboxesRest.Location = new Point(15, 50);
            this.pnlCheckboxesRest.Name = "pnlCheckboxesRest";
            this.pnlCheckboxesRest.Size = new Size(455, 252);
            this.pnlCheckboxesRest.TabIndex = 3;
            // 
            // chkSalidasR
            // 
            this.chkSalidasR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkSalidasR.CheckedState.BorderRadius = 2;
            this.chkSalidasR.CheckedState.BorderThickness = 0;
            this.chkSalidasR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkSalidasR.Font = new Font("Segoe UI", 9F);
            this.chkSalidasR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkSalidasR.Location = new Point(9, 184);
            this.chkSalidasR.Name = "chkSalidasR";
            this.chkSalidasR.Size = new Size(425, 30);
            this.chkSalidasR.TabIndex = 6;
            this.chkSalidasR.Text = "📤 Salidas";
            this.chkSalidasR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkSalidasR.UncheckedState.BorderRadius = 2;
            this.chkSalidasR.UncheckedState.BorderThickness = 1;
            this.chkSalidasR.UncheckedState.FillColor = Color.White;
            // 
            // chkEntradasR
            // 
            this.chkEntradasR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkEntradasR.CheckedState.BorderRadius = 2;
            this.chkEntradasR.CheckedState.BorderThickness = 0;
            this.chkEntradasR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkEntradasR.Font = new Font("Segoe UI", 9F);
            this.chkEntradasR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkEntradasR.Location = new Point(9, 154);
            this.chkEntradasR.Name = "chkEntradasR";
            this.chkEntradasR.Size = new Size(425, 30);
            this.chkEntradasR.TabIndex = 5;
            this.chkEntradasR.Text = "📥 Entradas";
            this.chkEntradasR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkEntradasR.UncheckedState.BorderRadius = 2;
            this.chkEntradasR.UncheckedState.BorderThickness = 1;
            this.chkEntradasR.UncheckedState.FillColor = Color.White;
            // 
            // chkProductosR
            // 
            this.chkProductosR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkProductosR.CheckedState.BorderRadius = 2;
            this.chkProductosR.CheckedState.BorderThickness = 0;
            this.chkProductosR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkProductosR.Font = new Font("Segoe UI", 9F);
            this.chkProductosR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkProductosR.Location = new Point(9, 124);
            this.chkProductosR.Name = "chkProductosR";
            this.chkProductosR.Size = new Size(425, 30);
            this.chkProductosR.TabIndex = 4;
            this.chkProductosR.Text = "📦 Productos";
            this.chkProductosR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkProductosR.UncheckedState.BorderRadius = 2;
            this.chkProductosR.UncheckedState.BorderThickness = 1;
            this.chkProductosR.UncheckedState.FillColor = Color.White;
            // 
            // chkLotesR
            // 
            this.chkLotesR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkLotesR.CheckedState.BorderRadius = 2;
            this.chkLotesR.CheckedState.BorderThickness = 0;
            this.chkLotesR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkLotesR.Font = new Font("Segoe UI", 9F);
            this.chkLotesR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkLotesR.Location = new Point(9, 94);
            this.chkLotesR.Name = "chkLotesR";
            this.chkLotesR.Size = new Size(425, 30);
            this.chkLotesR.TabIndex = 3;
            this.chkLotesR.Text = "🏷️ Lotes";
            this.chkLotesR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkLotesR.UncheckedState.BorderRadius = 2;
            this.chkLotesR.UncheckedState.BorderThickness = 1;
            this.chkLotesR.UncheckedState.FillColor = Color.White;
            // 
            // chkHistorialAlertasR
            // 
            this.chkHistorialAlertasR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkHistorialAlertasR.CheckedState.BorderRadius = 2;
            this.chkHistorialAlertasR.CheckedState.BorderThickness = 0;
            this.chkHistorialAlertasR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkHistorialAlertasR.Font = new Font("Segoe UI", 9F);
            this.chkHistorialAlertasR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkHistorialAlertasR.Location = new Point(9, 64);
            this.chkHistorialAlertasR.Name = "chkHistorialAlertasR";
            this.chkHistorialAlertasR.Size = new Size(425, 30);
            this.chkHistorialAlertasR.TabIndex = 2;
            this.chkHistorialAlertasR.Text = "📋 Historial Alertas";
            this.chkHistorialAlertasR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkHistorialAlertasR.UncheckedState.BorderRadius = 2;
            this.chkHistorialAlertasR.UncheckedState.BorderThickness = 1;
            this.chkHistorialAlertasR.UncheckedState.FillColor = Color.White;
            // 
            // chkControlAlertasR
            // 
            this.chkControlAlertasR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkControlAlertasR.CheckedState.BorderRadius = 2;
            this.chkControlAlertasR.CheckedState.BorderThickness = 0;
            this.chkControlAlertasR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkControlAlertasR.Font = new Font("Segoe UI", 9F);
            this.chkControlAlertasR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkControlAlertasR.Location = new Point(9, 34);
            this.chkControlAlertasR.Name = "chkControlAlertasR";
            this.chkControlAlertasR.Size = new Size(425, 30);
            this.chkControlAlertasR.TabIndex = 1;
            this.chkControlAlertasR.Text = "🔔 Control Alertas";
            this.chkControlAlertasR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkControlAlertasR.UncheckedState.BorderRadius = 2;
            this.chkControlAlertasR.UncheckedState.BorderThickness = 1;
            this.chkControlAlertasR.UncheckedState.FillColor = Color.White;
            // 
            // chkConfiguracionR
            // 
            this.chkConfiguracionR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkConfiguracionR.CheckedState.BorderRadius = 2;
            this.chkConfiguracionR.CheckedState.BorderThickness = 0;
            this.chkConfiguracionR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkConfiguracionR.Font = new Font("Segoe UI", 9F);
            this.chkConfiguracionR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkConfiguracionR.Location = new Point(9, 4);
            this.chkConfiguracionR.Name = "chkConfiguracionR";
            this.chkConfiguracionR.Size = new Size(425, 30);
            this.chkConfiguracionR.TabIndex = 0;
            this.chkConfiguracionR.Text = "📧 Configuración SMTP";
            this.chkConfiguracionR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkConfiguracionR.UncheckedState.BorderRadius = 2;
            this.chkConfiguracionR.UncheckedState.BorderThickness = 1;
            this.chkConfiguracionR.UncheckedState.FillColor = Color.White;
            // 
            // pnlRespaldoR
            // 
            this.pnlRespaldoR.BackColor = Color.Transparent;
            this.pnlRespaldoR.BorderColor = Color.FromArgb(0, 150, 136);
            this.pnlRespaldoR.BorderRadius = 12;
            this.pnlRespaldoR.BorderThickness = 2;
            this.pnlRespaldoR.Controls.Add(this.label1);
            this.pnlRespaldoR.Controls.Add(this.progressBarR);
            this.pnlRespaldoR.FillColor = Color.White;
            this.pnlRespaldoR.Location = new Point(23, 407);
            this.pnlRespaldoR.Name = "pnlRespaldoR";
            this.pnlRespaldoR.Size = new Size(485, 80);
            this.pnlRespaldoR.TabIndex = 4;
            this.pnlRespaldoR.Visible = false;
            // 
            // label1
            // 
            this.label1.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.FromArgb(0, 150, 136);
            this.label1.Location = new Point(59, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(368, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "Preparando respaldo...";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // progressBarR
            // 
            this.progressBarR.BorderColor = Color.FromArgb(200, 200, 200);
            this.progressBarR.BorderRadius = 5;
            this.progressBarR.BorderThickness = 1;
            this.progressBarR.FillColor = Color.FromArgb(240, 240, 240);
            this.progressBarR.Location = new Point(20, 40);
            this.progressBarR.Name = "progressBarR";
            this.progressBarR.ProgressColor = Color.FromArgb(0, 150, 136);
            this.progressBarR.ProgressColor2 = Color.FromArgb(0, 180, 160);
            this.progressBarR.Size = new Size(440, 25);
            this.progressBarR.TabIndex = 0;
            this.progressBarR.Text = "guna2ProgressBar1";
            this.progressBarR.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // 
            // btnExaminar
            // 
            this.btnExaminar.BorderRadius = 8;
            this.btnExaminar.FillColor = Color.FromArgb(0, 150, 136);
            this.btnExaminar.Font = new Font("Segoe UI", 9F);
            this.btnExaminar.ForeColor = Color.White;
            this.btnExaminar.Location = new Point(321, 110);
            this.btnExaminar.Name = "btnExaminar";
            this.btnExaminar.Size = new Size(150, 35);
            this.btnExaminar.TabIndex = 3;
            this.btnExaminar.Text = "📁 Examinar";
            // 
            // chkUsuariosR
            // 
            this.chkUsuariosR.CheckedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.chkUsuariosR.CheckedState.BorderRadius = 2;
            this.chkUsuariosR.CheckedState.BorderThickness = 0;
            this.chkUsuariosR.CheckedState.FillColor = Color.FromArgb(0, 150, 136);
            this.chkUsuariosR.Font = new Font("Segoe UI", 9F);
            this.chkUsuariosR.ForeColor = Color.FromArgb(64, 64, 64);
            this.chkUsuariosR.Location = new Point(9, 219);
            this.chkUsuariosR.Name = "chkUsuariosR";
            this.chkUsuariosR.Size = new Size(425, 30);
            this.chkUsuariosR.TabIndex = 7;
            this.chkUsuariosR.Text = "Usuarios";
            this.chkUsuariosR.UncheckedState.BorderColor = Color.FromArgb(125, 137, 149);
            this.chkUsuariosR.UncheckedState.BorderRadius = 2;
            this.chkUsuariosR.UncheckedState.BorderThickness = 1;
            this.chkUsuariosR.UncheckedState.FillColor = Color.White;
            // 
            // backup
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1305, 653);
            this.Controls.Add(this.guna2TabControl1);
            this.Controls.Add(this.panelSuperior);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "backup";
            this.Opacity = 0.95D;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sistema de Respaldos";
            this.panelSuperior.ResumeLayout(false);
            this.panelSuperior.PerformLayout();
            ((ISupportInitialize)(this.guna2PictureBox1)).EndInit();
            ((ISupportInitialize)(this.btnClose)).EndInit();
            this.guna2TabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.pnlContenidoRespaldo.ResumeLayout(false);
            this.grpRespaldoCompleto.ResumeLayout(false);
            this.grpRespaldoSecciones.ResumeLayout(false);
            this.pnlCheckboxes.ResumeLayout(false);
            this.grpConfiguracion.ResumeLayout(false);
            this.pnlProgreso.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.pnlContenidoRestaurar.ResumeLayout(false);
            this.grpSeleccionArchivo.ResumeLayout(false);
            this.grpRestauracionCompleta.ResumeLayout(false);
            this.grpRestauracionSecciones.ResumeLayout(false);
            this.pnlCheckboxesRest.ResumeLayout(false);
            this.pnlRespaldoR.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
