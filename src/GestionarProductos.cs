/*
 * Lists products from a MySQL database in a grid, filters them by warehouse and search text, and
 * draws the selected product's image in a side panel. The constructor builds the search box and
 * wires the events. Searches, filter changes, edits, deletions, manual registrations and Excel
 * imports all end in CargarProductos. That method rebuilds the grid's DataTable, hides internal
 * columns and appends the edit and delete icon columns. Selection and click handlers store the
 * chosen row's image path in RutaImagenProductoSeleccionado and invalidate panelContenedor, whose
 * Paint handler downloads and draws that path. Clicks on the icon columns check privileges through
 * MainForm before opening the edit dialog or deleting inside a transaction.
 */
using ClosedXML.Excel;
using MeltaTor.Properties;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

using MeltaTor;

namespace MeltaTor
{

    public class GestionarProductos : UserControl
    {
        /// <summary>
        /// Created in code rather than in InitializeComponent. Its text doubles as a placeholder,
        /// so every reader of the text treats "Busca un producto" as an empty search.
        /// </summary>
        private TextBoxBusqueda3D txtBuscar3D;
        /// <summary>
        /// Read once when the control is constructed. Each query here opens its own short-lived
        /// connection with this string and closes it through using.
        /// </summary>
        private string conexionString = MeltaTor.ConexionHelper.ObtenerCadenaConexion();
        private string rutaImagenSeleccionada = string.Empty;

      
        /// <summary>
        /// Its unit combo is filled in InicializarControles and its text boxes are filled by a
        /// plain grid click. The registration button opens a separate DatosDeProducto window
        /// instead of this instance.
        /// </summary>
        private DatosDeProducto datosProductos;
        public GestionarProductos()
        {
            // Must run first, because every statement below touches designer controls.
            // AplicarEstiloDGV later replaces the designer's header height of 29 with 40.
            this.InitializeComponent();
            // The image panel's Paint handler is attached here; InitializeComponent does not
            // attach it.
            panelContenedor.Paint += panelContenedor_Paint;
            datosProductos = new DatosDeProducto(conexionString)
            {
                Dock = DockStyle.Fill,
                ConexionString = conexionString // Conexión por defecto
            };
            // The width is taken from panelBuscador at construction: 838 in the designer, so 818.
            // The Resize handler below then keeps the box 20 px narrower than the panel, with a 10
            // px margin on each side.
            txtBuscar3D = new TextBoxBusqueda3D()
            {
                Width = panelBuscador.Width - 20,
                Height = 42,
                ForeColor = Color.Gray,
                Text = "Busca un producto"
            };

            panelBuscador.Controls.Add(txtBuscar3D);
            // Subscribed only after the placeholder text is set, so construction runs no query.
            // From here on, every keystroke calls CargarProductos and queries the database again.
            txtBuscar3D.TextChanged += TxtBuscar3D_TextChanged;

            // ===========================
            // ▓▓▓ Evento de foco/placeholder ▓▓▓
            // ===========================
            txtBuscar3D.Enter += (s, e) =>
            {
                // Clearing the placeholder raises TextChanged with empty text, which reloads the
                // unfiltered list. The grid already shows that list, because the placeholder is
                // never used as a filter.
                if (txtBuscar3D.Text == "Busca un producto")
                {
                    txtBuscar3D.Text = "";
                    txtBuscar3D.ForeColor = Color.Black;
                }
            };

            txtBuscar3D.Leave += (s, e) =>
            {
                // Restoring the placeholder also raises TextChanged. CargarProductos ignores that
                // text, so the grid goes back to all products the user may see.
                if (string.IsNullOrWhiteSpace(txtBuscar3D.Text))
                {
                    txtBuscar3D.Text = "Busca un producto";
                    txtBuscar3D.ForeColor = Color.Gray;
                }
            };

            // ===========================
            // ▓▓▓ Ajuste responsivo ▓▓▓
            // ===========================
            panelBuscador.Resize += (s, e) =>
            {
                // Uses the same 10 px left offset and 20 px total margin as the construction-time
                // values.
                txtBuscar3D.Width = panelBuscador.Width - 20;
                txtBuscar3D.Left = 10;
                txtBuscar3D.Top = 0;
            };

            // Inicial
            txtBuscar3D.Left = 10;
            txtBuscar3D.Top = 0;
            // Scales each icon to fit the current button size. The scaled bitmap depends on
            // btn.Width and btn.Height, so it is recomputed on every Resize below.
            AjustarImagenBotonConTexto(btnImportarExcel, Resources.excel);
            AjustarImagenBotonConTexto(btnRegistroManual, Resources.formulario);

            btnImportarExcel.Resize += (s, e) => AjustarImagenBotonConTexto(btnImportarExcel, Resources.excel);
            btnRegistroManual.Resize += (s, e) => AjustarImagenBotonConTexto(btnRegistroManual, Resources.formulario);
            // Refreshes the image path on any selection change, including the ones raised while a
            // new DataSource is bound. Clicks on data rows do the same; header clicks carry
            // RowIndex -1 and are ignored.
            dgvProductos.SelectionChanged += (s, e) => ActualizarImagenDesdeSeleccion();
            // Runs alongside the designer's dgvProductos_CellClick. It is attached later, so on a
            // click it runs after that handler.
            dgvProductos.CellClick += (s, e) =>
            {
                if (e.RowIndex >= 0) ActualizarImagenDesdeSeleccion();
            };
            // Fills the combos before the grid is styled. The filter combo's SelectedIndexChanged
            // handler is attached after SelectedIndex = 0 is set, so that assignment starts no
            // search.
            InicializarControles();
            AplicarEstiloDGV(dgvProductos);
            // A radius of 12 gives a 24 px arc diameter at each of the grid's four corners.
            RedondearBordesDataGridView(dgvProductos, 12);

         
            // Initial load: all products visible to the user, with no search text. It runs on
            // Load, once the grid can bind; bound earlier, the columns are generated later and
            // the hiding and ordering below are lost.
            this.Load += (s, e) => CargarProductos("Todos", "");
        }

        private void InicializarControles()
        {
            // Fixed unit list; index 0, "Pza", is preselected.
            datosProductos.cbUnidadMedida.Items.Clear();
            datosProductos.cbUnidadMedida.Items.AddRange(new object[] { "Pza", "Kg", "Lt" });
            datosProductos.cbUnidadMedida.SelectedIndex = 0;
            cboFiltro.Items.Clear();
            cboFiltro.Items.AddRange(new object[] { "Todos", "Clave SAI", "Clase", "Nombre" });
            cboFiltro.SelectedIndex = 0;
            // Re-runs the search with the current text whenever the filter changes.
            // TxtBuscar3D_TextChanged ignores both null arguments.
            cboFiltro.SelectedIndexChanged += (s, e) => TxtBuscar3D_TextChanged(null, null);
            btnRegistroManual.Click += btnRegistroManualProductos_Click;
            btnImportarExcel.Click += BtnImportarExcel_Click;
        }


        // ===========================
        // ▓▓▓ Eventos de búsqueda ▓▓▓
        // ===========================
        private void TxtBuscar3D_TextChanged(object sender, EventArgs e)
        {
            // Trimmed so surrounding spaces do not become part of the LIKE pattern; "  tor "
            // searches "%tor%".
            string texto = txtBuscar3D.Text.Trim();
            string filtro = cboFiltro.SelectedItem?.ToString() ?? "Todos";
            CargarProductos(filtro, texto);
        }


