/*
 * Tests run the backup form against the real database, from the first click to the final query.
 * The constructor clears the data, seeds warehouses 1 and 2, opens the form and points it at a
 * fresh temporary folder. Each test makes a backup, then changes data through
 * CambiarDespuesDelRespaldo, then restores. It then queries which changes were undone and which
 * survived. Pulsar clicks a button, keeps the message loop running until the button is enabled
 * again and answers any dialogs. Restaurar builds on Pulsar for the restore tab. Dispose closes
 * the form and removes the folder with everything written to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MeltaTor.Tests
{
    /// <summary>Respaldo con mysqldump y restauración de un almacén.</summary>
    public class BackupTests : IDisposable
    {
        /// <summary>
        /// The folder name is unique per test instance, so backups from other tests never land
        /// here. The Directory.GetFiles(...).Single() checks depend on the folder holding only the
        /// file just written.
        /// </summary>
        private readonly string carpeta = Path.Combine(Path.GetTempPath(), "respaldos_" + Guid.NewGuid().ToString("N"));
        private readonly backup form;

        public BackupTests()
        {
            // After this seed, warehouse 1 has product 1 with lot L-1 at stock 40, and warehouse 2
            // has product 2 with lot N-1 at stock 9. Each warehouse has exactly one alert row and
            // one SMTP address. The assertions below compare against these exact values.
            Util.LimpiarBD();
            // Textos con ';', comillas y acentos, como pueden traer los datos reales.
            Util.Ejecutar(@"INSERT INTO productos (id_producto, clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen) VALUES
                (1, 100, '1', 'Paracetamol; 500mg', 'Caja', 5, 1), (2, 200, '1', 'Gasas N''orte', 'Pza', 2, 2);
                INSERT INTO lotes (id_lote, id_producto, numero_lote, stock_actual, id_almacen) VALUES (1, 1, 'L-1', 40, 1), (2, 2, 'N-1', 9, 2);
                INSERT INTO historial_alertas (fecha_envio, correo_destino, asunto, tipo_alerta, estado, id_almacen) VALUES
                (NOW(), 'compras@matriz.test', 'Stock bajo', 'STOCK', 'Éxito', 1), (NOW(), 'norte@norte.test', 'Stock bajo', 'STOCK', 'Éxito', 2);
                INSERT INTO configuracion_smtp (id_almacen, correo_smtp) VALUES (1, 'a@matriz.test'), (2, 'a@norte.test');");
            Directory.CreateDirectory(carpeta);
            form = new backup();
            form.Show();
            Util.Campo<TextBox>(form, "txtRutaRespaldo").Text = carpeta;
        }

        public void Dispose()
        {
            form.Close();
            // The recursive delete also removes roto.sql, which RestauracionSinFiltroDeAlmacen
            // writes into the same folder.
            Directory.Delete(carpeta, true);
        }

        /// <summary>Pulsa un botón asíncrono y espera a que termine, contestando los diálogos.</summary>
        private static List<string> Pulsar(Button boton, bool aceptarAlmacen = true)
        {
            // This is captured before the click because the dialog handler compares each dialog's
            // thread against it.
            var hiloInterfaz = Thread.CurrentThread;
            return Util.ConDialogos(() =>
            {
                boton.PerformClick();
                // The form disables the button while the operation runs. The loop keeps calling
                // DoEvents so that continuations and dialogs can run on this thread. It gives up
                // after 60 seconds. If the button is enabled again before the first check, the
                // loop ends at once.
                var fin = DateTime.Now.AddSeconds(60);
                while (!boton.Enabled && DateTime.Now < fin) { Application.DoEvents(); Thread.Sleep(20); }
            }, f =>
            {
                // Cada diálogo se muestra en el hilo de la interfaz, no en el del respaldo.
                Assert.Same(hiloInterfaz, Thread.CurrentThread);
                // When aceptarAlmacen is false, the handler returns false without touching the
                // warehouse dialog, which tests the cancel path. Otherwise it always picks
                // warehouse 1 and accepts.
                if (f is SeleccionarAlmacenForm s)
                {
                    if (!aceptarAlmacen) return false;
                    Util.Campo<ComboBox>(s, "cbAlmacen").SelectedValue = 1;
                    Util.Campo<Button>(s, "btnAceptar").PerformClick();
                    return true;
                }
                // Any other dialog is answered by clicking its Yes or Sí button. The & mnemonic
                // marker is removed first, so both English and Spanish message boxes match. The
                // handler returns false when no such button exists.
                var si = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes" || b.Text.Replace("&", "") == "Sí");
                si?.PerformClick();
                return si != null;
            });
        }

        private void Restaurar(string archivo, string boton)
        {
            // Only the second tab holds the restore controls, so it is selected before filling in
            // the file.
            Util.Campo<TabControl>(form, "guna2TabControl1").SelectedIndex = 1;
            Util.Campo<TextBox>(form, "txtArchivoRestaurar").Text = archivo;
            var textos = Pulsar(Util.Campo<Button>(form, boton));
            // A restore counts as successful only if some dialog text contains "finalizada".
            Assert.Contains(textos, t => t.Contains("finalizada"));
        }

        private static void CambiarDespuesDelRespaldo()
        {
            // Every change here is made after the backup. Lot 1 drops from 40 to 0, warehouse 1
            // loses its alert row and its SMTP address changes, and a new product 300 is added to
            // warehouse 2. Later asserts tell undone warehouse-1 changes apart from kept
            // warehouse-2 ones.
            Util.Ejecutar(@"UPDATE lotes SET stock_actual = 0 WHERE id_lote = 1; DELETE FROM historial_alertas WHERE id_almacen = 1;
                UPDATE configuracion_smtp SET correo_smtp = 'otro@matriz.test' WHERE id_almacen = 1;
                INSERT INTO productos (clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen) VALUES (300, '1', 'Nuevo Norte', 'Pza', 1, 2);");
        }

        [Fact]
        public void RespaldoCompletoDeUnAlmacenYSuRestauracion()
        {
            // The session is tied to warehouse 1 (MATRIZ), so the complete backup is expected to
            // hold only that warehouse's rows. The checks at 323 and 325 confirm this.
            Util.Sesion("ADMINISTRADOR", 1, "MATRIZ", "AccesoBackup");
            var textos = Pulsar(Util.Campo<Button>(form, "btnRespaldoCompleto"));
            Assert.Contains(textos, t => t.Contains("Respaldo completo creado"));
            // Single() fails both when no file was written and when more than one was.
            string archivo = Directory.GetFiles(carpeta).Single();
            string sql = File.ReadAllText(archivo);
            Assert.Contains("Paracetamol; 500mg", sql);
            Assert.Contains("'Éxito'", sql);
            // N-1 is warehouse 2's lot, so its absence shows the filter applied to lots.
            Assert.DoesNotContain("N-1", sql); // solo el almacén 1
            Assert.Contains("a@matriz.test", sql);
            Assert.DoesNotContain("a@norte.test", sql);

            CambiarDespuesDelRespaldo();
            Restaurar(archivo, "btnRestaurarCompleto");

            // After the restore, lot 1 is back at 40 and warehouse 1's alert row and address
            // return. Warehouse 2 still counts 2 products: product 2 plus the product 300 added
            // after the backup. So the restore left the other warehouse untouched.
            Assert.Equal(40m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 1"));
            Assert.Equal("Paracetamol; 500mg", Util.Escalar("SELECT nombre FROM productos WHERE id_producto = 1"));
            Assert.Equal(1L, Util.Escalar("SELECT COUNT(*) FROM historial_alertas WHERE id_almacen = 1"));
            Assert.Equal("Éxito", Util.Escalar("SELECT estado FROM historial_alertas WHERE id_almacen = 1"));
            Assert.Equal(2L, Util.Escalar("SELECT COUNT(*) FROM productos WHERE id_almacen = 2"));
            Assert.Equal(1L, Util.Escalar("SELECT COUNT(*) FROM historial_alertas WHERE id_almacen = 2"));
            Assert.Equal("a@matriz.test", Util.Escalar("SELECT correo_smtp FROM configuracion_smtp WHERE id_almacen = 1"));
            Assert.Equal("a@norte.test", Util.Escalar("SELECT correo_smtp FROM configuracion_smtp WHERE id_almacen = 2"));
        }

        /// <summary>
        /// Restauración de todos los almacenes (sin filtro) del volcado completo: vuelven los textos
        /// con ';'; si un comando falla se informa el error y las tablas quedan como estaban.
        /// </summary>
        [Fact]
        public void RestauracionSinFiltroDeAlmacen()
        {
            // Warehouse 0 with GLOBAL makes the backup cover every warehouse, and the restore then
            // runs with no warehouse filter.
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "AccesoBackup");
            // The methods are invoked by name instead of through the buttons, so no dialog
            // handling is needed and exceptions reach the test.
            Util.Llamar(form, "CrearRespaldoCompleto");
            string archivo = Directory.GetFiles(carpeta).Single();
            // Renaming product 1 to 'otro' shows that the text with ';' comes back whole from the
            // dump.
            Util.Ejecutar("UPDATE productos SET nombre = 'otro' WHERE id_producto = 1");
            CambiarDespuesDelRespaldo();
            var txtArchivo = Util.Campo<TextBox>(form, "txtArchivoRestaurar");
            txtArchivo.Text = archivo;
            Util.Llamar(form, "RestaurarRespaldoCompleto", new object[] { null });
            Assert.Equal("Paracetamol; 500mg", Util.Escalar("SELECT nombre FROM productos WHERE id_producto = 1"));
            Assert.Equal(40m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 1"));
            Assert.Equal(1L, Util.Escalar("SELECT COUNT(*) FROM historial_alertas WHERE id_almacen = 1"));

            // El CREATE TABLE de historial_alertas no se puede ejecutar.
            CambiarDespuesDelRespaldo();
            txtArchivo.Text = Path.Combine(carpeta, "roto.sql");
            // Inserting "roto," without a type into the column list makes that CREATE TABLE
            // statement invalid. This forces a failure partway through the restore.
            File.WriteAllText(txtArchivo.Text, File.ReadAllText(archivo).Replace("CREATE TABLE `historial_alertas` (", "CREATE TABLE `historial_alertas` (roto,"));
            // Every section is checked so that RestaurarRespaldoSecciones also reaches the broken
            // table.
            foreach (var chk in Util.Campo<Panel>(form, "pnlCheckboxesRest").Controls.OfType<CheckBox>()) chk.Checked = true;
            foreach (string metodo in new[] { "RestaurarRespaldoCompleto", "RestaurarRespaldoSecciones" })
            {
                // Both restore methods must throw. Lot 1 keeping its post-backup stock of 0 and
                // warehouse 2 keeping its alert row show that no table was left half-restored.
                Assert.ThrowsAny<Exception>(() => Util.Llamar(form, metodo, new object[] { null }));
                Assert.Equal(0m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 1"));
                Assert.Equal(1L, Util.Escalar("SELECT COUNT(*) FROM historial_alertas WHERE id_almacen = 2"));
            }
        }

        [Fact]
        public void PorSeccionesRestauraSoloSuAlmacenYCancelarNoRespalda()
        {
            Util.Sesion("ADMINISTRADOR_GENERAL", 0, "GLOBAL", "AccesoBackup");
            var boton = Util.Campo<Button>(form, "btnRespaldoSeleccionado");
            // Refusing the warehouse dialog must give no success message, and the check after it
            // requires that no file was written.
            Assert.DoesNotContain(Pulsar(boton, aceptarAlmacen: false), t => t.Contains("exitosamente"));
            Assert.Empty(Directory.GetFiles(carpeta));

            // This time Pulsar accepts the dialog with warehouse 1, so the section backup covers
            // only that warehouse.
            Assert.Contains(Pulsar(boton), t => t.Contains("Respaldo por secciones creado"));
            string archivo = Directory.GetFiles(carpeta).Single();
            // Lot 2 belongs to warehouse 2. It is changed after the backup so the check at 392 can
            // show that restoring warehouse 1's sections leaves it at 1.
            Util.Ejecutar("UPDATE lotes SET stock_actual = 1 WHERE id_lote = 2");
            CambiarDespuesDelRespaldo();
            // All section boxes are ticked so every table in the file is restored.
            foreach (var chk in Util.Campo<Panel>(form, "pnlCheckboxesRest").Controls.OfType<CheckBox>()) chk.Checked = true;
            Restaurar(archivo, "btnRestaurarSecciones");

            Assert.Equal(40m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 1"));
            Assert.Equal("a@matriz.test", Util.Escalar("SELECT correo_smtp FROM configuracion_smtp WHERE id_almacen = 1"));
            Assert.Equal(1L, Util.Escalar("SELECT COUNT(*) FROM historial_alertas WHERE id_almacen = 1"));
            Assert.Equal("Éxito", Util.Escalar("SELECT estado FROM historial_alertas WHERE id_almacen = 1"));
            // Las filas del almacén 2 quedan como estaban, la nueva incluida.
            Assert.Equal(1m, Util.Escalar("SELECT stock_actual FROM lotes WHERE id_lote = 2"));
            Assert.Equal(2L, Util.Escalar("SELECT COUNT(*) FROM productos WHERE id_almacen = 2"));
            Assert.Equal("a@norte.test", Util.Escalar("SELECT correo_smtp FROM configuracion_smtp WHERE id_almacen = 2"));
        }
    }
}
