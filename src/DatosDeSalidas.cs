/*
 * Shows a borderless rounded window for picking a product, lot and quantity for a stock outflow.
 * The product list is filled once from the database, holding only lots with stock and at least one
 * entry, and limited to the user's warehouse unless they are a general admin. Choosing a product
 * loads its picture and fills the lot list for that product's warehouse. The form writes nothing
 * itself: it exposes its controls through properties and passes Enter in the code box on through
 * CodigoBarrasKeyDown.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;

namespace MeltaTor
{
    public partial class DatosDeSalidas : BaseForm
    {
        public event Action SalidaRegistrada;
        public event KeyEventHandler CodigoBarrasKeyDown;
        /// <summary>
        /// Events can only be invoked inside their declaring class, so this method is how code
        /// holding the form raises SalidaRegistrada.
        /// </summary>
        public void NotificarSalidaRegistrada()
        {
            SalidaRegistrada?.Invoke();
        }

        private readonly string conexionString = ConexionHelper.ObtenerCadenaConexion();
        public DatosDeSalidas()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(39, 39, 58);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterParent;
            // The region is built on Load, when Width and Height are final; with r = 20 each
            // corner is cut by a 20 by 20 ellipse. A failing shadow call is ignored so the form
            // still opens.
            this.Load += (s, e) =>
            {
                try { NativeHelperSalida.ApplyDropShadow(this.Handle); } catch { }
                const int r = 20;
                IntPtr hRgn = NativeHelperSalida.CreateRoundRectRgn(0, 0, this.Width, this.Height, r, r);
                this.Region = Region.FromHrgn(hRgn);
                // FromHrgn copia la región: el handle de GDI se libera aquí.
                this.Region.ReleaseHrgn(hRgn);
            };
            this.txtCodigoBarras.KeyDown += txtCodigoBarras_KeyDown;
            EstilosUI.AplicarEstiloComboBox(cbProductoSalidas);
            EstilosUI.AplicarEstiloComboBox(cbLoteSalidas);
            EstilosUI.AplicarEstiloTextBox(txtCantidadSalidas);
            EstilosUI.AplicarEstiloTextBox(txtCodigoBarras);
            EstilosUI.AplicarEstiloButtonConImagen(btnRegistrarSalida, Resources.verifiqued);
            EstilosUI.AplicarEstiloButtonConImagen(gunaBtnCancelar, Resources.cancelar);
            this.gunaBtnCancelar.Click += (s, e) => this.Close();
            this.cbProductoSalidas.SelectedIndexChanged += cbProductoSalidas_SelectedIndexChanged;
            this.panelImagen.BorderRadius = 15;
            this.panelImagen.BorderThickness = 2;
            this.panelImagen.BorderColor = Color.White;
            this.panelImagen.FillColor = Color.FromArgb(51, 51, 76);
            this.PicImagenProducto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicImagenProducto.FillColor = Color.FromArgb(51, 51, 76);
            this.PicImagenProducto.ImageRotate = 0;
            // Runs after SelectedIndexChanged is hooked, so selecting the first product inside
            // CargarProductos also loads its image and lots.
            CargarProductos();
            bool esAdmin = Sesion.UsuarioActual.Rol.ToUpper() == "ADMINISTRADOR_GENERAL";
        }
        public ComboBox ProductoCombo => cbProductoSalidas;
        public Guna2ComboBox LoteCombo => cbLoteSalidas;
        public Guna2TextBox CantidadText => txtCantidadSalidas;
        public Guna2TextBox CodigoBarrasText => txtCodigoBarras;
        public Guna2Button BtnRegistrar => btnRegistrarSalida;
        /// <summary>
        /// Setting SelectedIndex to -1 fires cbProductoSalidas_SelectedIndexChanged, which also
        /// clears the picture and lot list.
        /// </summary>
        public void Limpiar()
        {
            ProductoCombo.SelectedIndex = -1;
            LoteCombo.DataSource = null;
            CantidadText.Clear();
        }
        private void CargarProductos()
        {
            try
            {
                cbProductoSalidas.Items.Clear();

                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                using (var conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    // DISTINCT runs over product and warehouse columns, so a product with stock in
                    // two warehouses gives two items, one per warehouse. The join on entradas
                    // keeps only lots that have at least one entry.
                    string sql = @"
                SELECT DISTINCT
                    p.id_producto,
                    p.nombre,
                    p.ruta_imagen,
                    l.id_almacen,
                    a.almacen
                FROM lotes l
                INNER JOIN productos p ON l.id_producto = p.id_producto
                INNER JOIN entradas e ON e.id_lote = l.id_lote
                INNER JOIN almacenes a ON a.id_almacen = l.id_almacen
                WHERE l.stock_actual > 0
            ";

                    // The AND is appended after the WHERE and before ORDER BY; the parameter is
                    // only added under the same condition, so query text and parameters stay in
                    // step.
                    if (!esAdminGeneral)
                        sql += " AND l.id_almacen = @alm";

                    sql += " ORDER BY p.nombre";

                    using (var cmd = new MySqlCommand(sql, conn))
                    {
                        if (!esAdminGeneral)
                            cmd.Parameters.AddWithValue("@alm", Sesion.UsuarioActual.IdAlmacen);

                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A null ruta_imagen is stored as null, which CargarImagenProducto
                                // shows as the no-image resource.
                                cbProductoSalidas.Items.Add(new ProductoModeloSalida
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

                // With no rows nothing is selected, so the lot list and picture stay as they were.
                if (cbProductoSalidas.Items.Count > 0)
                    cbProductoSalidas.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar productos para salidas:\n" + ex.Message);
            }
        }

        private void cbProductoSalidas_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbProductoSalidas.SelectedIndex == -1)
            {
                PicImagenProducto.Image = null;
                LoteCombo.DataSource = null;
                return;
            }

            // Items are only ever ProductoModeloSalida instances added by CargarProductos, which
            // makes this cast hold.
            var producto = (ProductoModeloSalida)cbProductoSalidas.SelectedItem;

            // Carga la imagen del producto
            CargarImagenProducto(producto.RutaImagen);

            using (var conn = new MySqlConnection(conexionString))
            {
                conn.Open();
                // Filters by the warehouse of the chosen item, so choosing "Product - Warehouse B"
                // lists only Warehouse B lots with stock.
                string sql = "SELECT id_lote, numero_lote FROM lotes WHERE id_producto=@id AND id_almacen=@alm AND stock_actual > 0";
                using (var cmd = new MySqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@id", producto.Id);
                    cmd.Parameters.AddWithValue("@alm", producto.IdAlmacen);
                    using (var reader = cmd.ExecuteReader())
                    {
                        // The reader is copied into a DataTable because the combo binds after the
                        // reader and connection are closed.
                        var dt = new DataTable();
                        dt.Load(reader);
                        LoteCombo.DataSource = dt;
                        LoteCombo.DisplayMember = "numero_lote";
                        LoteCombo.ValueMember = "id_lote";
                        // Selects the first lot so a lot is always chosen when any exist; with
                        // zero rows the combo stays empty.
                        if (LoteCombo.Items.Count > 0) LoteCombo.SelectedIndex = 0;
                    }
                }
            }
        }

        // Número de la última carga pedida: una descarga más lenta de un producto anterior no
        // pisa la imagen del producto elegido después.
        private int cargaImagenActual;

        /// <summary>
        /// async void: the caller does not wait, and failures are handled inside rather than
        /// thrown. Example: choosing product A starts carga 1, choosing B makes it 2; when A's
        /// download ends, 1 is not 2, so A's bytes are dropped.
        /// </summary>
        public async void CargarImagenProducto(string rutaImagen)
        {
            int carga = ++cargaImagenActual;
            try
            {
                // Empty or null paths show the no-image resource at once.
                if (string.IsNullOrEmpty(rutaImagen))
                {
                    PicImagenProducto.Image = Resources.sin_imagen;
                    return;
                }

                // Verificar si es una URL web
                if (rutaImagen.StartsWith("http://") || rutaImagen.StartsWith("https://"))
                {
                    using (HttpClient client = new HttpClient())
                    {
                        byte[] datos = await client.GetByteArrayAsync(rutaImagen);
                        // Checked after the await, because only during the download can another
                        // selection have started a newer load.
                        if (carga != cargaImagenActual) return;
                        using (MemoryStream ms = new MemoryStream(datos))
                        using (var tmp = Image.FromStream(ms))
                        {
                            // Frees the previous image before replacing it. The copy, as for a local
                            // file, does not need the stream that closes here.
                            PicImagenProducto.Image?.Dispose();
                            // Image.FromStream needs its stream kept open, so the bitmap copy lets
                            // the MemoryStream close safely.
                            PicImagenProducto.Image = new Bitmap(tmp);
                        }
                    }
                }
                else
                {
                    // Ruta local
                    string rutaAbsoluta = Path.IsPathRooted(rutaImagen)
                        ? rutaImagen
                        : Path.Combine(Application.StartupPath, rutaImagen);

                    // This branch has no await, so no newer load can start during it and no carga
                    // check is needed. Relative paths are resolved against the application's
                    // startup folder.
                    if (File.Exists(rutaAbsoluta))
                    {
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
                // A stale load that fails leaves the newer load's picture in place.
                if (carga == cargaImagenActual)
                    PicImagenProducto.Image = Resources.sin_imagen;
            }
        }

        private void txtCodigoBarras_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is forwarded; other keys type normally into the box.
            if (e.KeyCode == Keys.Return)
            {
                CodigoBarrasKeyDown?.Invoke(sender, e);
                e.Handled = true;
                // Suppressing the key press stops the Enter from reaching the text box as input
                // after subscribers have handled it.
                e.SuppressKeyPress = true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (var pen = new Pen(System.Drawing.Color.FromArgb(0, 150, 136), 4f))
            {
                // The 4 px pen is centered on the rectangle edge, so starting at 2 with width
                // minus 5 keeps the border inside the form: on a 965 wide form it spans x 0 to
                // about 964.
                var rect = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        private void btnClose_Click(object sender, EventArgs e) => this.Close();

        public class ProductoModeloSalida
        {
            public int Id { get; set; }
            public string Nombre { get; set; }
            public string Almacen { get; set; }
            public string RutaImagen { get; set; }
            public int IdAlmacen { get; set; }
            public override string ToString()
            {
                // The warehouse name is added only for general admins, who see items from several
                // warehouses; others see only their own and get the plain name.
                return Sesion.UsuarioActual.EsAdminGeneral && !string.IsNullOrEmpty(Almacen)
                    ? $"{Nombre} - {Almacen}"
                    : Nombre;
            }
        }
    }
}
