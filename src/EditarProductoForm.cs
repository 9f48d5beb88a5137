/*
 * Loads one product row by IdProducto into the inherited product fields when the form loads, then
 * writes the edited values back with a parameterized UPDATE when Guardar runs. The host must set
 * IdProducto and ConexionString before showing the form, because the constructor only relabels
 * controls and fills the unit list, and the query runs in Load. A saved edit ends with
 * DialogResult.OK and closes the form. A load or save error only shows a message and leaves the
 * form open.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace MeltaTor
{
    /// <summary>
    /// Edita un producto con los mismos campos y validaciones que su registro (DatosDeProducto).
    /// El anfitrión asigna IdProducto y ConexionString después de crearlo, así que el producto se
    /// lee en Load; al guardar, el formulario se cierra con DialogResult.OK.
    /// </summary>
    public class EditarProductoForm : DatosDeProducto
    {
        /// <summary>
        /// Key of the row read in Load and targeted by the UPDATE; it is 0 until the host assigns
        /// it.
        /// </summary>
        public int IdProducto { get; set; }

        public EditarProductoForm() : base(null)
        {
            // The chained assignment gives the window caption and the title label the same text.
            this.Text = lblTitulo.Text = "Editar Producto";
            btnRegistrar.Text = "Guardar Cambios";
            this.StartPosition = FormStartPosition.CenterParent;
            // Las mismas unidades que ofrece el registro de productos.
            cbUnidadMedida.Items.AddRange(new object[] { "Pza", "Kg", "Lt" });
            // Reading in Load rather than in the constructor lets the host assign IdProducto and
            // ConexionString after construction.
            this.Load += EditarProductoForm_Load;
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
                            // When no row has this id, the form closes right away and return skips
                            // filling the fields.
                            if (!r.Read())
                            {
                                MessageBox.Show("El producto ya no existe.");
                                this.Close();
                                return;
                            }

                            // A NULL column reads as DBNull, whose ToString gives an empty string,
                            // so that box is left blank.
                            txtClaveSAI.Text = r["clave_sai"].ToString();
                            txtClase.Text = r["clase"].ToString();
                            txtNombre.Text = r["nombre"].ToString();
                            txtStockMinimo.Text = r["stock_minimo"].ToString();

                            // Una unidad fuera de la lista (de una importación) se agrega para conservarla.
                            string unidad = r["unidad_medida"].ToString();
                            // An empty unit is not added, so SelectedItem finds no match,
                            // SelectedIndex stays -1 and the fallback picks "Pza". A stored "Caja"
                            // is appended as a fourth item and selected.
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
                // Any failure while opening or reading leaves the form open with whatever fields
                // were filled before the error.
                MessageBox.Show("Error al cargar el producto:\n" + ex.Message);
            }
        }

        /// <summary>
        /// claveSai and stockMinimo arrive already parsed; the other values are read from the
        /// controls, with clase and nombre trimmed.
        /// </summary>
        protected override void Guardar(int claveSai, double stockMinimo)
        {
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
                        // The unit is the combo's text, so a value appended in Load is saved back
                        // unchanged.
                        cmd.Parameters.AddWithValue("@unidad", cbUnidadMedida.Text);
                        cmd.Parameters.AddWithValue("@stock", stockMinimo);
                        cmd.Parameters.AddWithValue("@id", IdProducto);
                        cmd.ExecuteNonQuery();
                    }
                }

                MessageBox.Show(this, "Producto actualizado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // This is set only after ExecuteNonQuery returns without throwing; on an exception
                // the dialog result is unchanged and the form stays open.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("❌ Error: " + ex.Message);
            }
        }
    }
}
