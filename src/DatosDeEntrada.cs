/*
 * Collects the data for a manual stock entry: a product, a lot number, an expiry date and a
 * quantity. The constructor builds and styles the controls, wires Cancel and the product
 * selection, and then fills the product list from the database, limited to the user's warehouse
 * unless they are the general administrator. Choosing a product starts CargarImagenProducto, which
 * loads that product's picture from a URL or a local file into the preview. The host reads the
 * entered values through the public properties.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;

namespace MeltaTor
{
    /// <summary>
    /// Datos de una entrada manual. El formulario solo reúne los datos: el anfitrión
    /// (RegistrarEntradas) atiende BtnRegistrar, guarda y lo cierra.
    /// </summary>
    public partial class DatosDeEntrada : BaseForm
    {
        /// <summary>
        /// Se lee una vez por formulario y sirve para todas las consultas.
        /// </summary>
        private readonly string conexionString = ConexionHelper.ObtenerCadenaConexion();

        public DatosDeEntrada()
        {
            // Must come first, because every later line touches controls created here.
            InitializeComponent();
            // Replaces the designer background with a darker shade, while the panel and picture
            // stay at 51,51,76 so the preview stands out from the form.
            this.BackColor = Color.FromArgb(39, 39, 58);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterParent;
            EstilosUI.AplicarEstiloComboBox(cbProductoEntradas);
            EstilosUI.AplicarEstiloTextBox(txtLote);
            EstilosUI.AplicarEstiloTextBox(txtCantidad);
            EstilosUI.AplicarEstiloDatePicker(dtpFechaCaducidad);
            EstilosUI.AplicarEstiloButtonConImagen(btnRegistrarEntrada, Resources.verifiqued);
            EstilosUI.AplicarEstiloButtonConImagen(gunaBtnCancelar, Resources.cancelar);
            // Cancel only closes the form; it reads and checks nothing.
            this.gunaBtnCancelar.Click += (s, e) => this.Close();
            // Wired before CargarProductos, but loading adds items without selecting one, so no
            // picture loads until a product is picked.
            this.cbProductoEntradas.SelectedIndexChanged += cbProductoEntradas_SelectedIndexChanged;
            this.panelImagen.BorderRadius = 15;
            this.panelImagen.BorderThickness = 2;
            this.panelImagen.BorderColor = Color.White;
            this.panelImagen.FillColor = Color.FromArgb(51, 51, 76);
            this.PicImagenProducto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicImagenProducto.FillColor = Color.FromArgb(51, 51, 76);
            // Runs last so the list is already styled and wired; if the query fails, the form
            // still opens with an empty list.
            CargarProductos();
        }

        /// <summary>
        /// Exposing the controls lets the host read the values and attach its own click handler to
        /// BtnRegistrar.
        /// </summary>
        public ComboBox ProductoCombo => cbProductoEntradas;
        public Guna2TextBox LoteText => txtLote;
        public Guna2TextBox CantidadText => txtCantidad;
        public Guna2DateTimePicker FechaCaducidad => dtpFechaCaducidad;
        public Guna2Button BtnRegistrar => btnRegistrarEntrada;

        /// <summary>
        /// El anfitrión selecciona el primer producto, así que aquí no se selecciona ninguno.
        /// </summary>
        private void CargarProductos()
        {
            try
            {
                // Without this, loading twice would list every product twice.
                cbProductoEntradas.Items.Clear();

                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                using (var conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    // El usuario de una sucursal solo ve los productos de su almacén; el
                    // administrador general los ve todos, cada uno con su almacén.
                    string sql = @"
                SELECT p.id_producto, p.nombre, p.ruta_imagen, p.id_almacen, a.almacen
                FROM productos p
                INNER JOIN almacenes a ON a.id_almacen = p.id_almacen";

                    // The clause and the parameter below share one condition, so @alm is bound
                    // exactly when the SQL uses it.
                    if (!esAdminGeneral)
                        sql += " WHERE p.id_almacen = @alm";

                    // Appended after the optional WHERE, because SQL needs ORDER BY to come last.
                    sql += " ORDER BY p.nombre";

                    using (var cmd = new MySqlCommand(sql, conn))
                    {
                        if (!esAdminGeneral)
                            cmd.Parameters.AddWithValue("@alm", Sesion.UsuarioActual.IdAlmacen);

                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Only ruta_imagen is checked for DBNull and turned into null,
                                // which counts as "no image" later; a null in any other column
                                // throws, is caught below, and keeps the items read before it.
                                cbProductoEntradas.Items.Add(new ProductoModelo
                                {
                                    Id = reader.GetInt32("id_producto"),
                                    Nombre = reader.GetString("nombre"),
                                    RutaImagen = reader["ruta_imagen"] == DBNull.Value
                                                    ? null
                                                    : reader.GetString("ruta_imagen"),
                                    IdAlmacen = reader.GetInt32("id_almacen"),
                                    Almacen = reader.GetString("almacen")
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every connection, query or read error ends here as a message, with no rethrow.
                MessageBox.Show("Error al cargar productos para entradas:\n" + ex.Message);
            }
        }

        private void cbProductoEntradas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so the preview is emptied
            // instead of showing sin_imagen.
            if (cbProductoEntradas.SelectedItem is ProductoModelo producto)
                CargarImagenProducto(producto.RutaImagen);
            else
                PicImagenProducto.Image = null;
        }

        /// <summary>
        /// Cualquier fallo (descarga, archivo ausente, imagen ilegible) muestra el recurso
        /// sin_imagen, igual que una ruta nula o vacía.
        /// </summary>
        public async void CargarImagenProducto(string rutaImagen)
        {
            try
            {
                if (string.IsNullOrEmpty(rutaImagen))
                {
                    PicImagenProducto.Image = Resources.sin_imagen;
                    return;
                }

                if (rutaImagen.StartsWith("http://") || rutaImagen.StartsWith("https://"))
                {
                    using (HttpClient client = new HttpClient())
                    {
                        // The await resumes on the UI thread's synchronization context, so the
                        // Image assignment below runs on the thread that owns the control.
                        byte[] datos = await client.GetByteArrayAsync(rutaImagen);
                        // Image.FromStream needs its stream open for the image's whole life, so
                        // the picture is copied into a new Bitmap, and the stream and temporary
                        // image can then be disposed.
                        using (MemoryStream ms = new MemoryStream(datos))
                        using (var tmp = Image.FromStream(ms))
                            PicImagenProducto.Image = new Bitmap(tmp);
                    }
                }
                else
                {
                    // Ruta local
                    string rutaAbsoluta = Path.IsPathRooted(rutaImagen)
                        ? rutaImagen
                        : Path.Combine(Application.StartupPath, rutaImagen);

                    if (File.Exists(rutaAbsoluta))
                    {
                        // The same Bitmap copy means the file is not kept locked after loading.
                        using (var fs = new FileStream(rutaAbsoluta, FileMode.Open, FileAccess.Read))
                        using (var tmp = Image.FromStream(fs))
                            PicImagenProducto.Image = new Bitmap(tmp);
                    }
                    else
                    {
                        PicImagenProducto.Image = Resources.sin_imagen;
                    }
                }
            }
            catch
            {
                // Also catches HTTP errors, because async void leaves no caller to pass them to.
                PicImagenProducto.Image = Resources.sin_imagen;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Smooths the edges of the border drawn below.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (var pen = new Pen(System.Drawing.Color.FromArgb(0, 150, 136), 4f))
            {
                // The 4-pixel pen is centred on the line, so x=2 covers pixels 0 to 4, and the
                // right side at Width-3 covers Width-5 to Width-1; the whole frame stays inside
                // the form.
                var rect = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// The close icon closes the form just as Cancel does.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) => this.Close();

        // Mismos datos y el mismo texto (con el almacén para el administrador general) que en salidas.
        public class ProductoModelo : DatosDeSalidas.ProductoModeloSalida
        {
        }
    }
}
