/*
 * Collects a new product's data, checks it, picks the warehouse it belongs to, and inserts one row
 * into productos. The click handler validates the text fields and passes the parsed numbers to
 * Guardar. Guardar takes the warehouse from the session user or from a selection dialog, writes
 * the row, raises ProductoRegistrado and closes. Any early return leaves the form open with the
 * user's input intact, so they can correct it and press the button again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;

namespace MeltaTor
{
    /// <summary>
    /// Registro manual de un producto. El producto va al almacén del usuario de la sesión; el
    /// administrador general elige uno, como en la importación de Excel.
    /// </summary>
    public partial class DatosDeProducto : BaseForm
    {
        /// <summary>
        /// Se dispara después de guardar el producto, para que el anfitrión recargue su tabla.
        /// </summary>
        public event EventHandler ProductoRegistrado;

        /// <summary>
        /// Read only when Guardar opens its connection, so a value set after construction is the
        /// one used.
        /// </summary>
        public string ConexionString { get; set; }

        public DatosDeProducto(string conexion)
        {
            // Must run first: the controls styled and wired below are created here.
            InitializeComponent();
            ConexionString = conexion;
            this.BackColor = Color.FromArgb(39, 39, 58);
            EstilosUI.AplicarEstiloTextBox(txtClaveSAI);
            EstilosUI.AplicarEstiloTextBox(txtClase);
            EstilosUI.AplicarEstiloTextBox(txtNombre);
            EstilosUI.AplicarEstiloTextBox(txtStockMinimo);
            EstilosUI.AplicarEstiloComboBox(cbUnidadMedida);
            EstilosUI.AplicarEstiloButtonConImagen(btnRegistrar, Resources.verifiqued);
            EstilosUI.AplicarEstiloButtonConImagen(btnCancelar, Resources.cancelar);
            this.btnRegistrar.Click += btnRegistrar_Click;
            this.btnCancelar.Click += (s, e) => this.Close();
        }

        private void btnRegistrar_Click(object sender, EventArgs e)
        {
            // VALIDACIONES
            if (string.IsNullOrWhiteSpace(txtNombre.Text))
            {
                MessageBox.Show("Ingresa el nombre del producto.");
                return;
            }
            // Only the name is required among the text fields; clase and the unit may be empty.
            // The key is trimmed and must parse as a whole number, so "12A" or "1.5" stop here,
            // while a signed value such as "-3" passes.
            if (!int.TryParse(txtClaveSAI.Text.Trim(), out int claveSai))
            {
                MessageBox.Show("Clave SAI inválida.");
                return;
            }
            // Parsed with the current culture; zero is accepted, and a negative minimum is
            // rejected.
            if (!double.TryParse(txtStockMinimo.Text, out double stockMinimo) || stockMinimo < 0)
            {
                MessageBox.Show("Stock mínimo inválido.");
                return;
            }

            Guardar(claveSai, stockMinimo);
        }

        /// <summary>
        /// Inserta el producto nuevo; EditarProductoForm lo reemplaza por la actualización.
        /// </summary>
        protected virtual void Guardar(int claveSai, double stockMinimo)
        {
            // === IDENTIFICAR ALMACÉN ===
            int idAlmacen;
            if (Sesion.UsuarioActual.EsAdminGeneral)
            {
                using (var seleccionarAlmacenForm = new SeleccionarAlmacenForm())
                {
                    // Closing or cancelling the chooser ends the save with nothing written and no
                    // message.
                    if (seleccionarAlmacenForm.ShowDialog(this) != DialogResult.OK)
                        return;

                    idAlmacen = seleccionarAlmacenForm.IdAlmacenSeleccionado;
                }
            }
            else
            {
                idAlmacen = Sesion.UsuarioActual.IdAlmacen;

                // An id of zero or less is treated as no warehouse assigned.
                if (idAlmacen <= 0)
                {
                    MessageBox.Show("Tu usuario no tiene un almacén asignado.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            try
            {
                using (MySqlConnection conn = new MySqlConnection(ConexionString))
                {
                    conn.Open();

                    string insert = @"INSERT INTO productos
                        (clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen)
                        VALUES (@clave, @clase, @nombre, @unidad, @stock, @alm)";

                    using (MySqlCommand cmd = new MySqlCommand(insert, conn))
                    {
                        cmd.Parameters.AddWithValue("@clave", claveSai);
                        cmd.Parameters.AddWithValue("@clase", txtClase.Text.Trim());
                        cmd.Parameters.AddWithValue("@nombre", txtNombre.Text.Trim());
                        // The combo's displayed text is stored as is, so an empty selection
                        // inserts an empty unit.
                        cmd.Parameters.AddWithValue("@unidad", cbUnidadMedida.Text);
                        cmd.Parameters.AddWithValue("@stock", stockMinimo);
                        cmd.Parameters.AddWithValue("@alm", idAlmacen);
                        cmd.ExecuteNonQuery();
                    }
                }

                MessageBox.Show("✔ Producto registrado correctamente");
                // Raised only after the insert succeeded and before Close, so a handler still sees
                // the open form; a failed insert never raises it.
                ProductoRegistrado?.Invoke(this, EventArgs.Empty);
                this.Close();
            }
            catch (Exception ex)
            {
                // The form stays open, so the user can retry with the same input.
                MessageBox.Show("❌ Error: " + ex.Message);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (var pen = new Pen(Color.FromArgb(0, 150, 136), 4f))
            {
                // The 4-pixel pen is centred on the rectangle's edge, so on a 400×300 form the
                // rectangle runs from (2,2) to (397,297) and its stroke reaches the form's outer
                // pixels.
                var rect = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Closes without saving and without raising ProductoRegistrado.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) => this.Close();
    }
}
