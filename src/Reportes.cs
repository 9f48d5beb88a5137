/*
 * Builds the reports window: a borderless form with rounded corners and four owner-drawn tabs for
 * products, entries, exits and warehouse. Each tab has buttons that export, print, chart or e-mail
 * its report. Changing tab lays a white panel over the new page, and a timer fades that panel out.
 * One EnviarCorreoControl is shared by all tabs and is moved into the panel of the tab that asks
 * for it. Its CorreoEnviado event runs OnCorreoEnviado, which checks the user's role, queries the
 * rows again from the tab's filters, reads the SMTP settings, writes an .xlsx without image or
 * path columns to the temp folder, mails it and deletes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using MySql.Data.MySqlClient;
using Guna.UI2.WinForms;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using MeltaTor.Properties;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ClosedXML.Excel;
using Font = iTextSharp.text.Font;



namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        /// <summary>
        /// White overlay that covers the newly selected tab and then fades out. It is created in
        /// the Shown handler, so it stays null until the form is first displayed.
        /// </summary>
        private Panel panelTransicion;
        private Timer timerTransicion;
        /// <summary>
        /// Opacity of the overlay, going from 1 (opaque) down to 0. Each timer tick subtracts
        /// velocidad.
        /// </summary>
        private float opacidadActual = 1f;
        /// <summary>
        /// Opacity lost on each 30 ms tick. Starting from 1, 12 ticks leave about 0.04 and the 13th
        /// reaches 0 or below, so a fade takes about 390 ms.
        /// </summary>
        private const float velocidad = 0.08f;

        /// <summary>
        /// Alert-colour filters of the warehouse tab. They are read when the mail panel opens and
        /// read again when the mail is sent.
        /// </summary>
        private RoundCheckBox chkBoxAlertaRoja;
        private RoundCheckBox chkBoxAlertaAmarilla;
        private RoundCheckBox chkBoxAlertaVerde;
        private RoundCheckBox chkBoxAlertaAzul;
        /// <summary>
        /// Single mail control shared by the four tabs. MostrarControlCorreo moves it into the
        /// panel of the tab that asks for it.
        /// </summary>
        private EnviarCorreoControl controlCorreo;

        private TabPage tabPageAlmacen;
        private TabPage tabPageSalidas;
        private TabPage tabPageEntradas;
        private TabPage tabPageProductos;
        private Guna2TabControl tabControl1;
        private PictureBox btnClose;
        private Button btnRPCSV;
        private Button btnRPImprimir;
        private Button btnRPEnviarCorreo;
        private Button btnRPExcel;
        private Button btnRPPDF;
        private Button btnRPImagen;
        private Guna2Panel guna2PanelImagenRP;
        private Guna2Panel guna2PanelImagenRE;
        private Button btnREImagen;
        private Button btnRECSV;
        private Button btnREImprimir;
        private Button btnREEnviarCorreo;
        private Button btnREExcel;
        private Button btnREPDF;
        private Guna2Panel guna2PanelImagenRA;
        private Button btnRAImagen;
        private Button btnRACSV;
        private Button btnRAImprimir;
        private Button btnRAEnviarCorreo;
        private Button btnRAExcel;
        private Button btnRAPDF;
        private Guna2Panel guna2PanelImagenRS;
        private Button btnRSImagen;
        private Button btnRSCSV;
        private Button btnRSImprimir;
        private Button btnRSEnviarCorreo;
        private Button btnRSExcel;
        private Button btnRSPDF;
        private Guna2ComboBox guna2ComboBoxEntradas;
        private Guna2ComboBox guna2ComboBoxAlmacen;
        private Guna2DateTimePicker guna2DateTimePickerSalidas;
        private Guna2ComboBox guna2ComboBoxSalidas;
        private Guna2DateTimePicker guna2DateTimePickerEntradas;
        private Guna2ComboBox guna2ComboBoxProductos;
        private Guna2DateTimePicker guna2DateTimePickerFiltro;
        private Guna2ComboBox guna2ComboBoxMenosVendidos;
        private Guna2ComboBox guna2ComboBoxMasVendidos;
        private Panel panelFiltro;
        private Guna2Panel guna2Panel1;
        private PictureBox pictureBox1;

        /// <summary>
        /// Read once when the form is constructed. Every query in this form opens its own
        /// connection with this string.
        /// </summary>
        private string conexionString = ConexionHelper.ObtenerCadenaConexion();

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Order matters here. InitializeComponent creates every control used below, and the mail
        /// control exists before its buttons are wired. The timer must exist before a tab change
        /// can start it, which holds because that path returns early until Shown sets
        /// panelTransicion.
        /// </summary>
        public Reportes()
        {
            InitializeComponent();


            // Load gets two handlers. They run in subscription order, so the filter lists are
            // filled before the rounded region is applied.
            Load += ReportesForm_Load;

            InicializarFiltrosReportes();
            InicializarControlCorreo();

            // Each tab has five action buttons wired here. Its sixth button, the mail button, is
            // wired in ConfigurarBotonesCorreo.
            btnRPPDF.Click += (s, e) => GenerarPDFProductos();
            btnRPExcel.Click += (s, e) => GenerarExcelProductos();
            btnRPImprimir.Click += (s, e) => ImprimirReporteProductos();
            btnRPCSV.Click += (s, e) => GenerarCSVProductos();
            btnRPImagen.Click += (s, e) => GenerarGraficoProductos();

            btnREPDF.Click += (s, e) => GenerarPDFEntradas();
            btnREExcel.Click += (s, e) => GenerarExcelEntradas();
            btnREImprimir.Click += (s, e) => ImprimirReporteEntradas();
            btnRECSV.Click += (s, e) => GenerarCSVEntradas();
            btnREImagen.Click += (s, e) => GenerarGraficoEntradas();

            btnRSPDF.Click += (s, e) => GenerarPDFSalidas();
            btnRSExcel.Click += (s, e) => GenerarExcelSalidas();
            btnRSImprimir.Click += (s, e) => ImprimirReporteSalidas();
            btnRSCSV.Click += (s, e) => GenerarCSVSalidas();
            btnRSImagen.Click += (s, e) => GenerarGraficoSalidas();

            btnRAPDF.Click += (s, e) => GenerarPDFAlmacen();
            btnRAExcel.Click += (s, e) => GenerarExcelAlmacen();
            btnRAImprimir.Click += (s, e) => ImprimirReporteAlmacen();
            btnRACSV.Click += (s, e) => GenerarCSVAlmacen();
            btnRAImagen.Click += (s, e) => GenerarGraficoAlmacen();

            EstilosUI.AplicarEstiloComboBox(guna2ComboBoxProductos);
            EstilosUI.AplicarEstiloComboBox(guna2ComboBoxMasVendidos);
            EstilosUI.AplicarEstiloComboBox(guna2ComboBoxMenosVendidos);
            EstilosUI.AplicarEstiloDatePicker(guna2DateTimePickerFiltro);

            EstilosUI.AplicarEstiloComboBox(guna2ComboBoxEntradas);
            EstilosUI.AplicarEstiloDatePicker(guna2DateTimePickerEntradas);

            EstilosUI.AplicarEstiloComboBox(guna2ComboBoxSalidas);
            EstilosUI.AplicarEstiloDatePicker(guna2DateTimePickerSalidas);

            EstilosUI.AplicarEstiloComboBox(guna2ComboBoxAlmacen);

            ConfigurarBotonesCorreo();

            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;

            Load += (s, e) =>
            {
                int radio = 20;
                // The region is built once, from the size at Load time, with 20-pixel corner
                // ellipses. Nothing here rebuilds it if the form is resized later.
                IntPtr hRegion = NativeMethodsReporte.CreateRoundRectRgn(0, 0, Width, Height, radio, radio);
                Region = Region.FromHrgn(hRegion);
                // FromHrgn copia la región: el handle de GDI se libera aquí.
                Region.ReleaseHrgn(hRegion);
            };

            Shown += (s, e) =>
            {
                panelTransicion = new Panel()
                {
                    BackColor = Color.White,
                    Dock = DockStyle.Fill,
                    Visible = false
                };

                // The overlay starts in the tab selected when the form is shown.
                // TabControl1_SelectedIndexChanged moves it to each tab selected afterwards.
                tabControl1.SelectedTab.Controls.Add(panelTransicion);
                panelTransicion.BringToFront();
            };

            // OwnerDrawFixed makes the control raise DrawItem and gives every tab the same fixed
            // size, 200 × 40, set on the next line.
            tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControl1.ItemSize = new Size(200, 40);
            tabControl1.Padding = new Point(30, 6);
            tabControl1.Appearance = TabAppearance.Normal;
            tabControl1.BackColor = Color.White;

            tabControl1.DrawItem += TabControl1_DrawItem;
            tabControl1.SelectedIndexChanged += TabControl1_SelectedIndexChanged;

            // Each Tag carries the tab's icon for TabControl1_DrawItem. A tab whose Tag is not an
            // Image is drawn with text only.
            tabPageProductos.Tag = Resources.productos;
            tabPageEntradas.Tag = Resources.entradas;
            tabPageSalidas.Tag = Resources.salidas;
            tabPageAlmacen.Tag = Resources.almacen;


            btnClose.Click += (s, e) => Close();

            // The 30 ms ticks drive the fade. The timer is started only by a tab change and
            // stopped by the tick that reaches zero.
            timerTransicion = new Timer()
            {
                Interval = 30
            };
            timerTransicion.Tick += TimerTransicion_Tick;

            AplicarEstiloPanel(guna2PanelImagenRP);
            AplicarEstiloPanel(guna2PanelImagenRE);
            AplicarEstiloPanel(guna2PanelImagenRS);
            AplicarEstiloPanel(guna2PanelImagenRA);

            ConfigurarBotones();
        }

        /// <summary>
        /// Carga las opciones de los filtros; los textos deben ser los mismos que comparan los
        /// manejadores SelectedIndexChanged de Reportes.FiltrosConsultas.cs. Los subfiltros se llenan antes que
        /// el combo de productos porque su manejador los lee.
        /// </summary>
        private void ReportesForm_Load(object sender, EventArgs e)
        {
            string[] periodos = { "Siempre", "Últimos 30 días", "Últimos 365 días", "Por Fecha" };
            guna2ComboBoxMasVendidos.Items.AddRange(periodos);
            guna2ComboBoxMenosVendidos.Items.AddRange(periodos);
            guna2ComboBoxMasVendidos.SelectedIndex = 0;
            guna2ComboBoxMenosVendidos.SelectedIndex = 0;

            guna2ComboBoxProductos.Items.AddRange(new object[] { "Todos los Productos", "Productos más vendidos", "Productos menos vendidos" });
            guna2ComboBoxProductos.SelectedIndex = 0;

            guna2ComboBoxEntradas.Items.AddRange(new object[] { "Entradas de Hoy", "Entradas del Mes", "Entradas por Fecha" });
            guna2ComboBoxEntradas.SelectedIndex = 0;

            guna2ComboBoxSalidas.Items.AddRange(new object[] { "Salidas de Hoy", "Salidas del Mes", "Salidas por Fecha" });
            guna2ComboBoxSalidas.SelectedIndex = 0;

            guna2ComboBoxAlmacen.Items.AddRange(new object[] { "Alertas", "Stock Bajo" });
            guna2ComboBoxAlmacen.SelectedIndex = 0;
        }

        /// <summary>
        /// Pinta cada pestaña con su ícono (guardado en TabPage.Tag) y su texto; la seleccionada
        /// va en verde azulado y las demás en el color oscuro del menú.
        /// </summary>
        private void TabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage pagina = tabControl1.TabPages[e.Index];
            System.Drawing.Rectangle area = tabControl1.GetTabRect(e.Index);
            bool seleccionada = e.Index == tabControl1.SelectedIndex;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush fondo = new SolidBrush(seleccionada ? Color.FromArgb(0, 150, 136) : Color.FromArgb(51, 51, 76)))
            {
                e.Graphics.FillRectangle(fondo, area);
            }

            // With the 40-pixel tab height, the 24-pixel icon is drawn at area.Y + 8. The text
            // then starts 42 pixels from the tab's left edge instead of 10.
            int tamIcono = 24;
            int xTexto = area.X + 10;
            if (pagina.Tag is System.Drawing.Image icono)
            {
                e.Graphics.DrawImage(icono, area.X + 10, area.Y + (area.Height - tamIcono) / 2, tamIcono, tamIcono);
                xTexto += tamIcono + 8;
            }

            using (System.Drawing.Font fuente = new System.Drawing.Font("Segoe UI Semibold", 10))
            {
                // For a 200-pixel tab with an icon, the text box is 200 − 42 − 4 = 154 pixels
                // wide. A longer title is cut with an ellipsis.
                TextRenderer.DrawText(e.Graphics, pagina.Text, fuente,
                    new System.Drawing.Rectangle(xTexto, area.Y, area.Right - xTexto - 4, area.Height),
                    seleccionada ? Color.White : Color.FromArgb(200, 200, 200),
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Al cambiar de pestaña, el panel blanco de transición pasa a la nueva pestaña y se
        /// desvanece con el timer.
        /// </summary>
        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // El panel se crea en Shown; antes de eso no hay transición.
            if (panelTransicion == null || tabControl1.SelectedTab == null) return;

            // Adding the panel to the new tab's Controls removes it from the previous tab, since a
            // WinForms control has only one parent.
            tabControl1.SelectedTab.Controls.Add(panelTransicion);
            // Resetting to opaque restarts the fade even if a previous fade is still running.
            // Calling Start on a timer that is already running just keeps it running.
            opacidadActual = 1f;
            panelTransicion.BackColor = Color.White;
            panelTransicion.Visible = true;
            panelTransicion.BringToFront();
            timerTransicion.Start();
        }

        private void TimerTransicion_Tick(object sender, EventArgs e)
        {
            opacidadActual -= velocidad;

            // Once opacity reaches zero or below, the panel is hidden so it no longer covers the
            // tab's controls. The clamp leaves opacidadActual at exactly 0.
            if (opacidadActual <= 0f)
            {
                timerTransicion.Stop();
                opacidadActual = 0f;
                panelTransicion.Visible = false;
                return;
            }

            // Alpha is opacity × 255, truncated. On the first tick that is 0.92 × 255 = 234.6, so
            // the alpha is 234.
            panelTransicion.BackColor = Color.FromArgb((int)(opacidadActual * 255), Color.White);
        }

        // Estilo de los paneles donde se muestran los gráficos y el envío de correo
        private void AplicarEstiloPanel(Guna2Panel panel)
        {
            panel.FillColor = Color.White;
            panel.BorderColor = Color.FromArgb(0, 150, 136);
            panel.BorderRadius = 12;
            panel.BorderThickness = 2;
        }

        // Estilo de los botones de las cuatro pestañas (los Click se asignan en el constructor)
        private void ConfigurarBotones()
        {
            // Twenty-four buttons, six per tab, all given the same flat look. Each button gets its
            // own Font instance.
            Button[] botones =
            {
                btnRPPDF, btnRPExcel, btnRPImprimir, btnRPCSV, btnRPImagen, btnRPEnviarCorreo,
                btnREPDF, btnREExcel, btnREImprimir, btnRECSV, btnREImagen, btnREEnviarCorreo,
                btnRSPDF, btnRSExcel, btnRSImprimir, btnRSCSV, btnRSImagen, btnRSEnviarCorreo,
                btnRAPDF, btnRAExcel, btnRAImprimir, btnRACSV, btnRAImagen, btnRAEnviarCorreo
            };

            foreach (Button btn in botones)
            {
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 2;
                btn.FlatAppearance.BorderColor = Color.FromArgb(0, 150, 136);
                btn.FlatAppearance.MouseOverBackColor = Color.FromArgb(245, 255, 250);
                btn.FlatAppearance.MouseDownBackColor = Color.FromArgb(220, 240, 235);
                btn.BackColor = Color.White;
                btn.ForeColor = Color.FromArgb(51, 51, 76);
                btn.Font = new System.Drawing.Font("Segoe UI", 11, FontStyle.Bold);
                btn.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// La vista previa de Mono trae el botón Imprimir sin implementar (su barra es un ToolBar;
        /// en .NET es un ToolStrip y aquí no se encuentra nada). Se conecta para imprimir en la
        /// impresora predeterminada. Las hojas se dibujan primero en imágenes y se imprimen como
        /// imágenes, porque al imprimir directo libgdiplus pierde el texto dibujado en un rectángulo.
        /// </summary>
        private static void ConectarBotonImprimir(PrintPreviewDialog preview)
        {
            // Only the preview's direct child controls are searched, and only the first ToolBar
            // found is used. With no toolbar, or one without buttons, the preview is left
            // unchanged.
            ToolBar barra = preview.Controls.OfType<ToolBar>().FirstOrDefault();
            if (barra == null || barra.Buttons.Count == 0) return;

            // The first toolbar button is treated as Print. The handler below ignores clicks on
            // any other button.
            ToolBarButton botonImprimir = barra.Buttons[0];
            barra.ButtonClick += (s, e) =>
            {
                if (e.Button != botonImprimir) return;
                try
                {
                    PrintDocument documento = preview.Document;
                    // The controller is swapped for HojasEnImagen, so Print() renders the
                    // document's pages into bitmaps instead of sending them to a printer.
                    // Afterwards the original controller is put back.
                    PrintController anterior = documento.PrintController;
                    var hojas = new HojasEnImagen();
                    documento.PrintController = hojas;
                    documento.Print();
                    documento.PrintController = anterior;

                    int i = 0;
                    // A second document prints the bitmaps, using the first one's name and page
                    // settings. StandardPrintController prints without a progress dialog.
                    using (var impresion = new PrintDocument { DocumentName = documento.DocumentName, DefaultPageSettings = documento.DefaultPageSettings })
                    {
                        impresion.PrintController = new StandardPrintController();
                        impresion.PrintPage += (s2, e2) =>
                        {
                            Size hoja = HojasEnImagen.TamanoHoja(e2.PageSettings);
                            // Each bitmap is stretched to the sheet size in hundredths of an inch.
                            // That turns its doubled pixel count into 200 pixels per inch on
                            // paper.
                            e2.Graphics.DrawImage(hojas.Imagenes[i], 0, 0, hoja.Width, hoja.Height);
                            // i counts printed sheets. With 3 bitmaps, i becomes 1 and then 2
                            // (more pages follow), and after the third sheet it is 3, so printing
                            // ends.
                            e2.HasMorePages = ++i < hojas.Imagenes.Count;
                        };
                        impresion.Print();
                    }
                    // The bitmaps are released only after the second document has finished drawing
                    // them.
                    hojas.Imagenes.ForEach(imagen => imagen.Dispose());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error al imprimir: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
        }

        // Dibuja cada hoja en una imagen de su tamaño (con su orientación) a 200 puntos por pulgada.
        private class HojasEnImagen : PrintController
        {
            /// <summary>
            /// One bitmap per rendered page, in print order. ConectarBotonImprimir reads them and
            /// disposes them.
            /// </summary>
            public readonly List<Bitmap> Imagenes = new List<Bitmap>();

            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                Size hoja = TamanoHoja(e.PageSettings);
                // The bitmap is twice the sheet size in hundredths of an inch. A portrait Letter
                // sheet (850 × 1100) gives a 1700 × 2200 bitmap.
                var imagen = new Bitmap(hoja.Width * 2, hoja.Height * 2);
                // At 100 dpi, one pixel counts as a hundredth of an inch, the unit the page
                // handlers draw in. Point-sized fonts therefore measure as they would on the
                // printed page.
                imagen.SetResolution(100, 100);
                Imagenes.Add(imagen);
                Graphics g = Graphics.FromImage(imagen);
                g.Clear(Color.White);
                // Scaling by 2 lets the PrintPage handlers keep their usual coordinates while each
                // unit covers 2 pixels.
                g.ScaleTransform(2, 2);
                return g;
            }

            /// <summary>
            /// Disposes the Graphics created in OnStartPage. The bitmap itself stays in Imagenes.
            /// </summary>
            public override void OnEndPage(PrintDocument document, PrintPageEventArgs e) => e.Graphics.Dispose();

            // Hoja completa en centésimas de pulgada, girada si es horizontal.
            public static Size TamanoHoja(PageSettings hoja) => hoja.Landscape
                ? new Size(hoja.PaperSize.Height, hoja.PaperSize.Width)
                : new Size(hoja.PaperSize.Width, hoja.PaperSize.Height);
        }

        /// <summary>
        /// If anything in this block throws, the error is logged and shown. If the
        /// EnviarCorreoControl constructor itself throws, controlCorreo stays null and
        /// MostrarControlCorreo reports the mail system as unavailable.
        /// </summary>
        private void InicializarControlCorreo()
        {
            try
            {
                controlCorreo = new EnviarCorreoControl();
                controlCorreo.Visible = false;
                controlCorreo.Dock = DockStyle.Fill;
                // The event is subscribed once here, so each send raised by the control runs
                // OnCorreoEnviado exactly once.
                controlCorreo.CorreoEnviado += OnCorreoEnviado;

                // A control has a single parent, so each Add moves it. After these four lines it
                // sits in guna2PanelImagenRA, and MostrarControlCorreo moves it again when another
                // tab needs it.
                guna2PanelImagenRP.Controls.Add(controlCorreo);
                guna2PanelImagenRE.Controls.Add(controlCorreo);
                guna2PanelImagenRS.Controls.Add(controlCorreo);
                guna2PanelImagenRA.Controls.Add(controlCorreo);

                Debug.WriteLine("✅ Control de correo inicializado correctamente");
            }
            catch (Exception ex)
            {
                Debug.WriteLine("❌ Error inicializando control de correo: " + ex.Message);
                MessageBox.Show("Error al inicializar el sistema de envío de correos", "Error");
            }
        }

        /// <summary>
        /// Null, DBNull and any text that does not parse as a number become 0. A decimal keeps its
        /// whole part, so "50.00" (DECIMAL columns) gives 50 and "12 u" gives 0. Parsing uses the
        /// current culture.
        /// </summary>
        private int ToIntSeguro(object valor)
        {
            if (valor == null || valor == DBNull.Value)
                return 0;

            // The cast truncates toward zero, so -2.7 gives -2. A value outside the int range,
            // such as 3000000000, throws OverflowException.
            return decimal.TryParse(valor.ToString(), out decimal resultado)
                ? (int)resultado
                : 0;
        }


        /// <summary>
        /// Each tab's mail button first loads that tab's current report, then shows the shared mail
        /// panel with it.
        /// </summary>
        private void ConfigurarBotonesCorreo()
        {
            try
            {
                btnRPEnviarCorreo.Click += (s, e) => MostrarEnviarCorreoProductos();
                btnREEnviarCorreo.Click += (s, e) => MostrarEnviarCorreoEntradas();
                btnRSEnviarCorreo.Click += (s, e) => MostrarEnviarCorreoSalidas();
                btnRAEnviarCorreo.Click += (s, e) => MostrarEnviarCorreoAlmacen();

                Debug.WriteLine("✅ Botones de correo configurados");
            }
            catch (Exception ex)
            {
                Debug.WriteLine("❌ Error configurando botones de correo: " + ex.Message);
            }
        }

        /// <summary>
        /// Moves the shared control into panelDestino when it is somewhere else, fills it through
        /// CargarDatos and shows it above the panel's other controls.
        /// </summary>
        private void MostrarControlCorreo(string tipoReporte, DataTable datos, Panel panelDestino)
        {
            try
            {
                if (controlCorreo == null)
                {
                    MessageBox.Show("El sistema de correo no está disponible", "Error");
                    return;
                }

                controlCorreo.Visible = false;

                // The control is moved only when it is not already in the target panel. Dock is
                // set again after the move.
                if (controlCorreo.Parent != panelDestino)
                {
                    panelDestino.Controls.Add(controlCorreo);
                    controlCorreo.Dock = DockStyle.Fill;
                }

                controlCorreo.CargarDatos(tipoReporte, datos);

                controlCorreo.Visible = true;
                controlCorreo.BringToFront();

                Debug.WriteLine($"✅ Mostrando control de correo para: {tipoReporte}");
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"❌ Error mostrando control de correo: {ex.Message}");
                MessageBox.Show($"Error al mostrar el panel de envío: {ex.Message}", "Error");
            }
        }

        private void MostrarEnviarCorreoProductos()
        {
            try
            {
                var datos = ObtenerProductosParaReporte(ObtenerFiltroPeriodoVentas(out _));
                // datos?.Rows.Count > 0 is false for a null table as well as an empty one, so both
                // cases show the information message.
                if (datos?.Rows.Count > 0)
                {
                    MostrarControlCorreo("Productos", datos, guna2PanelImagenRP);
                }
                else
                {
                    MessageBox.Show("No hay datos de productos para enviar", "Información");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error obteniendo datos de productos: {ex.Message}", "Error");
            }
        }

        private void MostrarEnviarCorreoEntradas()
        {
            try
            {
                string filtroEntradas = guna2ComboBoxEntradas.SelectedItem?.ToString() ?? "Entradas de Hoy";
                DateTime? fechaSeleccionada = null;

                // Maps the combo text to the filter names that ObtenerEntradasParaReporte takes.
                // No selection, or text not listed here, falls back to today's entries.
                string filtro = filtroEntradas switch
                {
                    "Entradas de Hoy" => "Entradas hoy",
                    "Entradas del Mes" => "Entradas del mes",
                    "Entradas por Fecha" => "Por fecha",
                    _ => "Entradas hoy"
                };

                // Only the per-date filter reads the picker, and .Date drops its time of day.
                if (filtro == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerEntradas.Value.Date;

                var datos = ObtenerEntradasParaReporte(filtro, fechaSeleccionada);
                if (datos?.Rows.Count > 0)
                {
                    MostrarControlCorreo("Entradas", datos, guna2PanelImagenRE);
                }
                else
                {
                    // The date appears in the message only for the per-date filter. For example,
                    // "No hay datos de entradas para la fecha 05/03/2024".
                    string mensaje = filtro == "Por fecha" && fechaSeleccionada.HasValue ?
                        $"No hay datos de entradas para la fecha {fechaSeleccionada.Value:dd/MM/yyyy}" :
                        "No hay datos de entradas para enviar";

                    MessageBox.Show(mensaje, "Información");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error obteniendo datos de entradas: {ex.Message}", "Error");
            }
        }

        private void MostrarEnviarCorreoSalidas()
        {
            try
            {
                string filtroSalidas = guna2ComboBoxSalidas.SelectedItem?.ToString() ?? "Salidas de Hoy";
                DateTime? fechaSeleccionada = null;

                // Same mapping as for entries, using the exits combo and
                // ObtenerSalidasParaReporte.
                string filtro = filtroSalidas switch
                {
                    "Salidas de Hoy" => "Salidas hoy",
                    "Salidas del Mes" => "Salidas del mes",
                    "Salidas por Fecha" => "Por fecha",
                    _ => "Salidas hoy"
                };

                if (filtro == "Por fecha")
                    fechaSeleccionada = guna2DateTimePickerSalidas.Value.Date;

                var datos = ObtenerSalidasParaReporte(filtro, fechaSeleccionada);
                if (datos?.Rows.Count > 0)
                {
                    MostrarControlCorreo("Salidas", datos, guna2PanelImagenRS);
                }
                else
                {
                    string mensaje = filtro == "Por fecha" && fechaSeleccionada.HasValue ?
                        $"No hay datos de salidas para la fecha {fechaSeleccionada.Value:dd/MM/yyyy}" :
                        "No hay datos de salidas para enviar";

                    MessageBox.Show(mensaje, "Información");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error obteniendo datos de salidas: {ex.Message}", "Error");
            }
        }

        private void MostrarEnviarCorreoAlmacen()
        {
            try
            {
                string filtroAlmacen = guna2ComboBoxAlmacen.SelectedItem?.ToString() ?? "Alertas";

                List<string> colores = new List<string>();
                if (chkBoxAlertaRoja.Checked) colores.Add("Roja");
                if (chkBoxAlertaAmarilla.Checked) colores.Add("Amarilla");
                if (chkBoxAlertaVerde.Checked) colores.Add("Verde");
                if (chkBoxAlertaAzul.Checked) colores.Add("Azul");

                // With no colour checked, the Alertas filter asks for all four colours. Stock Bajo
                // is passed whatever was checked, which may be an empty list.
                if (colores.Count == 0 && filtroAlmacen == "Alertas")
                {
                    colores.AddRange(new[] { "Roja", "Amarilla", "Verde", "Azul" });
                }

                var datos = ObtenerAlmacenParaReporte(filtroAlmacen, colores);
                if (datos != null && datos.Rows.Count > 0)
                {
                    MostrarControlCorreo("Almacén", datos, guna2PanelImagenRA);
                }
                else
                {
                    MessageBox.Show("No hay datos de almacén para enviar", "Información");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error obteniendo datos de almacén: {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// Chooses whose row of configuracion_smtp sends the mail: id 1 for the general admin, and
        /// the user's own IdAlmacen, unchanged, for anyone else.
        /// </summary>
        private int ObtenerIdAlmacenParaCorreo()
        {
            if (Sesion.UsuarioActual.EsAdminGeneral)
            {
                // Admin General usa la configuración SMTP del almacén id=1
                return 1;
            }

            // Usuario NORMAL → siempre su almacén
            return Sesion.UsuarioActual.IdAlmacen;
        }



        /// <summary>
        /// Set by OnCorreoEnviado from the user's role (0 for the general admin) and reset to 0 in
        /// its finally block.
        /// </summary>
        private int IdAlmacenReporte = 0; // global simple

        /// <summary>
        /// Each numbered step can stop the send with a message: a non-admin user without a
        /// warehouse, no rows for the report, incomplete SMTP settings, or no attachment file.
        /// Being async void, it awaits the send without blocking the form. The code after the await
        /// resumes on the UI thread, where the message boxes and controlCorreo are used.
        /// </summary>
        private async void OnCorreoEnviado(string destinatario, string asunto, string mensaje,
            string tipoReporte, DataTable datos, string almacen)
        {
            try
            {
                // ------------------------------------------
                // 1) CONTROL DE ROLES
                // ------------------------------------------

                if (Sesion.UsuarioActual.EsAdminGeneral)
                {
                    // Admin general → ve TODOS los almacenes
                    IdAlmacenReporte = 0;
                }
                else
                {
                    // Usuario normal → SOLO su almacén
                    IdAlmacenReporte = Sesion.UsuarioActual.IdAlmacen;

                    // A warehouse id of 0 or below counts as none assigned. The finally block
                    // still runs and resets IdAlmacenReporte.
                    if (IdAlmacenReporte <= 0)
                    {
                        MessageBox.Show(
                            "Tu usuario no tiene un almacén asignado.",
                            "Aviso"
                        );
                        return;
                    }
                }

                // ------------------------------------------
                // 2) OBTENER DATOS SEGÚN EL ROL
                // ------------------------------------------

                DataTable datosReales = ObtenerDatosParaCorreo(tipoReporte);

                // The rows are queried again through ObtenerDatosParaCorreo using the tab's
                // current filters. A filter changed after the mail panel opened therefore changes
                // what is sent.
                if (datosReales == null || datosReales.Rows.Count == 0)
                {
                    MessageBox.Show(
                        "No hay datos para el almacén seleccionado.",
                        "Aviso"
                    );
                    return;
                }

                // ---------------------------------------------------
                // 3 y 4) OBTENER SMTP SEGÚN ADMIN GENERAL / USUARIO NORMAL
                // ---------------------------------------------------

                int idAlmacenSMTP;

                // Both branches give the same ids as ObtenerIdAlmacenParaCorreo: 1 for the general
                // admin and the user's IdAlmacen otherwise.
                if (Sesion.UsuarioActual.EsAdminGeneral)
                {
                    idAlmacenSMTP = ObtenerIdAlmacenParaCorreo();
                }
                else
                {
                    // ⬅️ Usuario normal solo puede usar SU almacén
                    idAlmacenSMTP = Sesion.UsuarioActual.IdAlmacen;
                }

                string correoEmisor = "";
                string passEmisor = "";
                string servidorSMTP = "";
                // Port 587 remains when no settings row exists or puerto_smtp is NULL.
                int puertoSMTP = 587;

                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    string query = @"
        SELECT correo_smtp, clave_smtp, servidor_smtp, puerto_smtp
        FROM configuracion_smtp
        WHERE id_almacen = @id
        LIMIT 1";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", idAlmacenSMTP);

                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // A NULL column comes back as DBNull, whose ToString is empty. The
                                // check below then rejects it, just as it does a missing row.
                                correoEmisor = reader["correo_smtp"]?.ToString();
                                passEmisor = reader["clave_smtp"]?.ToString();
                                servidorSMTP = reader["servidor_smtp"]?.ToString();
                                // A port value that cannot be converted to int throws here and
                                // ends in the general error message.
                                puertoSMTP = reader["puerto_smtp"] != DBNull.Value
                                    ? Convert.ToInt32(reader["puerto_smtp"])
                                    : 587;
                            }
                        }
                    }
                }

                // Sender, password and server are all required. Only the port has a default.
                if (string.IsNullOrWhiteSpace(correoEmisor) ||
                    string.IsNullOrWhiteSpace(passEmisor) ||
                    string.IsNullOrWhiteSpace(servidorSMTP))
                {
                    MessageBox.Show(
                        "No hay configuración SMTP guardada. Configure primero el correo emisor.",
                        "Error"
                    );
                    return;
                }

                // ------------------------------------------
                // 5) GENERAR ARCHIVOS ADJUNTOS
                // ------------------------------------------

                string rutaAdjunto = GenerarArchivoAdjunto(tipoReporte, datosReales);
                // GenerarArchivoAdjunto reports every failure as an empty string rather than an
                // exception.
                if (string.IsNullOrWhiteSpace(rutaAdjunto))
                {
                    MessageBox.Show(
                        "Error al generar el archivo adjunto.",
                        "Error"
                    );
                    return;
                }

                // ------------------------------------------
                // 6) ENVIAR CORREO
                // ------------------------------------------

                bool envioExitoso = await EnviarCorreoSeguro(
                    destinatario,
                    correoEmisor,
                    passEmisor,
                    servidorSMTP,
                    puertoSMTP,
                    asunto,
                    mensaje,
                    rutaAdjunto
                );

                // ------------------------------------------
                // 7) MENSAJE FINAL
                // ------------------------------------------

                if (envioExitoso)
                {
                    MessageBox.Show(
                        $"Reporte de {tipoReporte} enviado correctamente",
                        "Éxito"
                    );

                    // The mail panel is hidden only after a successful send. After a failure it
                    // stays open so the user can try again.
                    if (controlCorreo != null)
                        controlCorreo.Visible = false;
                }
                else
                {
                    MessageBox.Show(
                        "Error al enviar el correo. Verifique la configuración SMTP.",
                        "Error"
                    );
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Error al enviar correo: " + ex.Message,
                    "Error"
                );
            }
            finally
            {
                // limpiar por si se usa otro envío después
                IdAlmacenReporte = 0;
            }
        }



        /// <summary>
        /// An unknown report type returns an empty table, which OnCorreoEnviado treats as "no
        /// data". Each tab reads its filter as its MostrarEnviarCorreo method does: Entradas and
        /// Salidas their period (and the picker's date for "por Fecha"), Almacén the checked
        /// colours, where none checked lists every band.
        /// </summary>
        private DataTable ObtenerDatosParaCorreo(string tipoReporte)
        {
            switch (tipoReporte)
            {
                case "Productos":
                    return ObtenerProductosParaReporte(ObtenerFiltroPeriodoVentas(out _));

                case "Entradas":
                    string filtroEntradas = guna2ComboBoxEntradas.SelectedItem?.ToString() switch
                    {
                        "Entradas del Mes" => "Entradas del mes",
                        "Entradas por Fecha" => "Por fecha",
                        _ => "Entradas hoy"
                    };
                    return ObtenerEntradasParaReporte(filtroEntradas,
                        filtroEntradas == "Por fecha" ? guna2DateTimePickerEntradas.Value.Date : (DateTime?)null);

                case "Salidas":
                    string filtroSalidas = guna2ComboBoxSalidas.SelectedItem?.ToString() switch
                    {
                        "Salidas del Mes" => "Salidas del mes",
                        "Salidas por Fecha" => "Por fecha",
                        _ => "Salidas hoy"
                    };
                    return ObtenerSalidasParaReporte(filtroSalidas,
                        filtroSalidas == "Por fecha" ? guna2DateTimePickerSalidas.Value.Date : (DateTime?)null);

                case "Almacén":
                    List<string> colores = new List<string>();
                    if (chkBoxAlertaRoja.Checked) colores.Add("Roja");
                    if (chkBoxAlertaAmarilla.Checked) colores.Add("Amarilla");
                    if (chkBoxAlertaVerde.Checked) colores.Add("Verde");
                    if (chkBoxAlertaAzul.Checked) colores.Add("Azul");
                    return ObtenerAlmacenParaReporte(
                        guna2ComboBoxAlmacen.SelectedItem?.ToString() ?? "Alertas",
                        colores
                    );

                // The Alertas and Stock Bajo report types pass null colours. The Almacén case
                // passes the checked colours instead.
                case "Alertas":
                    return ObtenerAlmacenParaReporte("Alertas", null);

                case "Stock Bajo":
                    return ObtenerAlmacenParaReporte("Stock Bajo", null);

                default:
                    return new DataTable();
            }
        }
   


        /// <summary>
        /// Looks up a warehouse id by its exact name in almacenes. An empty name or no match gives
        /// 0. The adapter opens and closes the connection itself around Fill.
        /// </summary>
        private int ObtenerIdAlmacenPorNombre(string nombre)
        {
            if (string.IsNullOrEmpty(nombre)) return 0;

            string query = "SELECT id_almacen FROM almacenes WHERE almacen = @nombre LIMIT 1";
            DataTable dt = new DataTable();
            using (MySqlConnection conn = new MySqlConnection(conexionString))
            using (MySqlCommand cmd = new MySqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@nombre", nombre);
                using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                {
                    da.Fill(dt);
                }
            }
            if (dt.Rows.Count > 0)
                return Convert.ToInt32(dt.Rows[0]["id_almacen"]);
            return 0;
        }

        /// <summary>
        /// Sends one message with one attachment over SMTP with SSL, logging in with the sender's
        /// credentials. It returns true on success and false on any exception, and in both cases
        /// tries to delete the attachment file.
        /// </summary>
        private async Task<bool> EnviarCorreoSeguro(string destinos, string emisor, string clave,
                                                  string servidor, int puerto, string asunto,
                                                  string cuerpo, string rutaAdjunto)
        {
            try
            {
                // MailMessage accepts several recipients in destinos if they are separated by
                // commas. The using blocks dispose the attachment, and with it its open file,
                // before the deletion below.
                using (System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(servidor, puerto))
                using (System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage(emisor, destinos, asunto, cuerpo))
                using (System.Net.Mail.Attachment adjunto = new System.Net.Mail.Attachment(rutaAdjunto))
                {
                    smtp.Credentials = new System.Net.NetworkCredential(emisor, clave);
                    smtp.EnableSsl = true;
                    mail.Attachments.Add(adjunto);
                    // Task.Run runs the blocking Send on a pool thread. Awaiting it brings any
                    // exception back into this try.
                    await Task.Run(() => smtp.Send(mail));
                }

                // 💡 Esperar a que el adjunto se libere
                await Task.Delay(1000);
                // The mail counts as sent whether or not the temp file could be deleted yet.
                EliminarArchivoSeguro(rutaAdjunto);

                return true;
            }
            catch (Exception)
            {
                EliminarArchivoSeguro(rutaAdjunto);
                return false;
            }
        }

        /// <summary>
        /// Intenta eliminar un archivo de forma segura, reintentando si está en uso
        /// </summary>
        private void EliminarArchivoSeguro(string filePath)
        {
            // Only IOException is retried. Any other exception from File.Delete, such as
            // UnauthorizedAccessException, reaches the caller.
            try
            {
                // A file that does not exist is not an error, so an empty or missing path does
                // nothing.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (IOException)
            {
                // Si falla, intenta de nuevo en 5 segundos
                Task.Delay(5000).ContinueWith(_ =>
                {
                    // The retry runs once, on a pool thread, 5 seconds later. Nothing waits for
                    // it.
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch
                    {
                        // Si aún falla, se ignora
                    }
                });
            }
        }


        /// <summary>
        /// Writes the report rows, minus image and path columns, to a timestamped .xlsx in the temp
        /// folder and returns its path. It returns an empty string when the data are null, the type
        /// is unknown, anything throws, or no file exists afterwards.
        /// </summary>
        private string GenerarArchivoAdjunto(string tipoReporte, DataTable datosOriginal)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine($"🔧 Generando adjunto para: {tipoReporte}");

                if (datosOriginal == null)
                {
                    System.Diagnostics.Debug.WriteLine("❌ Error: datosOriginal es null");
                    return "";
                }

                System.Diagnostics.Debug.WriteLine($"📊 Datos recibidos: {datosOriginal.Rows.Count} filas, {datosOriginal.Columns.Count} columnas");

                // DEBUG: Ver qué columnas vienen
                foreach (DataColumn col in datosOriginal.Columns)
                {
                    System.Diagnostics.Debug.WriteLine($"   Columna: {col.ColumnName} - Tipo: {col.DataType}");
                }

                // Filtrar columnas no deseadas antes de generar el archivo
                var datosFiltrados = FiltrarColumnasDataTable(datosOriginal);

                if (datosFiltrados == null)
                {
                    System.Diagnostics.Debug.WriteLine("❌ Error: datosFiltrados es null después del filtrado");
                    return "";
                }

                System.Diagnostics.Debug.WriteLine($"📊 Datos filtrados: {datosFiltrados.Rows.Count} filas, {datosFiltrados.Columns.Count} columnas");

                string rutaTemp = "";

                // ToLower lets "Almacén" match "almacén". A null tipoReporte throws here and ends
                // in the catch, which returns an empty string.
                switch (tipoReporte.ToLower())
                {
                    case "productos":
                        // File names are stamped to the second, so two reports of the same type
                        // within one second get the same path.
                        rutaTemp = Path.Combine(Path.GetTempPath(), $"Reporte_Productos_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx");
                        System.Diagnostics.Debug.WriteLine($"📁 Ruta productos: {rutaTemp}");
                        GenerarExcelProductosPersonalizado(datosFiltrados, rutaTemp);
                        break;

                    case "entradas":
                        rutaTemp = Path.Combine(Path.GetTempPath(), $"Reporte_Entradas_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx");
                        System.Diagnostics.Debug.WriteLine($"📁 Ruta entradas: {rutaTemp}");
                        GenerarExcelEntradasPersonalizado(datosFiltrados, rutaTemp);
                        break;

                    case "salidas":
                        rutaTemp = Path.Combine(Path.GetTempPath(), $"Reporte_Salidas_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx");
                        System.Diagnostics.Debug.WriteLine($"📁 Ruta salidas: {rutaTemp}");
                        GenerarExcelSalidasPersonalizado(datosFiltrados, rutaTemp);
                        break;

                    case "almacén":
                        rutaTemp = Path.Combine(Path.GetTempPath(), $"Reporte_Almacen_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx");
                        System.Diagnostics.Debug.WriteLine($"📁 Ruta almacén: {rutaTemp}");
                        GenerarExcelAlmacenPersonalizado(datosFiltrados, rutaTemp);
                        break;

                    default:
                        System.Diagnostics.Debug.WriteLine($"❌ Tipo de reporte no reconocido: {tipoReporte}");
                        return "";
                }

                // Only a file that actually exists counts as success. Otherwise the caller gets an
                // empty path.
                bool existeArchivo = File.Exists(rutaTemp);
                System.Diagnostics.Debug.WriteLine($"📄 Archivo generado: {existeArchivo} - {rutaTemp}");

                return existeArchivo ? rutaTemp : "";
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"❌ Error generando adjunto: {ex.Message}");
                System.Diagnostics.Debug.WriteLine($"❌ StackTrace: {ex.StackTrace}");
                return "";
            }
        }

        /// <summary>
        /// Copies a table while dropping every column whose lower-case name contains "imagen" or
        /// "path"; the "imagen" test already covers ruta_imagen. From nombre, ruta_imagen and
        /// FilePath, only nombre is kept. Only column names and types are copied, not keys,
        /// defaults or constraints. A null input returns null.
        /// </summary>
        private DataTable FiltrarColumnasDataTable(DataTable datosOriginal)
        {
            if (datosOriginal == null) return null;

            var datosFiltrados = new DataTable();

            // Copiar estructura de columnas excluyendo ciertas columnas
            foreach (DataColumn col in datosOriginal.Columns)
            {
                // Excluir columnas que no deben estar en los reportes
                if (!col.ColumnName.ToLower().Contains("ruta_imagen") &&
                    !col.ColumnName.ToLower().Contains("imagen") &&
                    !col.ColumnName.ToLower().Contains("path"))
                {
                    datosFiltrados.Columns.Add(col.ColumnName, col.DataType);
                }
            }

            // Copiar datos
            foreach (DataRow row in datosOriginal.Rows)
            {
                DataRow newRow = datosFiltrados.NewRow();
                foreach (DataColumn col in datosFiltrados.Columns)
                {
                    // Values are copied by column name from the original row. Kept columns
                    // therefore keep both their values and their original order.
                    newRow[col.ColumnName] = row[col.ColumnName];
                }
                datosFiltrados.Rows.Add(newRow);
            }

            return datosFiltrados;
        }
    }
}
