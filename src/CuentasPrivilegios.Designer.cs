using MeltaTor.Properties;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace MeltaTor
{
    public partial class CuentasPrivilegios : BaseForm
    {
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            guna2TabControl1 = new Guna.UI2.WinForms.Guna2TabControl();
            tabPage1 = new TabPage();
            btnMostrarPassword = new Guna.UI2.WinForms.Guna2Button();
            dgvUsuarios = new Guna.UI2.WinForms.Guna2DataGridView();
            txtBuscarUsuarios = new Guna.UI2.WinForms.Guna2TextBox();
            lblTituloUsuarios = new Label();
            tabPage2 = new TabPage();
            pnlPrivilegios = new Guna.UI2.WinForms.Guna2Panel();
            chkCrearRespaldos = new CheckBox();
            chkVerHistorial = new CheckBox();
            chkGenerarCodigo = new CheckBox();
            lblSeccionGenerales = new Label();
            chkGestionUsuarios = new CheckBox();
            chkGenerarReportes = new CheckBox();
            chkEnviarAlertas = new CheckBox();
            lblSeccionSalidas = new Label();
            chkEliminarSalidas = new CheckBox();
            chkEditarSalidas = new CheckBox();
            chkCrearSalidas = new CheckBox();
            chkVerSalidas = new CheckBox();
            lblSeccionEntradas = new Label();
            chkEliminarEntradas = new CheckBox();
            chkEditarEntradas = new CheckBox();
            chkCrearEntradas = new CheckBox();
            chkVerEntradas = new CheckBox();
            lblSeccionProductos = new Label();
            chkEliminarProductos = new CheckBox();
            chkEditarProductos = new CheckBox();
            chkAgregarProductos = new CheckBox();
            chkVerProductos = new CheckBox();
            lblTituloPrivilegios = new Label();
            pnlCrearUsuario = new Guna.UI2.WinForms.Guna2Panel();
            cmbAlmacen = new Guna.UI2.WinForms.Guna2ComboBox();
            btnCrearUsuario = new Guna.UI2.WinForms.Guna2Button();
            cmbRol = new Guna.UI2.WinForms.Guna2ComboBox();
            txtPassword = new Guna.UI2.WinForms.Guna2TextBox();
            txtUsuario = new Guna.UI2.WinForms.Guna2TextBox();
            txtNombre = new Guna.UI2.WinForms.Guna2TextBox();
            lblTituloCrear = new Label();
            tabPage3 = new TabPage();
            pnlPrivilegiosEditar = new Guna.UI2.WinForms.Guna2Panel();
            chkCrearRespaldosEditar = new CheckBox();
            chkVerHistorialEditar = new CheckBox();
            chkGenerarCodigoEditar = new CheckBox();
            label2 = new Label();
            chkGestionUsuariosEditar = new CheckBox();
            chkGenerarReportesEditar = new CheckBox();
            chkEnviarAlertasEditar = new CheckBox();
            label3 = new Label();
            chkEliminarSalidasEditar = new CheckBox();
            chkEditarSalidasEditar = new CheckBox();
            chkCrearSalidasEditar = new CheckBox();
            chkVerSalidasEditar = new CheckBox();
            label4 = new Label();
            chkEliminarEntradasEditar = new CheckBox();
            chkEditarEntradasEditar = new CheckBox();
            chkCrearEntradasEditar = new CheckBox();
            chkVerEntradasEditar = new CheckBox();
            label5 = new Label();
            chkEliminarProductosEditar = new CheckBox();
            chkEditarProductosEditar = new CheckBox();
            chkAgregarProductosEditar = new CheckBox();
            chkVerProductosEditar = new CheckBox();
            lblTituloPrivilegiosEditar = new Label();
            pnlEditarUsuario = new Guna.UI2.WinForms.Guna2Panel();
            cmbAlmacenEditar = new Guna.UI2.WinForms.Guna2ComboBox();
            btnActualizarUsuario = new Guna.UI2.WinForms.Guna2Button();
            cmbRolEditar = new Guna.UI2.WinForms.Guna2ComboBox();
            txtPasswordEditar = new Guna.UI2.WinForms.Guna2TextBox();
            txtUsuarioEditar = new Guna.UI2.WinForms.Guna2TextBox();
            txtNombreEditar = new Guna.UI2.WinForms.Guna2TextBox();
            cmbUsuariosEditar = new Guna.UI2.WinForms.Guna2ComboBox();
            lblTituloEditar = new Label();
            panel1 = new Panel();
            label1 = new Label();
            guna2PictureBox2 = new Guna.UI2.WinForms.Guna2PictureBox();
            guna2PictureBox1 = new Guna.UI2.WinForms.Guna2PictureBox();
            btnMostrarPasswordEditar = new Guna.UI2.WinForms.Guna2Button();
            btnMostrarPasswordCrear = new Guna.UI2.WinForms.Guna2Button();
            guna2TabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvUsuarios).BeginInit();
            tabPage2.SuspendLayout();
            pnlPrivilegios.SuspendLayout();
            pnlCrearUsuario.SuspendLayout();
            tabPage3.SuspendLayout();
            pnlPrivilegiosEditar.SuspendLayout();
            pnlEditarUsuario.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)guna2PictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)guna2PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // guna2TabControl1
            // 
            guna2TabControl1.Alignment = TabAlignment.Left;
            guna2TabControl1.Controls.Add(tabPage1);
            guna2TabControl1.Controls.Add(tabPage2);
            guna2TabControl1.Controls.Add(tabPage3);
            guna2TabControl1.ItemSize = new System.Drawing.Size(180, 40);
            guna2TabControl1.Location = new System.Drawing.Point(-3, 49);
            guna2TabControl1.Name = "guna2TabControl1";
            guna2TabControl1.SelectedIndex = 0;
            guna2TabControl1.Size = new System.Drawing.Size(1426, 670);
            guna2TabControl1.TabButtonHoverState.BorderColor = System.Drawing.Color.Empty;
            guna2TabControl1.TabButtonHoverState.FillColor = System.Drawing.Color.FromArgb(40, 52, 70);
            guna2TabControl1.TabButtonHoverState.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            guna2TabControl1.TabButtonHoverState.ForeColor = System.Drawing.Color.White;
            guna2TabControl1.TabButtonHoverState.InnerColor = System.Drawing.Color.FromArgb(40, 52, 70);
            guna2TabControl1.TabButtonIdleState.BorderColor = System.Drawing.Color.Empty;
            guna2TabControl1.TabButtonIdleState.FillColor = System.Drawing.Color.FromArgb(33, 42, 57);
            guna2TabControl1.TabButtonIdleState.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            guna2TabControl1.TabButtonIdleState.ForeColor = System.Drawing.Color.FromArgb(156, 160, 167);
            guna2TabControl1.TabButtonIdleState.InnerColor = System.Drawing.Color.FromArgb(33, 42, 57);
            guna2TabControl1.TabButtonSelectedState.BorderColor = System.Drawing.Color.Empty;
            guna2TabControl1.TabButtonSelectedState.FillColor = System.Drawing.Color.FromArgb(29, 37, 49);
            guna2TabControl1.TabButtonSelectedState.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            guna2TabControl1.TabButtonSelectedState.ForeColor = System.Drawing.Color.White;
            guna2TabControl1.TabButtonSelectedState.InnerColor = System.Drawing.Color.FromArgb(76, 132, 255);
            guna2TabControl1.TabButtonSize = new System.Drawing.Size(180, 40);
            guna2TabControl1.TabIndex = 0;
            guna2TabControl1.TabMenuBackColor = System.Drawing.Color.FromArgb(51, 51, 76);
            guna2TabControl1.SelectedIndexChanged += guna2TabControl1_SelectedIndexChanged;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(btnMostrarPassword);
            tabPage1.Controls.Add(dgvUsuarios);
            tabPage1.Controls.Add(txtBuscarUsuarios);
            tabPage1.Controls.Add(lblTituloUsuarios);
            tabPage1.Location = new System.Drawing.Point(184, 4);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new System.Drawing.Size(1238, 662);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Usuarios";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnMostrarPassword
            // 
            btnMostrarPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnMostrarPassword.BorderRadius = 10;
            btnMostrarPassword.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            btnMostrarPassword.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            btnMostrarPassword.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            btnMostrarPassword.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            btnMostrarPassword.FillColor = System.Drawing.Color.FromArgb(0, 150, 136);
            btnMostrarPassword.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            btnMostrarPassword.ForeColor = System.Drawing.Color.White;
            btnMostrarPassword.Location = new System.Drawing.Point(1030, 20);
            btnMostrarPassword.Margin = new Padding(4, 5, 4, 5);
            btnMostrarPassword.Name = "btnMostrarPassword";
            btnMostrarPassword.Size = new System.Drawing.Size(130, 40);
            btnMostrarPassword.TabIndex = 3;
            btnMostrarPassword.Text = "👁️ Mostrar";
            btnMostrarPassword.Click += btnMostrarPassword_Click;
            // 
            // dgvUsuarios
            // 
            dgvUsuarios.AllowUserToAddRows = false;
            dgvUsuarios.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dgvUsuarios.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dgvUsuarios.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            dgvUsuarios.ColumnHeadersHeight = 40;
            dgvUsuarios.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(0, 150, 136);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvUsuarios.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(231, 229, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvUsuarios.DefaultCellStyle = dataGridViewCellStyle3;
            dgvUsuarios.GridColor = System.Drawing.Color.FromArgb(231, 229, 255);
            dgvUsuarios.Location = new System.Drawing.Point(19, 70);
            dgvUsuarios.Margin = new Padding(4, 5, 4, 5);
            dgvUsuarios.Name = "dgvUsuarios";
            dgvUsuarios.ReadOnly = true;
            dgvUsuarios.RowHeadersVisible = false;
            dgvUsuarios.RowHeadersWidth = 51;
            dgvUsuarios.RowTemplate.Height = 35;
            dgvUsuarios.Size = new System.Drawing.Size(1212, 578);
            dgvUsuarios.TabIndex = 0;
            dgvUsuarios.ThemeStyle.AlternatingRowsStyle.BackColor = System.Drawing.Color.White;
            dgvUsuarios.ThemeStyle.AlternatingRowsStyle.Font = null;
            dgvUsuarios.ThemeStyle.AlternatingRowsStyle.ForeColor = System.Drawing.Color.Empty;
            dgvUsuarios.ThemeStyle.AlternatingRowsStyle.SelectionBackColor = System.Drawing.Color.Empty;
            dgvUsuarios.ThemeStyle.AlternatingRowsStyle.SelectionForeColor = System.Drawing.Color.Empty;
            dgvUsuarios.ThemeStyle.BackColor = System.Drawing.Color.White;
            dgvUsuarios.ThemeStyle.GridColor = System.Drawing.Color.FromArgb(231, 229, 255);
            dgvUsuarios.ThemeStyle.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(0, 150, 136);
            dgvUsuarios.ThemeStyle.HeaderStyle.BorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dgvUsuarios.ThemeStyle.HeaderStyle.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold);
            dgvUsuarios.ThemeStyle.HeaderStyle.ForeColor = System.Drawing.Color.White;
            dgvUsuarios.ThemeStyle.HeaderStyle.HeaightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgvUsuarios.ThemeStyle.HeaderStyle.Height = 40;
            dgvUsuarios.ThemeStyle.ReadOnly = true;
            dgvUsuarios.ThemeStyle.RowsStyle.BackColor = System.Drawing.Color.White;
            dgvUsuarios.ThemeStyle.RowsStyle.BorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dgvUsuarios.ThemeStyle.RowsStyle.Font = new System.Drawing.Font("Segoe UI", 9F);
            dgvUsuarios.ThemeStyle.RowsStyle.ForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            dgvUsuarios.ThemeStyle.RowsStyle.Height = 35;
            dgvUsuarios.ThemeStyle.RowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(231, 229, 255);
            dgvUsuarios.ThemeStyle.RowsStyle.SelectionForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            // 
            // txtBuscarUsuarios
            // 
            txtBuscarUsuarios.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            txtBuscarUsuarios.BorderRadius = 10;
            txtBuscarUsuarios.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtBuscarUsuarios.DefaultText = "";
            txtBuscarUsuarios.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            txtBuscarUsuarios.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            txtBuscarUsuarios.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtBuscarUsuarios.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtBuscarUsuarios.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtBuscarUsuarios.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtBuscarUsuarios.HoverState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtBuscarUsuarios.Location = new System.Drawing.Point(652, 20);
            txtBuscarUsuarios.Margin = new Padding(4, 5, 4, 5);
            txtBuscarUsuarios.Name = "txtBuscarUsuarios";
            txtBuscarUsuarios.PlaceholderText = "🔍 Buscar por nombre, usuario o rol...";
            txtBuscarUsuarios.SelectedText = "";
            txtBuscarUsuarios.Size = new System.Drawing.Size(370, 40);
            txtBuscarUsuarios.TabIndex = 2;
            txtBuscarUsuarios.TextChanged += txtBuscarUsuarios_TextChanged;
            // 
            // lblTituloUsuarios
            // 
            lblTituloUsuarios.AutoSize = true;
            lblTituloUsuarios.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblTituloUsuarios.ForeColor = System.Drawing.Color.FromArgb(51, 51, 76);
            lblTituloUsuarios.Location = new System.Drawing.Point(30, 20);
            lblTituloUsuarios.Margin = new Padding(4, 0, 4, 0);
            lblTituloUsuarios.Name = "lblTituloUsuarios";
            lblTituloUsuarios.Size = new System.Drawing.Size(207, 32);
            lblTituloUsuarios.TabIndex = 1;
            lblTituloUsuarios.Text = "Lista de Usuarios";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(pnlPrivilegios);
            tabPage2.Controls.Add(pnlCrearUsuario);
            tabPage2.Location = new System.Drawing.Point(184, 4);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new System.Drawing.Size(1238, 662);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Crear Usuarios";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // pnlPrivilegios
            // 
            pnlPrivilegios.BackColor = System.Drawing.Color.Transparent;
            pnlPrivilegios.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            pnlPrivilegios.BorderRadius = 15;
            pnlPrivilegios.BorderThickness = 3;
            pnlPrivilegios.Controls.Add(chkCrearRespaldos);
            pnlPrivilegios.Controls.Add(chkVerHistorial);
            pnlPrivilegios.Controls.Add(chkGenerarCodigo);
            pnlPrivilegios.Controls.Add(lblSeccionGenerales);
            pnlPrivilegios.Controls.Add(chkGestionUsuarios);
            pnlPrivilegios.Controls.Add(chkGenerarReportes);
            pnlPrivilegios.Controls.Add(chkEnviarAlertas);
            pnlPrivilegios.Controls.Add(lblSeccionSalidas);
            pnlPrivilegios.Controls.Add(chkEliminarSalidas);
            pnlPrivilegios.Controls.Add(chkEditarSalidas);
            pnlPrivilegios.Controls.Add(chkCrearSalidas);
            pnlPrivilegios.Controls.Add(chkVerSalidas);
            pnlPrivilegios.Controls.Add(lblSeccionEntradas);
            pnlPrivilegios.Controls.Add(chkEliminarEntradas);
            pnlPrivilegios.Controls.Add(chkEditarEntradas);
            pnlPrivilegios.Controls.Add(chkCrearEntradas);
            pnlPrivilegios.Controls.Add(chkVerEntradas);
            pnlPrivilegios.Controls.Add(lblSeccionProductos);
            pnlPrivilegios.Controls.Add(chkEliminarProductos);
            pnlPrivilegios.Controls.Add(chkEditarProductos);
            pnlPrivilegios.Controls.Add(chkAgregarProductos);
            pnlPrivilegios.Controls.Add(chkVerProductos);
            pnlPrivilegios.Controls.Add(lblTituloPrivilegios);
            pnlPrivilegios.FillColor = System.Drawing.Color.White;
            pnlPrivilegios.Location = new System.Drawing.Point(628, 20);
            pnlPrivilegios.Name = "pnlPrivilegios";
            pnlPrivilegios.Size = new System.Drawing.Size(533, 610);
            pnlPrivilegios.TabIndex = 1;
            // 
            // chkCrearRespaldos
            // 
            chkCrearRespaldos.AutoSize = true;
            chkCrearRespaldos.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkCrearRespaldos.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkCrearRespaldos.Location = new System.Drawing.Point(320, 215);
            chkCrearRespaldos.Name = "chkCrearRespaldos";
            chkCrearRespaldos.Size = new System.Drawing.Size(138, 24);
            chkCrearRespaldos.TabIndex = 23;
            chkCrearRespaldos.Text = "Crear Respaldos";
            chkCrearRespaldos.UseVisualStyleBackColor = true;
            // 
            // chkVerHistorial
            // 
            chkVerHistorial.AutoSize = true;
            chkVerHistorial.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerHistorial.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerHistorial.Location = new System.Drawing.Point(320, 125);
            chkVerHistorial.Name = "chkVerHistorial";
            chkVerHistorial.Size = new System.Drawing.Size(157, 24);
            chkVerHistorial.TabIndex = 21;
            chkVerHistorial.Text = "Ver historial alertas";
            chkVerHistorial.UseVisualStyleBackColor = true;
            // 
            // chkGenerarCodigo
            // 
            chkGenerarCodigo.AutoSize = true;
            chkGenerarCodigo.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkGenerarCodigo.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkGenerarCodigo.Location = new System.Drawing.Point(30, 214);
            chkGenerarCodigo.Name = "chkGenerarCodigo";
            chkGenerarCodigo.Size = new System.Drawing.Size(134, 24);
            chkGenerarCodigo.TabIndex = 20;
            chkGenerarCodigo.Text = "Generar codigo";
            chkGenerarCodigo.UseVisualStyleBackColor = true;
            // 
            // lblSeccionGenerales
            // 
            lblSeccionGenerales.AutoSize = true;
            lblSeccionGenerales.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblSeccionGenerales.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            lblSeccionGenerales.Location = new System.Drawing.Point(310, 70);
            lblSeccionGenerales.Name = "lblSeccionGenerales";
            lblSeccionGenerales.Size = new System.Drawing.Size(133, 23);
            lblSeccionGenerales.TabIndex = 19;
            lblSeccionGenerales.Text = "⚙️ GENERALES";
            // 
            // chkGestionUsuarios
            // 
            chkGestionUsuarios.AutoSize = true;
            chkGestionUsuarios.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkGestionUsuarios.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkGestionUsuarios.Location = new System.Drawing.Point(320, 185);
            chkGestionUsuarios.Name = "chkGestionUsuarios";
            chkGestionUsuarios.Size = new System.Drawing.Size(152, 24);
            chkGestionUsuarios.TabIndex = 18;
            chkGestionUsuarios.Text = "Gestionar usuarios";
            chkGestionUsuarios.UseVisualStyleBackColor = true;
            // 
            // chkGenerarReportes
            // 
            chkGenerarReportes.AutoSize = true;
            chkGenerarReportes.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkGenerarReportes.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkGenerarReportes.Location = new System.Drawing.Point(320, 155);
            chkGenerarReportes.Name = "chkGenerarReportes";
            chkGenerarReportes.Size = new System.Drawing.Size(142, 24);
            chkGenerarReportes.TabIndex = 17;
            chkGenerarReportes.Text = "Generar reportes";
            chkGenerarReportes.UseVisualStyleBackColor = true;
            // 
            // chkEnviarAlertas
            // 
            chkEnviarAlertas.AutoSize = true;
            chkEnviarAlertas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEnviarAlertas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEnviarAlertas.Location = new System.Drawing.Point(320, 95);
            chkEnviarAlertas.Name = "chkEnviarAlertas";
            chkEnviarAlertas.Size = new System.Drawing.Size(119, 24);
            chkEnviarAlertas.TabIndex = 16;
            chkEnviarAlertas.Text = "Enviar alertas";
            chkEnviarAlertas.UseVisualStyleBackColor = true;
            // 
            // lblSeccionSalidas
            // 
            lblSeccionSalidas.AutoSize = true;
            lblSeccionSalidas.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblSeccionSalidas.ForeColor = System.Drawing.Color.FromArgb(255, 193, 7);
            lblSeccionSalidas.Location = new System.Drawing.Point(20, 437);
            lblSeccionSalidas.Name = "lblSeccionSalidas";
            lblSeccionSalidas.Size = new System.Drawing.Size(110, 23);
            lblSeccionSalidas.TabIndex = 15;
            lblSeccionSalidas.Text = "📤 SALIDAS";
            // 
            // chkEliminarSalidas
            // 
            chkEliminarSalidas.AutoSize = true;
            chkEliminarSalidas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEliminarSalidas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEliminarSalidas.Location = new System.Drawing.Point(30, 552);
            chkEliminarSalidas.Name = "chkEliminarSalidas";
            chkEliminarSalidas.Size = new System.Drawing.Size(134, 24);
            chkEliminarSalidas.TabIndex = 14;
            chkEliminarSalidas.Text = "Eliminar salidas";
            chkEliminarSalidas.UseVisualStyleBackColor = true;
            // 
            // chkEditarSalidas
            // 
            chkEditarSalidas.AutoSize = true;
            chkEditarSalidas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEditarSalidas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEditarSalidas.Location = new System.Drawing.Point(30, 522);
            chkEditarSalidas.Name = "chkEditarSalidas";
            chkEditarSalidas.Size = new System.Drawing.Size(119, 24);
            chkEditarSalidas.TabIndex = 13;
            chkEditarSalidas.Text = "Editar salidas";
            chkEditarSalidas.UseVisualStyleBackColor = true;
            // 
            // chkCrearSalidas
            // 
            chkCrearSalidas.AutoSize = true;
            chkCrearSalidas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkCrearSalidas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkCrearSalidas.Location = new System.Drawing.Point(30, 492);
            chkCrearSalidas.Name = "chkCrearSalidas";
            chkCrearSalidas.Size = new System.Drawing.Size(115, 24);
            chkCrearSalidas.TabIndex = 12;
            chkCrearSalidas.Text = "Crear salidas";
            chkCrearSalidas.UseVisualStyleBackColor = true;
            // 
            // chkVerSalidas
            // 
            chkVerSalidas.AutoSize = true;
            chkVerSalidas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerSalidas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerSalidas.Location = new System.Drawing.Point(30, 462);
            chkVerSalidas.Name = "chkVerSalidas";
            chkVerSalidas.Size = new System.Drawing.Size(101, 24);
            chkVerSalidas.TabIndex = 11;
            chkVerSalidas.Text = "Ver salidas";
            chkVerSalidas.UseVisualStyleBackColor = true;
            // 
            // lblSeccionEntradas
            // 
            lblSeccionEntradas.AutoSize = true;
            lblSeccionEntradas.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblSeccionEntradas.ForeColor = System.Drawing.Color.FromArgb(40, 167, 69);
            lblSeccionEntradas.Location = new System.Drawing.Point(20, 263);
            lblSeccionEntradas.Name = "lblSeccionEntradas";
            lblSeccionEntradas.Size = new System.Drawing.Size(129, 23);
            lblSeccionEntradas.TabIndex = 10;
            lblSeccionEntradas.Text = "📥 ENTRADAS";
            // 
            // chkEliminarEntradas
            // 
            chkEliminarEntradas.AutoSize = true;
            chkEliminarEntradas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEliminarEntradas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEliminarEntradas.Location = new System.Drawing.Point(30, 378);
            chkEliminarEntradas.Name = "chkEliminarEntradas";
            chkEliminarEntradas.Size = new System.Drawing.Size(146, 24);
            chkEliminarEntradas.TabIndex = 9;
            chkEliminarEntradas.Text = "Eliminar entradas";
            chkEliminarEntradas.UseVisualStyleBackColor = true;
            // 
            // chkEditarEntradas
            // 
            chkEditarEntradas.AutoSize = true;
            chkEditarEntradas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEditarEntradas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEditarEntradas.Location = new System.Drawing.Point(30, 348);
            chkEditarEntradas.Name = "chkEditarEntradas";
            chkEditarEntradas.Size = new System.Drawing.Size(131, 24);
            chkEditarEntradas.TabIndex = 8;
            chkEditarEntradas.Text = "Editar entradas";
            chkEditarEntradas.UseVisualStyleBackColor = true;
            // 
            // chkCrearEntradas
            // 
            chkCrearEntradas.AutoSize = true;
            chkCrearEntradas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkCrearEntradas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkCrearEntradas.Location = new System.Drawing.Point(30, 318);
            chkCrearEntradas.Name = "chkCrearEntradas";
            chkCrearEntradas.Size = new System.Drawing.Size(127, 24);
            chkCrearEntradas.TabIndex = 7;
            chkCrearEntradas.Text = "Crear entradas";
            chkCrearEntradas.UseVisualStyleBackColor = true;
            // 
            // chkVerEntradas
            // 
            chkVerEntradas.AutoSize = true;
            chkVerEntradas.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerEntradas.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerEntradas.Location = new System.Drawing.Point(30, 288);
            chkVerEntradas.Name = "chkVerEntradas";
            chkVerEntradas.Size = new System.Drawing.Size(113, 24);
            chkVerEntradas.TabIndex = 6;
            chkVerEntradas.Text = "Ver entradas";
            chkVerEntradas.UseVisualStyleBackColor = true;
            // 
            // lblSeccionProductos
            // 
            lblSeccionProductos.AutoSize = true;
            lblSeccionProductos.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblSeccionProductos.ForeColor = System.Drawing.Color.FromArgb(0, 123, 255);
            lblSeccionProductos.Location = new System.Drawing.Point(20, 70);
            lblSeccionProductos.Name = "lblSeccionProductos";
            lblSeccionProductos.Size = new System.Drawing.Size(141, 23);
            lblSeccionProductos.TabIndex = 5;
            lblSeccionProductos.Text = "📦 PRODUCTOS";
            // 
            // chkEliminarProductos
            // 
            chkEliminarProductos.AutoSize = true;
            chkEliminarProductos.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEliminarProductos.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEliminarProductos.Location = new System.Drawing.Point(30, 185);
            chkEliminarProductos.Name = "chkEliminarProductos";
            chkEliminarProductos.Size = new System.Drawing.Size(156, 24);
            chkEliminarProductos.TabIndex = 4;
            chkEliminarProductos.Text = "Eliminar productos";
            chkEliminarProductos.UseVisualStyleBackColor = true;
            // 
            // chkEditarProductos
            // 
            chkEditarProductos.AutoSize = true;
            chkEditarProductos.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEditarProductos.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEditarProductos.Location = new System.Drawing.Point(30, 155);
            chkEditarProductos.Name = "chkEditarProductos";
            chkEditarProductos.Size = new System.Drawing.Size(141, 24);
            chkEditarProductos.TabIndex = 3;
            chkEditarProductos.Text = "Editar productos";
            chkEditarProductos.UseVisualStyleBackColor = true;
            // 
            // chkAgregarProductos
            // 
            chkAgregarProductos.AutoSize = true;
            chkAgregarProductos.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkAgregarProductos.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkAgregarProductos.Location = new System.Drawing.Point(30, 125);
            chkAgregarProductos.Name = "chkAgregarProductos";
            chkAgregarProductos.Size = new System.Drawing.Size(156, 24);
            chkAgregarProductos.TabIndex = 2;
            chkAgregarProductos.Text = "Agregar productos";
            chkAgregarProductos.UseVisualStyleBackColor = true;
            // 
            // chkVerProductos
            // 
            chkVerProductos.AutoSize = true;
            chkVerProductos.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerProductos.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerProductos.Location = new System.Drawing.Point(30, 95);
            chkVerProductos.Name = "chkVerProductos";
            chkVerProductos.Size = new System.Drawing.Size(123, 24);
            chkVerProductos.TabIndex = 1;
            chkVerProductos.Text = "Ver productos";
            chkVerProductos.UseVisualStyleBackColor = true;
            // 
            // lblTituloPrivilegios
            // 
            lblTituloPrivilegios.AutoSize = true;
            lblTituloPrivilegios.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            lblTituloPrivilegios.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136);
            lblTituloPrivilegios.Location = new System.Drawing.Point(20, 20);
            lblTituloPrivilegios.Name = "lblTituloPrivilegios";
            lblTituloPrivilegios.Size = new System.Drawing.Size(271, 32);
            lblTituloPrivilegios.TabIndex = 0;
            lblTituloPrivilegios.Text = "Privilegios del Usuario";
            // 
            // pnlCrearUsuario
            // 
            pnlCrearUsuario.BackColor = System.Drawing.Color.Transparent;
            pnlCrearUsuario.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            pnlCrearUsuario.BorderRadius = 15;
            pnlCrearUsuario.BorderThickness = 3;
            pnlCrearUsuario.Controls.Add(btnMostrarPasswordCrear);
            pnlCrearUsuario.Controls.Add(cmbAlmacen);
            pnlCrearUsuario.Controls.Add(btnCrearUsuario);
            pnlCrearUsuario.Controls.Add(cmbRol);
            pnlCrearUsuario.Controls.Add(txtPassword);
            pnlCrearUsuario.Controls.Add(txtUsuario);
            pnlCrearUsuario.Controls.Add(txtNombre);
            pnlCrearUsuario.Controls.Add(lblTituloCrear);
            pnlCrearUsuario.FillColor = System.Drawing.Color.White;
            pnlCrearUsuario.Location = new System.Drawing.Point(51, 20);
            pnlCrearUsuario.Name = "pnlCrearUsuario";
            pnlCrearUsuario.Size = new System.Drawing.Size(536, 610);
            pnlCrearUsuario.TabIndex = 0;
            // 
            // cmbAlmacen
            // 
            cmbAlmacen.BackColor = System.Drawing.Color.Transparent;
            cmbAlmacen.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbAlmacen.BorderRadius = 10;
            cmbAlmacen.BorderThickness = 2;
            cmbAlmacen.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            cmbAlmacen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbAlmacen.FocusedColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbAlmacen.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbAlmacen.Font = new System.Drawing.Font("Segoe UI", 9F);
            cmbAlmacen.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            cmbAlmacen.ItemHeight = 30;
            cmbAlmacen.Items.AddRange(new object[] { "USUARIO", "ADMINISTRADOR" });
            cmbAlmacen.Location = new System.Drawing.Point(45, 410);
            cmbAlmacen.Name = "cmbAlmacen";
            cmbAlmacen.Size = new System.Drawing.Size(440, 36);
            cmbAlmacen.TabIndex = 7;
            // 
            // btnCrearUsuario
            // 
            btnCrearUsuario.BorderRadius = 10;
            btnCrearUsuario.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            btnCrearUsuario.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            btnCrearUsuario.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            btnCrearUsuario.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            btnCrearUsuario.FillColor = System.Drawing.Color.FromArgb(40, 167, 69);
            btnCrearUsuario.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            btnCrearUsuario.ForeColor = System.Drawing.Color.White;
            btnCrearUsuario.Location = new System.Drawing.Point(64, 517);
            btnCrearUsuario.Name = "btnCrearUsuario";
            btnCrearUsuario.Size = new System.Drawing.Size(390, 40);
            btnCrearUsuario.TabIndex = 6;
            btnCrearUsuario.Text = "➕ Crear Usuario";
            // 
            // cmbRol
            // 
            cmbRol.BackColor = System.Drawing.Color.Transparent;
            cmbRol.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbRol.BorderRadius = 10;
            cmbRol.BorderThickness = 2;
            cmbRol.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            cmbRol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbRol.FocusedColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbRol.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbRol.Font = new System.Drawing.Font("Segoe UI", 9F);
            cmbRol.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            cmbRol.ItemHeight = 30;
            cmbRol.Items.AddRange(new object[] { "USUARIO", "ADMINISTRADOR" });
            cmbRol.Location = new System.Drawing.Point(45, 344);
            cmbRol.Name = "cmbRol";
            cmbRol.Size = new System.Drawing.Size(440, 36);
            cmbRol.TabIndex = 4;
            // 
            // txtPassword
            // 
            txtPassword.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtPassword.BorderRadius = 10;
            txtPassword.BorderThickness = 2;
            txtPassword.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtPassword.DefaultText = "";
            txtPassword.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            txtPassword.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            txtPassword.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtPassword.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtPassword.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtPassword.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtPassword.HoverState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtPassword.Location = new System.Drawing.Point(45, 266);
            txtPassword.Margin = new Padding(4, 5, 4, 5);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '•';
            txtPassword.PlaceholderText = "Ingrese la contraseña";
            txtPassword.SelectedText = "";
            txtPassword.Size = new System.Drawing.Size(440, 50);
            txtPassword.TabIndex = 3;
            txtPassword.UseSystemPasswordChar = true;
            // 
            // txtUsuario
            // 
            txtUsuario.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtUsuario.BorderRadius = 10;
            txtUsuario.BorderThickness = 2;
            txtUsuario.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtUsuario.DefaultText = "";
            txtUsuario.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            txtUsuario.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            txtUsuario.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtUsuario.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtUsuario.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtUsuario.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtUsuario.HoverState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtUsuario.Location = new System.Drawing.Point(45, 174);
            txtUsuario.Margin = new Padding(4, 5, 4, 5);
            txtUsuario.Name = "txtUsuario";
            txtUsuario.PlaceholderText = "Ingrese el nombre de usuario";
            txtUsuario.SelectedText = "";
            txtUsuario.Size = new System.Drawing.Size(440, 50);
            txtUsuario.TabIndex = 2;
            // 
            // txtNombre
            // 
            txtNombre.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtNombre.BorderRadius = 10;
            txtNombre.BorderThickness = 2;
            txtNombre.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtNombre.DefaultText = "";
            txtNombre.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            txtNombre.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            txtNombre.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtNombre.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtNombre.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtNombre.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtNombre.HoverState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtNombre.Location = new System.Drawing.Point(45, 99);
            txtNombre.Margin = new Padding(4, 5, 4, 5);
            txtNombre.Name = "txtNombre";
            txtNombre.PlaceholderText = "Ingrese el nombre completo";
            txtNombre.SelectedText = "";
            txtNombre.Size = new System.Drawing.Size(440, 50);
            txtNombre.TabIndex = 1;
            // 
            // lblTituloCrear
            // 
            lblTituloCrear.AutoSize = true;
            lblTituloCrear.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            lblTituloCrear.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136);
            lblTituloCrear.Location = new System.Drawing.Point(20, 20);
            lblTituloCrear.Name = "lblTituloCrear";
            lblTituloCrear.Size = new System.Drawing.Size(252, 32);
            lblTituloCrear.TabIndex = 0;
            lblTituloCrear.Text = "Crear Nuevo Usuario";
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(pnlPrivilegiosEditar);
            tabPage3.Controls.Add(pnlEditarUsuario);
            tabPage3.Location = new System.Drawing.Point(184, 4);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new System.Drawing.Size(1238, 662);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Editar Usuarios";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // pnlPrivilegiosEditar
            // 
            pnlPrivilegiosEditar.BackColor = System.Drawing.Color.Transparent;
            pnlPrivilegiosEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            pnlPrivilegiosEditar.BorderRadius = 15;
            pnlPrivilegiosEditar.BorderThickness = 3;
            pnlPrivilegiosEditar.Controls.Add(chkCrearRespaldosEditar);
            pnlPrivilegiosEditar.Controls.Add(chkVerHistorialEditar);
            pnlPrivilegiosEditar.Controls.Add(chkGenerarCodigoEditar);
            pnlPrivilegiosEditar.Controls.Add(label2);
            pnlPrivilegiosEditar.Controls.Add(chkGestionUsuariosEditar);
            pnlPrivilegiosEditar.Controls.Add(chkGenerarReportesEditar);
            pnlPrivilegiosEditar.Controls.Add(chkEnviarAlertasEditar);
            pnlPrivilegiosEditar.Controls.Add(label3);
            pnlPrivilegiosEditar.Controls.Add(chkEliminarSalidasEditar);
            pnlPrivilegiosEditar.Controls.Add(chkEditarSalidasEditar);
            pnlPrivilegiosEditar.Controls.Add(chkCrearSalidasEditar);
            pnlPrivilegiosEditar.Controls.Add(chkVerSalidasEditar);
            pnlPrivilegiosEditar.Controls.Add(label4);
            pnlPrivilegiosEditar.Controls.Add(chkEliminarEntradasEditar);
            pnlPrivilegiosEditar.Controls.Add(chkEditarEntradasEditar);
            pnlPrivilegiosEditar.Controls.Add(chkCrearEntradasEditar);
            pnlPrivilegiosEditar.Controls.Add(chkVerEntradasEditar);
            pnlPrivilegiosEditar.Controls.Add(label5);
            pnlPrivilegiosEditar.Controls.Add(chkEliminarProductosEditar);
            pnlPrivilegiosEditar.Controls.Add(chkEditarProductosEditar);
            pnlPrivilegiosEditar.Controls.Add(chkAgregarProductosEditar);
            pnlPrivilegiosEditar.Controls.Add(chkVerProductosEditar);
            pnlPrivilegiosEditar.Controls.Add(lblTituloPrivilegiosEditar);
            pnlPrivilegiosEditar.FillColor = System.Drawing.Color.White;
            pnlPrivilegiosEditar.Location = new System.Drawing.Point(628, 20);
            pnlPrivilegiosEditar.Name = "pnlPrivilegiosEditar";
            pnlPrivilegiosEditar.Size = new System.Drawing.Size(533, 610);
            pnlPrivilegiosEditar.TabIndex = 1;
            // 
            // chkCrearRespaldosEditar
            // 
            chkCrearRespaldosEditar.AutoSize = true;
            chkCrearRespaldosEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkCrearRespaldosEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkCrearRespaldosEditar.Location = new System.Drawing.Point(320, 215);
            chkCrearRespaldosEditar.Name = "chkCrearRespaldosEditar";
            chkCrearRespaldosEditar.Size = new System.Drawing.Size(138, 24);
            chkCrearRespaldosEditar.TabIndex = 22;
            chkCrearRespaldosEditar.Text = "Crear Respaldos";
            chkCrearRespaldosEditar.UseVisualStyleBackColor = true;
            // 
            // chkVerHistorialEditar
            // 
            chkVerHistorialEditar.AutoSize = true;
            chkVerHistorialEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerHistorialEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerHistorialEditar.Location = new System.Drawing.Point(320, 125);
            chkVerHistorialEditar.Name = "chkVerHistorialEditar";
            chkVerHistorialEditar.Size = new System.Drawing.Size(157, 24);
            chkVerHistorialEditar.TabIndex = 21;
            chkVerHistorialEditar.Text = "Ver historial alertas";
            chkVerHistorialEditar.UseVisualStyleBackColor = true;
            // 
            // chkGenerarCodigoEditar
            // 
            chkGenerarCodigoEditar.AutoSize = true;
            chkGenerarCodigoEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkGenerarCodigoEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkGenerarCodigoEditar.Location = new System.Drawing.Point(30, 214);
            chkGenerarCodigoEditar.Name = "chkGenerarCodigoEditar";
            chkGenerarCodigoEditar.Size = new System.Drawing.Size(134, 24);
            chkGenerarCodigoEditar.TabIndex = 20;
            chkGenerarCodigoEditar.Text = "Generar codigo";
            chkGenerarCodigoEditar.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            label2.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            label2.Location = new System.Drawing.Point(310, 70);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(133, 23);
            label2.TabIndex = 19;
            label2.Text = "⚙️ GENERALES";
            // 
            // chkGestionUsuariosEditar
            // 
            chkGestionUsuariosEditar.AutoSize = true;
            chkGestionUsuariosEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkGestionUsuariosEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkGestionUsuariosEditar.Location = new System.Drawing.Point(320, 185);
            chkGestionUsuariosEditar.Name = "chkGestionUsuariosEditar";
            chkGestionUsuariosEditar.Size = new System.Drawing.Size(152, 24);
            chkGestionUsuariosEditar.TabIndex = 18;
            chkGestionUsuariosEditar.Text = "Gestionar usuarios";
            chkGestionUsuariosEditar.UseVisualStyleBackColor = true;
            // 
            // chkGenerarReportesEditar
            // 
            chkGenerarReportesEditar.AutoSize = true;
            chkGenerarReportesEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkGenerarReportesEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkGenerarReportesEditar.Location = new System.Drawing.Point(320, 155);
            chkGenerarReportesEditar.Name = "chkGenerarReportesEditar";
            chkGenerarReportesEditar.Size = new System.Drawing.Size(142, 24);
            chkGenerarReportesEditar.TabIndex = 17;
            chkGenerarReportesEditar.Text = "Generar reportes";
            chkGenerarReportesEditar.UseVisualStyleBackColor = true;
            // 
            // chkEnviarAlertasEditar
            // 
            chkEnviarAlertasEditar.AutoSize = true;
            chkEnviarAlertasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEnviarAlertasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEnviarAlertasEditar.Location = new System.Drawing.Point(320, 95);
            chkEnviarAlertasEditar.Name = "chkEnviarAlertasEditar";
            chkEnviarAlertasEditar.Size = new System.Drawing.Size(119, 24);
            chkEnviarAlertasEditar.TabIndex = 16;
            chkEnviarAlertasEditar.Text = "Enviar alertas";
            chkEnviarAlertasEditar.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            label3.ForeColor = System.Drawing.Color.FromArgb(255, 193, 7);
            label3.Location = new System.Drawing.Point(20, 437);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(110, 23);
            label3.TabIndex = 15;
            label3.Text = "📤 SALIDAS";
            // 
            // chkEliminarSalidasEditar
            // 
            chkEliminarSalidasEditar.AutoSize = true;
            chkEliminarSalidasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEliminarSalidasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEliminarSalidasEditar.Location = new System.Drawing.Point(30, 552);
            chkEliminarSalidasEditar.Name = "chkEliminarSalidasEditar";
            chkEliminarSalidasEditar.Size = new System.Drawing.Size(134, 24);
            chkEliminarSalidasEditar.TabIndex = 14;
            chkEliminarSalidasEditar.Text = "Eliminar salidas";
            chkEliminarSalidasEditar.UseVisualStyleBackColor = true;
            // 
            // chkEditarSalidasEditar
            // 
            chkEditarSalidasEditar.AutoSize = true;
            chkEditarSalidasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEditarSalidasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEditarSalidasEditar.Location = new System.Drawing.Point(30, 522);
            chkEditarSalidasEditar.Name = "chkEditarSalidasEditar";
            chkEditarSalidasEditar.Size = new System.Drawing.Size(119, 24);
            chkEditarSalidasEditar.TabIndex = 13;
            chkEditarSalidasEditar.Text = "Editar salidas";
            chkEditarSalidasEditar.UseVisualStyleBackColor = true;
            // 
            // chkCrearSalidasEditar
            // 
            chkCrearSalidasEditar.AutoSize = true;
            chkCrearSalidasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkCrearSalidasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkCrearSalidasEditar.Location = new System.Drawing.Point(30, 492);
            chkCrearSalidasEditar.Name = "chkCrearSalidasEditar";
            chkCrearSalidasEditar.Size = new System.Drawing.Size(115, 24);
            chkCrearSalidasEditar.TabIndex = 12;
            chkCrearSalidasEditar.Text = "Crear salidas";
            chkCrearSalidasEditar.UseVisualStyleBackColor = true;
            // 
            // chkVerSalidasEditar
            // 
            chkVerSalidasEditar.AutoSize = true;
            chkVerSalidasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerSalidasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerSalidasEditar.Location = new System.Drawing.Point(30, 462);
            chkVerSalidasEditar.Name = "chkVerSalidasEditar";
            chkVerSalidasEditar.Size = new System.Drawing.Size(101, 24);
            chkVerSalidasEditar.TabIndex = 11;
            chkVerSalidasEditar.Text = "Ver salidas";
            chkVerSalidasEditar.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            label4.ForeColor = System.Drawing.Color.FromArgb(40, 167, 69);
            label4.Location = new System.Drawing.Point(20, 263);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(129, 23);
            label4.TabIndex = 10;
            label4.Text = "📥 ENTRADAS";
            // 
            // chkEliminarEntradasEditar
            // 
            chkEliminarEntradasEditar.AutoSize = true;
            chkEliminarEntradasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEliminarEntradasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEliminarEntradasEditar.Location = new System.Drawing.Point(30, 378);
            chkEliminarEntradasEditar.Name = "chkEliminarEntradasEditar";
            chkEliminarEntradasEditar.Size = new System.Drawing.Size(146, 24);
            chkEliminarEntradasEditar.TabIndex = 9;
            chkEliminarEntradasEditar.Text = "Eliminar entradas";
            chkEliminarEntradasEditar.UseVisualStyleBackColor = true;
            // 
            // chkEditarEntradasEditar
            // 
            chkEditarEntradasEditar.AutoSize = true;
            chkEditarEntradasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEditarEntradasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEditarEntradasEditar.Location = new System.Drawing.Point(30, 348);
            chkEditarEntradasEditar.Name = "chkEditarEntradasEditar";
            chkEditarEntradasEditar.Size = new System.Drawing.Size(131, 24);
            chkEditarEntradasEditar.TabIndex = 8;
            chkEditarEntradasEditar.Text = "Editar entradas";
            chkEditarEntradasEditar.UseVisualStyleBackColor = true;
            // 
            // chkCrearEntradasEditar
            // 
            chkCrearEntradasEditar.AutoSize = true;
            chkCrearEntradasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkCrearEntradasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkCrearEntradasEditar.Location = new System.Drawing.Point(30, 318);
            chkCrearEntradasEditar.Name = "chkCrearEntradasEditar";
            chkCrearEntradasEditar.Size = new System.Drawing.Size(127, 24);
            chkCrearEntradasEditar.TabIndex = 7;
            chkCrearEntradasEditar.Text = "Crear entradas";
            chkCrearEntradasEditar.UseVisualStyleBackColor = true;
            // 
            // chkVerEntradasEditar
            // 
            chkVerEntradasEditar.AutoSize = true;
            chkVerEntradasEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerEntradasEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerEntradasEditar.Location = new System.Drawing.Point(30, 288);
            chkVerEntradasEditar.Name = "chkVerEntradasEditar";
            chkVerEntradasEditar.Size = new System.Drawing.Size(113, 24);
            chkVerEntradasEditar.TabIndex = 6;
            chkVerEntradasEditar.Text = "Ver entradas";
            chkVerEntradasEditar.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            label5.ForeColor = System.Drawing.Color.FromArgb(0, 123, 255);
            label5.Location = new System.Drawing.Point(20, 70);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(141, 23);
            label5.TabIndex = 5;
            label5.Text = "📦 PRODUCTOS";
            // 
            // chkEliminarProductosEditar
            // 
            chkEliminarProductosEditar.AutoSize = true;
            chkEliminarProductosEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEliminarProductosEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEliminarProductosEditar.Location = new System.Drawing.Point(30, 185);
            chkEliminarProductosEditar.Name = "chkEliminarProductosEditar";
            chkEliminarProductosEditar.Size = new System.Drawing.Size(156, 24);
            chkEliminarProductosEditar.TabIndex = 4;
            chkEliminarProductosEditar.Text = "Eliminar productos";
            chkEliminarProductosEditar.UseVisualStyleBackColor = true;
            // 
            // chkEditarProductosEditar
            // 
            chkEditarProductosEditar.AutoSize = true;
            chkEditarProductosEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkEditarProductosEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkEditarProductosEditar.Location = new System.Drawing.Point(30, 155);
            chkEditarProductosEditar.Name = "chkEditarProductosEditar";
            chkEditarProductosEditar.Size = new System.Drawing.Size(141, 24);
            chkEditarProductosEditar.TabIndex = 3;
            chkEditarProductosEditar.Text = "Editar productos";
            chkEditarProductosEditar.UseVisualStyleBackColor = true;
            // 
            // chkAgregarProductosEditar
            // 
            chkAgregarProductosEditar.AutoSize = true;
            chkAgregarProductosEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkAgregarProductosEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkAgregarProductosEditar.Location = new System.Drawing.Point(30, 125);
            chkAgregarProductosEditar.Name = "chkAgregarProductosEditar";
            chkAgregarProductosEditar.Size = new System.Drawing.Size(156, 24);
            chkAgregarProductosEditar.TabIndex = 2;
            chkAgregarProductosEditar.Text = "Agregar productos";
            chkAgregarProductosEditar.UseVisualStyleBackColor = true;
            // 
            // chkVerProductosEditar
            // 
            chkVerProductosEditar.AutoSize = true;
            chkVerProductosEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            chkVerProductosEditar.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            chkVerProductosEditar.Location = new System.Drawing.Point(30, 95);
            chkVerProductosEditar.Name = "chkVerProductosEditar";
            chkVerProductosEditar.Size = new System.Drawing.Size(123, 24);
            chkVerProductosEditar.TabIndex = 1;
            chkVerProductosEditar.Text = "Ver productos";
            chkVerProductosEditar.UseVisualStyleBackColor = true;
            // 
            // lblTituloPrivilegiosEditar
            // 
            lblTituloPrivilegiosEditar.AutoSize = true;
            lblTituloPrivilegiosEditar.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            lblTituloPrivilegiosEditar.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136);
            lblTituloPrivilegiosEditar.Location = new System.Drawing.Point(20, 20);
            lblTituloPrivilegiosEditar.Name = "lblTituloPrivilegiosEditar";
            lblTituloPrivilegiosEditar.Size = new System.Drawing.Size(271, 32);
            lblTituloPrivilegiosEditar.TabIndex = 0;
            lblTituloPrivilegiosEditar.Text = "Privilegios del Usuario";
            // 
            // pnlEditarUsuario
            // 
            pnlEditarUsuario.BackColor = System.Drawing.Color.Transparent;
            pnlEditarUsuario.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            pnlEditarUsuario.BorderRadius = 15;
            pnlEditarUsuario.BorderThickness = 3;
            pnlEditarUsuario.Controls.Add(btnMostrarPasswordEditar);
            pnlEditarUsuario.Controls.Add(cmbAlmacenEditar);
            pnlEditarUsuario.Controls.Add(btnActualizarUsuario);
            pnlEditarUsuario.Controls.Add(cmbRolEditar);
            pnlEditarUsuario.Controls.Add(txtPasswordEditar);
            pnlEditarUsuario.Controls.Add(txtUsuarioEditar);
            pnlEditarUsuario.Controls.Add(txtNombreEditar);
            pnlEditarUsuario.Controls.Add(cmbUsuariosEditar);
            pnlEditarUsuario.Controls.Add(lblTituloEditar);
            pnlEditarUsuario.FillColor = System.Drawing.Color.White;
            pnlEditarUsuario.Location = new System.Drawing.Point(51, 20);
            pnlEditarUsuario.Name = "pnlEditarUsuario";
            pnlEditarUsuario.Size = new System.Drawing.Size(536, 610);
            pnlEditarUsuario.TabIndex = 0;
            // 
            // cmbAlmacenEditar
            // 
            cmbAlmacenEditar.BackColor = System.Drawing.Color.Transparent;
            cmbAlmacenEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbAlmacenEditar.BorderRadius = 10;
            cmbAlmacenEditar.BorderThickness = 2;
            cmbAlmacenEditar.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            cmbAlmacenEditar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbAlmacenEditar.FocusedColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbAlmacenEditar.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbAlmacenEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            cmbAlmacenEditar.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            cmbAlmacenEditar.ItemHeight = 30;
            cmbAlmacenEditar.Items.AddRange(new object[] { "USUARIO", "ADMINISTRADOR" });
            cmbAlmacenEditar.Location = new System.Drawing.Point(42, 455);
            cmbAlmacenEditar.Name = "cmbAlmacenEditar";
            cmbAlmacenEditar.Size = new System.Drawing.Size(440, 36);
            cmbAlmacenEditar.TabIndex = 8;
            // 
            // btnActualizarUsuario
            // 
            btnActualizarUsuario.BorderRadius = 10;
            btnActualizarUsuario.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            btnActualizarUsuario.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            btnActualizarUsuario.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            btnActualizarUsuario.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            btnActualizarUsuario.FillColor = System.Drawing.Color.FromArgb(0, 150, 136);
            btnActualizarUsuario.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            btnActualizarUsuario.ForeColor = System.Drawing.Color.White;
            btnActualizarUsuario.Location = new System.Drawing.Point(66, 536);
            btnActualizarUsuario.Name = "btnActualizarUsuario";
            btnActualizarUsuario.Size = new System.Drawing.Size(390, 40);
            btnActualizarUsuario.TabIndex = 7;
            btnActualizarUsuario.Text = "💾 Actualizar Usuario";
            btnActualizarUsuario.Click += btnActualizarUsuario_Click;
            // 
            // cmbRolEditar
            // 
            cmbRolEditar.BackColor = System.Drawing.Color.Transparent;
            cmbRolEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbRolEditar.BorderRadius = 10;
            cmbRolEditar.BorderThickness = 2;
            cmbRolEditar.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            cmbRolEditar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbRolEditar.FocusedColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbRolEditar.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbRolEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            cmbRolEditar.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            cmbRolEditar.ItemHeight = 30;
            cmbRolEditar.Items.AddRange(new object[] { "USUARIO", "ADMINISTRADOR" });
            cmbRolEditar.Location = new System.Drawing.Point(42, 387);
            cmbRolEditar.Name = "cmbRolEditar";
            cmbRolEditar.Size = new System.Drawing.Size(440, 36);
            cmbRolEditar.TabIndex = 5;
            // 
            // txtPasswordEditar
            // 
            txtPasswordEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtPasswordEditar.BorderRadius = 10;
            txtPasswordEditar.BorderThickness = 2;
            txtPasswordEditar.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtPasswordEditar.DefaultText = "";
            txtPasswordEditar.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            txtPasswordEditar.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            txtPasswordEditar.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtPasswordEditar.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtPasswordEditar.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtPasswordEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtPasswordEditar.HoverState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtPasswordEditar.Location = new System.Drawing.Point(42, 309);
            txtPasswordEditar.Margin = new Padding(4, 5, 4, 5);
            txtPasswordEditar.Name = "txtPasswordEditar";
            txtPasswordEditar.PasswordChar = '•';
            txtPasswordEditar.PlaceholderText = "";
            txtPasswordEditar.SelectedText = "";
            txtPasswordEditar.Size = new System.Drawing.Size(440, 50);
            txtPasswordEditar.TabIndex = 4;
            txtPasswordEditar.UseSystemPasswordChar = true;
            // 
            // txtUsuarioEditar
            // 
            txtUsuarioEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtUsuarioEditar.BorderRadius = 10;
            txtUsuarioEditar.BorderThickness = 2;
            txtUsuarioEditar.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtUsuarioEditar.DefaultText = "";
            txtUsuarioEditar.DisabledState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtUsuarioEditar.DisabledState.FillColor = System.Drawing.Color.FromArgb(240, 240, 240);
            txtUsuarioEditar.DisabledState.ForeColor = System.Drawing.Color.FromArgb(100, 100, 100);
            txtUsuarioEditar.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtUsuarioEditar.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtUsuarioEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtUsuarioEditar.HoverState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtUsuarioEditar.Location = new System.Drawing.Point(42, 217);
            txtUsuarioEditar.Margin = new Padding(4, 5, 4, 5);
            txtUsuarioEditar.Name = "txtUsuarioEditar";
            txtUsuarioEditar.PlaceholderText = "";
            txtUsuarioEditar.SelectedText = "";
            txtUsuarioEditar.Size = new System.Drawing.Size(440, 50);
            txtUsuarioEditar.TabIndex = 3;
            // 
            // txtNombreEditar
            // 
            txtNombreEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtNombreEditar.BorderRadius = 10;
            txtNombreEditar.BorderThickness = 2;
            txtNombreEditar.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtNombreEditar.DefaultText = "";
            txtNombreEditar.DisabledState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtNombreEditar.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            txtNombreEditar.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtNombreEditar.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            txtNombreEditar.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtNombreEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtNombreEditar.HoverState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            txtNombreEditar.Location = new System.Drawing.Point(42, 142);
            txtNombreEditar.Margin = new Padding(4, 5, 4, 5);
            txtNombreEditar.Name = "txtNombreEditar";
            txtNombreEditar.PlaceholderText = "";
            txtNombreEditar.SelectedText = "";
            txtNombreEditar.Size = new System.Drawing.Size(440, 50);
            txtNombreEditar.TabIndex = 2;
            // 
            // cmbUsuariosEditar
            // 
            cmbUsuariosEditar.BackColor = System.Drawing.Color.Transparent;
            cmbUsuariosEditar.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbUsuariosEditar.BorderRadius = 10;
            cmbUsuariosEditar.BorderThickness = 2;
            cmbUsuariosEditar.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            cmbUsuariosEditar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbUsuariosEditar.FocusedColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbUsuariosEditar.FocusedState.BorderColor = System.Drawing.Color.FromArgb(0, 150, 136);
            cmbUsuariosEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            cmbUsuariosEditar.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            cmbUsuariosEditar.ItemHeight = 30;
            cmbUsuariosEditar.Location = new System.Drawing.Point(42, 83);
            cmbUsuariosEditar.Name = "cmbUsuariosEditar";
            cmbUsuariosEditar.Size = new System.Drawing.Size(440, 36);
            cmbUsuariosEditar.TabIndex = 1;
            // 
            // lblTituloEditar
            // 
            lblTituloEditar.AutoSize = true;
            lblTituloEditar.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            lblTituloEditar.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136);
            lblTituloEditar.Location = new System.Drawing.Point(20, 5);
            lblTituloEditar.Name = "lblTituloEditar";
            lblTituloEditar.Size = new System.Drawing.Size(176, 32);
            lblTituloEditar.TabIndex = 0;
            lblTituloEditar.Text = "Editar Usuario";
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.FromArgb(51, 51, 76);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(guna2PictureBox2);
            panel1.Controls.Add(guna2PictureBox1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1435, 49);
            panel1.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.White;
            label1.Location = new System.Drawing.Point(554, 14);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(252, 32);
            label1.TabIndex = 4;
            label1.Text = "Cuentas y Privilegios";
            // 
            // guna2PictureBox2
            // 
            guna2PictureBox2.Image = Resources.cuentas;
            guna2PictureBox2.ImageRotate = 0F;
            guna2PictureBox2.Location = new System.Drawing.Point(12, 7);
            guna2PictureBox2.Name = "guna2PictureBox2";
            guna2PictureBox2.Size = new System.Drawing.Size(39, 36);
            guna2PictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            guna2PictureBox2.TabIndex = 1;
            guna2PictureBox2.TabStop = false;
            // 
            // guna2PictureBox1
            // 
            guna2PictureBox1.Image = Resources.x;
            guna2PictureBox1.ImageRotate = 0F;
            guna2PictureBox1.Location = new System.Drawing.Point(1380, 7);
            guna2PictureBox1.Name = "guna2PictureBox1";
            guna2PictureBox1.Size = new System.Drawing.Size(39, 36);
            guna2PictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            guna2PictureBox1.TabIndex = 0;
            guna2PictureBox1.TabStop = false;
            guna2PictureBox1.Click += guna2PictureBox1_Click;
            // 
            // btnMostrarPasswordEditar
            // 
            btnMostrarPasswordEditar.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            btnMostrarPasswordEditar.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            btnMostrarPasswordEditar.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            btnMostrarPasswordEditar.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            btnMostrarPasswordEditar.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnMostrarPasswordEditar.ForeColor = System.Drawing.Color.White;
            btnMostrarPasswordEditar.Location = new System.Drawing.Point(432, 315);
            btnMostrarPasswordEditar.Name = "btnMostrarPasswordEditar";
            btnMostrarPasswordEditar.Size = new System.Drawing.Size(30, 30);
            btnMostrarPasswordEditar.TabIndex = 40;
            btnMostrarPasswordEditar.Click += btnMostrarPasswordEditar_Click;
            // 
            // btnMostrarPasswordCrear
            // 
            btnMostrarPasswordCrear.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            btnMostrarPasswordCrear.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            btnMostrarPasswordCrear.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            btnMostrarPasswordCrear.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            btnMostrarPasswordCrear.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnMostrarPasswordCrear.ForeColor = System.Drawing.Color.White;
            btnMostrarPasswordCrear.Location = new System.Drawing.Point(436, 272);
            btnMostrarPasswordCrear.Name = "btnMostrarPasswordCrear";
            btnMostrarPasswordCrear.Size = new System.Drawing.Size(30, 30);
            btnMostrarPasswordCrear.TabIndex = 41;
            btnMostrarPasswordCrear.Click += btnMostrarPasswordCrear_Click;
            // 
            // CuentasPrivilegios
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(1435, 718);
            Controls.Add(panel1);
            Controls.Add(guna2TabControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Name = "CuentasPrivilegios";
            Opacity = 0.95D;
            Text = "CuentasPrivilegios";
            guna2TabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvUsuarios).EndInit();
            tabPage2.ResumeLayout(false);
            pnlPrivilegios.ResumeLayout(false);
            pnlPrivilegios.PerformLayout();
            pnlCrearUsuario.ResumeLayout(false);
            pnlCrearUsuario.PerformLayout();
            tabPage3.ResumeLayout(false);
            pnlPrivilegiosEditar.ResumeLayout(false);
            pnlPrivilegiosEditar.PerformLayout();
            pnlEditarUsuario.ResumeLayout(false);
            pnlEditarUsuario.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)guna2PictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)guna2PictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
