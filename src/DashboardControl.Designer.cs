namespace MeltaTor
{
    partial class DashboardControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();

            // Layouts principales
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.tblAlertas = new System.Windows.Forms.TableLayoutPanel();
            this.lblAlertaRoja = new System.Windows.Forms.Label();
            this.lblAlertaAmarilla = new System.Windows.Forms.Label();
            this.lblAlertaVerde = new System.Windows.Forms.Label();
            this.lblAlertaAzul = new System.Windows.Forms.Label();
            this.tblTopCharts = new System.Windows.Forms.TableLayoutPanel();
            this.chartEntradas = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartSalidas = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tblBottomCharts = new System.Windows.Forms.TableLayoutPanel();
            this.chartSemaforo = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tblRightBottom = new System.Windows.Forms.TableLayoutPanel();
            this.chartTopProductos = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.pnlDgvStockbajo = new System.Windows.Forms.Panel();
            this.dgvStockBajo = new System.Windows.Forms.DataGridView();

            // Inicializar
            this.tblMain.SuspendLayout();
            this.tblAlertas.SuspendLayout();
            this.tblTopCharts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartEntradas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSalidas)).BeginInit();
            this.tblBottomCharts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSemaforo)).BeginInit();
            this.tblRightBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTopProductos)).BeginInit();
            this.pnlDgvStockbajo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStockBajo)).BeginInit();
            this.SuspendLayout();

            // UserControl
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblMain);
            this.Name = "DashboardControl";
            this.Size = new System.Drawing.Size(1500, 900);

            // tblMain: filas %
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.RowCount = 3;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Name = "tblMain";
            this.tblMain.Size = new System.Drawing.Size(1500, 900);
            this.tblMain.TabIndex = 0;
            this.tblMain.Controls.Add(this.tblAlertas, 0, 0);
            this.tblMain.Controls.Add(this.tblTopCharts, 0, 1);
            this.tblMain.Controls.Add(this.tblBottomCharts, 0, 2);
            this.tblMain.Padding = new System.Windows.Forms.Padding(10);

            // tblAlertas (4 columnas: cada etiqueta 25% del ancho)
            this.tblAlertas.ColumnCount = 4;
            this.tblAlertas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblAlertas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblAlertas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblAlertas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblAlertas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblAlertas.Location = new System.Drawing.Point(13, 13);
            this.tblAlertas.Name = "tblAlertas";
            this.tblAlertas.RowCount = 1;
            this.tblAlertas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblAlertas.Size = new System.Drawing.Size(1474, 104);
            this.tblAlertas.TabIndex = 0;

            // lblAlertaRoja (25%)
            this.lblAlertaRoja.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertaRoja.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblAlertaRoja.ForeColor = System.Drawing.Color.White;
            this.lblAlertaRoja.BackColor = System.Drawing.Color.FromArgb(220, 53, 69);
            this.lblAlertaRoja.Text = "Lotes Alerta Roja: 0";
            this.lblAlertaRoja.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAlertaRoja.Margin = new System.Windows.Forms.Padding(5);

            // lblAlertaAmarilla (25%)
            this.lblAlertaAmarilla.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertaAmarilla.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblAlertaAmarilla.ForeColor = System.Drawing.Color.Black;
            this.lblAlertaAmarilla.BackColor = System.Drawing.Color.Gold;
            this.lblAlertaAmarilla.Text = "Lotes Alerta Amarilla: 0";
            this.lblAlertaAmarilla.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAlertaAmarilla.Margin = new System.Windows.Forms.Padding(5);

            // lblAlertaVerde (25%)
            this.lblAlertaVerde.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertaVerde.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblAlertaVerde.ForeColor = System.Drawing.Color.White;
            this.lblAlertaVerde.BackColor = System.Drawing.Color.SeaGreen;
            this.lblAlertaVerde.Text = "Lotes Alerta Verde: 0";
            this.lblAlertaVerde.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAlertaVerde.Margin = new System.Windows.Forms.Padding(5);

            // lblAlertaAzul (25%)
            this.lblAlertaAzul.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAlertaAzul.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblAlertaAzul.ForeColor = System.Drawing.Color.White;
            this.lblAlertaAzul.BackColor = System.Drawing.Color.SteelBlue;
            this.lblAlertaAzul.Text = "Lotes Alerta Azul: 0";
            this.lblAlertaAzul.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAlertaAzul.Margin = new System.Windows.Forms.Padding(5);

            // Añadir al tblAlertas con posiciones explícitas
            this.tblAlertas.Controls.Add(this.lblAlertaRoja, 0, 0);
            this.tblAlertas.Controls.Add(this.lblAlertaAmarilla, 1, 0);
            this.tblAlertas.Controls.Add(this.lblAlertaVerde, 2, 0);
            this.tblAlertas.Controls.Add(this.lblAlertaAzul, 3, 0);

            // tblTopCharts (50% columnas, 50% fila)
            this.tblTopCharts.ColumnCount = 2;
            this.tblTopCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblTopCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblTopCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblTopCharts.Location = new System.Drawing.Point(13, 123);
            this.tblTopCharts.Name = "tblTopCharts";
            this.tblTopCharts.RowCount = 1;
            this.tblTopCharts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblTopCharts.Size = new System.Drawing.Size(1474, 381);
            this.tblTopCharts.TabIndex = 1;
            this.tblTopCharts.Controls.Add(this.chartEntradas, 0, 0);
            this.tblTopCharts.Controls.Add(this.chartSalidas, 1, 0);

            // chartEntradas
            chartArea1.Name = "ChartArea1";
            this.chartEntradas.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chartEntradas.Legends.Add(legend1);
            this.chartEntradas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartEntradas.Location = new System.Drawing.Point(3, 3);
            this.chartEntradas.Name = "chartEntradas";
            this.chartEntradas.Size = new System.Drawing.Size(731, 375);
            this.chartEntradas.TabIndex = 0;
            this.chartEntradas.Text = "chartEntradas";

            // chartSalidas
            chartArea2.Name = "ChartArea1";
            this.chartSalidas.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.chartSalidas.Legends.Add(legend2);
            this.chartSalidas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartSalidas.Location = new System.Drawing.Point(740, 3);
            this.chartSalidas.Name = "chartSalidas";
            this.chartSalidas.Size = new System.Drawing.Size(731, 375);
            this.chartSalidas.TabIndex = 1;
            this.chartSalidas.Text = "chartSalidas";

            // tblBottomCharts (40/60 columnas)
            this.tblBottomCharts.ColumnCount = 2;
            this.tblBottomCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tblBottomCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tblBottomCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblBottomCharts.Location = new System.Drawing.Point(13, 510);
            this.tblBottomCharts.Name = "tblBottomCharts";
            this.tblBottomCharts.RowCount = 1;
            this.tblBottomCharts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblBottomCharts.Size = new System.Drawing.Size(1474, 377);
            this.tblBottomCharts.TabIndex = 2;
            this.tblBottomCharts.Controls.Add(this.chartSemaforo, 0, 0);
            this.tblBottomCharts.Controls.Add(this.tblRightBottom, 1, 0);

            // chartSemaforo
            this.chartSemaforo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartSemaforo.Location = new System.Drawing.Point(3, 3);
            this.chartSemaforo.Name = "chartSemaforo";
            this.chartSemaforo.Size = new System.Drawing.Size(583, 371);
            this.chartSemaforo.TabIndex = 0;
            this.chartSemaforo.Text = "chartSemaforo";

            // tblRightBottom (1 columna, 2 filas con 55% chart, 45% grid)
            this.tblRightBottom.ColumnCount = 1;
            this.tblRightBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblRightBottom.RowCount = 2;
            this.tblRightBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tblRightBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tblRightBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblRightBottom.Location = new System.Drawing.Point(592, 3);
            this.tblRightBottom.Name = "tblRightBottom";
            this.tblRightBottom.Size = new System.Drawing.Size(879, 371);
            this.tblRightBottom.TabIndex = 1;
            this.tblRightBottom.Controls.Add(this.chartTopProductos, 0, 0);
            this.tblRightBottom.Controls.Add(this.pnlDgvStockbajo, 0, 1);

            // chartTopProductos
            this.chartTopProductos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartTopProductos.Location = new System.Drawing.Point(3, 3);
            this.chartTopProductos.Name = "chartTopProductos";
            this.chartTopProductos.Size = new System.Drawing.Size(873, 198);
            this.chartTopProductos.TabIndex = 0;
            this.chartTopProductos.Text = "chartTopProductos";

            // pnlDgvStockbajo: Dock Fill para rellenar su celda (tblRightBottom asigna 45% a la fila 2)
            this.pnlDgvStockbajo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDgvStockbajo.Location = new System.Drawing.Point(3, 207);
            this.pnlDgvStockbajo.Name = "pnlDgvStockbajo";
            this.pnlDgvStockbajo.Padding = new System.Windows.Forms.Padding(5);
            this.pnlDgvStockbajo.Size = new System.Drawing.Size(873, 161);
            this.pnlDgvStockbajo.TabIndex = 1;
            this.pnlDgvStockbajo.Controls.Add(this.dgvStockBajo);

            // dgvStockBajo: Dock Fill dentro del panel
            this.dgvStockBajo.AllowUserToAddRows = false;
            this.dgvStockBajo.AllowUserToDeleteRows = false;
            this.dgvStockBajo.AllowUserToResizeRows = false;
            this.dgvStockBajo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvStockBajo.BackgroundColor = System.Drawing.Color.White;
            this.dgvStockBajo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvStockBajo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStockBajo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStockBajo.Location = new System.Drawing.Point(5, 5);
            this.dgvStockBajo.MultiSelect = false;
            this.dgvStockBajo.Name = "dgvStockBajo";
            this.dgvStockBajo.ReadOnly = true;
            this.dgvStockBajo.RowHeadersVisible = false;
            this.dgvStockBajo.RowTemplate.Height = 28;
            this.dgvStockBajo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvStockBajo.TabIndex = 0;

            this.tblMain.ResumeLayout(false);
            this.tblAlertas.ResumeLayout(false);
            this.tblTopCharts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartEntradas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSalidas)).EndInit();
            this.tblBottomCharts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartSemaforo)).EndInit();
            this.tblRightBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartTopProductos)).EndInit();
            this.pnlDgvStockbajo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStockBajo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
