using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    partial class DatosDeSalidas
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        public void InitializeComponent()
        {
            label1 = new Label();
            cbProductoSalidas = new Guna.UI2.WinForms.Guna2ComboBox();
            label2 = new Label();
            label3 = new Label();
            txtCantidadSalidas = new Guna.UI2.WinForms.Guna2TextBox();
            label5 = new Label();
            txtCodigoBarras = new Guna.UI2.WinForms.Guna2TextBox();
            btnRegistrarSalida = new Guna.UI2.WinForms.Guna2Button();
            gunaBtnCancelar = new Guna.UI2.WinForms.Guna2Button();
            panelImagen = new Guna.UI2.WinForms.Guna2Panel();
            PicImagenProducto = new Guna.UI2.WinForms.Guna2PictureBox();
            btnClose = new PictureBox();
            label4 = new Label();
            cbLoteSalidas = new Guna.UI2.WinForms.Guna2ComboBox();
            panelImagen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PicImagenProducto).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnClose).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = SystemColors.ControlLightLight;
            label1.Location = new Point(26, 53);
            label1.Name = "label1";
            label1.Size = new Size(107, 25);
            label1.TabIndex = 12;
            label1.Text = "Producto:";
            // 
            // cbProductoSalidas
            // 
            cbProductoSalidas.BackColor = Color.Transparent;
            cbProductoSalidas.DrawMode = DrawMode.OwnerDrawFixed;
            cbProductoSalidas.DropDownStyle = ComboBoxStyle.DropDownList;
            cbProductoSalidas.FocusedColor = Color.FromArgb(94, 148, 255);
            cbProductoSalidas.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            cbProductoSalidas.Font = new Font("Segoe UI", 10F);
            cbProductoSalidas.ForeColor = Color.FromArgb(68, 88, 112);
            cbProductoSalidas.ItemHeight = 30;
            cbProductoSalidas.Location = new Point(30, 81);
            cbProductoSalidas.Name = "cbProductoSalidas";
            cbProductoSalidas.Size = new Size(400, 36);
            cbProductoSalidas.TabIndex = 13;
            // 
            // label2
            // 
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.ForeColor = SystemColors.ControlLightLight;
            label2.Location = new Point(26, 151);
            label2.Name = "label2";
            label2.Size = new Size(184, 25);
            label2.TabIndex = 14;
            label2.Text = "Numero de Lote:";
            // 
            // label3
            // 
            label3.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = SystemColors.ControlLightLight;
            label3.Location = new Point(26, 252);
            label3.Name = "label3";
            label3.Size = new Size(164, 23);
            label3.TabIndex = 16;
            label3.Text = "Cantidad:";
            // 
            // txtCantidadSalidas
            // 
            txtCantidadSalidas.Cursor = Cursors.IBeam;
            txtCantidadSalidas.DefaultText = "";
            txtCantidadSalidas.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtCantidadSalidas.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtCantidadSalidas.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtCantidadSalidas.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtCantidadSalidas.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtCantidadSalidas.Font = new Font("Segoe UI", 9F);
            txtCantidadSalidas.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtCantidadSalidas.Location = new Point(30, 279);
            txtCantidadSalidas.Margin = new Padding(3, 4, 3, 4);
            txtCantidadSalidas.Name = "txtCantidadSalidas";
            txtCantidadSalidas.PlaceholderText = "";
            txtCantidadSalidas.SelectedText = "";
            txtCantidadSalidas.Size = new Size(400, 36);
            txtCantidadSalidas.TabIndex = 17;
            // 
            // label5
            // 
            label5.Font = new Font("Century Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.ForeColor = SystemColors.ControlLightLight;
            label5.Location = new Point(514, 527);
            label5.Name = "label5";
            label5.Size = new Size(353, 23);
            label5.TabIndex = 18;
            label5.Text = "Ingresa numero de Lote y presiona enter";
            // 
            // txtCodigoBarras
            // 
            txtCodigoBarras.Cursor = Cursors.IBeam;
            txtCodigoBarras.DefaultText = "";
            txtCodigoBarras.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtCodigoBarras.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtCodigoBarras.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtCodigoBarras.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtCodigoBarras.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtCodigoBarras.Font = new Font("Segoe UI", 9F);
            txtCodigoBarras.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtCodigoBarras.Location = new Point(517, 487);
            txtCodigoBarras.Margin = new Padding(3, 4, 3, 4);
            txtCodigoBarras.Name = "txtCodigoBarras";
            txtCodigoBarras.PlaceholderText = "";
            txtCodigoBarras.SelectedText = "";
            txtCodigoBarras.Size = new Size(342, 36);
            txtCodigoBarras.TabIndex = 19;
            // 
            // btnRegistrarSalida
            // 
            btnRegistrarSalida.DisabledState.BorderColor = Color.DarkGray;
            btnRegistrarSalida.DisabledState.CustomBorderColor = Color.DarkGray;
            btnRegistrarSalida.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnRegistrarSalida.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnRegistrarSalida.Font = new Font("Segoe UI", 9F);
            btnRegistrarSalida.ForeColor = Color.White;
            btnRegistrarSalida.Location = new Point(39, 437);
            btnRegistrarSalida.Name = "btnRegistrarSalida";
            btnRegistrarSalida.Size = new Size(180, 45);
            btnRegistrarSalida.TabIndex = 20;
            btnRegistrarSalida.Text = "Registrar Salida";
            // 
            // gunaBtnCancelar
            // 
            gunaBtnCancelar.DisabledState.BorderColor = Color.DarkGray;
            gunaBtnCancelar.DisabledState.CustomBorderColor = Color.DarkGray;
            gunaBtnCancelar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            gunaBtnCancelar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            gunaBtnCancelar.Font = new Font("Segoe UI", 9F);
            gunaBtnCancelar.ForeColor = Color.White;
            gunaBtnCancelar.Location = new Point(250, 437);
            gunaBtnCancelar.Name = "gunaBtnCancelar";
            gunaBtnCancelar.Size = new Size(180, 45);
            gunaBtnCancelar.TabIndex = 21;
            gunaBtnCancelar.Text = "Cancelar";
            // 
            // panelImagen
            // 
            panelImagen.Controls.Add(PicImagenProducto);
            panelImagen.Location = new Point(502, 53);
            panelImagen.Name = "panelImagen";
            panelImagen.Size = new Size(430, 383);
            panelImagen.TabIndex = 22;
            // 
            // PicImagenProducto
            // 
            PicImagenProducto.FillColor = Color.FromArgb(51, 51, 76);
            PicImagenProducto.ImageRotate = 0F;
            PicImagenProducto.Location = new Point(15, 16);
            PicImagenProducto.Name = "PicImagenProducto";
            PicImagenProducto.Size = new Size(400, 350);
            PicImagenProducto.TabIndex = 0;
            PicImagenProducto.TabStop = false;
            // 
            // btnClose
            // 
            btnClose.Image = Properties.Resources.x;
            btnClose.ImeMode = ImeMode.NoControl;
            btnClose.Location = new Point(923, 12);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(30, 26);
            btnClose.SizeMode = PictureBoxSizeMode.Zoom;
            btnClose.TabIndex = 23;
            btnClose.TabStop = false;
            btnClose.Click += btnClose_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Century Gothic", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.ForeColor = SystemColors.ControlLightLight;
            label4.Location = new Point(12, 12);
            label4.Name = "label4";
            label4.Size = new Size(133, 19);
            label4.TabIndex = 24;
            label4.Text = "Registrar Salida";
            // 
            // cbLoteSalidas
            // 
            cbLoteSalidas.BackColor = Color.Transparent;
            cbLoteSalidas.DrawMode = DrawMode.OwnerDrawFixed;
            cbLoteSalidas.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLoteSalidas.FocusedColor = Color.FromArgb(94, 148, 255);
            cbLoteSalidas.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            cbLoteSalidas.Font = new Font("Segoe UI", 10F);
            cbLoteSalidas.ForeColor = Color.FromArgb(68, 88, 112);
            cbLoteSalidas.ItemHeight = 30;
            cbLoteSalidas.Location = new Point(30, 191);
            cbLoteSalidas.Name = "cbLoteSalidas";
            cbLoteSalidas.Size = new Size(400, 36);
            cbLoteSalidas.TabIndex = 25;
            // 
            // DatosDeSalidas
            // 
            BackColor = Color.FromArgb(51, 51, 76);
            ClientSize = new Size(965, 559);
            Controls.Add(cbLoteSalidas);
            Controls.Add(label4);
            Controls.Add(btnClose);
            Controls.Add(panelImagen);
            Controls.Add(gunaBtnCancelar);
            Controls.Add(btnRegistrarSalida);
            Controls.Add(txtCodigoBarras);
            Controls.Add(label5);
            Controls.Add(txtCantidadSalidas);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(cbProductoSalidas);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "DatosDeSalidas";
            Opacity = 0.95D;
            panelImagen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)PicImagenProducto).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnClose).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        public Label label1;
        public Guna.UI2.WinForms.Guna2ComboBox cbProductoSalidas;
        public Label label2;
        public Label label3;
        public Guna.UI2.WinForms.Guna2TextBox txtCantidadSalidas;
        public Label label5;
        public Guna.UI2.WinForms.Guna2TextBox txtCodigoBarras;
        private Guna.UI2.WinForms.Guna2Button btnRegistrarSalida;
        private Guna.UI2.WinForms.Guna2Button gunaBtnCancelar;
        public Guna.UI2.WinForms.Guna2Panel panelImagen;
        public Guna.UI2.WinForms.Guna2PictureBox PicImagenProducto;
        private PictureBox btnClose;
        private Label label4;
        private Guna.UI2.WinForms.Guna2ComboBox cbLoteSalidas;
    }
}
