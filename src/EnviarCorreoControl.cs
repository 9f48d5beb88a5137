using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    /// <summary>
    /// Panel de envío de un reporte por correo. No envía nada: al pulsar Enviar levanta
    /// CorreoEnviado con lo escrito y el formulario que lo aloja hace el envío.
    /// </summary>
    public partial class EnviarCorreoControl : UserControl
    {
        // destinatario, asunto, mensaje, tipoReporte, datos, almacen
        public event Action<string, string, string, string, DataTable, string> CorreoEnviado;

        private string tipoReporte = "";
        private DataTable datos;

        public EnviarCorreoControl()
        {
            InitializeComponent();

            EstilosUI.AplicarEstiloTextBox(txtDestinatario);
            EstilosUI.AplicarEstiloTextBox(txtAsunto);
            EstilosUI.AplicarEstiloTextBox(txtMensaje);
            EstilosUI.AplicarEstiloButtonConImagen(btnEnviar, Properties.Resources.correo);
            EstilosUI.AplicarEstiloButtonConImagen(btnCancelar, Properties.Resources.cancelar, Color.FromArgb(220, 53, 69));

            btnEnviar.Click += (s, e) => Enviar();
            btnCancelar.Click += (s, e) => Visible = false;
        }

        /// <summary>
        /// Muestra el reporte que se va a enviar y deja los campos listos; lo que había de un
        /// envío anterior se reemplaza.
        /// </summary>
        public void CargarDatos(string tipoReporte, DataTable datos)
        {
            this.tipoReporte = tipoReporte;
            this.datos = datos;

            lblReporte.Text = $"Reporte de {tipoReporte}: {datos?.Rows.Count ?? 0} registros";
            txtDestinatario.Text = "";
            txtAsunto.Text = $"Reporte de {tipoReporte} - {DateTime.Now:dd/MM/yyyy}";
            txtMensaje.Text = $"Se adjunta el reporte de {tipoReporte} en Excel.";
        }

        private void Enviar()
        {
            string destinatario = txtDestinatario.Text.Trim();
            if (string.IsNullOrEmpty(destinatario))
            {
                MessageBox.Show("Escribe el correo del destinatario.", "Aviso",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            CorreoEnviado?.Invoke(destinatario, txtAsunto.Text.Trim(), txtMensaje.Text,
                tipoReporte, datos, Sesion.UsuarioActual?.Almacen ?? "");
        }
    }
}
