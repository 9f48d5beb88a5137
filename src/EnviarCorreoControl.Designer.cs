using System.Windows.Forms;

namespace MeltaTor
{
    partial class EnviarCorreoControl
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblTitulo;
        private Label lblReporte;
        private Label lblDestinatario;
        private Guna.UI2.WinForms.Guna2TextBox txtDestinatario;
        private Label lblAsunto;
        private Guna.UI2.WinForms.Guna2TextBox txtAsunto;
        private Label lblMensaje;
        private Guna.UI2.WinForms.Guna2TextBox txtMensaje;
        private Guna.UI2.WinForms.Guna2Button btnEnviar;
        private Guna.UI2.WinForms.Guna2Button btnCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblTitulo = new Label();
            lblReporte = new Label();
            lblDestinatario = new Label();
            txtDestinatario = new Guna.UI2.WinForms.Guna2TextBox();
            lblAsunto = new Label();
            txtAsunto = new Guna.UI2.WinForms.Guna2TextBox();
            lblMensaje = new Label();
            txtMensaje = new Guna.UI2.WinForms.Guna2TextBox();
            btnEnviar = new Guna.UI2.WinForms.Guna2Button();
            btnCancelar = new Guna.UI2.WinForms.Guna2Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            lblTitulo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblTitulo.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            lblTitulo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 76);
            lblTitulo.Location = new System.Drawing.Point(20, 15);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new System.Drawing.Size(495, 32);
            lblTitulo.TabIndex = 0;
            lblTitulo.Text = "Enviar reporte por correo";
            lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblReporte
            // 
            lblReporte.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblReporte.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblReporte.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136);
            lblReporte.Location = new System.Drawing.Point(20, 50);
            lblReporte.Name = "lblReporte";
            lblReporte.Size = new System.Drawing.Size(495, 24);
            lblReporte.TabIndex = 1;
            lblReporte.Text = "Reporte: -";
            lblReporte.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDestinatario
            // 
            lblDestinatario.AutoSize = true;
            lblDestinatario.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblDestinatario.Location = new System.Drawing.Point(20, 85);
            lblDestinatario.Name = "lblDestinatario";
            lblDestinatario.TabIndex = 2;
            lblDestinatario.Text = "Para:";
            // 
            // txtDestinatario
            // 
            txtDestinatario.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDestinatario.Location = new System.Drawing.Point(20, 110);
            txtDestinatario.Name = "txtDestinatario";
            txtDestinatario.PlaceholderText = "correo@dominio.com";
            txtDestinatario.Size = new System.Drawing.Size(495, 30);
            txtDestinatario.TabIndex = 3;
            // 
            // lblAsunto
            // 
            lblAsunto.AutoSize = true;
            lblAsunto.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblAsunto.Location = new System.Drawing.Point(20, 150);
            lblAsunto.Name = "lblAsunto";
            lblAsunto.TabIndex = 4;
            lblAsunto.Text = "Asunto:";
            // 
            // txtAsunto
            // 
            txtAsunto.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtAsunto.Location = new System.Drawing.Point(20, 175);
            txtAsunto.Name = "txtAsunto";
            txtAsunto.Size = new System.Drawing.Size(495, 30);
            txtAsunto.TabIndex = 5;
            // 
            // lblMensaje
            // 
            lblMensaje.AutoSize = true;
            lblMensaje.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblMensaje.Location = new System.Drawing.Point(20, 215);
            lblMensaje.Name = "lblMensaje";
            lblMensaje.TabIndex = 6;
            lblMensaje.Text = "Mensaje:";
            // 
            // txtMensaje
            // 
            txtMensaje.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtMensaje.Location = new System.Drawing.Point(20, 240);
            txtMensaje.Multiline = true;
            txtMensaje.Name = "txtMensaje";
            txtMensaje.ScrollBars = ScrollBars.Vertical;
            txtMensaje.Size = new System.Drawing.Size(495, 170);
            txtMensaje.TabIndex = 7;
            // 
            // btnEnviar
            // 
            btnEnviar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnEnviar.Location = new System.Drawing.Point(355, 425);
            btnEnviar.Name = "btnEnviar";
            btnEnviar.Size = new System.Drawing.Size(160, 45);
            btnEnviar.TabIndex = 8;
            btnEnviar.Text = "Enviar";
            // 
            // btnCancelar
            // 
            btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancelar.Location = new System.Drawing.Point(185, 425);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new System.Drawing.Size(160, 45);
            btnCancelar.TabIndex = 9;
            btnCancelar.Text = "Cancelar";
            // 
            // EnviarCorreoControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(lblTitulo);
            this.Controls.Add(lblReporte);
            this.Controls.Add(lblDestinatario);
            this.Controls.Add(txtDestinatario);
            this.Controls.Add(lblAsunto);
            this.Controls.Add(txtAsunto);
            this.Controls.Add(lblMensaje);
            this.Controls.Add(txtMensaje);
            this.Controls.Add(btnEnviar);
            this.Controls.Add(btnCancelar);
            this.Name = "EnviarCorreoControl";
            this.Size = new System.Drawing.Size(535, 492);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
