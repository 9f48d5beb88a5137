/*
 * Builds a pie chart of warehouse stock grouped by how many days remain until expiry, renders it
 * off-screen as a PNG and shows the bitmap in the report panel. GenerarGraficoAlmacen reads the
 * report-type combo box and the alert checkboxes and passes them to ObtenerAlmacenParaReporte. It
 * sorts the returned rows into four day ranges, builds a Chart from those counts, copies the
 * chart's image into a new PictureBox and swaps it in for the panel's earlier picture. The title
 * and the closing summary change depending on whether the session user has the general
 * administrator role.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Windows.Forms.DataVisualization.Charting;
using ClosedXML.Excel;
using System.Drawing.Imaging;

namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        // ==================== GRÁFICO DE ALMACÉN ====================

        private void GenerarGraficoAlmacen()
        {
            // Every step below runs inside this try, so a failed query, a date that cannot be
            // converted or a rendering error ends in one error dialog, and the panel keeps
            // whatever it showed before.
            try
            {
                // ----- Contexto de usuario
                bool esAdminGeneral = (Sesion.UsuarioActual.Rol == "ADMINISTRADOR_GENERAL");
                // The user's warehouse is only used in the chart title and the summary text here;
                // any filtering by warehouse is left to ObtenerAlmacenParaReporte.
                string almacenUsuario = Sesion.UsuarioActual.Almacen;

                // ----- Tipo de reporte seleccionado
                string tipoSeleccionado = guna2ComboBoxAlmacen.SelectedItem?.ToString() ?? "Alertas";

                // ----- Alertas seleccionadas
                List<string> alertasSeleccionadas = new List<string>();
                // Alert colours are collected only for the "Alertas" type, so for any other type
                // the list stays empty and is passed on empty.
                if (tipoSeleccionado == "Alertas")
                {
                    if (chkBoxAlertaRoja.Checked) alertasSeleccionadas.Add("Roja");
                    if (chkBoxAlertaAmarilla.Checked) alertasSeleccionadas.Add("Amarilla");
                    if (chkBoxAlertaVerde.Checked) alertasSeleccionadas.Add("Verde");
                    if (chkBoxAlertaAzul.Checked) alertasSeleccionadas.Add("Azul");

                    // If no checkbox is ticked, all four colours are used, so an empty selection
                    // behaves like selecting everything.
                    if (alertasSeleccionadas.Count == 0)
                    {
                        alertasSeleccionadas.Add("Roja");
                        alertasSeleccionadas.Add("Amarilla");
                        alertasSeleccionadas.Add("Verde");
                        alertasSeleccionadas.Add("Azul");
                    }
                }

                // ----- Obtener datos para el gráfico
                DataTable datos = ObtenerAlmacenParaReporte(tipoSeleccionado, alertasSeleccionadas);

                // With no rows the method returns before the panel is touched, so the previous
                // chart stays visible.
                if (datos.Rows.Count == 0)
                {
                    MessageBox.Show("No hay datos para generar gráfico.",
                                  "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // ----- Contadores por estado de vencimiento
                int urgentes = 0, alertas = 0, ok = 0, buenos = 0;

                foreach (DataRow row in datos.Rows)
                {
                    DateTime fechaPerecedero;
                    // "Stock Bajo" rows carry the nearest expiry date in a different column; every
                    // other type reads fecha_caducidad. A null date makes Convert.ToDateTime
                    // throw, which ends in the catch.
                    if (tipoSeleccionado == "Stock Bajo")
                        fechaPerecedero = Convert.ToDateTime(row["fecha_caducidad_mas_proxima"]);
                    else
                        fechaPerecedero = Convert.ToDateTime(row["fecha_caducidad"]);

                    // The cast truncates toward zero, so 90.8 days becomes 90 and counts as
                    // urgent. Dates already past give negative values and also fall into the
                    // urgent range.
                    int diasRestantes = (int)(fechaPerecedero - DateTime.Now).TotalDays;

                    // The ranges are ≤90, 91–180, 181–365 and >365 days. For example, 200 days
                    // left skips the first two tests and increments ok.
                    if (diasRestantes <= 90) urgentes++;
                    else if (diasRestantes <= 180) alertas++;
                    else if (diasRestantes <= 365) ok++;
                    else buenos++;
                }

                if (urgentes == 0 && alertas == 0 && ok == 0 && buenos == 0)
                {
                    MessageBox.Show("No hay datos suficientes para generar el gráfico.",
                                  "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // ===== CONFIGURAR CHART =====
                int ancho = guna2PanelImagenRA.Width > 100 ? guna2PanelImagenRA.Width : 800;
                // A panel that is 100 px or smaller in either dimension, for example before
                // layout, gets an 800×500 image instead.
                int alto = guna2PanelImagenRA.Height > 100 ? guna2PanelImagenRA.Height : 500;

                Chart chart = new Chart
                {
                    Width = ancho,
                    Height = alto,
                    BackColor = Color.White
                };

                // ===== AREA PRINCIPAL =====
                ChartArea chartArea = new ChartArea("Area1")
                {
                    BackColor = Color.White,
                    Area3DStyle =
                {
                    Enable3D = true
                }
                };
                // The area is registered before the series, and the series uses the default area.
                chart.ChartAreas.Add(chartArea);

                // ===== TÍTULO =====
                string subtitulo;
                // A general administrator sees a global title; any other user sees their own
                // warehouse named in it.
                if (esAdminGeneral)
                {
                    subtitulo = $"Distribución GLOBAL de Productos por Estado de Caducidad\n({tipoSeleccionado})";
                }
                else
                {
                    subtitulo = $"Distribución de Productos por Estado de Caducidad\n({tipoSeleccionado} - Almacén: {almacenUsuario})";
                }

                chart.Titles.Add(
                    new System.Windows.Forms.DataVisualization.Charting.Title(
                        subtitulo,
                        Docking.Top,
                        new Font("Segoe UI", 14, FontStyle.Bold),
                        Color.Black
                    )
                );

                // ===== LEYENDA =====
                Legend legend = new Legend("Leyenda")
                {
                    Docking = Docking.Right,
                    Alignment = StringAlignment.Center,
                    Font = new Font("Segoe UI", 9, FontStyle.Bold)
                };
                chart.Legends.Add(legend);

                // ===== SERIE PIE CHART =====
                Series serie = new Series("Estados")
                {
                    ChartType = SeriesChartType.Pie,
                    IsValueShownAsLabel = true,
                    LabelForeColor = Color.Black,
                    Font = new Font("Segoe UI", 9, FontStyle.Bold),
                    // Mostrar CANTIDAD y PORCENTAJE
                    LabelFormat = "#,##0\n(#PERCENT{P1})",
                    CustomProperties = "PieLabelStyle=Outside"
                };

                chart.Series.Add(serie);

                // ===== AGREGAR DATOS =====
                Color[] colores = { Color.Red, Color.Yellow, Color.Green, Color.DeepSkyBlue };
                string[] nombres = { "URGENTE", "ALERTA", "OK", "BUENO" };
                int[] cantidades = { urgentes, alertas, ok, buenos };

                // Only non-zero counts become points, so a point's index in the series can differ
                // from i. The colour and name are therefore taken from i, not from the point
                // index.
                for (int i = 0; i < nombres.Length; i++)
                {
                    if (cantidades[i] > 0)
                    {
                        int index = serie.Points.AddY(cantidades[i]);
                        DataPoint punto = serie.Points[index];

                        // Mostrar en leyenda la CANTIDAD
                        punto.LegendText = $"{nombres[i]}: {cantidades[i]}";

                        // Label principal con cantidad y porcentaje
                        punto.Label = $"{cantidades[i]}\n({(double)cantidades[i] / datos.Rows.Count:P1})";

                        punto.Color = colores[i];
                        punto.BorderColor = Color.DarkGray;
                        punto.BorderWidth = 1;
                    }
                }

                // ===== INSERTAR EN PANEL =====
                // The previous picture and its image are disposed; the shared e-mail control is
                // only removed, since it is reused.
                foreach (PictureBox anterior in guna2PanelImagenRA.Controls.OfType<PictureBox>().ToList()) { anterior.Image?.Dispose(); anterior.Dispose(); }
                // Clear removes whatever controls remain without disposing them, which keeps the
                // reused e-mail control alive.
                guna2PanelImagenRA.Controls.Clear();

                PictureBox pictureBox = new PictureBox
                {
                    Dock = DockStyle.Fill,
                    SizeMode = PictureBoxSizeMode.Zoom
                };

                using (MemoryStream ms = new MemoryStream())
                {
                    chart.SaveImage(ms, ChartImageFormat.Png);
                    // Rewind after writing, otherwise Image.FromStream would start reading at the
                    // end of the stream. The picture box gets a copy, because an image read from a
                    // stream needs that stream open for as long as it lives.
                    ms.Position = 0;
                    using (Image imagen = Image.FromStream(ms))
                        pictureBox.Image = new Bitmap(imagen);
                }
                // The off-screen chart and its fonts are no longer needed.
                chart.Titles[0].Font.Dispose(); legend.Font.Dispose(); serie.Font.Dispose();
                // The chart is disposed only after its image has been copied into a Bitmap that
                // does not depend on the chart or the stream.
                chart.Dispose();

                guna2PanelImagenRA.Controls.Add(pictureBox);
                // Refresh repaints the panel at once, before the modal summary dialog below blocks
                // the UI thread.
                guna2PanelImagenRA.Refresh();

                // ===== MENSAJE DE ÉXITO =====
                StringBuilder mensaje = new StringBuilder();
                mensaje.AppendLine($"✅ Gráfico de almacén generado correctamente.\n");
                // The total is the row count, so it always equals the sum of the range lines
                // printed below it.
                mensaje.AppendLine($"• Total de productos: {datos.Rows.Count:#,##0}");
                if (urgentes > 0) mensaje.AppendLine($"• Urgentes (≤90 días): {urgentes}");
                if (alertas > 0) mensaje.AppendLine($"• Alertas (91-180 días): {alertas}");
                if (ok > 0) mensaje.AppendLine($"• OK (181-365 días): {ok}");
                if (buenos > 0) mensaje.AppendLine($"• Buenos (>365 días): {buenos}");
                // For report types other than "Alertas" the list is empty, so this line prints
                // with nothing after the colon.
                mensaje.AppendLine($"\nAlertas seleccionadas: {string.Join(", ", alertasSeleccionadas)}");
                if (!esAdminGeneral)
                    mensaje.AppendLine($"Almacén: {almacenUsuario}");
                else
                    mensaje.AppendLine($"Almacenes: TODOS");

                MessageBox.Show(mensaje.ToString(),
                              "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al generar gráfico de almacén:\n{ex.Message}",
                              "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ==================== BOTÓN CERRAR ====================

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing the form leads to the Dispose override below through the normal form
            // teardown.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control resources and may be null if the
            // designer never created any.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the form's child controls, including the PictureBox currently
            // in the panel.
            base.Dispose(disposing);
        }
    }
}
