using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;

namespace MeltaTor
{
    /// <summary>
    /// El administrador general elige el almacén sobre el que actúa una acción (importaciones de
    /// Excel, códigos de barras, productos, respaldos). Se muestra con o sin dueño; solo lee la
    /// base de datos y no toca otros formularios.
    /// </summary>
    public partial class SeleccionarAlmacenForm : BaseForm
    {
        private readonly string conexionString = ConexionHelper.ObtenerCadenaConexion();

        /// <summary>
        /// Solo tiene valor cuando el formulario se cierra con OK.
        /// </summary>
        public int IdAlmacenSeleccionado { get; private set; }

        public SeleccionarAlmacenForm()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(39, 39, 58);
            EstilosUI.AplicarEstiloComboBox(cbAlmacen);
            EstilosUI.AplicarEstiloButtonConImagen(btnAceptar, Resources.verifiqued);
            EstilosUI.AplicarEstiloButtonConImagen(btnCancelar, Resources.cancelar);
            this.btnAceptar.Click += btnAceptar_Click;
            this.btnCancelar.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
            CargarAlmacenes();
        }

        private void CargarAlmacenes()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();
                    string query = "SELECT id_almacen, almacen FROM almacenes ORDER BY almacen";

                    using (MySqlDataAdapter da = new MySqlDataAdapter(query, conn))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        cbAlmacen.DataSource = dt;
                        cbAlmacen.DisplayMember = "almacen";
                        cbAlmacen.ValueMember = "id_almacen";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar almacenes:\n" + ex.Message);
            }
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            if (cbAlmacen.SelectedIndex < 0 || cbAlmacen.SelectedValue == null)
            {
                MessageBox.Show("Selecciona un almacén.");
                return;
            }

            IdAlmacenSeleccionado = Convert.ToInt32(cbAlmacen.SelectedValue);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Borde verde azulado como el de DatosDeSalidas.
            using (var pen = new Pen(Color.FromArgb(0, 150, 136), 4f))
            {
                var rect = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }
    }
}
