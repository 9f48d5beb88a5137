using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    partial class DatosDeProducto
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
            lblClaveSAI = new Label();
            txtClaveSAI = new Guna.UI2.WinForms.Guna2TextBox();
            lblClase = new Label();
            txtClase = new Guna.UI2.WinForms.Guna2TextBox();
            lblNombre = new Label();
            txtNombre = new Guna.UI2.WinForms.Guna2TextBox();
            lblUnidadMedida = new Label();
            cbUnidadMedida = new Guna.UI2.WinForms.Guna2ComboBox();
            lblStockMinimo = new Label();
            txtStockMinimo = new Guna.UI2.WinForms.Guna2TextBox();
            btnRegistrar = new Guna.UI2.WinForms.Guna2Button();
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
            lblTitulo.Size = new Size(160, 19);
            lblTitulo.TabIndex = 0;
            lblTitulo.Text = "Registrar Producto";
            // 
            // lblClaveSAI
            // 
            lblClaveSAI.BackColor = Color.Transparent;
            lblClaveSAI.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblClaveSAI.ForeColor = SystemColors.ControlLightLight;
            lblClaveSAI.Location = new Point(26, 50);
            lblClaveSAI.Name = "lblClaveSAI";
            lblClaveSAI.Size = new Size(250, 25);
            lblClaveSAI.TabIndex = 1;
            lblClaveSAI.Text = "Clave SAI:";
            // 
            // txtClaveSAI
            // 
            txtClaveSAI.Cursor = Cursors.IBeam;
            txtClaveSAI.DefaultText = "";
            txtClaveSAI.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtClaveSAI.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtClaveSAI.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtClaveSAI.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtClaveSAI.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtClaveSAI.Font = new Font("Segoe UI", 9F);
            txtClaveSAI.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtClaveSAI.Location = new Point(30, 78);
            txtClaveSAI.Margin = new Padding(3, 4, 3, 4);
            txtClaveSAI.Name = "txtClaveSAI";
            txtClaveSAI.PlaceholderText = "";
            txtClaveSAI.SelectedText = "";
            txtClaveSAI.Size = new Size(400, 36);
            txtClaveSAI.TabIndex = 2;
            // 
            // lblClase
            // 
            lblClase.BackColor = Color.Transparent;
            lblClase.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblClase.ForeColor = SystemColors.ControlLightLight;
            lblClase.Location = new Point(26, 124);
            lblClase.Name = "lblClase";
            lblClase.Size = new Size(250, 25);
            lblClase.TabIndex = 3;
            lblClase.Text = "Clase:";
            // 
            // txtClase
            // 
            txtClase.Cursor = Cursors.IBeam;
            txtClase.DefaultText = "";
            txtClase.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtClase.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtClase.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtClase.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtClase.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtClase.Font = new Font("Segoe UI", 9F);
            txtClase.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtClase.Location = new Point(30, 152);
            txtClase.Margin = new Padding(3, 4, 3, 4);
            txtClase.Name = "txtClase";
            txtClase.PlaceholderText = "";
            txtClase.SelectedText = "";
            txtClase.Size = new Size(400, 36);
            txtClase.TabIndex = 4;
            // 
            // lblNombre
            // 
            lblNombre.BackColor = Color.Transparent;
            lblNombre.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblNombre.ForeColor = SystemColors.ControlLightLight;
            lblNombre.Location = new Point(26, 198);
            lblNombre.Name = "lblNombre";
            lblNombre.Size = new Size(250, 25);
            lblNombre.TabIndex = 5;
            lblNombre.Text = "Nombre:";
            // 
            // txtNombre
            // 
            txtNombre.Cursor = Cursors.IBeam;
            txtNombre.DefaultText = "";
            txtNombre.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtNombre.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtNombre.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtNombre.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtNombre.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtNombre.Font = new Font("Segoe UI", 9F);
            txtNombre.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtNombre.Location = new Point(30, 226);
            txtNombre.Margin = new Padding(3, 4, 3, 4);
            txtNombre.Name = "txtNombre";
            txtNombre.PlaceholderText = "";
            txtNombre.SelectedText = "";
            txtNombre.Size = new Size(400, 36);
            txtNombre.TabIndex = 6;
            // 
            // lblUnidadMedida
            // 
            lblUnidadMedida.BackColor = Color.Transparent;
            lblUnidadMedida.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblUnidadMedida.ForeColor = SystemColors.ControlLightLight;
            lblUnidadMedida.Location = new Point(26, 272);
            lblUnidadMedida.Name = "lblUnidadMedida";
            lblUnidadMedida.Size = new Size(250, 25);
            lblUnidadMedida.TabIndex = 7;
            lblUnidadMedida.Text = "Unidad de medida:";
            // 
            // cbUnidadMedida
            // 
            cbUnidadMedida.DrawMode = DrawMode.OwnerDrawFixed;
            cbUnidadMedida.DropDownStyle = ComboBoxStyle.DropDownList;
            cbUnidadMedida.FocusedColor = Color.FromArgb(94, 148, 255);
            cbUnidadMedida.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            cbUnidadMedida.Font = new Font("Segoe UI", 10F);
            cbUnidadMedida.ForeColor = Color.FromArgb(68, 88, 112);
            cbUnidadMedida.ItemHeight = 30;
            cbUnidadMedida.Location = new Point(30, 300);
            cbUnidadMedida.Name = "cbUnidadMedida";
            cbUnidadMedida.Size = new Size(400, 36);
            cbUnidadMedida.TabIndex = 8;
            // 
            // lblStockMinimo
            // 
            lblStockMinimo.BackColor = Color.Transparent;
            lblStockMinimo.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblStockMinimo.ForeColor = SystemColors.ControlLightLight;
            lblStockMinimo.Location = new Point(26, 346);
            lblStockMinimo.Name = "lblStockMinimo";
            lblStockMinimo.Size = new Size(250, 25);
            lblStockMinimo.TabIndex = 9;
            lblStockMinimo.Text = "Stock mínimo:";
            // 
            // txtStockMinimo
            // 
            txtStockMinimo.Cursor = Cursors.IBeam;
            txtStockMinimo.DefaultText = "";
            txtStockMinimo.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            txtStockMinimo.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            txtStockMinimo.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            txtStockMinimo.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            txtStockMinimo.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            txtStockMinimo.Font = new Font("Segoe UI", 9F);
            txtStockMinimo.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            txtStockMinimo.Location = new Point(30, 374);
            txtStockMinimo.Margin = new Padding(3, 4, 3, 4);
            txtStockMinimo.Name = "txtStockMinimo";
            txtStockMinimo.PlaceholderText = "";
            txtStockMinimo.SelectedText = "";
            txtStockMinimo.Size = new Size(400, 36);
            txtStockMinimo.TabIndex = 10;
            // 
            // btnRegistrar
            // 
            btnRegistrar.DisabledState.BorderColor = Color.DarkGray;
            btnRegistrar.DisabledState.CustomBorderColor = Color.DarkGray;
            btnRegistrar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnRegistrar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnRegistrar.Font = new Font("Segoe UI", 9F);
            btnRegistrar.ForeColor = Color.White;
            btnRegistrar.Location = new Point(30, 436);
            btnRegistrar.Name = "btnRegistrar";
            btnRegistrar.Size = new Size(180, 45);
            btnRegistrar.TabIndex = 11;
            btnRegistrar.Text = "Registrar Producto";
            // 
            // btnCancelar
            // 
            btnCancelar.DisabledState.BorderColor = Color.DarkGray;
            btnCancelar.DisabledState.CustomBorderColor = Color.DarkGray;
            btnCancelar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnCancelar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnCancelar.Font = new Font("Segoe UI", 9F);
            btnCancelar.ForeColor = Color.White;
            btnCancelar.Location = new Point(250, 436);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(180, 45);
            btnCancelar.TabIndex = 12;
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
            btnClose.TabIndex = 13;
            btnClose.TabStop = false;
            btnClose.Click += btnClose_Click;
            // 
            // DatosDeProducto
            // 
            BackColor = Color.FromArgb(51, 51, 76);
            ClientSize = new Size(460, 511);
            Controls.Add(btnClose);
            Controls.Add(btnCancelar);
            Controls.Add(btnRegistrar);
            Controls.Add(txtStockMinimo);
            Controls.Add(lblStockMinimo);
            Controls.Add(cbUnidadMedida);
            Controls.Add(lblUnidadMedida);
            Controls.Add(txtNombre);
            Controls.Add(lblNombre);
            Controls.Add(txtClase);
            Controls.Add(lblClase);
            Controls.Add(txtClaveSAI);
            Controls.Add(lblClaveSAI);
            Controls.Add(lblTitulo);
            FormBorderStyle = FormBorderStyle.None;
            Name = "DatosDeProducto";
            Text = "Registrar Producto";
            ((System.ComponentModel.ISupportInitialize)btnClose).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        protected Label lblTitulo;
        private Label lblClaveSAI;
        public Guna.UI2.WinForms.Guna2TextBox txtClaveSAI;
        private Label lblClase;
        public Guna.UI2.WinForms.Guna2TextBox txtClase;
        private Label lblNombre;
        public Guna.UI2.WinForms.Guna2TextBox txtNombre;
        private Label lblUnidadMedida;
        public Guna.UI2.WinForms.Guna2ComboBox cbUnidadMedida;
        private Label lblStockMinimo;
        public Guna.UI2.WinForms.Guna2TextBox txtStockMinimo;
        protected Guna.UI2.WinForms.Guna2Button btnRegistrar;
        private Guna.UI2.WinForms.Guna2Button btnCancelar;
        private PictureBox btnClose;
    }
}
