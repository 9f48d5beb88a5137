using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    partial class ReimprimirCodigoForm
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
            lblLotes = new Label();
            clbLotes = new CheckedListBox();
            btnReimprimir = new Guna.UI2.WinForms.Guna2Button();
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
            lblTitulo.Text = "Reimprimir Códigos";
            // 
            // lblLotes
            // 
            lblLotes.BackColor = Color.Transparent;
            lblLotes.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblLotes.ForeColor = SystemColors.ControlLightLight;
            lblLotes.Location = new Point(26, 50);
            lblLotes.Name = "lblLotes";
            lblLotes.Size = new Size(300, 25);
            lblLotes.TabIndex = 1;
            lblLotes.Text = "Lotes con código generado:";
            // 
            // clbLotes
            // 
            clbLotes.BackColor = Color.White;
            clbLotes.BorderStyle = BorderStyle.FixedSingle;
            clbLotes.CheckOnClick = true;
            clbLotes.Font = new Font("Segoe UI", 10F);
            clbLotes.ForeColor = Color.Black;
            clbLotes.FormattingEnabled = true;
            clbLotes.Location = new Point(30, 80);
            clbLotes.Name = "clbLotes";
            clbLotes.Size = new Size(460, 250);
            clbLotes.TabIndex = 2;
            // 
            // btnReimprimir
            // 
            btnReimprimir.DisabledState.BorderColor = Color.DarkGray;
            btnReimprimir.DisabledState.CustomBorderColor = Color.DarkGray;
            btnReimprimir.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnReimprimir.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnReimprimir.Font = new Font("Segoe UI", 9F);
            btnReimprimir.ForeColor = Color.White;
            btnReimprimir.Location = new Point(30, 385);
            btnReimprimir.Name = "btnReimprimir";
            btnReimprimir.Size = new Size(220, 45);
            btnReimprimir.TabIndex = 4;
            btnReimprimir.Text = "Reimprimir";
            // 
            // btnCancelar
            // 
            btnCancelar.DisabledState.BorderColor = Color.DarkGray;
            btnCancelar.DisabledState.CustomBorderColor = Color.DarkGray;
            btnCancelar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            btnCancelar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            btnCancelar.Font = new Font("Segoe UI", 9F);
            btnCancelar.ForeColor = Color.White;
            btnCancelar.Location = new Point(270, 385);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(220, 45);
            btnCancelar.TabIndex = 5;
            btnCancelar.Text = "Cancelar";
            // 
            // btnClose
            // 
            btnClose.Image = Properties.Resources.x;
            btnClose.ImeMode = ImeMode.NoControl;
            btnClose.Location = new Point(478, 12);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(30, 26);
            btnClose.SizeMode = PictureBoxSizeMode.Zoom;
            btnClose.TabIndex = 6;
            btnClose.TabStop = false;
            btnClose.Click += btnClose_Click;
            // 
            // ReimprimirCodigoForm
            // 
            BackColor = Color.FromArgb(51, 51, 76);
            ClientSize = new Size(520, 455);
            Controls.Add(btnClose);
            Controls.Add(btnCancelar);
            Controls.Add(btnReimprimir);
            Controls.Add(clbLotes);
            Controls.Add(lblLotes);
            Controls.Add(lblTitulo);
            FormBorderStyle = FormBorderStyle.None;
            Name = "ReimprimirCodigoForm";
            Text = "Reimprimir Códigos";
            ((System.ComponentModel.ISupportInitialize)btnClose).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private Label lblTitulo;
        private Label lblLotes;
        private CheckedListBox clbLotes;
        private Guna.UI2.WinForms.Guna2Button btnReimprimir;
        private Guna.UI2.WinForms.Guna2Button btnCancelar;
        private PictureBox btnClose;
    }
}