        // ===========================
        // ▓▓▓ Método centralizado de carga y búsqueda ▓▓▓
        // ===========================
        public void CargarProductos(string filtro = "Todos", string texto = "")
        {
            // Any exception is caught at the end and shown in a message box, for example a failed
            // connection or a null session user. The grid then keeps its previous DataSource.
            try
            {
                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    // The role is upper-cased before comparing, so "administrador_general" also
                    // counts. Any other role gets the warehouse filter below.
                    bool esAdminGeneral = Sesion.UsuarioActual.Rol.ToUpper() == "ADMINISTRADOR_GENERAL";
                    string almacenUsuario = Sesion.UsuarioActual.Almacen;

                    // WHERE 1=1 lets each optional condition be appended with AND. For non-admins
                    // the added condition on a.almacen drops products whose id_almacen has no row
                    // in almacenes, because a.almacen is NULL for them. The general admin sees
                    // every row, those included, through the LEFT JOIN.
                    string query = @"
SELECT 
    p.id_producto,
    p.clave_sai,
    p.clase,
    p.nombre,
    p.unidad_medida,
    p.stock_minimo,
    p.ruta_imagen,
    p.id_almacen,
    a.almacen AS nombre_almacen
FROM productos p
LEFT JOIN almacenes a ON p.id_almacen = a.id_almacen
WHERE 1=1";

                    // Si NO es AdminGeneral, filtrar por nombre de almacén del usuario
                    if (!esAdminGeneral)
                        query += " AND a.almacen = @almacen";

                    // Aplicar filtro de búsqueda
                    if (!string.IsNullOrWhiteSpace(texto) && texto != "Busca un producto")
                    {
                        // The text is non-empty and not the placeholder here; an empty search adds
                        // no condition and returns every row the warehouse rule allows.
                        switch (filtro)
                        {
                            case "Clave SAI":
                                // Casting to CHAR lets a partial number match; the text "12" finds
                                // clave_sai 1203 and also 512.
                                query += " AND CAST(p.clave_sai AS CHAR) LIKE @texto";
                                break;
                            case "Clase":
                                query += " AND CAST(p.clase AS CHAR) LIKE @texto";
                                break;
                            case "Nombre":
                                query += " AND p.nombre LIKE @texto";
                                break;
                            default:
                                // One @texto parameter serves all three LIKE comparisons in this
                                // branch.
                                query += @" AND (
                            CAST(p.clave_sai AS CHAR) LIKE @texto OR
                            CAST(p.clase AS CHAR) LIKE @texto OR
                            p.nombre LIKE @texto)";
                                break;
                        }
                    }

                    // Parameters are added under the same conditions that extended the query text.
                    // If the two conditions ever differed, the SQL would name a parameter that was
                    // never supplied.
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        if (!esAdminGeneral)
                            cmd.Parameters.AddWithValue("@almacen", almacenUsuario);

                        // Wrapping the text in % makes a contains-match: "ab" becomes "%ab%". A %
                        // or _ typed by the user keeps its LIKE meaning inside the pattern.
                        if (!string.IsNullOrWhiteSpace(texto) && texto != "Busca un producto")
                            cmd.Parameters.AddWithValue("@texto", "%" + texto + "%");

                        // Fill loads every matching row into a fresh DataTable on the connection
                        // that is already open.
                        MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        // Rebinding regenerates the data-bound columns and raises
                        // SelectionChanged. The unbound icon columns added below stay in place,
                        // which is why they are added only when absent.
                        dgvProductos.DataSource = dt;
                    }
                }

                // 👇 Ocultar columnas sensibles del DataGridView
                if (dgvProductos.Columns.Contains("id_producto"))
                    dgvProductos.Columns["id_producto"].Visible = false;

                // Hidden, not removed. dgvProductos_CellClick reads id_producto from the row's
                // cells, and the image handlers read ruta_imagen from the bound row.
                if (dgvProductos.Columns.Contains("ruta_imagen"))
                    dgvProductos.Columns["ruta_imagen"].Visible = false;

                if (dgvProductos.Columns.Contains("id_almacen"))
                    dgvProductos.Columns["id_almacen"].Visible = false;

