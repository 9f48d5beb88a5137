/*
 * Tests emailing a report against a local SMTP server process. The constructor resets the database
 * and signs in a global administrator with report access. It seeds one lot with an entry dated
 * today and points the SMTP configuration at a free loopback port. It then starts the Python
 * server with the certificate, key, output folder and credentials, and opens the Reportes form on
 * the Entradas tab. Each test drives the email panel through Enviar and reads what the server
 * saved in the temporary folder. Dispose shuts the form and the server and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>
    /// Envío de un reporte por correo contra un servidor SMTP local (tests/smtp_local.py en 127.0.0.1,
    /// STARTTLS con tests/smtp-cert.pem y tests/smtp-key.pem, certificado que el sistema ya confía).
    /// </summary>
    public class CorreoTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, handed to the server as its output directory, so each
        /// test only ever sees the messages and attachments it sent itself.
        /// </summary>
        private readonly string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "correo_" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly Process servidor;
        private readonly Reportes form;

        public CorreoTests()
        {
            Util.LimpiarBD();
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "AccesoReportes");
            // Lot "LA-1" with an entry of 80 dated now is what the default current-month Entradas
            // report should attach.
            int lote = ReportesTests.Lote(ReportesTests.Producto(1001, "Paracetamol", 10), "LA-1", 60, 80);
            ReportesTests.Movimiento("entradas", lote, DateTime.Now, 80);

            // The port is chosen once and used both in the configuration row and on the server's
            // command line, so the form connects to this very process.
            int puerto = PuertoLibre();
            Util.Ejecutar(@"INSERT INTO configuracion_smtp (id_almacen, correo_smtp, clave_smtp, servidor_smtp, puerto_smtp)
                VALUES (1, 'reportes@matriz.test', 'clave', '127.0.0.1', @p0)", puerto);
            // Goes three directories up from the test binaries to reach the folder holding
            // smtp_local.py and the PEM files.
            string dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
            servidor = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"\"{dir}/smtp_local.py\" {puerto} \"{dir}/smtp-cert.pem\" \"{dir}/smtp-key.pem\" \"{carpeta}\" reportes@matriz.test clave")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // Blocks on the server's first output line; requiring "listo" keeps the tests from
            // sending before the server is up, and a server that dies early makes ReadLine return
            // null and fails here.
            Assert.Equal("listo", servidor.StandardOutput.ReadLine());

            form = new Reportes();
            form.Show();
            // Index 1 is the Entradas tab, which matches the default button used by Enviar.
            Util.Campo<Guna2TabControl>(form, "tabControl1").SelectedIndex = 1; // Entradas
        }

        public void Dispose()
        {
            form.Close();
            // Standard input is closed before waiting; the 5 s limit bounds teardown and Kill
            // stops a server that is still running, so the folder can then be deleted.
            servidor.StandardInput.Close();
            if (!servidor.WaitForExit(5000)) servidor.Kill();
            Directory.Delete(carpeta, true);
        }

        private static int PuertoLibre()
        {
            // Binding to port 0 lets the operating system pick an unused loopback port; stopping
            // the listener right away frees it for the server, or leaves it with no listener at
            // all, as the third test needs.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return puerto;
        }

        // Abre el panel de correo de la pestaña (Entradas si no se dice otra), escribe el destinatario y
        // pulsa Enviar; bombea mensajes hasta el primer diálogo (el envío termina en un hilo aparte) y
        // devuelve los textos mostrados.
        private List<string> Enviar(string destinatario, string boton = "btnREEnviarCorreo")
        {
            Util.Campo<Button>(form, boton).PerformClick();
            var control = Util.Campo<EnviarCorreoControl>(form, "controlCorreo");
            Util.Campo<Guna2TextBox>(control, "txtDestinatario").Text = destinatario;
            // Incremented by the dialog callback, so the loop below knows that the first message
            // box has appeared.
            int vistos = 0;
            return Util.ConDialogos(() =>
            {
                Util.Campo<Guna2Button>(control, "btnEnviar").PerformClick();
                var limite = DateTime.Now.AddSeconds(30);
                // Pumps window messages every 20 ms until a dialog shows or 30 s pass, since the
                // send finishes on another thread and reports its result later through a dialog.
                while (vistos == 0 && DateTime.Now < limite) { Application.DoEvents(); Thread.Sleep(20); }
            }, f => { vistos++; return false; });
        }

        [Fact]
        public void EnviaElReporteDeLaPestanaConSuExcelAdjunto()
        {
            var textos = Enviar("jefe@matriz.test");

            Assert.Contains(textos, t => t.Contains("Reporte de Entradas enviado correctamente"));
            // The server numbers messages in arrival order: the first one becomes 1.txt, with the
            // subject on line one and the recipient on line two, and its attachments carry the
            // prefix "1_".
            string[] recibido = File.ReadAllLines(Path.Combine(carpeta, "1.txt"));
            Assert.Equal($"Reporte de Entradas - {DateTime.Now:dd/MM/yyyy}", recibido[0]);
            Assert.Equal("jefe@matriz.test", recibido[1]);
            string adjunto = Directory.GetFiles(carpeta, "1_Reporte_Entradas_*.xlsx").Single();
            Assert.Equal(new[] { "LA-1" }, ReportesTests.Columna(adjunto, "LOTE"));
            // A successful send hides the email panel again.
            Assert.False(Util.Campo<EnviarCorreoControl>(form, "controlCorreo").Visible);
        }

        [Fact]
        public void ElAdjuntoSigueElFiltroDeLaPestana()
        {
            // Entradas de un día de otro mes: el adjunto trae ese día, no el mes en curso.
            var producto = ReportesTests.Producto(1002, "Ibuprofeno", 10);
            // An entry dated 10 May 2020 lies outside the current month; with "Entradas por Fecha"
            // and that day selected, the attachment must hold LB-1 and not LA-1.
            ReportesTests.Movimiento("entradas", ReportesTests.Lote(producto, "LB-1", 400, 30), new DateTime(2020, 5, 10, 9, 30, 0), 30);
            Util.Campo<Guna2ComboBox>(form, "guna2ComboBoxEntradas").SelectedItem = "Entradas por Fecha";
            Util.Campo<Guna2DateTimePicker>(form, "guna2DateTimePickerEntradas").Value = new DateTime(2020, 5, 10);
            Assert.Contains(Enviar("jefe@matriz.test"), t => t.Contains("Reporte de Entradas enviado correctamente"));
            Assert.Equal(new[] { "LB-1" }, ReportesTests.Columna(Directory.GetFiles(carpeta, "1_Reporte_Entradas_*.xlsx").Single(), "LOTE"));

            // Almacén con solo la alerta amarilla marcada: el adjunto trae solo esos lotes.
            ReportesTests.Lote(producto, "LC-1", 120, 5);
            // Index 3 is the Almacén tab; this second message is saved with the prefix "2_".
            Util.Campo<Guna2TabControl>(form, "tabControl1").SelectedIndex = 3;
            Util.Campo<RoundCheckBox>(form, "chkBoxAlertaAmarilla").Checked = true;
            Assert.Contains(Enviar("jefe@matriz.test", "btnRAEnviarCorreo"), t => t.Contains("Reporte de Almacén enviado correctamente"));
            Assert.Equal(new[] { "LC-1" }, ReportesTests.Columna(Directory.GetFiles(carpeta, "2_Reporte_Almacen_*.xlsx").Single(), "LOTE"));
        }

        [Fact]
        public void SinDestinatarioOSinServidorAvisaYNoEnvia()
        {
            // An empty recipient is rejected with a validation message before any connection is
            // made.
            Assert.Contains(Enviar(""), t => t.Contains("Escribe el correo del destinatario."));

            // A newly freed port has nothing listening, so this send fails; the empty folder shows
            // that neither attempt delivered anything.
            Util.Ejecutar("UPDATE configuracion_smtp SET puerto_smtp = @p0", PuertoLibre());
            Assert.Contains(Enviar("jefe@matriz.test"), t => t.Contains("Error al enviar el correo. Verifique la configuración SMTP."));
            Assert.Empty(Directory.GetFiles(carpeta));
        }
    }
}
