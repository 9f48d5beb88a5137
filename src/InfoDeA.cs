/*
 * Builds a fixed information panel with a title bar on top, a logo on the left and, on the right,
 * a description above a list of feature lines. The designer routine lays out the nested tables
 * first. The constructor then fills the list, building each line as a small panel with a check
 * icon and a label.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MeltaTor.Properties;

namespace MeltaTor
{
    public class InfoDeA : UserControl
    {
        private TableLayoutPanel tblCentro;
        private Panel panelIzquierdo;
        private PictureBox pictureLogo;
        private Guna.UI2.WinForms.Guna2Panel panelDerecho;
        private TableLayoutPanel tblDerecho;
        private Label lblDescripcion;
        private FlowLayoutPanel flowFunciones;
        private TableLayoutPanel tblMain;
        private Guna.UI2.WinForms.Guna2Panel guna2Panel1;
        private Label lblTitulo;
        private IContainer components = null;

        public InfoDeA()
        {
            // InitializeComponent must run first because it creates flowFunciones, which the list
            // loader both clears and measures.
            InitializeComponent();
            CargarFuncionesConIconos();
        }

        private void CargarFuncionesConIconos()
        {
            string[] funciones =
            {
                "Supervisa productos con bajo stock",
                "Detecta caducidades mediante sistema semáforo",
                "Envía notificaciones automáticas por correo",
                "Registra productos, entradas y salidas",
                "Genera reportes en PDF, Excel y más",
                "Administra usuarios con privilegios avanzados",
                "Plataforma profesional, rápida y automatizada"
            };

            // Clearing first means a repeated call rebuilds the list instead of appending a second
            // copy of the seven lines.
            flowFunciones.Controls.Clear();

            foreach (var funcion in funciones)
            {
                flowFunciones.Controls.Add(CrearLinea(funcion));
            }
        }

        private Panel CrearLinea(string texto)
        {
            // The width is taken from the list's width at build time, so with the designer size of
            // 855 each line is 815 wide. Nothing here adjusts it when the list is resized later.
            var panel = new Panel
            {
                Height = 45,
                Width = flowFunciones.Width - 40,
                Padding = new Padding(5)
            };

            var icono = new PictureBox
            {
                Image = Resources.verifiqued,
                Size = new Size(30, 30),
                Location = new Point(5, 7),
                SizeMode = PictureBoxSizeMode.Zoom
            };

            // The label starts at x 45, leaving a 10-pixel gap after the 30-pixel icon at x 5.
            // Both sit 7 pixels down inside the 45-high line.
            var lbl = new Label
            {
                Text = texto,
                Font = new Font("Segoe UI", 13F),
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.Black,
                Location = new Point(45, 7),
                Size = new Size(700, 30)
            };

            panel.Controls.Add(icono);
            panel.Controls.Add(lbl);
            return panel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InfoDeA));
            tblCentro = new TableLayoutPanel();
            panelIzquierdo = new Panel();
            pictureLogo = new PictureBox();
            panelDerecho = new Guna.UI2.WinForms.Guna2Panel();
            tblDerecho = new TableLayoutPanel();
            lblDescripcion = new Label();
            flowFunciones = new FlowLayoutPanel();
            tblMain = new TableLayoutPanel();
            guna2Panel1 = new Guna.UI2.WinForms.Guna2Panel();
            lblTitulo = new Label();
            tblCentro.SuspendLayout();
            panelIzquierdo.SuspendLayout();
            ((ISupportInitialize)pictureLogo).BeginInit();
            panelDerecho.SuspendLayout();
            tblDerecho.SuspendLayout();
            tblMain.SuspendLayout();
            guna2Panel1.SuspendLayout();
            SuspendLayout();
            // 
            // tblCentro
            // 
            tblCentro.ColumnCount = 2;
            tblCentro.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            tblCentro.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            tblCentro.Controls.Add(panelIzquierdo, 0, 0);
            tblCentro.Controls.Add(panelDerecho, 1, 0);
            tblCentro.Dock = DockStyle.Fill;
            tblCentro.Location = new Point(3, 83);
            tblCentro.Name = "tblCentro";
            tblCentro.RowCount = 1;
            tblCentro.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tblCentro.Size = new Size(1494, 814);
            tblCentro.TabIndex = 1;
            // 
            // panelIzquierdo
            // 
            panelIzquierdo.BackColor = Color.White;
            panelIzquierdo.Controls.Add(pictureLogo);
            panelIzquierdo.Dock = DockStyle.Fill;
            panelIzquierdo.Location = new Point(3, 3);
            panelIzquierdo.Name = "panelIzquierdo";
            panelIzquierdo.Padding = new Padding(20);
            panelIzquierdo.Size = new Size(591, 808);
            panelIzquierdo.TabIndex = 0;
            // 
            // pictureLogo
            // 
            pictureLogo.Dock = DockStyle.Fill;
            pictureLogo.Image = Resources.logo_MeltaTor;
            pictureLogo.Location = new Point(20, 20);
            pictureLogo.Name = "pictureLogo";
            pictureLogo.Size = new Size(551, 768);
            pictureLogo.SizeMode = PictureBoxSizeMode.Zoom;
            pictureLogo.TabIndex = 0;
            pictureLogo.TabStop = false;
            // 
            // panelDerecho
            // 
            panelDerecho.BorderColor = Color.FromArgb(0, 150, 136);
            panelDerecho.BorderRadius = 15;
            panelDerecho.BorderThickness = 3;
            panelDerecho.Controls.Add(tblDerecho);
            panelDerecho.Dock = DockStyle.Fill;
            panelDerecho.Location = new Point(600, 3);
            panelDerecho.Name = "panelDerecho";
            panelDerecho.Padding = new Padding(15);
            panelDerecho.Size = new Size(891, 808);
            panelDerecho.TabIndex = 1;
            // 
            // tblDerecho
            // 
            tblDerecho.ColumnCount = 1;
            tblDerecho.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblDerecho.Controls.Add(lblDescripcion, 0, 0);
            tblDerecho.Controls.Add(flowFunciones, 0, 1);
            tblDerecho.Dock = DockStyle.Fill;
            tblDerecho.Location = new Point(15, 15);
            tblDerecho.Name = "tblDerecho";
            tblDerecho.RowCount = 2;
            tblDerecho.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));
            tblDerecho.RowStyles.Add(new RowStyle(SizeType.Percent, 65F));
            tblDerecho.Size = new Size(861, 778);
            tblDerecho.TabIndex = 1;
            // 
            // lblDescripcion
            // 
            lblDescripcion.Dock = DockStyle.Fill;
            lblDescripcion.Font = new Font("Segoe UI", 14F);
            lblDescripcion.ForeColor = Color.Black;
            lblDescripcion.Location = new Point(3, 0);
            lblDescripcion.Name = "lblDescripcion";
            lblDescripcion.Padding = new Padding(10);
            lblDescripcion.Size = new Size(855, 272);
            lblDescripcion.TabIndex = 0;
            lblDescripcion.Text = resources.GetString("lblDescripcion.Text");
            // 
            // flowFunciones
            // 
            flowFunciones.AutoScroll = true;
            flowFunciones.Dock = DockStyle.Fill;
            flowFunciones.FlowDirection = FlowDirection.TopDown;
            flowFunciones.Location = new Point(3, 275);
            flowFunciones.Name = "flowFunciones";
            flowFunciones.Padding = new Padding(15);
            flowFunciones.Size = new Size(855, 500);
            flowFunciones.TabIndex = 1;
            flowFunciones.WrapContents = false;
            // 
            // tblMain
            // 
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tblMain.Controls.Add(tblCentro, 0, 1);
            tblMain.Controls.Add(guna2Panel1, 0, 0);
            tblMain.Dock = DockStyle.Fill;
            tblMain.Location = new Point(0, 0);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 2;
            tblMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            tblMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMain.Size = new Size(1500, 900);
            tblMain.TabIndex = 0;
            // 
            // guna2Panel1
            // 
            guna2Panel1.BorderColor = Color.FromArgb(0, 150, 136);
            guna2Panel1.BorderRadius = 8;
            guna2Panel1.BorderThickness = 3;
            guna2Panel1.Controls.Add(lblTitulo);
            guna2Panel1.Dock = DockStyle.Top;
            guna2Panel1.Location = new Point(3, 3);
            guna2Panel1.Name = "guna2Panel1";
            guna2Panel1.Padding = new Padding(15);
            guna2Panel1.Size = new Size(1494, 74);
            guna2Panel1.TabIndex = 2;
            // 
            // lblTitulo
            // 
            lblTitulo.Dock = DockStyle.Fill;
            lblTitulo.Font = new Font("Segoe UI", 22F, FontStyle.Bold);
            lblTitulo.ForeColor = Color.FromArgb(0, 150, 136);
            lblTitulo.Location = new Point(15, 15);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new Size(1464, 44);
            lblTitulo.TabIndex = 1;
            lblTitulo.Text = "Demeneghí Alerta (DeA) V1.0.2";
            lblTitulo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // InfoDeA
            // 
            Controls.Add(tblMain);
            Name = "InfoDeA";
            Size = new Size(1500, 900);
            tblCentro.ResumeLayout(false);
            panelIzquierdo.ResumeLayout(false);
            ((ISupportInitialize)pictureLogo).EndInit();
            panelDerecho.ResumeLayout(false);
            tblDerecho.ResumeLayout(false);
            tblMain.ResumeLayout(false);
            guna2Panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
