using System;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace MeltaTor
{
    partial class Historial
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.dgvHistorial = new Guna.UI2.WinForms.Guna2DataGridView();
            this.pnlHeader = new Guna.UI2.WinForms.Guna2Panel();
            this.btnExportarExcel = new Guna.UI2.WinForms.Guna2Button();
            this.btnRefrescar = new Guna.UI2.WinForms.Guna2Button();
            this.lblTitulo = new Label();
            this.pnlCorreoConfigurado = new Guna.UI2.WinForms.Guna2Panel();
            this.lblCorreoInfo = new Label();
            this.txtBuscar = new Guna.UI2.WinForms.Guna2TextBox();
            this.cmbFiltroEstado = new Guna.UI2.WinForms.Guna2ComboBox();
            this.dtpDesde = new Guna.UI2.WinForms.Guna2DateTimePicker();
            this.dtpHasta = new Guna.UI2.WinForms.Guna2DateTimePicker();
            this.lblFiltros = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistorial)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.pnlCorreoConfigurado.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvHistorial
            // 
            this.dgvHistorial.AllowUserToAddRows = false;
            this.dgvHistorial.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = Color.White;
            this.dgvHistorial.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvHistorial.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(0, 150, 136);
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 10.2F, FontStyle.Bold, GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = Color.White;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dgvHistorial.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvHistorial.ColumnHeadersHeight = 40;
            this.dgvHistorial.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new Font("Segoe UI", 9F);
            dataGridViewCellStyle3.ForeColor = Color.FromArgb(71, 69, 94);
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(231, 229, 255);
            dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(71, 69, 94);
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dgvHistorial.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvHistorial.GridColor = Color.FromArgb(231, 229, 255);
            this.dgvHistorial.Location = new Point(20, 220);
            this.dgvHistorial.Margin = new Padding(4, 5, 4, 5);
            this.dgvHistorial.Name = "dgvHistorial";
            this.dgvHistorial.ReadOnly = true;
            this.dgvHistorial.RowHeadersVisible = false;
            this.dgvHistorial.RowHeadersWidth = 51;
            this.dgvHistorial.RowTemplate.Height = 35;
            this.dgvHistorial.Size = new Size(1160, 430);
            this.dgvHistorial.TabIndex = 0;
            this.dgvHistorial.ThemeStyle.AlternatingRowsStyle.BackColor = Color.White;
            this.dgvHistorial.ThemeStyle.AlternatingRowsStyle.Font = null;
            this.dgvHistorial.ThemeStyle.AlternatingRowsStyle.ForeColor = Color.Empty;
            this.dgvHistorial.ThemeStyle.AlternatingRowsStyle.SelectionBackColor = Color.Empty;
            this.dgvHistorial.ThemeStyle.AlternatingRowsStyle.SelectionForeColor = Color.Empty;
            this.dgvHistorial.ThemeStyle.BackColor = Color.White;
            this.dgvHistorial.ThemeStyle.GridColor = Color.FromArgb(231, 229, 255);
            this.dgvHistorial.ThemeStyle.HeaderStyle.BackColor = Color.FromArgb(0, 150, 136);
            this.dgvHistorial.ThemeStyle.HeaderStyle.BorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgvHistorial.ThemeStyle.HeaderStyle.Font = new Font("Segoe UI", 10.2F, FontStyle.Bold, GraphicsUnit.Point);
            this.dgvHistorial.ThemeStyle.HeaderStyle.ForeColor = Color.White;
            this.dgvHistorial.ThemeStyle.HeaderStyle.HeaightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this.dgvHistorial.ThemeStyle.HeaderStyle.Height = 40;
            this.dgvHistorial.ThemeStyle.ReadOnly = true;
            this.dgvHistorial.ThemeStyle.RowsStyle.BackColor = Color.White;
            this.dgvHistorial.ThemeStyle.RowsStyle.BorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvHistorial.ThemeStyle.RowsStyle.Font = new Font("Segoe UI", 9F);
            this.dgvHistorial.ThemeStyle.RowsStyle.ForeColor = Color.FromArgb(71, 69, 94);
            this.dgvHistorial.ThemeStyle.RowsStyle.Height = 35;
            this.dgvHistorial.ThemeStyle.RowsStyle.SelectionBackColor = Color.FromArgb(231, 229, 255);
            this.dgvHistorial.ThemeStyle.RowsStyle.SelectionForeColor = Color.FromArgb(71, 69, 94);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlHeader.BackColor = Color.Transparent;
            this.pnlHeader.BorderColor = Color.FromArgb(0, 150, 136);
            this.pnlHeader.BorderRadius = 15;
            this.pnlHeader.BorderThickness = 4;
            this.pnlHeader.Controls.Add(this.btnExportarExcel);
            this.pnlHeader.Controls.Add(this.btnRefrescar);
            this.pnlHeader.Controls.Add(this.lblTitulo);
            this.pnlHeader.FillColor = Color.White;
            this.pnlHeader.Location = new Point(20, 20);
            this.pnlHeader.Margin = new Padding(4, 5, 4, 5);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(1160, 68);
            this.pnlHeader.TabIndex = 1;
            // 
            // btnExportarExcel
            // 
            this.btnExportarExcel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExportarExcel.BorderRadius = 10;
            this.btnExportarExcel.DisabledState.BorderColor = Color.DarkGray;
            this.btnExportarExcel.DisabledState.CustomBorderColor = Color.DarkGray;
            this.btnExportarExcel.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            this.btnExportarExcel.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            this.btnExportarExcel.FillColor = Color.FromArgb(40, 167, 69);
            this.btnExportarExcel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.btnExportarExcel.ForeColor = Color.White;
            this.btnExportarExcel.Location = new Point(958, 5);
            this.btnExportarExcel.Margin = new Padding(4, 5, 4, 5);
            this.btnExportarExcel.Name = "btnExportarExcel";
            this.btnExportarExcel.Size = new Size(182, 58);
            this.btnExportarExcel.TabIndex = 2;
            this.btnExportarExcel.Text = "Excel";
            // 
            // btnRefrescar
            // 
            this.btnRefrescar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRefrescar.BorderRadius = 10;
            this.btnRefrescar.DisabledState.BorderColor = Color.DarkGray;
            this.btnRefrescar.DisabledState.CustomBorderColor = Color.DarkGray;
            this.btnRefrescar.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            this.btnRefrescar.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            this.btnRefrescar.FillColor = Color.FromArgb(0, 150, 136);
            this.btnRefrescar.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.btnRefrescar.ForeColor = Color.White;
            this.btnRefrescar.Location = new Point(783, 5);
            this.btnRefrescar.Margin = new Padding(4, 5, 4, 5);
            this.btnRefrescar.Name = "btnRefrescar";
            this.btnRefrescar.Size = new Size(167, 58);
            this.btnRefrescar.TabIndex = 1;
            this.btnRefrescar.Text = "Actualizar";
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new Font("Century Gothic", 16.2F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblTitulo.ForeColor = Color.Black;
            this.lblTitulo.Location = new Point(19, 16);
            this.lblTitulo.Margin = new Padding(4, 0, 4, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(394, 34);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Historial de Alertas Enviadas";
            // 
            // pnlCorreoConfigurado
            // 
            this.pnlCorreoConfigurado.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlCorreoConfigurado.BackColor = Color.Transparent;
            this.pnlCorreoConfigurado.BorderColor = Color.FromArgb(0, 150, 136);
            this.pnlCorreoConfigurado.BorderRadius = 10;
            this.pnlCorreoConfigurado.BorderThickness = 4;
            this.pnlCorreoConfigurado.Controls.Add(this.lblCorreoInfo);
            this.pnlCorreoConfigurado.FillColor = Color.FromArgb(51, 51, 76);
            this.pnlCorreoConfigurado.Location = new Point(20, 98);
            this.pnlCorreoConfigurado.Margin = new Padding(4, 5, 4, 5);
            this.pnlCorreoConfigurado.Name = "pnlCorreoConfigurado";
            this.pnlCorreoConfigurado.Size = new Size(1160, 52);
            this.pnlCorreoConfigurado.TabIndex = 2;
            // 
            // lblCorreoInfo
            // 
            this.lblCorreoInfo.AutoSize = true;
            this.lblCorreoInfo.Font = new Font("Century Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblCorreoInfo.ForeColor = Color.White;
            this.lblCorreoInfo.Location = new Point(21, 17);
            this.lblCorreoInfo.Margin = new Padding(4, 0, 4, 0);
            this.lblCorreoInfo.Name = "lblCorreoInfo";
            this.lblCorreoInfo.Size = new Size(360, 23);
            this.lblCorreoInfo.TabIndex = 0;
            this.lblCorreoInfo.Text = "📧 Correo configurado: Cargando...";
            // 
            // txtBuscar
            // 
            this.txtBuscar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtBuscar.BorderRadius = 10;
            this.txtBuscar.Cursor = Cursors.IBeam;
            this.txtBuscar.DefaultText = "";
            this.txtBuscar.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            this.txtBuscar.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            this.txtBuscar.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            this.txtBuscar.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            this.txtBuscar.FocusedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.txtBuscar.Font = new Font("Segoe UI", 9F);
            this.txtBuscar.HoverState.BorderColor = Color.FromArgb(0, 150, 136);
            this.txtBuscar.Location = new Point(853, 160);
            this.txtBuscar.Margin = new Padding(4, 5, 4, 5);
            this.txtBuscar.Name = "txtBuscar";
            this.txtBuscar.PlaceholderText = "🔍 Buscar en correos o asunto...";
            this.txtBuscar.SelectedText = "";
            this.txtBuscar.Size = new Size(327, 40);
            this.txtBuscar.TabIndex = 3;
            // 
            // cmbFiltroEstado
            // 
            this.cmbFiltroEstado.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFiltroEstado.BackColor = Color.Transparent;
            this.cmbFiltroEstado.BorderRadius = 10;
            this.cmbFiltroEstado.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbFiltroEstado.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFiltroEstado.FocusedColor = Color.FromArgb(0, 150, 136);
            this.cmbFiltroEstado.FocusedState.BorderColor = Color.FromArgb(0, 150, 136);
            this.cmbFiltroEstado.Font = new Font("Segoe UI", 9F);
            this.cmbFiltroEstado.ForeColor = Color.FromArgb(68, 88, 112);
            this.cmbFiltroEstado.ItemHeight = 30;
            this.cmbFiltroEstado.Items.AddRange(new object[] {
            "Todos los estados",
            "✅ Éxito",
            "❌ Error"});
            this.cmbFiltroEstado.Location = new Point(633, 160);
            this.cmbFiltroEstado.Margin = new Padding(4, 5, 4, 5);
            this.cmbFiltroEstado.Name = "cmbFiltroEstado";
            this.cmbFiltroEstado.Size = new Size(195, 36);
            this.cmbFiltroEstado.TabIndex = 4;
            // 
            // dtpDesde
            // 
            this.dtpDesde.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dtpDesde.BorderRadius = 10;
            this.dtpDesde.Checked = true;
            this.dtpDesde.FillColor = Color.White;
            this.dtpDesde.Font = new Font("Segoe UI", 9F);
            this.dtpDesde.Format = DateTimePickerFormat.Short;
            this.dtpDesde.Location = new Point(276, 160);
            this.dtpDesde.Margin = new Padding(4, 5, 4, 5);
            this.dtpDesde.MaxDate = new DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.dtpDesde.MinDate = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpDesde.Name = "dtpDesde";
            this.dtpDesde.Size = new Size(171, 40);
            this.dtpDesde.TabIndex = 5;
            this.dtpDesde.Value = new DateTime(2024, 1, 1, 0, 0, 0, 0);
            // 
            // dtpHasta
            // 
            this.dtpHasta.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dtpHasta.BorderRadius = 10;
            this.dtpHasta.Checked = true;
            this.dtpHasta.FillColor = Color.White;
            this.dtpHasta.Font = new Font("Segoe UI", 9F);
            this.dtpHasta.Format = DateTimePickerFormat.Short;
            this.dtpHasta.Location = new Point(455, 160);
            this.dtpHasta.Margin = new Padding(4, 5, 4, 5);
            this.dtpHasta.MaxDate = new DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.dtpHasta.MinDate = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpHasta.Name = "dtpHasta";
            this.dtpHasta.Size = new Size(170, 40);
            this.dtpHasta.TabIndex = 6;
            this.dtpHasta.Value = new DateTime(2025, 11, 10, 15, 44, 36, 503);
            // 
            // lblFiltros
            // 
            this.lblFiltros.AutoSize = true;
            this.lblFiltros.Font = new Font("Century Gothic", 10.2F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblFiltros.ForeColor = Color.Black;
            this.lblFiltros.Location = new Point(25, 170);
            this.lblFiltros.Margin = new Padding(4, 0, 4, 0);
            this.lblFiltros.Name = "lblFiltros";
            this.lblFiltros.Size = new Size(290, 19);
            this.lblFiltros.TabIndex = 7;
            this.lblFiltros.Text = "Filtros: Fecha | Estado | Búsqueda";
            // 
            // Historial
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.lblFiltros);
            this.Controls.Add(this.dtpHasta);
            this.Controls.Add(this.dtpDesde);
            this.Controls.Add(this.cmbFiltroEstado);
            this.Controls.Add(this.txtBuscar);
            this.Controls.Add(this.pnlCorreoConfigurado);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.dgvHistorial);
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "Historial";
            this.Size = new Size(1200, 670);
            this.Load += new EventHandler(this.Historial_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistorial)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlCorreoConfigurado.ResumeLayout(false);
            this.pnlCorreoConfigurado.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Guna.UI2.WinForms.Guna2DataGridView dgvHistorial;
        private Guna.UI2.WinForms.Guna2Panel pnlHeader;
        private Label lblTitulo;
        private Guna2Button btnRefrescar;
        private Guna2Button btnExportarExcel;
        private Guna2Panel pnlCorreoConfigurado;
        private Label lblCorreoInfo;
        private Guna.UI2.WinForms.Guna2TextBox txtBuscar;
        private Guna.UI2.WinForms.Guna2ComboBox cmbFiltroEstado;
        private Guna.UI2.WinForms.Guna2DateTimePicker dtpDesde;
        private Guna.UI2.WinForms.Guna2DateTimePicker dtpHasta;
        private Label lblFiltros;
    }
}
