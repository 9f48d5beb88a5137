using System.Windows.Forms;

namespace MeltaTor
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        private Panel pnlMenu;
        private Label lblTitulo;
        private Button btnInicio;
        private Button btnDashboard;
        private Button btnProductos;
        private Button btnEntradas;
        private Button btnSalidas;
        private Button btnReportes;
        private Button btnCuentas;
        private Button btnRespaldo;
        private Panel pnlContenido;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlMenu = new Panel();
            lblTitulo = new Label();
            btnInicio = new Button();
            btnDashboard = new Button();
            btnProductos = new Button();
            btnEntradas = new Button();
            btnSalidas = new Button();
            btnReportes = new Button();
            btnCuentas = new Button();
            btnRespaldo = new Button();
            pnlContenido = new Panel();
            pnlMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMenu
            // 
            pnlMenu.BackColor = System.Drawing.Color.FromArgb(39, 39, 58);
            pnlMenu.Controls.Add(btnRespaldo);
            pnlMenu.Controls.Add(btnCuentas);
            pnlMenu.Controls.Add(btnReportes);
            pnlMenu.Controls.Add(btnSalidas);
            pnlMenu.Controls.Add(btnEntradas);
            pnlMenu.Controls.Add(btnProductos);
            pnlMenu.Controls.Add(btnDashboard);
            pnlMenu.Controls.Add(btnInicio);
            pnlMenu.Controls.Add(lblTitulo);
            pnlMenu.Dock = DockStyle.Left;
            pnlMenu.Name = "pnlMenu";
            pnlMenu.Size = new System.Drawing.Size(220, 720);
            pnlMenu.TabIndex = 0;
            // 
            // lblTitulo
            // 
            lblTitulo.BackColor = System.Drawing.Color.FromArgb(0, 150, 136);
            lblTitulo.Dock = DockStyle.Top;
            lblTitulo.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
            lblTitulo.ForeColor = System.Drawing.Color.White;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new System.Drawing.Size(220, 80);
            lblTitulo.TabIndex = 0;
            lblTitulo.Text = "MeltaTor";
            lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnInicio
            // 
            btnInicio.Dock = DockStyle.Top;
            btnInicio.FlatAppearance.BorderSize = 0;
            btnInicio.FlatStyle = FlatStyle.Flat;
            btnInicio.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnInicio.ForeColor = System.Drawing.Color.White;
            btnInicio.Image = global::MeltaTor.Properties.Resources.logo_MeltaTor;
            btnInicio.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnInicio.Name = "btnInicio";
            btnInicio.Padding = new Padding(15, 0, 0, 0);
            btnInicio.Size = new System.Drawing.Size(220, 60);
            btnInicio.TabIndex = 1;
            btnInicio.Text = "Inicio";
            btnInicio.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnInicio.UseVisualStyleBackColor = false;
            // 
            // btnDashboard
            // 
            btnDashboard.Dock = DockStyle.Top;
            btnDashboard.FlatAppearance.BorderSize = 0;
            btnDashboard.FlatStyle = FlatStyle.Flat;
            btnDashboard.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnDashboard.ForeColor = System.Drawing.Color.White;
            btnDashboard.Image = global::MeltaTor.Properties.Resources.reportes;
            btnDashboard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnDashboard.Name = "btnDashboard";
            btnDashboard.Padding = new Padding(15, 0, 0, 0);
            btnDashboard.Size = new System.Drawing.Size(220, 60);
            btnDashboard.TabIndex = 2;
            btnDashboard.Text = "Dashboard";
            btnDashboard.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnDashboard.UseVisualStyleBackColor = false;
            // 
            // btnProductos
            // 
            btnProductos.Dock = DockStyle.Top;
            btnProductos.FlatAppearance.BorderSize = 0;
            btnProductos.FlatStyle = FlatStyle.Flat;
            btnProductos.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnProductos.ForeColor = System.Drawing.Color.White;
            btnProductos.Image = global::MeltaTor.Properties.Resources.productos;
            btnProductos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnProductos.Name = "btnProductos";
            btnProductos.Padding = new Padding(15, 0, 0, 0);
            btnProductos.Size = new System.Drawing.Size(220, 60);
            btnProductos.TabIndex = 3;
            btnProductos.Text = "Productos";
            btnProductos.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnProductos.UseVisualStyleBackColor = false;
            // 
            // btnEntradas
            // 
            btnEntradas.Dock = DockStyle.Top;
            btnEntradas.FlatAppearance.BorderSize = 0;
            btnEntradas.FlatStyle = FlatStyle.Flat;
            btnEntradas.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnEntradas.ForeColor = System.Drawing.Color.White;
            btnEntradas.Image = global::MeltaTor.Properties.Resources.entradas;
            btnEntradas.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnEntradas.Name = "btnEntradas";
            btnEntradas.Padding = new Padding(15, 0, 0, 0);
            btnEntradas.Size = new System.Drawing.Size(220, 60);
            btnEntradas.TabIndex = 4;
            btnEntradas.Text = "Entradas";
            btnEntradas.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnEntradas.UseVisualStyleBackColor = false;
            // 
            // btnSalidas
            // 
            btnSalidas.Dock = DockStyle.Top;
            btnSalidas.FlatAppearance.BorderSize = 0;
            btnSalidas.FlatStyle = FlatStyle.Flat;
            btnSalidas.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnSalidas.ForeColor = System.Drawing.Color.White;
            btnSalidas.Image = global::MeltaTor.Properties.Resources.salidas;
            btnSalidas.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSalidas.Name = "btnSalidas";
            btnSalidas.Padding = new Padding(15, 0, 0, 0);
            btnSalidas.Size = new System.Drawing.Size(220, 60);
            btnSalidas.TabIndex = 5;
            btnSalidas.Text = "Salidas";
            btnSalidas.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnSalidas.UseVisualStyleBackColor = false;
            // 
            // btnReportes
            // 
            btnReportes.Dock = DockStyle.Top;
            btnReportes.FlatAppearance.BorderSize = 0;
            btnReportes.FlatStyle = FlatStyle.Flat;
            btnReportes.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnReportes.ForeColor = System.Drawing.Color.White;
            btnReportes.Image = global::MeltaTor.Properties.Resources.reportes;
            btnReportes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnReportes.Name = "btnReportes";
            btnReportes.Padding = new Padding(15, 0, 0, 0);
            btnReportes.Size = new System.Drawing.Size(220, 60);
            btnReportes.TabIndex = 6;
            btnReportes.Text = "Reportes";
            btnReportes.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnReportes.UseVisualStyleBackColor = false;
            // 
            // btnCuentas
            // 
            btnCuentas.Dock = DockStyle.Top;
            btnCuentas.FlatAppearance.BorderSize = 0;
            btnCuentas.FlatStyle = FlatStyle.Flat;
            btnCuentas.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnCuentas.ForeColor = System.Drawing.Color.White;
            btnCuentas.Image = global::MeltaTor.Properties.Resources.cuentas;
            btnCuentas.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnCuentas.Name = "btnCuentas";
            btnCuentas.Padding = new Padding(15, 0, 0, 0);
            btnCuentas.Size = new System.Drawing.Size(220, 60);
            btnCuentas.TabIndex = 7;
            btnCuentas.Text = "Cuentas";
            btnCuentas.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnCuentas.UseVisualStyleBackColor = false;
            // 
            // btnRespaldo
            // 
            btnRespaldo.Dock = DockStyle.Top;
            btnRespaldo.FlatAppearance.BorderSize = 0;
            btnRespaldo.FlatStyle = FlatStyle.Flat;
            btnRespaldo.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnRespaldo.ForeColor = System.Drawing.Color.White;
            btnRespaldo.Image = global::MeltaTor.Properties.Resources.backup;
            btnRespaldo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnRespaldo.Name = "btnRespaldo";
            btnRespaldo.Padding = new Padding(15, 0, 0, 0);
            btnRespaldo.Size = new System.Drawing.Size(220, 60);
            btnRespaldo.TabIndex = 8;
            btnRespaldo.Text = "Respaldo";
            btnRespaldo.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnRespaldo.UseVisualStyleBackColor = false;
            // 
            // pnlContenido
            // 
            pnlContenido.BackColor = System.Drawing.Color.FromArgb(51, 51, 76);
            pnlContenido.Dock = DockStyle.Fill;
            pnlContenido.Name = "pnlContenido";
            pnlContenido.TabIndex = 9;
            // 
            // MainForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(51, 51, 76);
            this.ClientSize = new System.Drawing.Size(1420, 720);
            this.Controls.Add(pnlContenido);
            this.Controls.Add(pnlMenu);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MeltaTor";
            pnlMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
