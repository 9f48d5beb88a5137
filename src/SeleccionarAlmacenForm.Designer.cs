using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    partial class SeleccionarAlmacenForm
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
            lblAlmacen = new Label();
            cbAlmacen = new Guna.UI2.WinForms.Guna2ComboBox();
            btnAceptar = new Guna.UI2.WinForms.Guna2Button();
            btnCancelar = new Guna.UI2.WinForms.Guna2Button();
            SuspendLayout();
            // 
            // lblTitulo
            // 
            lblTitulo.AutoSize = true;
            lblTitulo.Font = new Font("Century Gothic", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitulo.ForeColor = SystemColors.ControlLightLight;
            lblTitulo.Location = new Point(12, 12);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new Size(180, 19);
            lblTitulo.TabIndex = 0;
            lblTitulo.Text = "Seleccionar Almacén";
            // 
            // lblAlmacen
            // 
            lblAlmacen.BackColor = Color.Transparent;
            lblAlmacen.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblAlmacen.ForeColor = SystemColors.ControlLightLight;
            lblAlmacen.Location = new Point(26, 50);
            lblAlmacen.Name = "lblAlmacen";
            lblAlmacen.Size = new Size(184, 25);
            lblAlmacen.TabIndex = 1;
            lblAlmacen.Text = "Almacén:";
            // 
            // cbAlmacen
            // 
            cbAlmacen.DrawMode = DrawMode.OwnerDrawFixed;
            cbAlmacen.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAlmacen.FocusedColor = Color.FromArgb(94, 148, 255);
            cbAlmacen.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            cbAlmacen.Font = new Font("Segoe UI", 10F);
            cbAlmacen.ForeColor = Color.FromArgb(68, 88, 112);
            cbAlmacen.ItemHeight = 30;
            cbAlmacen.Location = new Point(30, 78);
            cbAlmacen.Name = "cbAlmacen";
            cbAlmacen.Size = new Size(360, 36);
            cbAlmacen.TabIndex = 2;
            // 
            // btnAceptar
            // 
            btnAceptar.DisabledState.BorderColor = Color.DarkGray;
            btnAceptar.DisabledState.CustomBorderColor = Color.DarkGray;
            btnAceptar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnAceptar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnAceptar.Font = new Font("Segoe UI", 9F);
            btnAceptar.ForeColor = Color.White;
            btnAceptar.Location = new Point(30, 140);
            btnAceptar.Name = "btnAceptar";
            btnAceptar.Size = new Size(170, 45);
            btnAceptar.TabIndex = 3;
            btnAceptar.Text = "Aceptar";
            // 
            // btnCancelar
            // 
            btnCancelar.DisabledState.BorderColor = Color.DarkGray;
            btnCancelar.DisabledState.CustomBorderColor = Color.DarkGray;
            btnCancelar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnCancelar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnCancelar.Font = new Font("Segoe UI", 9F);
            btnCancelar.ForeColor = Color.White;
            btnCancelar.Location = new Point(220, 140);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(170, 45);
            btnCancelar.TabIndex = 4;
            btnCancelar.Text = "Cancelar";
            // 
            // SeleccionarAlmacenForm
            // 
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
            BackColor = Color.FromArgb(51, 51, 76);
            ClientSize = new Size(420, 215);
            Controls.Add(btnCancelar);
            Controls.Add(btnAceptar);
            Controls.Add(cbAlmacen);
            Controls.Add(lblAlmacen);
            Controls.Add(lblTitulo);
            FormBorderStyle = FormBorderStyle.None;
            Name = "SeleccionarAlmacenForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Seleccionar Almacén";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private Label lblTitulo;
        private Label lblAlmacen;
        private Guna.UI2.WinForms.Guna2ComboBox cbAlmacen;
        private Guna.UI2.WinForms.Guna2Button btnAceptar;
        private Guna.UI2.WinForms.Guna2Button btnCancelar;
    }
}
