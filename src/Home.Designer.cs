using System.Windows.Forms;

namespace MeltaTor
{
    partial class Home
    {
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tblTop;
        private Panel pnlUser;
        private Panel pnlRol;
        private Panel pnlCorreo;
        private Panel pnlAlmacen;
        private PictureBox picUser;
        private PictureBox picRol;
        private PictureBox picCorreo;
        private PictureBox picAlmacen;
        private Label labeluser;
        private Label labelrol;
        private Label labelcorreoalert;
        private Label labelalmacen;
        private Panel pnlDerecha;
        private Button btnDA;
        private Button btnSoporte;
        private Button btnHistorial;
        private Panel pnlContenedor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tblTop = new TableLayoutPanel();
            pnlUser = new Panel();
            labeluser = new Label();
            picUser = new PictureBox();
            pnlRol = new Panel();
            labelrol = new Label();
            picRol = new PictureBox();
            pnlCorreo = new Panel();
            labelcorreoalert = new Label();
            picCorreo = new PictureBox();
            pnlAlmacen = new Panel();
            labelalmacen = new Label();
            picAlmacen = new PictureBox();
            pnlDerecha = new Panel();
            btnDA = new Button();
            btnSoporte = new Button();
            btnHistorial = new Button();
            pnlContenedor = new Panel();
            tblTop.SuspendLayout();
            pnlUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picUser).BeginInit();
            pnlRol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picRol).BeginInit();
            pnlCorreo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picCorreo).BeginInit();
            pnlAlmacen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picAlmacen).BeginInit();
            pnlDerecha.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblTop
            // 
            tblTop.BackColor = System.Drawing.Color.FromArgb(41, 53, 65);
            tblTop.ColumnCount = 4;
            tblTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tblTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tblTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tblTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tblTop.Controls.Add(pnlUser, 0, 0);
            tblTop.Controls.Add(pnlRol, 1, 0);
            tblTop.Controls.Add(pnlCorreo, 2, 0);
            tblTop.Controls.Add(pnlAlmacen, 3, 0);
            tblTop.Dock = DockStyle.Top;
            tblTop.Location = new System.Drawing.Point(0, 0);
            tblTop.Name = "tblTop";
            tblTop.RowCount = 1;
            tblTop.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblTop.Size = new System.Drawing.Size(1200, 130);
            tblTop.TabIndex = 2;
            //
            // pnlUser
            // 
            pnlUser.BackColor = System.Drawing.Color.Transparent;
            pnlUser.Controls.Add(labeluser);
            pnlUser.Controls.Add(picUser);
            pnlUser.Dock = DockStyle.Fill;
            pnlUser.Location = new System.Drawing.Point(3, 3);
            pnlUser.Name = "pnlUser";
            pnlUser.Padding = new Padding(10);
            pnlUser.Size = new System.Drawing.Size(294, 124);
            pnlUser.TabIndex = 0;
            // 
            // labeluser
            // 
            labeluser.Dock = DockStyle.Fill;
            labeluser.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            labeluser.ForeColor = System.Drawing.Color.White;
            labeluser.Location = new System.Drawing.Point(10, 60);
            labeluser.Name = "labeluser";
            labeluser.Size = new System.Drawing.Size(274, 54);
            labeluser.TabIndex = 0;
            labeluser.Text = "Usuario:\n-";
            labeluser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picUser
            // 
            picUser.Dock = DockStyle.Top;
            picUser.Image = global::MeltaTor.Properties.Resources.usuario;
            picUser.Location = new System.Drawing.Point(10, 10);
            picUser.Name = "picUser";
            picUser.Size = new System.Drawing.Size(274, 50);
            picUser.SizeMode = PictureBoxSizeMode.Zoom;
            picUser.TabIndex = 1;
            picUser.TabStop = false;
            // 
            // pnlRol
            // 
            pnlRol.BackColor = System.Drawing.Color.Transparent;
            pnlRol.Controls.Add(labelrol);
            pnlRol.Controls.Add(picRol);
            pnlRol.Dock = DockStyle.Fill;
            pnlRol.Location = new System.Drawing.Point(303, 3);
            pnlRol.Name = "pnlRol";
            pnlRol.Padding = new Padding(10);
            pnlRol.Size = new System.Drawing.Size(294, 124);
            pnlRol.TabIndex = 1;
            // 
            // labelrol
            // 
            labelrol.Dock = DockStyle.Fill;
            labelrol.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            labelrol.ForeColor = System.Drawing.Color.White;
            labelrol.Location = new System.Drawing.Point(10, 60);
            labelrol.Name = "labelrol";
            labelrol.Size = new System.Drawing.Size(274, 54);
            labelrol.TabIndex = 0;
            labelrol.Text = "Rol:\n-";
            labelrol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picRol
            // 
            picRol.Dock = DockStyle.Top;
            picRol.Image = global::MeltaTor.Properties.Resources.cuentas;
            picRol.Location = new System.Drawing.Point(10, 10);
            picRol.Name = "picRol";
            picRol.Size = new System.Drawing.Size(274, 50);
            picRol.SizeMode = PictureBoxSizeMode.Zoom;
            picRol.TabIndex = 1;
            picRol.TabStop = false;
            // 
            // pnlCorreo
            // 
            pnlCorreo.BackColor = System.Drawing.Color.Transparent;
            pnlCorreo.Controls.Add(labelcorreoalert);
            pnlCorreo.Controls.Add(picCorreo);
            pnlCorreo.Dock = DockStyle.Fill;
            pnlCorreo.Location = new System.Drawing.Point(603, 3);
            pnlCorreo.Name = "pnlCorreo";
            pnlCorreo.Padding = new Padding(10);
            pnlCorreo.Size = new System.Drawing.Size(294, 124);
            pnlCorreo.TabIndex = 2;
            // 
            // labelcorreoalert
            // 
            labelcorreoalert.Dock = DockStyle.Fill;
            labelcorreoalert.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            labelcorreoalert.ForeColor = System.Drawing.Color.White;
            labelcorreoalert.Location = new System.Drawing.Point(10, 60);
            labelcorreoalert.Name = "labelcorreoalert";
            labelcorreoalert.Size = new System.Drawing.Size(274, 54);
            labelcorreoalert.TabIndex = 0;
            labelcorreoalert.Text = "Correo Alertas:\n-";
            labelcorreoalert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picCorreo
            // 
            picCorreo.Dock = DockStyle.Top;
            picCorreo.Image = global::MeltaTor.Properties.Resources.correo;
            picCorreo.Location = new System.Drawing.Point(10, 10);
            picCorreo.Name = "picCorreo";
            picCorreo.Size = new System.Drawing.Size(274, 50);
            picCorreo.SizeMode = PictureBoxSizeMode.Zoom;
            picCorreo.TabIndex = 1;
            picCorreo.TabStop = false;
            // 
            // pnlAlmacen
            // 
            pnlAlmacen.BackColor = System.Drawing.Color.Transparent;
            pnlAlmacen.Controls.Add(labelalmacen);
            pnlAlmacen.Controls.Add(picAlmacen);
            pnlAlmacen.Dock = DockStyle.Fill;
            pnlAlmacen.Location = new System.Drawing.Point(903, 3);
            pnlAlmacen.Name = "pnlAlmacen";
            pnlAlmacen.Padding = new Padding(10);
            pnlAlmacen.Size = new System.Drawing.Size(294, 124);
            pnlAlmacen.TabIndex = 3;
            // 
            // labelalmacen
            // 
            labelalmacen.Dock = DockStyle.Fill;
            labelalmacen.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            labelalmacen.ForeColor = System.Drawing.Color.White;
            labelalmacen.Location = new System.Drawing.Point(10, 60);
            labelalmacen.Name = "labelalmacen";
            labelalmacen.Size = new System.Drawing.Size(274, 54);
            labelalmacen.TabIndex = 0;
            labelalmacen.Text = "Almacén:\n-";
            labelalmacen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picAlmacen
            // 
            picAlmacen.Dock = DockStyle.Top;
            picAlmacen.Image = global::MeltaTor.Properties.Resources.almacen;
            picAlmacen.Location = new System.Drawing.Point(10, 10);
            picAlmacen.Name = "picAlmacen";
            picAlmacen.Size = new System.Drawing.Size(274, 50);
            picAlmacen.SizeMode = PictureBoxSizeMode.Zoom;
            picAlmacen.TabIndex = 1;
            picAlmacen.TabStop = false;
            // 
            // pnlDerecha
            // 
            pnlDerecha.BackColor = System.Drawing.Color.FromArgb(0, 150, 136);
            pnlDerecha.Controls.Add(btnDA);
            pnlDerecha.Controls.Add(btnSoporte);
            pnlDerecha.Controls.Add(btnHistorial);
            pnlDerecha.Dock = DockStyle.Right;
            pnlDerecha.Location = new System.Drawing.Point(970, 130);
            pnlDerecha.Name = "pnlDerecha";
            pnlDerecha.Size = new System.Drawing.Size(230, 570);
            pnlDerecha.TabIndex = 1;
            // 
            // btnDA
            // 
            btnDA.BackColor = System.Drawing.Color.White;
            btnDA.FlatAppearance.BorderSize = 0;
            btnDA.FlatStyle = FlatStyle.Flat;
            btnDA.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnDA.ForeColor = System.Drawing.Color.Black;
            btnDA.Location = new System.Drawing.Point(20, 40);
            btnDA.Name = "btnDA";
            btnDA.Size = new System.Drawing.Size(190, 70);
            btnDA.TabIndex = 0;
            btnDA.Text = "Acerca de DeA";
            btnDA.UseVisualStyleBackColor = false;
            // 
            // btnSoporte
            // 
            btnSoporte.BackColor = System.Drawing.Color.White;
            btnSoporte.FlatAppearance.BorderSize = 0;
            btnSoporte.FlatStyle = FlatStyle.Flat;
            btnSoporte.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnSoporte.ForeColor = System.Drawing.Color.Black;
            btnSoporte.Location = new System.Drawing.Point(20, 140);
            btnSoporte.Name = "btnSoporte";
            btnSoporte.Size = new System.Drawing.Size(190, 70);
            btnSoporte.TabIndex = 1;
            btnSoporte.Text = "Soporte Técnico";
            btnSoporte.UseVisualStyleBackColor = false;
            // 
            // btnHistorial
            // 
            btnHistorial.BackColor = System.Drawing.Color.White;
            btnHistorial.FlatAppearance.BorderSize = 0;
            btnHistorial.FlatStyle = FlatStyle.Flat;
            btnHistorial.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            btnHistorial.ForeColor = System.Drawing.Color.Black;
            btnHistorial.Location = new System.Drawing.Point(20, 240);
            btnHistorial.Name = "btnHistorial";
            btnHistorial.Size = new System.Drawing.Size(190, 70);
            btnHistorial.TabIndex = 2;
            btnHistorial.Text = "Historial";
            btnHistorial.UseVisualStyleBackColor = false;
            // 
            // pnlContenedor
            // 
            pnlContenedor.BackColor = System.Drawing.Color.White;
            pnlContenedor.Dock = DockStyle.Fill;
            pnlContenedor.Location = new System.Drawing.Point(0, 130);
            pnlContenedor.Name = "pnlContenedor";
            pnlContenedor.Size = new System.Drawing.Size(970, 570);
            pnlContenedor.TabIndex = 0;
            // 
            // Home
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(pnlContenedor);
            this.Controls.Add(pnlDerecha);
            this.Controls.Add(tblTop);
            this.Name = "Home";
            this.Size = new System.Drawing.Size(1200, 700);
            tblTop.ResumeLayout(false);
            pnlUser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picUser).EndInit();
            pnlRol.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picRol).EndInit();
            pnlCorreo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picCorreo).EndInit();
            pnlAlmacen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picAlmacen).EndInit();
            pnlDerecha.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
