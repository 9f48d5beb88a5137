namespace MeltaTor
{
    partial class RegistrarEntradas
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
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlIziquierda = new Guna.UI2.WinForms.Guna2Panel();
            this.panelContenedor = new System.Windows.Forms.Panel();
            this.lblImagenTitulo = new System.Windows.Forms.Label();
            this.pnlBotones = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRegistroManual = new System.Windows.Forms.Button();
            this.btnImportarExcel = new System.Windows.Forms.Button();
            this.btnGenerarCodigoBarras = new System.Windows.Forms.Button();
            this.pnlDerecha = new System.Windows.Forms.Panel();
            this.pnlDGV = new System.Windows.Forms.Panel();
            this.dgvEntradas = new System.Windows.Forms.DataGridView();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.tblTop = new System.Windows.Forms.TableLayoutPanel();
            this.cboFiltro = new Guna.UI2.WinForms.Guna2ComboBox();
            this.panelBuscador = new System.Windows.Forms.Panel();
            this.tblMain.SuspendLayout();
            this.pnlIziquierda.SuspendLayout();
            this.pnlBotones.SuspendLayout();
            this.pnlDerecha.SuspendLayout();
            this.pnlDGV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntradas)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.tblTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblMain
            // 
            this.tblMain.BackColor = System.Drawing.Color.White;
            this.tblMain.ColumnCount = 2;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 450F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.pnlIziquierda, 0, 0);
            this.tblMain.Controls.Add(this.pnlDerecha, 1, 0);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblMain.Size = new System.Drawing.Size(1500, 900);
            this.tblMain.TabIndex = 0;
            // 
            // pnlIziquierda
            // 
            this.pnlIziquierda.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            this.pnlIziquierda.BorderRadius = 15;
            this.pnlIziquierda.BorderThickness = 3;
            this.pnlIziquierda.Controls.Add(this.panelContenedor);
            this.pnlIziquierda.Controls.Add(this.lblImagenTitulo);
            this.pnlIziquierda.Controls.Add(this.pnlBotones);
            this.pnlIziquierda.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIziquierda.Location = new System.Drawing.Point(3, 3);
            this.pnlIziquierda.Name = "pnlIziquierda";
            this.pnlIziquierda.Padding = new System.Windows.Forms.Padding(15);
            this.pnlIziquierda.Size = new System.Drawing.Size(444, 894);
            this.pnlIziquierda.TabIndex = 0;
            // 
            // panelContenedor
            // 
            this.panelContenedor.BackColor = System.Drawing.Color.White;
            this.panelContenedor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContenedor.Location = new System.Drawing.Point(15, 290);
            this.panelContenedor.Name = "panelContenedor";
            this.panelContenedor.Size = new System.Drawing.Size(414, 589);
            this.panelContenedor.TabIndex = 0;
            this.panelContenedor.Paint += new System.Windows.Forms.PaintEventHandler(this.panelContenedor_Paint);
            // 
            // lblImagenTitulo
            // 
            this.lblImagenTitulo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblImagenTitulo.Font = new System.Drawing.Font("Century Gothic", 14F, System.Drawing.FontStyle.Bold);
            this.lblImagenTitulo.ForeColor = System.Drawing.Color.Black;
            this.lblImagenTitulo.Location = new System.Drawing.Point(15, 245);
            this.lblImagenTitulo.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.lblImagenTitulo.Name = "lblImagenTitulo";
            this.lblImagenTitulo.Size = new System.Drawing.Size(414, 45);
            this.lblImagenTitulo.TabIndex = 1;
            this.lblImagenTitulo.Text = "Imagen del Producto";
            this.lblImagenTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlBotones
            // 
            this.pnlBotones.AutoScroll = true;
            this.pnlBotones.BackColor = System.Drawing.Color.White;
            this.pnlBotones.Controls.Add(this.btnRegistroManual);
            this.pnlBotones.Controls.Add(this.btnImportarExcel);
            this.pnlBotones.Controls.Add(this.btnGenerarCodigoBarras);
            this.pnlBotones.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBotones.Location = new System.Drawing.Point(15, 15);
            this.pnlBotones.Name = "pnlBotones";
            this.pnlBotones.Padding = new System.Windows.Forms.Padding(10);
            this.pnlBotones.Size = new System.Drawing.Size(414, 230);
            this.pnlBotones.TabIndex = 2;
            // 
            // btnRegistroManual
            // 
            this.btnRegistroManual.BackColor = System.Drawing.Color.White;
            this.btnRegistroManual.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRegistroManual.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnRegistroManual.Location = new System.Drawing.Point(20, 20);
            this.btnRegistroManual.Margin = new System.Windows.Forms.Padding(10);
            this.btnRegistroManual.Name = "btnRegistroManual";
            this.btnRegistroManual.Size = new System.Drawing.Size(105, 160);
            this.btnRegistroManual.TabIndex = 0;
            this.btnRegistroManual.Text = "Registro manual";
            this.btnRegistroManual.UseVisualStyleBackColor = false;
            // 
            // btnImportarExcel
            // 
            this.btnImportarExcel.BackColor = System.Drawing.Color.White;
            this.btnImportarExcel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnImportarExcel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnImportarExcel.Location = new System.Drawing.Point(145, 20);
            this.btnImportarExcel.Margin = new System.Windows.Forms.Padding(10);
            this.btnImportarExcel.Name = "btnImportarExcel";
            this.btnImportarExcel.Size = new System.Drawing.Size(108, 160);
            this.btnImportarExcel.TabIndex = 1;
            this.btnImportarExcel.Text = "Importar Excel";
            this.btnImportarExcel.UseVisualStyleBackColor = false;
            // 
            // btnGenerarCodigoBarras
            // 
            this.btnGenerarCodigoBarras.BackColor = System.Drawing.Color.White;
            this.btnGenerarCodigoBarras.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnGenerarCodigoBarras.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnGenerarCodigoBarras.Location = new System.Drawing.Point(273, 20);
            this.btnGenerarCodigoBarras.Margin = new System.Windows.Forms.Padding(10);
            this.btnGenerarCodigoBarras.Name = "btnGenerarCodigoBarras";
            this.btnGenerarCodigoBarras.Size = new System.Drawing.Size(110, 160);
            this.btnGenerarCodigoBarras.TabIndex = 2;
            this.btnGenerarCodigoBarras.Text = "Generar códigos";
            this.btnGenerarCodigoBarras.UseVisualStyleBackColor = false;
            // 
            // pnlDerecha
            // 
            this.pnlDerecha.BackColor = System.Drawing.Color.White;
            this.pnlDerecha.Controls.Add(this.pnlDGV);
            this.pnlDerecha.Controls.Add(this.pnlTop);
            this.pnlDerecha.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDerecha.Location = new System.Drawing.Point(453, 3);
            this.pnlDerecha.Name = "pnlDerecha";
            this.pnlDerecha.Padding = new System.Windows.Forms.Padding(10);
            this.pnlDerecha.Size = new System.Drawing.Size(1044, 894);
            this.pnlDerecha.TabIndex = 1;
            // 
            // pnlDGV
            // 
            this.pnlDGV.BackColor = System.Drawing.Color.White;
            this.pnlDGV.Controls.Add(this.dgvEntradas);
            this.pnlDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDGV.Location = new System.Drawing.Point(10, 80);
            this.pnlDGV.Name = "pnlDGV";
            this.pnlDGV.Size = new System.Drawing.Size(1024, 804);
            this.pnlDGV.TabIndex = 0;
            // 
            // dgvEntradas
            // 
            this.dgvEntradas.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvEntradas.ColumnHeadersHeight = 29;
            this.dgvEntradas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEntradas.Location = new System.Drawing.Point(0, 0);
            this.dgvEntradas.Name = "dgvEntradas";
            this.dgvEntradas.ReadOnly = true;
            this.dgvEntradas.RowHeadersVisible = false;
            this.dgvEntradas.RowHeadersWidth = 51;
            this.dgvEntradas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEntradas.Size = new System.Drawing.Size(1024, 804);
            this.dgvEntradas.TabIndex = 0;
            this.dgvEntradas.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvEntradas_CellClick);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.tblTop);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(10, 10);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1024, 70);
            this.pnlTop.TabIndex = 1;
            // 
            // tblTop
            // 
            this.tblTop.ColumnCount = 2;
            this.tblTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tblTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblTop.Controls.Add(this.cboFiltro, 0, 0);
            this.tblTop.Controls.Add(this.panelBuscador, 1, 0);
            this.tblTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblTop.Location = new System.Drawing.Point(0, 0);
            this.tblTop.Name = "tblTop";
            this.tblTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblTop.Size = new System.Drawing.Size(1024, 70);
            this.tblTop.TabIndex = 0;
            // 
            // cboFiltro
            // 
            this.cboFiltro.BackColor = System.Drawing.Color.Transparent;
            this.cboFiltro.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            this.cboFiltro.BorderRadius = 8;
            this.cboFiltro.BorderThickness = 2;
            this.cboFiltro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboFiltro.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboFiltro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFiltro.FocusedColor = System.Drawing.Color.Empty;
            this.cboFiltro.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.cboFiltro.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            this.cboFiltro.ItemHeight = 30;
            this.cboFiltro.Location = new System.Drawing.Point(3, 3);
            this.cboFiltro.Name = "cboFiltro";
            this.cboFiltro.Size = new System.Drawing.Size(174, 36);
            this.cboFiltro.TabIndex = 0;
            // 
            // panelBuscador
            // 
            this.panelBuscador.BackColor = System.Drawing.Color.Transparent;
            this.panelBuscador.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBuscador.Location = new System.Drawing.Point(183, 3);
            this.panelBuscador.Name = "panelBuscador";
            this.panelBuscador.Size = new System.Drawing.Size(838, 64);
            this.panelBuscador.TabIndex = 1;
            // 
            // RegistrarEntradas
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblMain);
            this.Name = "RegistrarEntradas";
            this.Size = new System.Drawing.Size(1500, 900);
            this.tblMain.ResumeLayout(false);
            this.pnlIziquierda.ResumeLayout(false);
            this.pnlBotones.ResumeLayout(false);
            this.pnlDerecha.ResumeLayout(false);
            this.pnlDGV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntradas)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.tblTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tblMain;
        private Guna.UI2.WinForms.Guna2Panel pnlIziquierda;
        private System.Windows.Forms.FlowLayoutPanel pnlBotones;
        private System.Windows.Forms.Button btnRegistroManual;
        private System.Windows.Forms.Button btnImportarExcel;
        private System.Windows.Forms.Button btnGenerarCodigoBarras;
        private System.Windows.Forms.Label lblImagenTitulo;
        private System.Windows.Forms.Panel panelContenedor;
        private System.Windows.Forms.Panel pnlDerecha;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.TableLayoutPanel tblTop;
        private System.Windows.Forms.Panel panelBuscador;
        private Guna.UI2.WinForms.Guna2ComboBox cboFiltro;
        private System.Windows.Forms.Panel pnlDGV;
        private System.Windows.Forms.DataGridView dgvEntradas;
    }
}
