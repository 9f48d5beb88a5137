using System.Windows.Forms;

namespace MeltaTor
{
    partial class Support
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblTitulo;
        private Label lblDescripcion;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblTitulo = new Label();
            lblDescripcion = new Label();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            lblTitulo.BackColor = System.Drawing.Color.FromArgb(0, 150, 136);
            lblTitulo.Dock = DockStyle.Top;
            lblTitulo.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            lblTitulo.ForeColor = System.Drawing.Color.White;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new System.Drawing.Size(900, 70);
            lblTitulo.TabIndex = 0;
            lblTitulo.Text = "Soporte Técnico";
            lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDescripcion
            // 
            lblDescripcion.Dock = DockStyle.Fill;
            lblDescripcion.Font = new System.Drawing.Font("Segoe UI", 12F);
            lblDescripcion.ForeColor = System.Drawing.Color.White;
            lblDescripcion.Name = "lblDescripcion";
            lblDescripcion.Padding = new Padding(20);
            lblDescripcion.TabIndex = 1;
            lblDescripcion.Text = "Para ayuda con MeltaTor, comunícate con el administrador del sistema.";
            // 
            // Support
            // 
            this.BackColor = System.Drawing.Color.FromArgb(51, 51, 76);
            this.Controls.Add(lblDescripcion);
            this.Controls.Add(lblTitulo);
            this.Name = "Support";
            this.Size = new System.Drawing.Size(900, 500);
            this.ResumeLayout(false);
        }
    }
}