                // Mostrar columna de almacén solo si es AdminGeneral
                bool mostrarAlmacen = Sesion.UsuarioActual.Rol.ToUpper() == "ADMINISTRADOR_GENERAL";
                // Regenerated columns come back with the SQL alias as their header, so the header
                // text is set again on every load.
                if (dgvProductos.Columns.Contains("nombre_almacen"))
                {
                    dgvProductos.Columns["nombre_almacen"].HeaderText = "Almacén";
                    dgvProductos.Columns["nombre_almacen"].Visible = mostrarAlmacen;
                }
                // ===========================
                // ▓▓▓ Íconos de acción en el DGV ▓▓▓
                // ===========================
                if (!dgvProductos.Columns.Contains("Editar"))
                {
                    // --- Columna EDITAR ---
                    DataGridViewImageColumn colEditar = new DataGridViewImageColumn()
                    {
                        Name = "Editar",
                        HeaderText = "",
                        Image = MeltaTor.Properties.Resources.editar,
                        Width = 35,
                        ImageLayout = DataGridViewImageCellLayout.Zoom,
                        DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleRight }
                    };
                    // The column is unbound, so each row shows the column's Image. Its Name is
                    // what dgvProductos_CellClick compares to recognise an edit click.
                    dgvProductos.Columns.Add(colEditar);
                }

                if (!dgvProductos.Columns.Contains("Eliminar"))
                {
                    // --- Columna ELIMINAR ---
                    DataGridViewImageColumn colEliminar = new DataGridViewImageColumn()
                    {
                        Name = "Eliminar",
                        HeaderText = "",
                        Image = MeltaTor.Properties.Resources.eliminar,
                        Width = 35,
                        ImageLayout = DataGridViewImageCellLayout.Zoom,
                        DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleLeft }
                    };
                    // The right-aligned edit icon and the left-aligned delete icon sit side by
                    // side at the end of each row.
                    dgvProductos.Columns.Add(colEliminar);
                }


                // ===========================
                // Acomodar columnas de íconos al final del DataGridView
                // ===========================
                dgvProductos.Columns["Editar"].DisplayIndex = dgvProductos.Columns.Count - 2;
                // The query yields 9 data columns; with the 2 icon columns, Count is 11, so Editar
                // gets DisplayIndex 9 and Eliminar gets 10. This keeps the icons last even after
                // the data columns are regenerated.
                dgvProductos.Columns["Eliminar"].DisplayIndex = dgvProductos.Columns.Count - 1;
                // Runs after the SelectionChanged events raised during binding, so the panel ends
                // up showing the first visible row's image.
                ActualizarImagenProductoSeleccionado();
            }
            catch (Exception ex)
            {
                // Shows only the exception text; nothing is logged or retried.
                MessageBox.Show("Error al cargar productos:\n" + ex.Message);
            }
        }

        // ===========================
        // ▓▓▓ Ajustar imagen de los botones ▓▓▓
        // ===========================
        private void AjustarImagenBotonConTexto(System.Windows.Forms.Button btn, System.Drawing.Image img)
        {
            // Called from the constructor and on each Resize. A null button or image leaves the
            // button as it is.
            if (btn == null || img == null) return;

            // Estilo base
            btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // The designer sets FlatStyle.System, under which a button does not draw its Image.
            // Flat style with no border is set here so the icon shows.
            btn.FlatAppearance.BorderSize = 0;
            btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            btn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            btn.BackColor = System.Drawing.Color.White;
            btn.Padding = new System.Windows.Forms.Padding(5);

            // Márgenes y espacio reservado para el texto
            int margen = 10;
            // The text height plus 10 px is reserved below the image, and margen is taken from
            // every edge.
            int alturaTexto = System.Windows.Forms.TextRenderer.MeasureText(btn.Text, btn.Font).Height + 10;

            // Espacio disponible
            int alturaDisponible = btn.Height - alturaTexto - (margen * 2);
            // Example: on a 156x195 button whose measured text is 20 px high, alturaTexto is 30.
            // That gives alturaDisponible 195-30-20 = 145 and anchoDisponible 156-20 = 136.
            int anchoDisponible = btn.Width - (margen * 2);

            // Below 10 px in either direction the button keeps its current image rather than
            // scaling to a tiny or negative size, as on a button 40 px high.
            if (alturaDisponible < 10 || anchoDisponible < 10)
                return;

            // Calcular tamaño proporcional
            System.Drawing.Size nuevoTamano = AjustarProporcional(img.Size, new System.Drawing.Size(anchoDisponible, alturaDisponible));

            // Escalar imagen
            System.Drawing.Bitmap imagenEscalada = new System.Drawing.Bitmap(img, nuevoTamano);
            // The button keeps the scaled copy. The resource image passed in is left full size, so
            // each later resize scales from it again.
            btn.Image = imagenEscalada;
        }

        // ===========================
        // ▓▓▓ Función para mantener proporciones ▓▓▓
        // ===========================
        private System.Drawing.Size AjustarProporcional(System.Drawing.Size original, System.Drawing.Size maximo)
        {
            // Example: a 512x512 image in a 136x145 box gives ratios 0.2656 and 0.2832.
            double ratioAncho = (double)maximo.Width / original.Width;
            double ratioAlto = (double)maximo.Height / original.Height;

            // Elegimos la menor escala posible para no deformar
            double escala = System.Math.Min(ratioAncho, ratioAlto);

            // The smaller ratio, 0.2656, yields 136x136. Truncating to int means the result never
            // exceeds maximo.
            int nuevoAncho = (int)(original.Width * escala);
            int nuevoAlto = (int)(original.Height * escala);

            return new System.Drawing.Size(nuevoAncho, nuevoAlto);
        }

        // ===========================
        // ▓▓▓ DataGridView limpio y profesional ▓▓▓
        // ===========================
        private void AplicarEstiloDGV(DataGridView dgv)
        {
            // Fondo y bordes generales
            dgv.BackgroundColor = Color.White;
            dgv.BorderStyle = BorderStyle.None;
            dgv.GridColor = Color.FromArgb(220, 220, 220);
            // Without this, the grid ignores the header colours below and draws its headers with
            // the system visual style.
            dgv.EnableHeadersVisualStyles = false;

            // Eliminar bordes verticales y mantener solo líneas horizontales
            dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            // Only the bottom edge is drawn, so rows are separated by horizontal lines alone.
            dgv.AdvancedCellBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            dgv.AdvancedCellBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
            dgv.AdvancedCellBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
            dgv.AdvancedCellBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;

            // Header
            dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None; // sin bordes verticales
            // The same teal as the borders of pnlIziquierda and cboFiltro in InitializeComponent.
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(0, 150, 136); // verde hospital
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Replaces the designer's 29 px. DisableResizing below keeps the header height from
            // changing.
            dgv.ColumnHeadersHeight = 40;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            // Filas y texto
            dgv.DefaultCellStyle.BackColor = Color.White;
            dgv.DefaultCellStyle.ForeColor = Color.Black;
            dgv.DefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Regular);
            // Light teal for the selected row, with black text so it stays readable.
            dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0, 200, 185);
            dgv.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(240, 248, 248);
            dgv.AlternatingRowsDefaultCellStyle.ForeColor = Color.Black;

            // The template affects rows created afterwards. It is set in the constructor, before
            // the Load-time binding, so every data row is 38 px.
            dgv.RowTemplate.Height = 38;
            dgv.RowHeadersVisible = false;
            // Full-row selection keeps CurrentRow and the highlighted row the same for the image
            // handlers.
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToResizeColumns = false;

            // Ajustar columnas automáticamente
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

        }
        // ===========================
        // ▓▓▓ Redondea bordes del DataGridView y dibuja línea inferior ▓▓▓
        // ===========================
        private void RedondearBordesDataGridView(DataGridView dgv, int radio = 12)
        {
            // The clip region is rebuilt with the grid's size each time it changes (the window
            // enlarged or maximized); built once, it would hide what lies past the first size.
            EventHandler redondear = (s, e) =>
            {
                // The path follows the grid's current client size, starting at 0,0.
                using (GraphicsPath path = new GraphicsPath())
                {
                    Rectangle rect = new Rectangle(0, 0, dgv.Width, dgv.Height);
                    // The arc's bounding square is twice the radius: 24 px for radius 12.
                    int r = radio * 2;

                    path.StartFigure();
                    // The arcs go clockwise: top-left from 180°, top-right from 270°, bottom-right
                    // from 0°, bottom-left from 90°. CloseFigure joins them with straight edges.
                    path.AddArc(rect.X, rect.Y, r, r, 180, 90);
                    path.AddArc(rect.Right - r, rect.Y, r, r, 270, 90);
                    path.AddArc(rect.Right - r, rect.Bottom - r, r, r, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - r, r, r, 90, 90);
                    path.CloseFigure();

                    // A Region clips both painting and mouse input to the rounded shape.
                    dgv.Region = new Region(path);
                }
            };
            // Applied once right away with the current size, then again on each SizeChanged.
            redondear(dgv, EventArgs.Empty);
            dgv.SizeChanged += redondear;

            // Dibujar línea inferior en la última fila
            dgv.CellPainting += (s, e) =>
            {
                // Header cells (index -1) keep their default painting.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // Dibujar fondo normal de la celda
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                    // Dibujar línea inferior de la última fila
                    using (Pen p = new Pen(Color.FromArgb(39, 39, 58), 2))
                    {
                        // A 2 px dark line goes under each cell of the last row.
                        // AllowUserToAddRows is false in the designer, so Rows.Count - 1 is a data
                        // row.
                        if (e.RowIndex == dgv.Rows.Count - 1)
                        {
                            e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Bottom - 1,
                                                    e.CellBounds.Right, e.CellBounds.Bottom - 1);
                        }
                    }

                    // Stops the default painting, which e.Paint has already done. Without it, the
                    // cell would be painted again over the line.
                    e.Handled = true;
                }
            };
        }
        // ===========================
        // ▓▓▓ Verifica si el usuario tiene permiso para agregar productos (individual) ▓▓▓
        // ===========================
        private bool UsuarioPuedeAgregarProductos()
        {
            // Checks the named privilege on MainForm. When this returns false, the click handlers
            // fall back to MainForm.AsegurarPrivilegio.
            return MeltaTor.MainForm.HasPrivilege("AgregarProductos");
        }

        private bool UsuarioPuedeEditarProductos()
        {
            // Same check for the privilege name used by the edit icon.
            return MeltaTor.MainForm.HasPrivilege("EditarProductos");
        }

        private bool UsuarioPuedeEliminarProductos()
        {
            // Same check for the privilege name used by the delete icon.
            return MeltaTor.MainForm.HasPrivilege("EliminarProductos");
        }
        private void btnRegistroManualProductos_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a session user the privilege checks cannot run, so the click stops here.
                Usuario user = Sesion.UsuarioActual;
                if (user == null)
                {
                    MessageBox.Show("No se pudo verificar la sesión del usuario.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var mainForm = this.FindForm();
                // Short-circuit: AsegurarPrivilegio runs only when the direct check fails, and a
                // false result from it ends the click.
                if (!UsuarioPuedeAgregarProductos() && !MainForm.AsegurarPrivilegio(mainForm, "AgregarProductos", "registrar productos manualmente"))
                    return;

                // Reusar si ya está abierto
                var existente = Application.OpenForms.OfType<DatosDeProducto>().FirstOrDefault();
                // Only one DatosDeProducto window is open at a time; an open one is brought
                // forward instead of creating another.
                if (existente != null)
                {
                    existente.BringToFront();
                    return;
                }

                // ✅ Crear un nuevo formulario con su propia conexión
                var frmProducto = new DatosDeProducto(ConexionHelper.ObtenerCadenaConexion())
                {
                    StartPosition = FormStartPosition.CenterScreen
                };

                // Configurar comboBox unidad medida
                frmProducto.cbUnidadMedida.Items.Clear();
                // The same unit list as InicializarControles, so both instances offer Pza, Kg and
                // Lt.
                frmProducto.cbUnidadMedida.Items.AddRange(new object[] { "Pza", "Kg", "Lt" });
                frmProducto.cbUnidadMedida.SelectedIndex = 0;

                // Refrescar grid al registrar
                frmProducto.ProductoRegistrado += (s, ev) =>
                {
                    // Reloads with no filter, so after a registration the grid lists everything
                    // while txtBuscar3D may still show earlier search text.
                    CargarProductos();
                };

                // Shown with an owner, so it stays above the main window while this control stays
                // usable.
                frmProducto.Show(mainForm);
                frmProducto.BringToFront();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al abrir el formulario de Productos:\n" + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnImportarExcel_Click(object sender, EventArgs e)
        {
            try
            {

                var mainForm = this.FindForm();
                // FindForm returns null when the control is not hosted on a form; the dialogs
                // below need an owner.
                if (mainForm == null)
                {
                    MessageBox.Show(
                        "No se pudo encontrar la ventana principal.",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                // Importing uses the same privilege as manual registration.
                if (!UsuarioPuedeAgregarProductos() && !MainForm.AsegurarPrivilegio(mainForm, "AgregarProductos", "importar productos desde Excel"))
                    return;

                // === IDENTIFICAR ALMACÉN ===
                int idAlmacenDestino;

                // The general admin picks the target warehouse in a dialog; cancelling the dialog
                // ends the import.
                if (Sesion.UsuarioActual.EsAdminGeneral)
                {
                    using (var seleccionarAlmacenForm = new SeleccionarAlmacenForm())
                    {
                        if (seleccionarAlmacenForm.ShowDialog(mainForm) != DialogResult.OK)
                            return;

                        idAlmacenDestino = seleccionarAlmacenForm.IdAlmacenSeleccionado;
                    }
                }
                else
                {
                    // Other users import into their own warehouse; an id of zero or less means
                    // none is assigned.
                    idAlmacenDestino = Sesion.UsuarioActual.IdAlmacen;

                    if (idAlmacenDestino <= 0)
                    {
                        MessageBox.Show(
                            "Tu usuario no tiene un almacén asignado.",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }
                }

                // === SELECCIONAR ARCHIVO EXCEL ===
                string rutaExcel;
                // Only .xlsx files are offered.
                using (OpenFileDialog ofd = new OpenFileDialog()
                {
                    Filter = "Archivos Excel|*.xlsx",
                    Title = "Selecciona el archivo Excel de productos"
                })
                {
                    if (ofd.ShowDialog(mainForm) != DialogResult.OK)
                        return;
                    rutaExcel = ofd.FileName;
                }

                int nuevos = 0;
                int actualizados = 0;
                int errores = 0;
                List<string> errores_detalle = new List<string>();

                // A file that cannot be opened throws, and the outer catch reports it.
                using (XLWorkbook wb = new XLWorkbook(rutaExcel))
                {
                    // Worksheet indexes are 1-based, so this is the first sheet.
                    IXLWorksheet ws = wb.Worksheet(1);

                    // The first used row is taken as the header wherever it sits, and RowsUsed
                    // passes over blank rows.
                    var filas = ws.RangeUsed()
                        .RowsUsed()
                        .Skip(1);

                    using (MySqlConnection conn = new MySqlConnection(conexionString))
                    {
                        conn.Open();

                        // One transaction covers the whole file. It is committed after the loop
                        // even if some rows failed, so the rows that succeeded are kept.
                        using (MySqlTransaction trans = conn.BeginTransaction())
                        {
                            foreach (var fila in filas)
                            {
                                try
                                {
                                    // Expected layout: A clave SAI (integer), B clase (integer), C
                                    // nombre, D unidad, E stock mínimo (number). A value that
                                    // cannot be converted throws into the row's catch and counts
                                    // as an error.
                                    int clave = fila.Cell(1).GetValue<int>();
                                    int clase = fila.Cell(2).GetValue<int>();
                                    string nombre = fila.Cell(3).GetString().Trim();
                                    string unidad = fila.Cell(4).GetString().Trim();
                                    double stockMin = fila.Cell(5).GetValue<double>();

                                    // A row with a blank name is skipped and counted as neither
                                    // new, updated nor error.
                                    if (string.IsNullOrWhiteSpace(nombre))
                                        continue;

                                    // === VERIFICAR SI YA EXISTE EN ESE ALMACÉN ===
                                    bool existe;

                                    // Existence is checked per clave_sai and warehouse, so one key
                                    // can exist once in each warehouse. The check and the write
                                    // share the transaction.
                                    using (MySqlCommand cmdCheck = new MySqlCommand(
                                        @"SELECT COUNT(*) 
                                  FROM productos 
                                  WHERE clave_sai=@clave AND id_almacen=@alm",
                                        conn, trans))
                                    {
                                        cmdCheck.Parameters.AddWithValue("@clave", clave);
                                        cmdCheck.Parameters.AddWithValue("@alm", idAlmacenDestino);

                                        // COUNT(*) returns a number, converted here; any count
                                        // above zero picks the UPDATE.
                                        existe = Convert.ToInt32(cmdCheck.ExecuteScalar()) > 0;
                                    }

                                    string query;

                                    if (existe)
                                    {
                                        // Neither statement touches ruta_imagen. An update keeps a
                                        // product's image, and an insert leaves the column to its
                                        // database default.
                                        query = @"
                                UPDATE productos 
                                SET clase=@clase,
                                    nombre=@nombre,
                                    unidad_medida=@unidad,
                                    stock_minimo=@stock
                                WHERE clave_sai=@clave
                                  AND id_almacen=@alm";
                                    }
                                    else
                                    {
                                        query = @"
                                INSERT INTO productos
                                (clave_sai, clase, nombre, unidad_medida, stock_minimo, id_almacen)
                                VALUES
                                (@clave, @clase, @nombre, @unidad, @stock, @alm)";
                                    }

                                    // Both statements use all six parameters, so this one block
                                    // serves either of them.
                                    using (MySqlCommand cmd = new MySqlCommand(query, conn, trans))
                                    {
                                        cmd.Parameters.AddWithValue("@clave", clave);
                                        cmd.Parameters.AddWithValue("@clase", clase);
                                        cmd.Parameters.AddWithValue("@nombre", nombre);
                                        cmd.Parameters.AddWithValue("@unidad", unidad);
                                        cmd.Parameters.AddWithValue("@stock", stockMin);
                                        cmd.Parameters.AddWithValue("@alm", idAlmacenDestino);

                                        cmd.ExecuteNonQuery();
                                    }

                                    // Counted once the statement ran: a row that fails counts
                                    // only as an error.
                                    if (existe) actualizados++; else nuevos++;
                                }
                                catch (Exception exFila)
                                {
                                    // Uses the sheet's own row number, counting the header; a bad
                                    // value in the third sheet row gives "Fila 3".
                                    errores++;
                                    errores_detalle.Add($"Fila {fila.RowNumber()}: {exFila.Message}");
                                }
                            }

                            // Reached after every row has been tried; a failure to open or commit
                            // goes to the outer catch.
                            trans.Commit();
                        }
                    }
                }

                // Reports the three counters; rows skipped for a blank name appear in none of
                // them.
                MessageBox.Show(
                    $"✅ Importación finalizada\n\n" +
                    $"🟢 Nuevos: {nuevos}\n" +
                    $"🔄 Actualizados: {actualizados}\n" +
                    $"❌ Errores: {errores}",
                    "Resultado",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                // Reloads with no filter, so imported rows show even if a search was active.
                CargarProductos("Todos", "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "❌ Error:\n" + ex.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        // OBS: Usada SOLO para la IMAGEN. NO tocar textbox/combos/labels.
        private string RutaImagenProductoSeleccionado = null;

        // Evento central: actualiza la RUTA de imagen desde la fila seleccionada
        // y refresca el Panel, sin modificar los datos del producto en otros controles.
        private void ActualizarImagenDesdeSeleccion()
        {
            
            // Cleared first, so a row without a path shows the placeholder rather than the
            // previous image.
            RutaImagenProductoSeleccionado = null;

            // CurrentRow is null when the grid is empty; the repaint then draws the placeholder.
            if (dgvProductos.CurrentRow == null || dgvProductos.CurrentRow.DataBoundItem == null)
            {
                panelContenedor.Invalidate();
                return;
            }

            var row = dgvProductos.CurrentRow;

            // Compatible con DataTable (DataRowView) y listas de entidades
            if (row.DataBoundItem is DataRowView drv)
            {
                // A NULL ruta_imagen arrives as DBNull, whose ToString is "", so the panel shows
                // the placeholder.
                if (drv.Row.Table.Columns.Contains("ruta_imagen"))
                    RutaImagenProductoSeleccionado = drv["ruta_imagen"]?.ToString();
            }
            else
            {
                // A bound item that is not a DataRowView is read through dynamic. If it has no
                // ruta_imagen member, the binder throws and the path stays null.
                try { RutaImagenProductoSeleccionado = (row.DataBoundItem as dynamic)?.ruta_imagen; }
                catch { RutaImagenProductoSeleccionado = null; }
            }

            // Only invalidates; the download and drawing happen in panelContenedor_Paint.
            panelContenedor.Invalidate();
        }


        // Selección/clic en grid: mostramos ruta de imagen del producto y abrimos editar/eliminar si corresponde
        private void dgvProductos_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignora clic en encabezado
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            // e.RowIndex and e.ColumnIndex are at least 0 here, so both indexers are in range.
            var fila = dgvProductos.Rows[e.RowIndex];
            // The column's Name, not its header, decides between edit, delete and a plain view.
            string columnaSeleccionada = dgvProductos.Columns[e.ColumnIndex].Name;

            // ✅ Actualizar imagen del producto seleccionado
            ActualizarImagenProductoSeleccionado(fila);

            // ===========================
            // ▓▓▓ Validar sesión del usuario actual ▓▓▓
            // ===========================
            Usuario user = Sesion.UsuarioActual;
            // Both actions below need a session user for the privilege checks.
            if (user == null)
            {
                MessageBox.Show("No se pudo verificar la sesión del usuario.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

          

            // Owner for the dialogs and message boxes below.
            var mainForm = this.FindForm();

            // ===========================
            // ▓▓▓ Acciones de Editar / Eliminar ▓▓▓
            // ===========================
            if (columnaSeleccionada == "Editar" && dgvProductos.Columns["Editar"].Visible)
            {
                try
                {
                    // A false result from either check ends the click with no dialog.
                    if (!UsuarioPuedeEditarProductos() && !MainForm.AsegurarPrivilegio(mainForm, "EditarProductos", "editar productos"))
                        return;
                    // Read from the hidden id_producto cell, which CargarProductos keeps bound.
                    int idProducto = Convert.ToInt32(fila.Cells["id_producto"].Value);
                    // Modal; using disposes the form once it closes.
                    using (EditarProductoForm frmEditar = new EditarProductoForm())
                    {
                        frmEditar.IdProducto = idProducto;
                        frmEditar.ConexionString = conexionString;

                        // Reloads only when the dialog returns OK; a cancelled edit leaves the
                        // grid as it is.
                        if (frmEditar.ShowDialog(mainForm) == DialogResult.OK)
                        {
                            CargarProductos("Todos", "");          // recargar DGV
                            ActualizarImagenProductoSeleccionado(); // refrescar imagen si cambió
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error al editar producto:\n" + ex.Message,
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (columnaSeleccionada == "Eliminar" && dgvProductos.Columns["Eliminar"].Visible)
            {
                try
                {
                    // The same short-circuit as editing, with the delete privilege.
                    if (!UsuarioPuedeEliminarProductos() && !MainForm.AsegurarPrivilegio(mainForm, "EliminarProductos", "eliminar productos"))
                        return;
                    // The id is read before confirmation, so a non-numeric value fails before the
                    // user is asked anything.
                    int idProducto = Convert.ToInt32(fila.Cells["id_producto"].Value);
                    // The message names the dependent rows that the statements below remove.
                    DialogResult conf = MessageBox.Show(mainForm,
                        "¿Seguro que deseas eliminar este producto y todos sus lotes, entradas y salidas relacionadas?",
                        "Confirmar eliminación", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    // Any answer other than Yes ends the click without touching the database.
                    if (conf != DialogResult.Yes) return;

                    using (MySqlConnection conn = new MySqlConnection(conexionString))
                    {
                        conn.Open();
                        // All four deletes commit together. If one throws, Commit is skipped and
                        // disposing the transaction rolls it back.
                        using (MySqlTransaction trans = conn.BeginTransaction())
                        {
                            // Order matters: salidas and entradas find their rows through the
                            // subqueries on lotes. Deleting lotes first would leave those
                            // subqueries nothing to match, and the product row goes last.
                            string sql = @"
                DELETE FROM salidas WHERE id_lote IN (SELECT id_lote FROM lotes WHERE id_producto=@id);
                DELETE FROM entradas WHERE id_lote IN (SELECT id_lote FROM lotes WHERE id_producto=@id);
                DELETE FROM lotes WHERE id_producto=@id;
                DELETE FROM productos WHERE id_producto=@id;";

                            // One command carries all four statements with a single @id.
                            using (MySqlCommand cmd = new MySqlCommand(sql, conn, trans))
                            {
                                cmd.Parameters.AddWithValue("@id", idProducto);
                                cmd.ExecuteNonQuery();
                            }
                            // Runs only if every statement succeeded.
                            trans.Commit();
                        }
                    }

                    // The grid reloads unfiltered after the confirmation message.
                    MessageBox.Show(mainForm, "Producto eliminado correctamente.", "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    CargarProductos("Todos", "");
                    ActualizarImagenProductoSeleccionado();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(mainForm, "Error al eliminar producto:\n" + ex.Message,
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Clic normal → cargar datos al DatosDeProducto para ver info
                try
                {
                    // A plain click copies the row's values into datosProductos' fields. A column
                    // name the grid lacks makes the indexer throw, and the empty catch leaves that
                    // field and the ones after it unchanged.
                    datosProductos.txtClaveSAI.Text = fila.Cells["clave_sai"]?.Value?.ToString() ?? "";
                    datosProductos.txtClase.Text = fila.Cells["clase"]?.Value?.ToString() ?? "";
                    datosProductos.txtNombre.Text = fila.Cells["nombre"]?.Value?.ToString() ?? "";
                    datosProductos.cbUnidadMedida.Text = fila.Cells["unidad_medida"]?.Value?.ToString() ?? "";
                    datosProductos.txtStockMinimo.Text = fila.Cells["stock_minimo"]?.Value?.ToString() ?? "";
                }
                catch { }
            }
        }

        // ===========================
        // ▓▓▓ Actualiza RutaImagenProductoSeleccionado SIN tocar DatosDeProducto ▓▓▓
        // ===========================
        // OBS: Trabajamos solo con la fila seleccionada (sin usar datosProductos).
        private void ActualizarImagenProductoSeleccionado(DataGridViewRow fila)
        {
            // An empty string has the same effect as null in the Paint check: the placeholder.
            RutaImagenProductoSeleccionado = string.Empty;

            // A null row or a row with no bound item just repaints the placeholder.
            if (fila == null || fila.DataBoundItem == null)
            {
                panelContenedor.Invalidate();
                return;
            }

            // Compatible con DataTable (DataRowView) o listas de entidades
            if (fila.DataBoundItem is DataRowView drv)
            {
                // Same DBNull rule as ActualizarImagenDesdeSeleccion: a NULL path becomes "".
                if (drv.Row.Table.Columns.Contains("ruta_imagen"))
                    RutaImagenProductoSeleccionado = drv["ruta_imagen"]?.ToString();
            }
            else
            {
                var item = fila.DataBoundItem;
                try
                {
                    // Entity lists are read through dynamic; a missing member throws and is
                    // swallowed, leaving the path empty.
                    RutaImagenProductoSeleccionado = (item as dynamic)?.ruta_imagen;
                }
                catch { /* sin propiedad ruta_imagen; se deja vacía */ }
            }

            // Only requests a repaint; the image loads in panelContenedor_Paint.
            panelContenedor.Invalidate(); // repintar panel con la nueva imagen
        }
        /// <summary>
        /// Uses the first visible row, not the current row; CargarProductos calls this after
        /// rebinding.
        /// </summary>
        private void ActualizarImagenProductoSeleccionado()
        {
            RutaImagenProductoSeleccionado = string.Empty;

            // With no rows the panel shows the placeholder.
            if (dgvProductos.Rows.Count == 0)
            {
                panelContenedor.Invalidate();
                return;
            }

            // 👉 Buscar la primera fila que no esté oculta por el filtro
            DataGridViewRow fila = null;
            // Rows with Visible set to false are skipped; if rows 0 and 1 are hidden, row 2
            // supplies the path.
            foreach (DataGridViewRow r in dgvProductos.Rows)
            {
                if (r.Visible)
                {
                    fila = r;
                    break;
                }
            }

            // No visible row, or one without a bound item, leaves the path empty.
            if (fila == null || fila.DataBoundItem == null)
            {
                panelContenedor.Invalidate();
                return;
            }

            // ✅ Soporte para DataTable o lista de entidades
            if (fila.DataBoundItem is DataRowView drv)
            {
                // Same column check and DBNull handling as the other image helpers.
                if (drv.Row.Table.Columns.Contains("ruta_imagen"))
                    RutaImagenProductoSeleccionado = drv["ruta_imagen"]?.ToString();
            }
            else
            {
                var item = fila.DataBoundItem;
                try
                {
                    // Same dynamic fallback for entity lists.
                    RutaImagenProductoSeleccionado = (item as dynamic)?.ruta_imagen;
                }
                catch
                {
                    // Si no tiene propiedad ruta_imagen, ignora
                }
            }

            panelContenedor.Invalidate();
        }

        // ===========================
        // ▓▓▓ Evento de búsqueda (columna seleccionada) ▓▓▓
        // ===========================
        private void TxtBuscar_TextChanged(object sender, EventArgs e)
        {
            string texto = txtBuscar3D.Text.Trim();
            string filtro = cboFiltro.SelectedItem != null ? cboFiltro.SelectedItem.ToString() : "Todos";

            if (string.IsNullOrEmpty(texto) || texto == "Busca un producto")
            {
                // Restaurar todos los productos
                if (dgvProductos.DataSource is DataTable dtAll)
                {
                    // An empty RowFilter shows every row already in the DataTable, with no
                    // database query.
                    dtAll.DefaultView.RowFilter = string.Empty;
                }
                else
                {
                    BuscarEnBDConFiltro("Todos", "");
                }

                // ✅ Actualizar imagen con el primer producto real
                ActualizarImagenProductoSeleccionado();
                return;
            }

            // =========================
            // ▓▓▓ Filtrar conforme el cbo ▓▓▓
            // =========================
            if (dgvProductos.DataSource is DataTable dt)
            {
                // Filtrar lo que ya está cargado en el grid
                string filtroRow = "";
                // Single quotes are doubled so the text stays inside the RowFilter literal:
                // O'Brien becomes O''Brien.
                string textoFiltro = texto.Replace("'", "''");

                switch (filtro)
                {
                    case "Clave SAI":
                        // Convert to System.String lets RowFilter LIKE match part of a numeric
                        // column, as the SQL CAST does.
                        filtroRow = $"Convert(clave_sai, 'System.String') LIKE '%{textoFiltro}%'";
                        break;
                    case "Clase":
                        filtroRow = $"Convert(clase, 'System.String') LIKE '%{textoFiltro}%'";
                        break;
                    case "Nombre":
                        filtroRow = $"nombre LIKE '%{textoFiltro}%'";
                        break;
                    default:
                        filtroRow =
                            $"Convert(clave_sai, 'System.String') LIKE '%{textoFiltro}%' OR " +
                            $"Convert(clase, 'System.String') LIKE '%{textoFiltro}%' OR " +
                            $"nombre LIKE '%{textoFiltro}%'";
                        break;
                }

                // RowFilter filters the view bound to the grid, so the grid shows only matching
                // rows.
                dt.DefaultView.RowFilter = filtroRow;

                // ✅ Actualizar imagen al filtrar
                ActualizarImagenProductoSeleccionado();
            }
            else
            {
                // Si no hay DataTable, buscar en BD
                BuscarEnBDConFiltro(filtro, texto);
                ActualizarImagenProductoSeleccionado();
            }
        }


        // ===========================
        // ▓▓▓ Dibujo de la imagen o placeholder ▓▓▓
        // ===========================
        private void panelContenedor_Paint(object sender, PaintEventArgs e)
        {
            // The background is cleared first, so an earlier image never shows through under the
            // placeholder.
            e.Graphics.Clear(panelContenedor.BackColor);

            // Null, "" or whitespace paths draw the placeholder without trying a download.
            if (string.IsNullOrWhiteSpace(RutaImagenProductoSeleccionado))
            {
                DibujarPlaceholder(e);
                return;
            }

            try
            {
                // A new WebClient runs on every paint, so each repaint downloads the image again,
                // resizes and invalidations included.
                using (WebClient client = new WebClient())
                {
                    // The User-Agent header is sent with the request.
                    client.Headers.Add("User-Agent", "MeltaTor");
                    // The stored path is used as the download address. Any failure lands in the
                    // catch below and draws the placeholder, whether the address is bad, the
                    // network fails or the data is not an image.
                    byte[] data = client.DownloadData(RutaImagenProductoSeleccionado);

                    using (MemoryStream mem = new MemoryStream(data))
                    using (Image img = Image.FromStream(mem))
                    {
                        // Fits the image inside the panel's client area, keeping its proportions
                        // and centring it.
                        Rectangle destRect = GetProportionalRectangle(panelContenedor.ClientRectangle, img.Size);
                        e.Graphics.DrawImage(img, destRect);
                    }
                }
            }
            catch
            {
                // Every kind of failure looks the same to the user: the placeholder text.
                DibujarPlaceholder(e);
            }
        }

        // Dibujar placeholder
        private void DibujarPlaceholder(PaintEventArgs e)
        {
            // Italic 11 pt text in gray at alpha 150, so it reads as a hint.
            using (Font fontPlaceholder = new Font("Segoe UI", 11, FontStyle.Italic))
            using (Brush brushText = new SolidBrush(Color.FromArgb(150, Color.Gray)))
            {
                string texto = "Sin imagen disponible";
                SizeF textSize = e.Graphics.MeasureString(texto, fontPlaceholder);
                // Centred from the measured size; a 160x20 text in a 414x569 panel is drawn at
                // 127, 274.5.
                float x = (panelContenedor.Width - textSize.Width) / 2;
                float y = (panelContenedor.Height - textSize.Height) / 2;

                e.Graphics.DrawString(texto, fontPlaceholder, brushText, x, y);
            }
        }

        // Proporciones de la imagen forzadamente en el centro del panel.
        private Rectangle GetProportionalRectangle(Rectangle container, Size imgSize)
        {
            // Example: an 800x600 image in a 414x569 box gives ratios 0.5175 and 0.948, and the
            // smaller one wins.
            float ratio = Math.Min((float)container.Width / imgSize.Width,
                                   (float)container.Height / imgSize.Height);
            // That gives 414x310 after truncation, so the image never overflows the container.
            int newWidth = (int)(imgSize.Width * ratio);
            int newHeight = (int)(imgSize.Height * ratio);
            // The leftover space is split evenly: x stays at 0 and y is (569-310)/2 = 129, so the
            // image sits vertically centred.
            int x = container.X + (container.Width - newWidth) / 2;
            int y = container.Y + (container.Height - newHeight) / 2;
            return new Rectangle(x, y, newWidth, newHeight);
        }

        // ===========================
        // ▓▓▓ Búsqueda en BD ▓▓▓
        // ===========================
        private void BuscarEnBDConFiltro(string campo, string texto)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    // Filtro dependiendo de la opción seleccionada
                    string filtro = "";
                    switch (campo)
                    {
                        case "Clave SAI":
                            // CAST lets numeric keys match partially, as in CargarProductos.
                            filtro = "CAST(clave_sai AS CHAR) LIKE @texto";
                            break;
                        case "Clase":
                            filtro = "CAST(clase AS CHAR) LIKE @texto";
                            break;
                        case "Nombre":
                            filtro = "nombre LIKE @texto";
                            break;
                        default: // Todos
                            filtro = "CAST(clave_sai AS CHAR) LIKE @texto OR CAST(clase AS CHAR) LIKE @texto OR nombre LIKE @texto";
                            break;
                    }

                    // This SELECT reads productos alone, so the table it binds has no ruta_imagen,
                    // id_almacen or nombre_almacen columns.
                    string query = @"
                SELECT id_producto, clave_sai, clase, nombre, unidad_medida, stock_minimo 
                FROM productos
                WHERE " + filtro;

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        // The same contains-match pattern: "ab" becomes "%ab%".
                        cmd.Parameters.AddWithValue("@texto", "%" + texto + "%");
                        MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        // Rebinding regenerates the columns from this narrower SELECT.
                        dgvProductos.DataSource = dt;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en búsqueda SQL: " + ex.Message);
            }
        }

        // ===========================
        // ▓▓▓ Limpieza ▓▓▓
        // ===========================
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when disposing from code; base.Dispose then releases
            // the control's own resources.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        // ===========================
        // ▓▓▓ Componentes visuales ▓▓▓
        // ===========================
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Panel pnlDerecha;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.TableLayoutPanel tblTop;
        private System.Windows.Forms.Panel panelBuscador;
        private System.Windows.Forms.Panel pnlDGV;
        private System.Windows.Forms.DataGridView dgvProductos;
        /// <summary>
        /// A rounded Guna panel with a 3 px teal border; it holds the buttons, the title and the
        /// image panel.
        /// </summary>
        private Guna.UI2.WinForms.Guna2Panel pnlIziquierda;
        /// <summary>
        /// Has no child controls; panelContenedor_Paint draws everything in it.
        /// </summary>
        private System.Windows.Forms.Panel panelContenedor;
        private System.Windows.Forms.Label lblImagenTitulo;
        /// <summary>
        /// A flow panel with AutoScroll, so the two buttons wrap or scroll when the left column
        /// gets narrow.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel pnlBotones;
        private System.Windows.Forms.Button btnRegistroManual;
        private System.Windows.Forms.Button btnImportarExcel;
        /// <summary>
        /// Its items are filled in InicializarControles, not here.
        /// </summary>
        private Guna.UI2.WinForms.Guna2ComboBox cboFiltro;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds a two-column layout. The left column is a fixed 450 px and holds the buttons, the
        /// title and the image panel; the right column fills the rest with the filter row above the
        /// grid. Docking starts from the back of the z-order, so pnlBotones, added last, takes the
        /// top strip first, the title docks under it and panelContenedor fills the rest. Layout is
        /// suspended while properties are set and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlIziquierda = new Guna.UI2.WinForms.Guna2Panel();
            this.panelContenedor = new System.Windows.Forms.Panel();
            this.lblImagenTitulo = new System.Windows.Forms.Label();
            this.pnlBotones = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRegistroManual = new System.Windows.Forms.Button();
            this.btnImportarExcel = new System.Windows.Forms.Button();
            this.pnlDerecha = new System.Windows.Forms.Panel();
            this.pnlDGV = new System.Windows.Forms.Panel();
            this.dgvProductos = new System.Windows.Forms.DataGridView();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.tblTop = new System.Windows.Forms.TableLayoutPanel();
            this.panelBuscador = new System.Windows.Forms.Panel();
            this.cboFiltro = new Guna.UI2.WinForms.Guna2ComboBox();
            this.tblMain.SuspendLayout();
            this.pnlIziquierda.SuspendLayout();
            this.pnlBotones.SuspendLayout();
            this.pnlDerecha.SuspendLayout();
            this.pnlDGV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProductos)).BeginInit();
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
            this.tblMain.RowCount = 1;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Size = new System.Drawing.Size(1500, 900);
            this.tblMain.TabIndex = 0;
            // 
            // pnlIziquierda
            // 
            this.pnlIziquierda.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(150)))), ((int)(((byte)(136)))));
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
            this.pnlIziquierda.TabIndex = 2;
            // 
            // panelContenedor
            // 
            this.panelContenedor.BackColor = System.Drawing.Color.White;
            this.panelContenedor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContenedor.Location = new System.Drawing.Point(15, 310);
            this.panelContenedor.Name = "panelContenedor";
            this.panelContenedor.Size = new System.Drawing.Size(414, 569);
            this.panelContenedor.TabIndex = 3;
            // 
            // lblImagenTitulo
            // 
            this.lblImagenTitulo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblImagenTitulo.Font = new System.Drawing.Font("Century Gothic", 14F, System.Drawing.FontStyle.Bold);
            this.lblImagenTitulo.ForeColor = System.Drawing.Color.Black;
            this.lblImagenTitulo.Location = new System.Drawing.Point(15, 265);
            this.lblImagenTitulo.Name = "lblImagenTitulo";
            this.lblImagenTitulo.Size = new System.Drawing.Size(414, 45);
            this.lblImagenTitulo.TabIndex = 4;
            this.lblImagenTitulo.Text = "Imagen del Producto";
            this.lblImagenTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlBotones
            // 
            this.pnlBotones.AutoScroll = true;
            this.pnlBotones.BackColor = System.Drawing.Color.White;
            this.pnlBotones.Controls.Add(this.btnRegistroManual);
            this.pnlBotones.Controls.Add(this.btnImportarExcel);
            this.pnlBotones.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBotones.Location = new System.Drawing.Point(15, 15);
            this.pnlBotones.Name = "pnlBotones";
            this.pnlBotones.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.pnlBotones.Size = new System.Drawing.Size(414, 250);
            this.pnlBotones.TabIndex = 5;
            // 
            // btnRegistroManual
            // 
            this.btnRegistroManual.BackColor = System.Drawing.Color.White;
            this.btnRegistroManual.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRegistroManual.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnRegistroManual.ForeColor = System.Drawing.Color.Black;
            this.btnRegistroManual.Location = new System.Drawing.Point(20, 20);
            this.btnRegistroManual.Margin = new System.Windows.Forms.Padding(10);
            this.btnRegistroManual.Name = "btnRegistroManual";
            this.btnRegistroManual.Size = new System.Drawing.Size(156, 195);
            this.btnRegistroManual.TabIndex = 0;
            this.btnRegistroManual.Text = "Registrar Producto";
            this.btnRegistroManual.UseVisualStyleBackColor = false;
            // 
            // btnImportarExcel
            // 
            this.btnImportarExcel.BackColor = System.Drawing.Color.White;
            this.btnImportarExcel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnImportarExcel.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnImportarExcel.ForeColor = System.Drawing.Color.Black;
            this.btnImportarExcel.Location = new System.Drawing.Point(196, 20);
            this.btnImportarExcel.Margin = new System.Windows.Forms.Padding(10);
            this.btnImportarExcel.Name = "btnImportarExcel";
            this.btnImportarExcel.Size = new System.Drawing.Size(156, 195);
            this.btnImportarExcel.TabIndex = 1;
            this.btnImportarExcel.Text = "Importar Excel";
            this.btnImportarExcel.UseVisualStyleBackColor = false;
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
            this.pnlDGV.Controls.Add(this.dgvProductos);
            this.pnlDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDGV.Location = new System.Drawing.Point(10, 80);
            this.pnlDGV.Name = "pnlDGV";
            this.pnlDGV.Size = new System.Drawing.Size(1024, 804);
            this.pnlDGV.TabIndex = 0;
            // 
            // dgvProductos
            // 
            this.dgvProductos.AllowUserToAddRows = false;
            this.dgvProductos.AllowUserToDeleteRows = false;
            this.dgvProductos.AllowUserToResizeRows = false;
            this.dgvProductos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvProductos.BackgroundColor = System.Drawing.Color.White;
            this.dgvProductos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvProductos.ColumnHeadersHeight = 29;
            this.dgvProductos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvProductos.Location = new System.Drawing.Point(0, 0);
            this.dgvProductos.Name = "dgvProductos";
            this.dgvProductos.ReadOnly = true;
            this.dgvProductos.RowHeadersVisible = false;
            this.dgvProductos.RowHeadersWidth = 51;
            this.dgvProductos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProductos.Size = new System.Drawing.Size(1024, 804);
            this.dgvProductos.TabIndex = 0;
            this.dgvProductos.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvProductos_CellClick);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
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
            this.tblTop.Controls.Add(this.panelBuscador, 1, 0);
            this.tblTop.Controls.Add(this.cboFiltro, 0, 0);
            this.tblTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblTop.Location = new System.Drawing.Point(0, 0);
            this.tblTop.Name = "tblTop";
            this.tblTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblTop.Size = new System.Drawing.Size(1024, 70);
            this.tblTop.TabIndex = 0;
            // 
            // panelBuscador
            // 
            this.panelBuscador.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBuscador.Location = new System.Drawing.Point(183, 3);
            this.panelBuscador.Name = "panelBuscador";
            this.panelBuscador.Size = new System.Drawing.Size(838, 64);
            this.panelBuscador.TabIndex = 1;
            // 
            // cboFiltro
            // 
            this.cboFiltro.BackColor = System.Drawing.Color.Transparent;
            this.cboFiltro.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(150)))), ((int)(((byte)(136)))));
            this.cboFiltro.BorderRadius = 8;
            this.cboFiltro.BorderThickness = 2;
            this.cboFiltro.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboFiltro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFiltro.FocusedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(150)))), ((int)(((byte)(136)))));
            this.cboFiltro.FocusedState.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(150)))), ((int)(((byte)(136)))));
            this.cboFiltro.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.cboFiltro.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(88)))), ((int)(((byte)(112)))));
            this.cboFiltro.ItemHeight = 30;
            this.cboFiltro.Location = new System.Drawing.Point(3, 3);
            this.cboFiltro.Name = "cboFiltro";
            this.cboFiltro.Size = new System.Drawing.Size(174, 36);
            this.cboFiltro.TabIndex = 2;
            // 
            // GestionarProductos
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblMain);
            this.Name = "GestionarProductos";
            this.Size = new System.Drawing.Size(1500, 900);
            this.tblMain.ResumeLayout(false);
            this.pnlIziquierda.ResumeLayout(false);
            this.pnlBotones.ResumeLayout(false);
            this.pnlDerecha.ResumeLayout(false);
            this.pnlDGV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProductos)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.tblTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
