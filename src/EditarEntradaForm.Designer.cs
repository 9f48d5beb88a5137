using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    partial class EditarEntradaForm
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
            lblTitulo = new Label();
            lblProducto = new Label();
            txtProducto = new Guna.UI2.WinForms.Guna2TextBox();
            lblLote = new Label();
            txtLote = new Guna.UI2.WinForms.Guna2TextBox();
            lblFechaCaducidad = new Label();
            dtpFechaCaducidad = new Guna.UI2.WinForms.Guna2DateTimePicker();
            lblCantidad = new Label();
            txtCantidad = new Guna.UI2.WinForms.Guna2TextBox();
            btnGuardar = new Guna.UI2.WinForms.Guna2Button();
            btnCancelar = new Guna.UI2.WinForms.Guna2Button();
            btnClose = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)btnClose).BeginInit();
            SuspendLayout();
            // 
            // lblTitulo
            // 
            lblTitulo.AutoSize = true;
            lblTitulo.Font = new Font("Century Gothic", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitulo.ForeColor = SystemColors.ControlLightLight;
            lblTitulo.Location = new Point(12, 12);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new Size(120, 19);
            lblTitulo.TabIndex = 0;
            lblTitulo.Text = "Editar Entrada";
            // 
            // lblProducto
            // 
            lblProducto.BackColor = Color.Transparent;
            lblProducto.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblProducto.ForeColor = SystemColors.ControlLightLight;
            lblProducto.Location = new Point(26, 50);
            lblProducto.Name = "lblProducto";
            lblProducto.Size = new Size(250, 25);
            lblProducto.TabIndex = 1;
            lblProducto.Text = "Producto:";
            // 
            // txtProducto
            // 
            txtProducto.Cursor = Cursors.IBeam;
            txtProducto.DefaultText = "";
            txtProducto.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtProducto.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtProducto.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtProducto.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtProducto.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtProducto.Font = new Font("Segoe UI", 9F);
            txtProducto.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtProducto.Location = new Point(30, 78);
            txtProducto.Margin = new Padding(3, 4, 3, 4);
            txtProducto.Name = "txtProducto";
            txtProducto.PlaceholderText = "";
            txtProducto.SelectedText = "";
            txtProducto.Size = new Size(400, 36);
            txtProducto.TabIndex = 2;
            txtProducto.TabStop = false;
            // 
            // lblLote
            // 
            lblLote.BackColor = Color.Transparent;
            lblLote.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblLote.ForeColor = SystemColors.ControlLightLight;
            lblLote.Location = new Point(26, 124);
            lblLote.Name = "lblLote";
            lblLote.Size = new Size(250, 25);
            lblLote.TabIndex = 3;
            lblLote.Text = "Número de Lote:";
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
            txtLote.Location = new Point(30, 152);
            txtLote.Margin = new Padding(3, 4, 3, 4);
            txtLote.Name = "txtLote";
            txtLote.PlaceholderText = "";
            txtLote.SelectedText = "";
            txtLote.Size = new Size(400, 36);
            txtLote.TabIndex = 4;
            // 
            // lblFechaCaducidad
            // 
            lblFechaCaducidad.BackColor = Color.Transparent;
            lblFechaCaducidad.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblFechaCaducidad.ForeColor = SystemColors.ControlLightLight;
            lblFechaCaducidad.Location = new Point(26, 198);
            lblFechaCaducidad.Name = "lblFechaCaducidad";
            lblFechaCaducidad.Size = new Size(250, 25);
            lblFechaCaducidad.TabIndex = 5;
            lblFechaCaducidad.Text = "Fecha de Caducidad:";
            // 
            // dtpFechaCaducidad
            // 
            dtpFechaCaducidad.Font = new Font("Segoe UI", 9F);
            dtpFechaCaducidad.Format = DateTimePickerFormat.Short;
            dtpFechaCaducidad.Location = new Point(30, 226);
            dtpFechaCaducidad.Name = "dtpFechaCaducidad";
            dtpFechaCaducidad.Size = new Size(400, 36);
            dtpFechaCaducidad.TabIndex = 6;
            // 
            // lblCantidad
            // 
            lblCantidad.BackColor = Color.Transparent;
            lblCantidad.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblCantidad.ForeColor = SystemColors.ControlLightLight;
            lblCantidad.Location = new Point(26, 272);
            lblCantidad.Name = "lblCantidad";
            lblCantidad.Size = new Size(250, 25);
            lblCantidad.TabIndex = 7;
            lblCantidad.Text = "Cantidad:";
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
            txtCantidad.Location = new Point(30, 300);
            txtCantidad.Margin = new Padding(3, 4, 3, 4);
            txtCantidad.Name = "txtCantidad";
            txtCantidad.PlaceholderText = "";
            txtCantidad.SelectedText = "";
            txtCantidad.Size = new Size(400, 36);
            txtCantidad.TabIndex = 8;
            // 
            // btnGuardar
            // 
            btnGuardar.DisabledState.BorderColor = Color.DarkGray;
            btnGuardar.DisabledState.CustomBorderColor = Color.DarkGray;
            btnGuardar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnGuardar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnGuardar.Font = new Font("Segoe UI", 9F);
            btnGuardar.ForeColor = Color.White;
            btnGuardar.Location = new Point(30, 366);
            btnGuardar.Name = "btnGuardar";
            btnGuardar.Size = new Size(180, 45);
            btnGuardar.TabIndex = 9;
            btnGuardar.Text = "Guardar Cambios";
            // 
            // btnCancelar
            // 
            btnCancelar.DisabledState.BorderColor = Color.DarkGray;
            btnCancelar.DisabledState.CustomBorderColor = Color.DarkGray;
            btnCancelar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnCancelar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnCancelar.Font = new Font("Segoe UI", 9F);
            btnCancelar.ForeColor = Color.White;
            btnCancelar.Location = new Point(250, 366);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(180, 45);
            btnCancelar.TabIndex = 10;
            btnCancelar.Text = "Cancelar";
            // 
            // btnClose
            // 
            btnClose.Image = Properties.Resources.x;
            btnClose.ImeMode = ImeMode.NoControl;
            btnClose.Location = new Point(418, 12);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(30, 26);
            btnClose.SizeMode = PictureBoxSizeMode.Zoom;
            btnClose.TabIndex = 11;
            btnClose.TabStop = false;
            btnClose.Click += btnClose_Click;
            // 
            // EditarEntradaForm
            // 
            BackColor = Color.FromArgb(51, 51, 76);
            ClientSize = new Size(460, 440);
            Controls.Add(btnClose);
            Controls.Add(btnCancelar);
            Controls.Add(btnGuardar);
            Controls.Add(txtCantidad);
            Controls.Add(lblCantidad);
            Controls.Add(dtpFechaCaducidad);
            Controls.Add(lblFechaCaducidad);
            Controls.Add(txtLote);
            Controls.Add(lblLote);
            Controls.Add(txtProducto);
            Controls.Add(lblProducto);
            Controls.Add(lblTitulo);
            FormBorderStyle = FormBorderStyle.None;
            Name = "EditarEntradaForm";
            Text = "Editar Entrada";
            ((System.ComponentModel.ISupportInitialize)btnClose).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private Label lblTitulo;
        private Label lblProducto;
        private Guna.UI2.WinForms.Guna2TextBox txtProducto;
        private Label lblLote;
        private Guna.UI2.WinForms.Guna2TextBox txtLote;
        private Label lblFechaCaducidad;
        private Guna.UI2.WinForms.Guna2DateTimePicker dtpFechaCaducidad;
        private Label lblCantidad;
        private Guna.UI2.WinForms.Guna2TextBox txtCantidad;
        private Guna.UI2.WinForms.Guna2Button btnGuardar;
        private Guna.UI2.WinForms.Guna2Button btnCancelar;
        private PictureBox btnClose;
    }
}
