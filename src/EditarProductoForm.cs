using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;

namespace MeltaTor
{
    /// <summary>
    /// Edita un producto. El anfitrión asigna IdProducto y ConexionString después de crearlo, así
    /// que el producto se lee en Load; al guardar, el formulario se cierra con DialogResult.OK.
    /// </summary>
    public partial class EditarProductoForm : BaseForm
    {
        public int IdProducto { get; set; }
        public string ConexionString { get; set; }

        public EditarProductoForm()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(39, 39, 58);
            this.StartPosition = FormStartPosition.CenterParent;
            EstilosUI.AplicarEstiloTextBox(txtClaveSAI);
            EstilosUI.AplicarEstiloTextBox(txtClase);
            EstilosUI.AplicarEstiloTextBox(txtNombre);
            EstilosUI.AplicarEstiloTextBox(txtStockMinimo);
            EstilosUI.AplicarEstiloComboBox(cbUnidadMedida);
            EstilosUI.AplicarEstiloButtonConImagen(btnGuardar, Resources.verifiqued);
            EstilosUI.AplicarEstiloButtonConImagen(btnCancelar, Resources.cancelar);
            // Las mismas unidades que ofrece el registro de productos.
            cbUnidadMedida.Items.AddRange(new object[] { "Pza", "Kg", "Lt" });
            this.Load += EditarProductoForm_Load;
            this.btnGuardar.Click += btnGuardar_Click;
            this.btnCancelar.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
        }

        private void EditarProductoForm_Load(object sender, EventArgs e)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(ConexionString))
                {
                    conn.Open();
                    string query = @"SELECT clave_sai, clase, nombre, unidad_medida, stock_minimo
                                     FROM productos WHERE id_producto = @id";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", IdProducto);
                        using (MySqlDataReader r = cmd.ExecuteReader())
                        {
                            if (!r.Read())
                            {
                                MessageBox.Show("El producto ya no existe.");
                                this.Close();
                                return;
                            }

                            txtClaveSAI.Text = r["clave_sai"].ToString();
                            txtClase.Text = r["clase"].ToString();
                            txtNombre.Text = r["nombre"].ToString();
                            txtStockMinimo.Text = r["stock_minimo"].ToString();

                            // Una unidad fuera de la lista (de una importación) se agrega para conservarla.
                            string unidad = r["unidad_medida"].ToString();
                            if (unidad != "" && !cbUnidadMedida.Items.Contains(unidad))
                                cbUnidadMedida.Items.Add(unidad);
                            cbUnidadMedida.SelectedItem = unidad;
                            if (cbUnidadMedida.SelectedIndex < 0) cbUnidadMedida.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar el producto:\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // VALIDACIONES
            if (string.IsNullOrWhiteSpace(txtNombre.Text))
            {
                MessageBox.Show("Ingresa el nombre del producto.");
                return;
            }
            if (!int.TryParse(txtClaveSAI.Text.Trim(), out int claveSai))
            {
                MessageBox.Show("Clave SAI inválida.");
                return;
            }
            if (!double.TryParse(txtStockMinimo.Text, out double stockMinimo) || stockMinimo < 0)
            {
                MessageBox.Show("Stock mínimo inválido.");
                return;
            }

            try
            {
                using (MySqlConnection conn = new MySqlConnection(ConexionString))
                {
                    conn.Open();

                    string update = @"UPDATE productos
                        SET clave_sai = @clave,
                            clase = @clase,
                            nombre = @nombre,
                            unidad_medida = @unidad,
                            stock_minimo = @stock
                        WHERE id_producto = @id";

                    using (MySqlCommand cmd = new MySqlCommand(update, conn))
                    {
                        cmd.Parameters.AddWithValue("@clave", claveSai);
                        cmd.Parameters.AddWithValue("@clase", txtClase.Text.Trim());
                        cmd.Parameters.AddWithValue("@nombre", txtNombre.Text.Trim());
                        cmd.Parameters.AddWithValue("@unidad", cbUnidadMedida.Text);
                        cmd.Parameters.AddWithValue("@stock", stockMinimo);
                        cmd.Parameters.AddWithValue("@id", IdProducto);
                        cmd.ExecuteNonQuery();
                    }
                }

                MessageBox.Show(this, "Producto actualizado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("❌ Error: " + ex.Message);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (var pen = new Pen(Color.FromArgb(0, 150, 136), 4f))
            {
                var rect = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        private void btnClose_Click(object sender, EventArgs e) => this.Close();
    }
}
