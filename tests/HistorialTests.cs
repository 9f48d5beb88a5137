/*
 * Drives the Historial control inside a throwaway form against a seeded database, and checks its
 * grid, its sender/recipient label, what each warehouse can see, every filter, the empty and
 * missing-table cases, and how send dates look in the grid and in the Excel export. The
 * constructor wipes the database and seeds four alert rows (three for warehouse 2, one of them 45
 * days old) plus SMTP settings for warehouses 1 and 2, so every test starts from the same rows.
 * Each test sets a session before Abrir, since what the control lists depends on that session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using Guna.UI2.WinForms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Historial de alertas con sus filtros.</summary>
    public class HistorialTests
    {
        public HistorialTests()
        {
            Util.LimpiarBD();
            // At open the grid lists every row the session may see, including the 45-day-old one
            // (4 for the global session, 3 for warehouse 2). The default 30-day range only shows
            // once a filter fires, which is why the filter test counts 2 after resetting the state
            // combo.
            Util.Ejecutar(@"INSERT INTO historial_alertas (fecha_envio, correo_destino, asunto, tipo_alerta, productos_incluidos, estado, detalles, usuario, id_almacen) VALUES
                (NOW() - INTERVAL 1 DAY, 'compras@matriz.test', 'Caducidad matriz', 'CADUCIDAD', 3, '✅ Éxito', 'ok', 'admin', 1),
                (NOW() - INTERVAL 2 DAY, 'norte@norte.test', 'Stock bajo norte', 'STOCK', 2, '✅ Éxito', 'ok', 'ana', 2),
                (NOW() - INTERVAL 5 DAY, 'norte@norte.test', 'Caducidad norte', 'CADUCIDAD', 4, '❌ Error', 'Timeout SMTP', 'ana', 2),
                (NOW() - INTERVAL 45 DAY, 'norte@norte.test', 'Caducidad vieja', 'CADUCIDAD', 1, '✅ Éxito', 'antigua', 'ana', 2);
                INSERT INTO configuracion_smtp (id_almacen, correo_smtp, correo_destino) VALUES
                (1, 'alertas@matriz.test', 'compras@matriz.test'), (2, 'alertas@norte.test', 'norte@norte.test');");
        }

        /// <summary>Abre Historial dentro de un formulario, como lo hace Home.</summary>
        private static Historial Abrir(List<string> dialogos = null)
        {
            Historial h = null;
            // Creation and Show run inside Util.ConDialogos, so any message box raised while
            // loading is answered rather than blocking the test; the texts it returns let the
            // empty-table cases assert that nothing was shown.
            var textos = Util.ConDialogos(() =>
            {
                h = new Historial { Dock = DockStyle.Fill };
                var f = new Form();
                f.Controls.Add(h);
                f.Show();
                // The pump gives Load and any queued work time to finish before the grid is read.
                Esperar(100);
            });
            // With no list passed, the dialog texts are discarded.
            dialogos?.AddRange(textos);
            return h;
        }

        private static void Esperar(int ms)
        {
            var fin = DateTime.Now.AddMilliseconds(ms);
            // Waits on wall-clock time while pumping messages, so timers and queued invokes still
            // run; a bare Thread.Sleep would block the UI thread and nothing would fire.
            while (DateTime.Now < fin) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>
        /// Skips the placeholder new row, so counts include only data rows.
        /// </summary>
        private static List<DataGridViewRow> Filas(Historial h) =>
            Util.Campo<DataGridView>(h, "dgvHistorial").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();

        [Fact]
        public void ListaBajoSusEncabezadosYCadaUnoVeSuAlmacen()
        {
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "VerHistorial");
            var h = Abrir();
            var grid = Util.Campo<DataGridView>(h, "dgvHistorial");
            Assert.Equal(new[] { "📅 Fecha Envío", "📧 Correo Destino", "📋 Asunto", "🎯 Tipo Alerta", "📦 Productos", "✅ Estado", "📝 Detalles", "👤 Usuario" },
                grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // Row 0 is expected to be the most recent alert, the one sent 1 day ago.
            var primera = Filas(h)[0];
            Assert.Equal("Caducidad matriz", primera.Cells["Asunto"].Value);
            Assert.Equal("compras@matriz.test", primera.Cells["CorreoDestino"].Value);
            // The product count comes back as the integer 3, not as text.
            Assert.Equal(3, primera.Cells["ProductosIncluidos"].Value);
            Assert.Equal("✅ Éxito", primera.Cells["Estado"].Value);
            Assert.Equal(4, Filas(h).Count);
            Assert.Contains("alertas@matriz.test", Util.Campo<Label>(h, "lblCorreoInfo").Text);

            // The same control is reopened under a warehouse-2 session: only that warehouse's
            // three rows remain, and the label uses its own sender and recipient in a fixed
            // format.
            Util.Sesion("USUARIO", 2, "SUCURSAL NORTE", "VerHistorial");
            h = Abrir();
            Assert.Equal(3, Filas(h).Count);
            Assert.All(Filas(h), r => Assert.Equal("ana", r.Cells["Usuario"].Value));
            Assert.Equal("📧 Remitente: alertas@norte.test | Destino: norte@norte.test", Util.Campo<Label>(h, "lblCorreoInfo").Text);
        }

        [Fact]
        public void CadaFiltroAcotaLaListaYSinFilasNiTablaAbreSinError()
        {
            Util.Sesion("USUARIO", 2, "SUCURSAL NORTE", "VerHistorial");
            var h = Abrir();
            var estado = Util.Campo<ComboBox>(h, "cmbFiltroEstado");
            // Of the two warehouse-2 rows inside 30 days, index 1 keeps only the successful alert
            // and index 2 only the failed one.
            estado.SelectedIndex = 1;
            Assert.Equal(new object[] { "Stock bajo norte" }, Filas(h).Select(r => r.Cells["Asunto"].Value));
            estado.SelectedIndex = 2;
            Assert.Equal(new object[] { "Caducidad norte" }, Filas(h).Select(r => r.Cells["Asunto"].Value));
            estado.SelectedIndex = 0;
            Assert.Equal(2, Filas(h).Count); // los 30 días de la fecha por defecto
            // Moving the start 60 days back brings in the 45-day-old row, so 2 becomes 3.
            Util.Campo<DateTimePicker>(h, "dtpDesde").Value = DateTime.Now.AddDays(-60);
            Assert.Equal(3, Filas(h).Count);
            Util.Campo<TextBox>(h, "txtBuscar").Text = "Timeout";
            // The search applies after a delay, so the test pumps 800 ms before reading; "Timeout"
            // appears only in the failed alert's details.
            Esperar(800);
            Assert.Equal(new object[] { "Caducidad norte" }, Filas(h).Select(r => r.Cells["Asunto"].Value));

            // With an empty table the control must still open without any dialog.
            Util.Ejecutar("DELETE FROM historial_alertas");
            var dialogos = new List<string>();
            h = Abrir(dialogos);
            Assert.Empty(dialogos);
            Assert.Empty(Filas(h));

            // Base nueva, sin la tabla todavía: el historial la crea y abre sin avisos.
            Util.Ejecutar("DROP TABLE historial_alertas");
            // The list is still empty from the previous assert, so the check covers only this
            // open.
            h = Abrir(dialogos);
            Assert.Empty(dialogos);
            Assert.Empty(Filas(h));
        }

        [Fact]
        public void LasFechasDeEnvioSeVenYSeExportanComoFechas()
        {
            // Un día de 12 o menos se confundía con el mes; uno mayor quedaba como texto.
            Util.Ejecutar(@"INSERT INTO historial_alertas (fecha_envio, correo_destino, asunto, tipo_alerta, productos_incluidos, estado, detalles, usuario, id_almacen) VALUES
                ('2026-12-11 23:29:16', 'compras@matriz.test', 'Del 11', 'STOCK', 1, '✅ Éxito', 'ok', 'admin', 1),
                ('2026-12-13 08:05:00', 'compras@matriz.test', 'Del 13', 'STOCK', 1, '✅ Éxito', 'ok', 'admin', 1)");
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "VerHistorial");
            var h = Abrir();
            // A start date early in the year brings the two fixed-date rows into range.
            Util.Campo<DateTimePicker>(h, "dtpDesde").Value = new DateTime(2026, 1, 1);
            // The grid must show day/month/year with 24-hour time; day 11 only passes if day and
            // month keep their places.
            Assert.Equal("11/12/2026 23:29", Filas(h).Single(r => (string)r.Cells["Asunto"].Value == "Del 11").Cells["FechaEnvio"].FormattedValue);

            string ruta = Path.Combine(Path.GetTempPath(), $"historial_{Guid.NewGuid():N}.xlsx");
            // The save dialog is answered by typing the temp path and pressing Save.
            Util.ConDialogos(() => Util.Campo<Guna2Button>(h, "btnExportarExcel").PerformClick(), f => Pantalla.ElegirArchivo(f, ruta, "Save"));
            using (var wb = new XLWorkbook(ruta))
            {
                // Data rows start at row 6; every date cell in column 1 must be stored as a
                // DateTime cell, not text, and both fixed timestamps must survive to the second.
                var fechas = wb.Worksheet(1).Column(1).CellsUsed().Where(c => c.Address.RowNumber >= 6).ToList();
                Assert.Equal(3, fechas.Count);
                Assert.All(fechas, c => Assert.Equal(XLDataType.DateTime, c.DataType));
                Assert.Contains(new DateTime(2026, 12, 11, 23, 29, 16), fechas.Select(c => c.GetDateTime()));
                Assert.Contains(new DateTime(2026, 12, 13, 8, 5, 0), fechas.Select(c => c.GetDateTime()));
            }
            File.Delete(ruta);
        }
    }
}
