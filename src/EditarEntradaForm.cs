/*
 * Edits one stock entry of a batch and keeps the batch's stock in step, inside one database
 * transaction. The constructor keeps the batch id, product id and the quantity shown at opening,
 * and fills the fields. The save handler validates the input, locks the batch row, checks that the
 * new quantity keeps stock from going below zero, and rewrites the entry's quantity. It then
 * updates the batch's number, expiry date and stock. Every failure after the transaction starts
 * ends without Commit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;

namespace MeltaTor
{
    /// <summary>
    /// Edita una entrada de un lote: el número de lote, su caducidad y la cantidad entrada. El
    /// stock del lote sigue al cambio de cantidad. Al guardar devuelve DialogResult.OK.
    /// </summary>
    public partial class EditarEntradaForm : BaseForm
    {
        private readonly long idLote;
        private readonly int idProducto;
        /// <summary>
        /// Quantity the entry had when the form opened; used both to compute the stock change and
        /// to find the entry row, so it must equal the stored value.
        /// </summary>
        private readonly double cantidadAnterior;
        private readonly string conexionString;

        public EditarEntradaForm(long idLote, int idProducto, string producto, string lote, DateTime fechaCaducidad, double cantidad, string conexionString)
        {
            InitializeComponent();
            this.idLote = idLote;
            this.idProducto = idProducto;
            // Kept apart from the text box, which the user may change before saving.
            this.cantidadAnterior = cantidad;
            this.conexionString = conexionString;

            this.BackColor = Color.FromArgb(39, 39, 58);
            this.StartPosition = FormStartPosition.CenterParent;
            EstilosUI.AplicarEstiloTextBox(txtProducto);
            EstilosUI.AplicarEstiloTextBox(txtLote);
            EstilosUI.AplicarEstiloTextBox(txtCantidad);
            EstilosUI.AplicarEstiloDatePicker(dtpFechaCaducidad);
            EstilosUI.AplicarEstiloButtonConImagen(btnGuardar, Resources.verifiqued);
            EstilosUI.AplicarEstiloButtonConImagen(btnCancelar, Resources.cancelar);
            // El producto solo se muestra: la entrada no cambia de producto.
            txtProducto.ReadOnly = true;
            txtProducto.FillColor = Color.FromArgb(250, 250, 250);

            txtProducto.Text = producto;
            txtLote.Text = lote;
            dtpFechaCaducidad.Value = fechaCaducidad;
            // Written with the current culture, the same culture double.TryParse reads it back
            // with on save.
            txtCantidad.Text = cantidad.ToString();

            this.btnGuardar.Click += btnGuardar_Click;
            // Cancel reports DialogResult.Cancel, so the caller knows nothing was saved.
            this.btnCancelar.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // VALIDACIONES
            if (idLote <= 0)
            {
                // An id of zero or less means there is no batch to adjust, so no query is run.
                MessageBox.Show("No se encontró el lote de esta entrada.");
                return;
            }
            if (string.IsNullOrWhiteSpace(txtLote.Text))
            {
                MessageBox.Show("Ingresa el número de lote.");
                return;
            }
            // Unlike a product's minimum stock, an entry quantity must be strictly positive.
            if (!double.TryParse(txtCantidad.Text, out double cantidad) || cantidad <= 0)
            {
                MessageBox.Show("Cantidad inválida.");
                return;
            }

            try
            {
                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();
                    using (MySqlTransaction tran = conn.BeginTransaction())
                    {
                        double stockActual;
                        // FOR UPDATE locks the batch row until the transaction ends, so another
                        // edit cannot change stock_actual between this read and the update below;
                        // also requiring id_producto rejects a batch that no longer belongs to
                        // this product.
                        using (MySqlCommand cmd = new MySqlCommand(
                            "SELECT stock_actual FROM lotes WHERE id_lote = @id AND id_producto = @prod FOR UPDATE", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@id", idLote);
                            cmd.Parameters.AddWithValue("@prod", idProducto);
                            object res = cmd.ExecuteScalar();
                            // No row means the batch was deleted or now has another product since
                            // the form opened.
                            if (res == null)
                            {
                                tran.Rollback();
                                MessageBox.Show("El lote ya no existe.");
                                return;
                            }
                            stockActual = Convert.ToDouble(res);
                        }

                        // El stock del lote cambia por la diferencia: una entrada de 10 que pasa
                        // a 8 quita 2 al lote. Nunca queda por debajo de cero.
                        double diferencia = cantidad - cantidadAnterior;
                        // Example: batch stock 5, entry changed from 10 to 3, difference -7, and 5
                        // - 7 = -2, so the save is refused and the lock released by the rollback.
                        if (stockActual + diferencia < 0)
                        {
                            tran.Rollback();
                            MessageBox.Show($"Stock insuficiente. Disponible en el lote: {stockActual}");
                            return;
                        }

                        // Se edita la última entrada del lote con la cantidad anterior.
                        using (MySqlCommand cmd = new MySqlCommand(
                            @"UPDATE entradas SET cantidad = @nueva
                              WHERE id_lote = @id AND cantidad = @anterior
                              ORDER BY id_entrada DESC LIMIT 1", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@nueva", cantidad);
                            cmd.Parameters.AddWithValue("@id", idLote);
                            cmd.Parameters.AddWithValue("@anterior", cantidadAnterior);
                            // Matching by the old quantity and taking the highest id_entrada means
                            // that when several entries of this batch share that quantity, only
                            // the newest changes; zero affected rows means none matched.
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                tran.Rollback();
                                MessageBox.Show("La entrada ya no existe.");
                                return;
                            }
                        }

                        // Runs only after an entry was found, and adjusts the stock relative to
                        // the locked value instead of overwriting it.
                        using (MySqlCommand cmd = new MySqlCommand(
                            @"UPDATE lotes
                              SET numero_lote = @numero,
                                  fecha_caducidad = @cad,
                                  stock_actual = stock_actual + @diferencia
                              WHERE id_lote = @id", conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@numero", txtLote.Text.Trim());
                            // Only the date part is stored; any time of day from the picker is
                            // dropped.
                            cmd.Parameters.AddWithValue("@cad", dtpFechaCaducidad.Value.Date);
                            cmd.Parameters.AddWithValue("@diferencia", diferencia);
                            cmd.Parameters.AddWithValue("@id", idLote);
                            cmd.ExecuteNonQuery();
                        }

                        // Nothing above is committed before this point; an exception anywhere
                        // earlier skips it and reaches the catch.
                        tran.Commit();
                    }
                }

                MessageBox.Show("✔ Entrada actualizada correctamente");
                // OK is set before Close so a caller using ShowDialog can tell a saved change from
                // a cancel.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // The form stays open with the user's edits for another try.
                MessageBox.Show("❌ Error: " + ex.Message);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (var pen = new Pen(Color.FromArgb(0, 150, 136), 4f))
            {
                // Same border as the product form: a 4-pixel pen centred on a rectangle inset 2
                // pixels from the window's outer edge.
                var rect = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Closes without setting DialogResult; for a form shown with ShowDialog, WinForms then
        /// reports Cancel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) => this.Close();
    }
}
