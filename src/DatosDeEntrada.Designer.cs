using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    partial class DatosDeEntrada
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
        private void InitializeComponent()
        {
            label1 = new Label();
            cbProductoEntradas = new Guna.UI2.WinForms.Guna2ComboBox();
            label2 = new Label();
            txtLote = new Guna.UI2.WinForms.Guna2TextBox();
            label3 = new Label();
            dtpFechaCaducidad = new Guna.UI2.WinForms.Guna2DateTimePicker();
            label5 = new Label();
            txtCantidad = new Guna.UI2.WinForms.Guna2TextBox();
            btnRegistrarEntrada = new Guna.UI2.WinForms.Guna2Button();
            gunaBtnCancelar = new Guna.UI2.WinForms.Guna2Button();
            panelImagen = new Guna.UI2.WinForms.Guna2Panel();
            PicImagenProducto = new Guna.UI2.WinForms.Guna2PictureBox();
            btnClose = new PictureBox();
            label4 = new Label();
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
            // cbProductoEntradas
            // 
            cbProductoEntradas.DrawMode = DrawMode.OwnerDrawFixed;
            cbProductoEntradas.DropDownStyle = ComboBoxStyle.DropDownList;
            cbProductoEntradas.FocusedColor = Color.FromArgb(94, 148, 255);
            cbProductoEntradas.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            cbProductoEntradas.Font = new Font("Segoe UI", 10F);
            cbProductoEntradas.ForeColor = Color.FromArgb(68, 88, 112);
            cbProductoEntradas.ItemHeight = 30;
            cbProductoEntradas.Location = new Point(30, 81);
            cbProductoEntradas.Name = "cbProductoEntradas";
            cbProductoEntradas.Size = new Size(400, 36);
            cbProductoEntradas.TabIndex = 13;
            // 
            // label2
            // 
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.ForeColor = SystemColors.ControlLightLight;
            label2.Location = new Point(26, 135);
            label2.Name = "label2";
            label2.Size = new Size(184, 25);
            label2.TabIndex = 14;
            label2.Text = "Número de Lote:";
            // 
            // txtLote
            // 
            txtLote.Cursor = Cursors.IBeam;
            txtLote.DefaultText = "";
            txtLote.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtLote.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtLote.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtLote.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtLote.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtLote.Font = new Font("Segoe UI", 9F);
            txtLote.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtLote.Location = new Point(30, 163);
            txtLote.Margin = new Padding(3, 4, 3, 4);
            txtLote.Name = "txtLote";
            txtLote.PlaceholderText = "";
            txtLote.SelectedText = "";
            txtLote.Size = new Size(400, 36);
            txtLote.TabIndex = 15;
            // 
            // label3
            // 
            label3.BackColor = Color.Transparent;
            label3.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = SystemColors.ControlLightLight;
            label3.Location = new Point(26, 217);
            label3.Name = "label3";
            label3.Size = new Size(250, 25);
            label3.TabIndex = 16;
            label3.Text = "Fecha de Caducidad:";
            // 
            // dtpFechaCaducidad
            // 
            dtpFechaCaducidad.Font = new Font("Segoe UI", 9F);
            dtpFechaCaducidad.Format = DateTimePickerFormat.Short;
            dtpFechaCaducidad.Location = new Point(30, 245);
            dtpFechaCaducidad.Name = "dtpFechaCaducidad";
            dtpFechaCaducidad.Size = new Size(400, 36);
            dtpFechaCaducidad.TabIndex = 17;
            // 
            // label5
            // 
            label5.BackColor = Color.Transparent;
            label5.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.ForeColor = SystemColors.ControlLightLight;
            label5.Location = new Point(26, 299);
            label5.Name = "label5";
            label5.Size = new Size(164, 25);
            label5.TabIndex = 18;
            label5.Text = "Cantidad:";
            // 
            // txtCantidad
            // 
            txtCantidad.Cursor = Cursors.IBeam;
            txtCantidad.DefaultText = "";
            txtCantidad.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtCantidad.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtCantidad.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtCantidad.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtCantidad.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtCantidad.Font = new Font("Segoe UI", 9F);
            txtCantidad.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtCantidad.Location = new Point(30, 327);
            txtCantidad.Margin = new Padding(3, 4, 3, 4);
            txtCantidad.Name = "txtCantidad";
            txtCantidad.PlaceholderText = "";
            txtCantidad.SelectedText = "";
            txtCantidad.Size = new Size(400, 36);
            txtCantidad.TabIndex = 19;
            // 
            // btnRegistrarEntrada
            // 
            btnRegistrarEntrada.DisabledState.BorderColor = Color.DarkGray;
            btnRegistrarEntrada.DisabledState.CustomBorderColor = Color.DarkGray;
            btnRegistrarEntrada.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnRegistrarEntrada.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnRegistrarEntrada.Font = new Font("Segoe UI", 9F);
            btnRegistrarEntrada.ForeColor = Color.White;
            btnRegistrarEntrada.Location = new Point(39, 437);
            btnRegistrarEntrada.Name = "btnRegistrarEntrada";
            btnRegistrarEntrada.Size = new Size(180, 45);
            btnRegistrarEntrada.TabIndex = 20;
            btnRegistrarEntrada.Text = "Registrar Entrada";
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
            label4.Size = new Size(140, 19);
            label4.TabIndex = 24;
            label4.Text = "Registrar Entrada";
            // 
            // DatosDeEntrada
            // 
            BackColor = Color.FromArgb(51, 51, 76);
            ClientSize = new Size(965, 510);
            Controls.Add(label4);
            Controls.Add(btnClose);
            Controls.Add(panelImagen);
            Controls.Add(gunaBtnCancelar);
            Controls.Add(btnRegistrarEntrada);
            Controls.Add(txtCantidad);
            Controls.Add(label5);
            Controls.Add(dtpFechaCaducidad);
            Controls.Add(label3);
            Controls.Add(txtLote);
            Controls.Add(label2);
            Controls.Add(cbProductoEntradas);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "DatosDeEntrada";
            Text = "Registrar Entrada";
            panelImagen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)PicImagenProducto).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnClose).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private Label label1;
        private Guna.UI2.WinForms.Guna2ComboBox cbProductoEntradas;
        private Label label2;
        private Guna.UI2.WinForms.Guna2TextBox txtLote;
        private Label label3;
        private Guna.UI2.WinForms.Guna2DateTimePicker dtpFechaCaducidad;
        private Label label5;
        private Guna.UI2.WinForms.Guna2TextBox txtCantidad;
        private Guna.UI2.WinForms.Guna2Button btnRegistrarEntrada;
        private Guna.UI2.WinForms.Guna2Button gunaBtnCancelar;
        private Guna.UI2.WinForms.Guna2Panel panelImagen;
        private Guna.UI2.WinForms.Guna2PictureBox PicImagenProducto;
        private PictureBox btnClose;
        private Label label4;
    }
}
