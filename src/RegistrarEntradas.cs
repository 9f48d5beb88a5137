/*
 * Manages stock entries in a WinForms user control. It lists entradas joined with their lot,
 * product and warehouse in a grid, filtered by the session's warehouse and the search box, and
 * shows the selected product's picture in a side panel. It also opens dialogs to register an entry
 * by hand, import entries from a worksheet, edit or delete an entry, and print barcodes for lots;
 * each action first checks a privilege through MainForm. Every query opens its own MySqlConnection
 * from conexionString. After a change, CargarEntradas reloads the grid and
 * ConfigurarColumnasDataGridView hides, renames and orders the columns again and appends the
 * Editar and Eliminar image columns. A picture path flows from a row's hidden ruta_imagen cell
 * through CargarImagenEnPanel into imagenActual, which panelContenedor_Paint draws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Guna.UI2.WinForms;
using ClosedXML.Excel;
using System.Net;
using MeltaTor.Properties;
using System.Diagnostics;

using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Drawing2D;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using Rectangle = System.Drawing.Rectangle;


namespace MeltaTor
{
    public partial class RegistrarEntradas : UserControl
    {
        /// <summary>
        /// Raised only after BtnRegistrar_Click has stored a manual entry, so subscribers can
        /// refresh their own stock views; imports, edits and deletes do not raise it.
        /// </summary>
        public event Action EntradaRegistrada;
        /// <summary>
        /// The dialog opened by the latest Registro manual click; it is null until that first
        /// click, which is why EntradasForm_Load checks it before loading products into it.
        /// </summary>
        private DatosDeEntrada datosEntrada;
        /// <summary>
        /// Built in the constructor and hosted in panelBuscador; each change of its text runs the
        /// grid query again.
        /// </summary>
        private TextBoxBusqueda3D txtBuscar3D;

        /// <summary>
        /// Read once when the control is built; every query and the edit dialog open their own
        /// connection from this string.
        /// </summary>
        private string conexionString = ConexionHelper.ObtenerCadenaConexion();
        /// <summary>
        /// Set to the ruta_imagen of the last clicked row and, on Load, of the first row.
        /// </summary>
        private string rutaImagenSeleccionada;
        /// <summary>
        /// The picture that panelContenedor_Paint draws; it starts null, and while it is null the
        /// panel shows the 'Sin imagen disponible' notice instead.
        /// </summary>
        private Image imagenActual = null;

        public RegistrarEntradas()
        {
            // InitializeComponent must run first, because every line below reaches controls it
            // creates.
            InitializeComponent();
            // Two Load handlers are attached, EntradasForm_Load here and RegistrarEntradas_Load
            // further down; they run in that order when the control is first loaded.
            this.Load += new EventHandler(EntradasForm_Load);
            dgvEntradas.SelectionChanged += dgvEntradas_SelectionChanged;
            CargarEntradas();
            cboFiltro.SelectedItem = "Todos";
            btnRegistroManual.Click += new EventHandler(btnRegistroManual_Click);
            // The import method takes no event arguments, so a lambda drops them.
            btnImportarExcel.Click += (s, e) => ImportarEntradasDesdeExcel();
            btnGenerarCodigoBarras.Click += new EventHandler(btnGenerarCodigoBarra_Click);
            this.Load += RegistrarEntradas_Load;
            AplicarEstiloDGV(dgvEntradas);

            // Each button shows its picture above its label, scaled to the space the label leaves.
            // The Resize handlers below scale it again whenever a button changes size, because the
            // scaled bitmap is computed from the size at that moment.
            AjustarImagenBotonConTexto(btnImportarExcel, Properties.Resources.excel);
            AjustarImagenBotonConTexto(btnGenerarCodigoBarras, Properties.Resources.codigobarras);
            AjustarImagenBotonConTexto(btnRegistroManual, Properties.Resources.formulario);

            btnImportarExcel.Resize += (s, e) => AjustarImagenBotonConTexto(btnImportarExcel, Properties.Resources.excel);
            btnGenerarCodigoBarras.Resize += (s, e) => AjustarImagenBotonConTexto(btnGenerarCodigoBarras, Properties.Resources.codigobarras);
            btnRegistroManual.Resize += (s, e) => AjustarImagenBotonConTexto(btnRegistroManual, Properties.Resources.formulario);

            // Buscador

            txtBuscar3D = new TextBoxBusqueda3D
            {
                Width = panelBuscador.Width - 20,  // 10px padding a cada lado
                Height = 42
            };
            // With the designer width of panelBuscador, 838, the box is 818 wide and starts 10 px
            // in, leaving 10 px on each side.
            panelBuscador.Controls.Add(txtBuscar3D);

            // Evento TextChanged para buscar mientras escribe
            txtBuscar3D.TextChanged += TxtBuscar3D_TextChanged;
            txtBuscar3D.Left = 10;
            txtBuscar3D.Top = 0;

            // Keeps the same 10 px side margins whenever the table layout resizes the panel.
            panelBuscador.Resize += (s, e) =>
            {
                txtBuscar3D.Width = panelBuscador.Width - 20;
                txtBuscar3D.Left = 10;
                txtBuscar3D.Top = 0;
            };

        }

        // ----------- CARGAR DATAGRID -----------
        private void CargarEntradas()
        {
            // Only the filter choice is kept and the search text is dropped, so after this call
            // the grid shows every entry the warehouse filter allows, even if the search box still
            // holds text.
            string filtro = cboFiltro.SelectedItem?.ToString() ?? "Todos";
            string texto = "";

            CargarEntradas(filtro, texto);
        }

        /// <summary>
        /// Rebuilds the grid from one SELECT whose WHERE clause grows with the session and the
        /// search state, then applies the column setup again.
        /// </summary>
        private void CargarEntradas(string filtro, string texto)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    // Base del WHERE
                    string where = "1=1"; // línea base para concatenar filtros

                    // Filtrar por almacén si NO es ADMINISTRADOR_GENERAL
                    if (!Sesion.UsuarioActual.EsAdminGeneral)
                    {
                        where += " AND p.id_almacen = @almacen";
                    }

                    // Filtros por campo seleccionado o búsqueda general
                    if (!string.IsNullOrWhiteSpace(texto) && filtro != "Todos")
                    {
                        // Only the four listed choices add a clause; for any other text in the
                        // combo none is added, and @texto then never appears in the WHERE.
                        // Example: filtro 'Producto' and texto 'tor' for a user who is not the
                        // general administrator give '1=1 AND p.id_almacen = @almacen AND p.nombre
                        // LIKE @texto', and @texto is bound below to '%tor%'.
                        switch (filtro)
                        {
                            case "Número Lote": where += " AND l.numero_lote LIKE @texto"; break;
                            case "Producto": where += " AND p.nombre LIKE @texto"; break;
                            case "Clave SAI": where += " AND p.clave_sai LIKE @texto"; break;
                            case "Clase": where += " AND p.clase LIKE @texto"; break;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(texto) && filtro == "Todos")
                    {
                        where += " AND (l.numero_lote LIKE @texto OR p.nombre LIKE @texto OR p.clave_sai LIKE @texto OR p.clase LIKE @texto)";
                    }

                    // Query final
                    string query = @"
            SELECT 
                p.clave_sai,
                p.clase,
                e.id_entrada, 
                l.numero_lote, 
                p.nombre AS nombre_producto,
                e.cantidad, 
                p.ruta_imagen,
                e.fecha AS fecha_entrada,
                l.fecha_caducidad,
                p.id_almacen,
                a.almacen AS nombre_almacen
            FROM entradas e
            JOIN lotes l ON e.id_lote = l.id_lote
            JOIN productos p ON l.id_producto = p.id_producto
            LEFT JOIN almacenes a ON p.id_almacen = a.id_almacen
            WHERE " + where + @"
            ORDER BY e.fecha DESC";

                    // The query text holds only fixed column names and placeholders; the typed
                    // words reach the server only through the @texto parameter.
                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(query, conn))
                    {
                        // The parameter is bound only when a clause uses it. Wrapping the text in
                        // % makes LIKE match it anywhere in the value, and a % or _ typed by the
                        // user also acts as a wildcard.
                        if (where.Contains("@texto"))
                            adapter.SelectCommand.Parameters.AddWithValue("@texto", "%" + texto + "%");

                        // Mirrors the check that added the warehouse clause, so @almacen is bound
                        // exactly when the WHERE names it.
                        if (!Sesion.UsuarioActual.EsAdminGeneral)
                            adapter.SelectCommand.Parameters.AddWithValue("@almacen", Sesion.UsuarioActual.IdAlmacen);

                        DataTable dt = new DataTable();
                        // The rows arrive in the ORDER BY e.fecha DESC order, newest entry first,
                        // which RefrescarGridEImagen relies on when it takes row 0.
                        adapter.Fill(dt);

                        // Replacing the DataSource regenerates the data columns, which is why the
                        // column setup below runs after every load.
                        dgvEntradas.DataSource = dt;
                        // With no new-row line, Rows.Count equals the number of entries, which
                        // RefrescarGridEImagen and the last-row border painting rely on.
                        dgvEntradas.AllowUserToAddRows = false;

                        ConfigurarColumnasDataGridView();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure before the DataSource assignment leaves the previous rows in the grid;
                // the user only sees this message.
                MessageBox.Show("Error al cargar entradas: " + ex.Message);
            }
        }
        /// <summary>
        /// Hides the technical columns, gives readable headers and date formats and fixes a display
        /// order; it runs after each load because the regenerated columns lose these settings.
        /// </summary>
        private void ConfigurarColumnasDataGridView()
        {

            // Detectar si el rol es ADMINISTRADOR_GENERAL
            bool esAdminGeneral = Sesion.UsuarioActual.Rol.ToUpper() == "ADMINISTRADOR_GENERAL";
            // Ocultar columnas ID
            if (dgvEntradas.Columns.Contains("id_entrada")) dgvEntradas.Columns["id_entrada"].Visible = false;
            // ruta_imagen is only hidden and stays in every row: the selection, click and refresh
            // code read the picture path from this cell.
            if (dgvEntradas.Columns.Contains("ruta_imagen")) dgvEntradas.Columns["ruta_imagen"].Visible = false;
            if (dgvEntradas.Columns.Contains("id_almacen")) dgvEntradas.Columns["id_almacen"].Visible = false;

            // Mostrar columna del nombre del almacén si es admin general

            if (dgvEntradas.Columns.Contains("nombre_almacen"))
            {
                // The warehouse column is shown only to the general administrator, whose query
                // spans every warehouse; other users see only their own warehouse, so the column
                // would repeat one name.
                dgvEntradas.Columns["nombre_almacen"].HeaderText = "Almacén";
                dgvEntradas.Columns["nombre_almacen"].Visible = esAdminGeneral;
                dgvEntradas.Columns["nombre_almacen"].DisplayIndex = 2;
            }

            // Ajustar nombres visibles de columnas
            if (dgvEntradas.Columns.Contains("nombre_producto"))
                dgvEntradas.Columns["nombre_producto"].HeaderText = "Producto";
            if (dgvEntradas.Columns.Contains("numero_lote"))
                dgvEntradas.Columns["numero_lote"].HeaderText = "Número Lote";
            // The format changes only how DateTime values are shown; the cell values stay
            // DateTime, which the edit code converts back with Convert.ToDateTime.
            if (dgvEntradas.Columns.Contains("fecha_caducidad"))
                dgvEntradas.Columns["fecha_caducidad"].DefaultCellStyle.Format = "dd/MM/yyyy";
            if (dgvEntradas.Columns.Contains("fecha_entrada"))
                dgvEntradas.Columns["fecha_entrada"].DefaultCellStyle.Format = "dd/MM/yyyy";

            // These lookups have no Contains guard, so they rely on the SELECT in CargarEntradas
            // returning all seven columns by these aliases; an alias renamed there makes its
            // indexer here throw. The order they give is clave_sai 0, clase 1, numero_lote 2,
            // nombre_producto 3, cantidad 4, fecha_entrada 5 and fecha_caducidad 6.
            int order = 0;
            dgvEntradas.Columns["clave_sai"].DisplayIndex = order++;
            dgvEntradas.Columns["clase"].DisplayIndex = order++;
            dgvEntradas.Columns["numero_lote"].DisplayIndex = order++;
            dgvEntradas.Columns["nombre_producto"].DisplayIndex = order++;
            dgvEntradas.Columns["cantidad"].DisplayIndex = order++;
            dgvEntradas.Columns["fecha_entrada"].DisplayIndex = order++;
            dgvEntradas.Columns["fecha_caducidad"].DisplayIndex = order;

            // =============================
            // AGREGAR COLUMNAS EDITAR / ELIMINAR
            // =============================
            AgregarColumnasAccion();
        }

        /// <summary>
        /// Adds the two action columns once and then moves them to the last two display positions;
        /// dgvEntradas_CellClick recognises them by their names, 'Editar' and 'Eliminar'.
        /// </summary>
        private void AgregarColumnasAccion()
        {

            // ===== Editar =====
            if (!dgvEntradas.Columns.Contains("Editar"))
            {
                // The column is not bound to any field of the data, so every cell shows the same
                // editar resource.
                DataGridViewImageColumn colEditar = new DataGridViewImageColumn();
                colEditar.Name = "Editar";
                colEditar.HeaderText = ""; // ← Vacío
                colEditar.Image = Properties.Resources.editar;
                colEditar.ImageLayout = DataGridViewImageCellLayout.Zoom;
                // With AutoSizeColumnsMode set to Fill, this width is only a starting size, and
                // the grid can stretch or shrink it along with the other columns.
                colEditar.Width = 35;
                colEditar.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvEntradas.Columns.Add(colEditar);
                // Columna al final
                colEditar.DisplayIndex = dgvEntradas.Columns.Count - 2;
            }

            // ===== Eliminar =====
            if (!dgvEntradas.Columns.Contains("Eliminar"))
            {
                DataGridViewImageColumn colEliminar = new DataGridViewImageColumn();
                colEliminar.Name = "Eliminar";
                colEliminar.HeaderText = ""; // ← Vacío
                colEliminar.Image = Properties.Resources.eliminar;
                colEliminar.ImageLayout = DataGridViewImageCellLayout.Zoom;
                colEliminar.Width = 35;
                colEliminar.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                dgvEntradas.Columns.Add(colEliminar);
                colEliminar.DisplayIndex = dgvEntradas.Columns.Count - 1;
            }

            // Cada recarga regenera las columnas de datos detrás de estas: se devuelven al final.
            dgvEntradas.Columns["Editar"].DisplayIndex = dgvEntradas.Columns.Count - 2;
            // Example: the query's eleven columns plus these two make Count 13, so Editar takes
            // display position 11 and Eliminar 12, after every data column.
            dgvEntradas.Columns["Eliminar"].DisplayIndex = dgvEntradas.Columns.Count - 1;
        }

        /// <summary>
        /// Keeps the picture panel in step with the selection made by mouse or keyboard; CurrentRow
        /// is null when the grid has no rows, and then nothing changes.
        /// </summary>
        private void dgvEntradas_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvEntradas.CurrentRow == null) return;

            string rutaImagen = dgvEntradas.CurrentRow.Cells["ruta_imagen"].Value?.ToString();
            CargarImagenEnPanel(rutaImagen);
        }

        /// <summary>
        /// Does the same lookup as the selection handler, for the row that is current once the rows
        /// have been sorted.
        /// </summary>
        private void dgvEntradas_Sorted(object sender, EventArgs e)
        {
            if (dgvEntradas.CurrentRow == null) return;

            string rutaImagen = dgvEntradas.CurrentRow.Cells["ruta_imagen"].Value?.ToString();
            CargarImagenEnPanel(rutaImagen);
        }


        // ----------- IMAGEN -----------
        private void CargarImagenEnPanel(string rutaImagen)
        {
            // Picks the picture for a product path. A path starting with 'http', which also covers
            // https, is downloaded; any other path is read from disk, relative to the program
            // folder when it is not rooted; an empty path, a missing file or any failure falls
            // back to the sin_imagen resource.
            try
            {
                Image img = null;

                if (!string.IsNullOrEmpty(rutaImagen))
                {
                    if (rutaImagen.StartsWith("http"))
                    {
                        // DownloadData is synchronous: it returns only after the whole body has
                        // arrived, so the caller waits on it.
                        using (WebClient client = new WebClient())
                        {
                            byte[] data = client.DownloadData(rutaImagen);
                            // The picture is copied: one from FromStream needs its stream for
                            // its whole life.
                            using (MemoryStream ms = new MemoryStream(data))
                            using (Image descargada = Image.FromStream(ms))
                                img = new Bitmap(descargada);
                        }
                    }
                    else
                    {
                        // Example: 'img/tor.png' becomes that path under Application.StartupPath,
                        // while a rooted path is used as written.
                        string rutaFinal = Path.IsPathRooted(rutaImagen)
                            ? rutaImagen
                            : Path.Combine(Application.StartupPath, rutaImagen);

                        // A missing file is not an error: img stays null and the fallback below
                        // applies.
                        if (File.Exists(rutaFinal))
                            img = Image.FromFile(rutaFinal);
                    }
                }

                // Si no hay imagen, asignar el recurso sin_imagen
                if (img == null)
                    img = Properties.Resources.sin_imagen;

                // Invalidate only marks the panel; panelContenedor_Paint draws imagenActual on the
                // next paint.
                imagenActual = img;
                panelContenedor.Invalidate(); // Forzar redibujado
            }
            catch
            {
                // Any exception, such as a network error, an unreadable file or data that is not
                // an image, ends here with the sin_imagen picture, so the panel never keeps
                // showing the previous product's picture.
                imagenActual = Properties.Resources.sin_imagen;
                panelContenedor.Invalidate();
            }
        }

        /// <summary>
        /// Draws imagenActual scaled to fit the panel with its aspect ratio kept, or a centred grey
        /// notice when it is null.
        /// </summary>
        private void panelContenedor_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (imagenActual != null) // Mostrar imagen si existe
            {
                Rectangle destRect = GetProportionalRectangle(panelContenedor.ClientRectangle, imagenActual.Size);
                e.Graphics.DrawImage(imagenActual, destRect);
            }
            else // Mostrar mensaje si no hay imagen
            {
                using (Font font = new Font("Segoe UI", 10, FontStyle.Italic))
                using (Brush brush = new SolidBrush(Color.Gray))
                {
                    string message = "Sin imagen disponible";
                    SizeF size = e.Graphics.MeasureString(message, font);
                    // Example: on the designer's 414 x 589 panel, a message measured at 150 x 19
                    // is drawn at (132, 285).
                    e.Graphics.DrawString(message, font, brush,
                        (panelContenedor.Width - size.Width) / 2,
                        (panelContenedor.Height - size.Height) / 2);
                }
            }
        }

        /// <summary>
        /// Scales the image by the smaller of the two ratios, so it fits both ways, and centres it.
        /// Example: an 800 x 600 picture in the 414 x 589 panel gives ratios 0.5175 and about 0.98;
        /// 0.5175 wins, so the picture becomes 414 x 310 (310.5 truncated) at x 0 and y (589 - 310)
        /// / 2 = 139 with integer division.
        /// </summary>
        private Rectangle GetProportionalRectangle(Rectangle container, Size imgSize)
        {
            // A ratio above 1 enlarges a small picture until it reaches one edge of the panel.
            float ratio = Math.Min((float)container.Width / imgSize.Width, (float)container.Height / imgSize.Height);
            int newWidth = (int)(imgSize.Width * ratio);
            int newHeight = (int)(imgSize.Height * ratio);
            int x = container.X + (container.Width - newWidth) / 2;
            int y = container.Y + (container.Height - newHeight) / 2;
            return new Rectangle(x, y, newWidth, newHeight);
        }

        // ----------- BOTONES ACCIÓN -----------
        private void dgvEntradas_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // Clicks on a header come with index -1 and are ignored here.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            DataGridViewRow row = dgvEntradas.Rows[e.RowIndex];
            string columnName = dgvEntradas.Columns[e.ColumnIndex].Name;
            // A click on any cell, not only on the action columns, loads that row's picture and
            // records its path.
            string rutaImagen = row.Cells["ruta_imagen"]?.Value?.ToString();
            rutaImagenSeleccionada = rutaImagen;
            CargarImagenEnPanel(rutaImagen);

            // The window is needed as the owner for the privilege check and the dialogs below;
            // without it, nothing else runs.
            Form owner = this.FindForm();
            if (owner == null)
            {
                MessageBox.Show("No se pudo encontrar la ventana principal.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // ----------- EDITAR -----------
            if (columnName == "Editar" && dgvEntradas.Columns["Editar"].Visible)

            {
                try
                {
                    // HasPrivilege is checked first; only when it is false is
                    // MainForm.AsegurarPrivilegio called with the owner window, and the edit goes
                    // on only if that returns true.
                    if (!UsuarioPuedeEditarEntradas() && !MainForm.AsegurarPrivilegio(owner, "EditarEntradas", "realizar esta acción"))
                    {
                        return;
                    }
                    // These values are taken from the row as the grid holds it, not read again
                    // from the database, and the dialog starts with them.
                    string lote = row.Cells["numero_lote"].Value.ToString();
                    string producto = row.Cells["nombre_producto"].Value.ToString();
                    // A row whose expiry date is NULL makes Convert.ToDateTime throw, and the
                    // catch below shows the error instead of opening the dialog.
                    DateTime fechaCaducidad = Convert.ToDateTime(row.Cells["fecha_caducidad"].Value);
                    double cantidad = Convert.ToDouble(row.Cells["cantidad"].Value);

                    // If the entry is gone, r.Read() is false and both keep 0, which is what the
                    // dialog then receives.
                    long idLote = 0;
                    int idProducto = 0;

                    using (MySqlConnection conn = new MySqlConnection(conexionString))
                    {
                        conn.Open();

                        // The lot is the one this entry points at: the same lot number can exist
                        // for another product or warehouse.
                        string queryLote = "SELECT l.id_lote, l.id_producto FROM lotes l JOIN entradas e ON e.id_lote = l.id_lote WHERE e.id_entrada=@id";
                        using (MySqlCommand cmd = new MySqlCommand(queryLote, conn))
                        {
                            cmd.Parameters.AddWithValue("@id", Convert.ToInt64(row.Cells["id_entrada"].Value));
                            using (MySqlDataReader r = cmd.ExecuteReader())
                            {
                                if (r.Read())
                                {
                                    idLote = r.GetInt64("id_lote");
                                    idProducto = r.GetInt32("id_producto");
                                }
                            }
                        }
                    }

                    using (EditarEntradaForm editarForm =
                        new EditarEntradaForm(idLote, idProducto, producto, lote, fechaCaducidad, cantidad, conexionString))
                    {
                        // The grid and the picture are reloaded only when the dialog returns OK;
                        // any other way of closing it leaves them as they were.
                        if (editarForm.ShowDialog(owner) == DialogResult.OK)
                            RefrescarGridEImagen();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(owner, "Error al editar entrada:\n" + ex.Message,
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }


            // ----------- ELIMINAR -----------
            else if (columnName == "Eliminar" && dgvEntradas.Columns["Eliminar"].Visible)

            {
                try
                {
                    // The same two-step privilege check as for editing, here for EliminarEntradas.
                    if (!UsuarioPuedeEliminarEntradas() && !MainForm.AsegurarPrivilegio(owner, "EliminarEntradas", "realizar esta acción")) return;

                    // Nothing is deleted before the user answers; any answer but Yes returns.
                    var confirm = MessageBox.Show(owner,
                        "⚠ Al eliminar esta entrada se eliminarán también el lote, sus demás entradas y todas las salidas relacionadas.\n\n¿Deseas continuar?",
                        "Confirmar eliminación total",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);

                    if (confirm != DialogResult.Yes) return;

                    // The id comes from the grid and is looked up again inside the transaction, so
                    // an entry that was removed meanwhile is reported rather than deleted a second
                    // time.
                    long idEntrada = Convert.ToInt64(row.Cells["id_entrada"].Value);

                    using (MySqlConnection conn = new MySqlConnection(conexionString))
                    {
                        conn.Open();
                        using (MySqlTransaction tran = conn.BeginTransaction())
                        {
                            long idLote;

                            using (MySqlCommand cmd = new MySqlCommand(
                                "SELECT id_lote FROM entradas WHERE id_entrada=@id", conn, tran))
                            {
                                cmd.Parameters.AddWithValue("@id", idEntrada);
                                // ExecuteScalar returns null when no entry row matches, as after
                                // another user has deleted it since the grid was loaded.
                                object result = cmd.ExecuteScalar();

                                if (result == null)
                                {
                                    // The rollback ends the transaction before returning; nothing
                                    // has been changed at this point.
                                    tran.Rollback();
                                    MessageBox.Show("La entrada ya no existe.");
                                    return;
                                }

                                idLote = Convert.ToInt64(result);
                            }

                            // Rows in salidas and entradas point at the lot through id_lote, so
                            // they are deleted before the lot row: the lot's other entries too, or
                            // they would point at a lot that no longer exists. All three deletes
                            // run in one transaction, so an exception before Commit leaves none of
                            // them applied.
                            using (MySqlCommand cmdSalidas = new MySqlCommand(
                                "DELETE FROM salidas WHERE id_lote=@lote", conn, tran))
                            {
                                cmdSalidas.Parameters.AddWithValue("@lote", idLote);
                                cmdSalidas.ExecuteNonQuery();
                            }

                            using (MySqlCommand cmdEntrada = new MySqlCommand(
                                "DELETE FROM entradas WHERE id_lote=@lote", conn, tran))
                            {
                                cmdEntrada.Parameters.AddWithValue("@lote", idLote);
                                cmdEntrada.ExecuteNonQuery();
                            }

                            using (MySqlCommand cmdLote = new MySqlCommand(
                                "DELETE FROM lotes WHERE id_lote=@lote", conn, tran))
                            {
                                cmdLote.Parameters.AddWithValue("@lote", idLote);
                                cmdLote.ExecuteNonQuery();
                            }

                            tran.Commit();
                        }
                    }

                    // Reached only after Commit; a failure in any delete jumps to the catch below,
                    // and the using blocks dispose the uncommitted transaction, which rolls it
                    // back.
                    MessageBox.Show(owner,
                        "✅ Entrada, lote y salidas eliminados correctamente.",
                        "Éxito", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Reloads with the current filter and shows the first row's picture, or the
                    // empty notice when no entries remain.
                    RefrescarGridEImagen();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(owner,
                        "❌ Error al eliminar entrada:\n" + ex.Message,
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        // ----------- IMPORTAR EXCEL -----------
        private void ImportarEntradasDesdeExcel()
        {
            // Reads the first worksheet row by row; for each valid row it adds the quantity to the
            // matching lot or creates that lot, then inserts an entry. Each row runs in its own
            // try, so a bad row is reported and skipped without stopping the rest or undoing rows
            // already stored.
            try
            {
                Form owner = this.FindForm();
                if (owner == null)
                {
                    MessageBox.Show("No se pudo encontrar la ventana principal.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The same two-step privilege check as the other actions, for CrearEntradas.
                if (!UsuarioPuedeCrearEntradas() && !MainForm.AsegurarPrivilegio(owner, "CrearEntradas", "realizar esta acción"))
                {
                    return;
                }

                // =============================
                // 1) Seleccionar almacén
                // =============================
                int idAlmacenSeleccionado;

                // The general administrator chooses the target warehouse in a dialog; anyone else
                // imports into the session's warehouse, where a value of 0 or below means none is
                // assigned.
                if (Sesion.UsuarioActual.EsAdminGeneral)
                {
                    using (var frm = new SeleccionarAlmacenForm())
                    {
                        if (frm.ShowDialog(owner) != DialogResult.OK)
                            return;

                        idAlmacenSeleccionado = frm.IdAlmacenSeleccionado;
                    }
                }
                else
                {
                    idAlmacenSeleccionado = Sesion.UsuarioActual.IdAlmacen;

                    if (idAlmacenSeleccionado <= 0)
                    {
                        MessageBox.Show("Tu usuario no tiene un almacén asignado.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // =============================
                // 2) Seleccionar archivo Excel
                // =============================
                var openFile = new OpenFileDialog
                {
                    Filter = "Archivos Excel|*.xlsx"
                };

                // Cancelling the file dialog returns before anything is read or written.
                if (openFile.ShowDialog(owner) != DialogResult.OK)
                    return;

                // =============================
                // 3) Leer Excel e importar
                // =============================
                using (var wb = new XLWorkbook(openFile.FileName))
                {
                    // Each row holds the product name, lot number, expiry date and quantity in
                    // columns 1 to 4; Skip(1) drops the first used row, which is taken as the
                    // header.
                    var ws = wb.Worksheet(1);
                    // On a sheet with no used cells, RangeUsed returns null and the outer catch
                    // reports the error.
                    var filas = ws.RangeUsed().RowsUsed().Skip(1);

                    using (MySqlConnection conn = new MySqlConnection(conexionString))
                    {
                        // One connection serves every row, and no transaction wraps them, so each
                        // statement is stored as soon as it runs.
                        conn.Open();

                        foreach (var fila in filas)
                        {
                            try
                            {
                                string nombreProd = fila.Cell(1).GetString().Trim();
                                string numeroLote = fila.Cell(2).GetString().Trim();
                                string fechaCad = fila.Cell(3).GetString().Trim();
                                // GetDouble throws when the cell holds no number; the catch for
                                // the row reports it with the row number.
                                double cantidad = fila.Cell(4).GetDouble();

                                // TryParse reads the text with the current culture's date order; a
                                // row it rejects is reported and skipped before anything is
                                // written.
                                if (!DateTime.TryParse(fechaCad, out DateTime fechaCaducidad))
                                {
                                    MessageBox.Show(owner,
                                        $"⚠ Fecha inválida en producto '{nombreProd}', lote '{numeroLote}'. Fila omitida.");
                                    continue;
                                }

                                // =============================
                                // 4) Obtener producto DEL ALMACÉN SELECCIONADO
                                // =============================
                                long idProducto;
                                // Product names must match exactly within the chosen warehouse, so
                                // the same name in another warehouse is never used.
                                using (var cmdProd = new MySqlCommand(
                                    "SELECT id_producto FROM productos WHERE nombre=@n AND id_almacen=@alm", conn))
                                {
                                    cmdProd.Parameters.AddWithValue("@n", nombreProd);
                                    cmdProd.Parameters.AddWithValue("@alm", idAlmacenSeleccionado);

                                    object resProd = cmdProd.ExecuteScalar();

                                    if (resProd == null)
                                    {
                                        MessageBox.Show(owner,
                                            $"⚠ Producto '{nombreProd}' no existe en este almacén. Fila omitida.");
                                        continue;
                                    }

                                    idProducto = Convert.ToInt64(resProd);
                                }

                                // =============================
                                // 5) Verificar / crear lote
                                // =============================
                                long idLote;

                                // A lot is identified by number, product and warehouse together;
                                // the same number for another product or warehouse leads to a
                                // separate lot.
                                using (var cmdLote = new MySqlCommand(
                                    @"SELECT id_lote, stock_actual 
                              FROM lotes 
                              WHERE numero_lote=@lote 
                              AND id_producto=@prod 
                              AND id_almacen=@alm", conn))
                                {
                                    cmdLote.Parameters.AddWithValue("@lote", numeroLote);
                                    cmdLote.Parameters.AddWithValue("@prod", idProducto);
                                    cmdLote.Parameters.AddWithValue("@alm", idAlmacenSeleccionado);

                                    using (var r = cmdLote.ExecuteReader())
                                    {
                                        if (r.Read())
                                        {
                                            idLote = r.GetInt64("id_lote");
                                            double stockActual = r.GetDouble("stock_actual");
                                            // The reader is closed before the UPDATE runs on the
                                            // same connection, since a MySqlConnection allows only
                                            // one open reader at a time.
                                            r.Close();

                                            using (var cmdUpdate = new MySqlCommand(
                                                @"UPDATE lotes 
                                          SET stock_actual=@nuevoStock, fecha_caducidad=@cad 
                                          WHERE id_lote=@id", conn))
                                            {
                                                // Example: a lot with stock_actual 40 and a row
                                                // quantity of 10 ends with 50, and the row's expiry
                                                // date replaces the stored one.
                                                cmdUpdate.Parameters.AddWithValue("@nuevoStock", stockActual + cantidad);
                                                cmdUpdate.Parameters.AddWithValue("@cad", fechaCaducidad);
                                                cmdUpdate.Parameters.AddWithValue("@id", idLote);
                                                cmdUpdate.ExecuteNonQuery();
                                            }
                                        }
                                        else
                                        {
                                            r.Close();

                                            using (var cmdInsert = new MySqlCommand(
                                                @"INSERT INTO lotes 
                                          (id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen)
                                          VALUES (@prod,@lote,@cad,@stock,@alm)", conn))
                                            {
                                                cmdInsert.Parameters.AddWithValue("@prod", idProducto);
                                                cmdInsert.Parameters.AddWithValue("@lote", numeroLote);
                                                cmdInsert.Parameters.AddWithValue("@cad", fechaCaducidad);
                                                cmdInsert.Parameters.AddWithValue("@stock", cantidad);
                                                cmdInsert.Parameters.AddWithValue("@alm", idAlmacenSeleccionado);
                                                cmdInsert.ExecuteNonQuery();

                                                // LastInsertedId is the AUTO_INCREMENT id of the new
                                                // lot, which the entry insert below uses.
                                                idLote = cmdInsert.LastInsertedId;
                                            }
                                        }
                                    }
                                }

                                // =============================
                                // 6) Registrar entrada
                                // =============================
                                using (var cmdEnt = new MySqlCommand(
                                    @"INSERT INTO entradas (id_lote, id_almacen, fecha, cantidad)
                              VALUES (@loteId, @alm, NOW(), @cant)", conn))
                                {
                                    // The entry is dated by the server's NOW(), not by any value
                                    // in the worksheet.
                                    cmdEnt.Parameters.AddWithValue("@loteId", idLote);
                                    cmdEnt.Parameters.AddWithValue("@alm", idAlmacenSeleccionado);
                                    cmdEnt.Parameters.AddWithValue("@cant", cantidad);
                                    cmdEnt.ExecuteNonQuery();
                                }

                            }
                            catch (Exception exFila)
                            {
                                // Rows are reported by their sheet row number, header included, so
                                // the message points at the row to correct.
                                MessageBox.Show(owner,
                                    $"⚠ Error en fila {fila.RowNumber()}: {exFila.Message}");
                            }
                        }
                    }
                }

                // Shown whenever the loop finishes, also when rows were skipped; each of those was
                // reported on its own above.
                MessageBox.Show(owner,
                    "✅ Entradas importadas y stock actualizado correctamente.");

                // Reloads with the current filter and an empty search text.
                CargarEntradas();
            }
            catch (Exception ex)
            {
                // Errors outside the handling for each row, such as an unreadable file, a null
                // RangeUsed or a failed connection, end the import here.
                MessageBox.Show(this.FindForm(),
                    "❌ Error al importar: " + ex.Message);
            }
        }

        /// <summary>
        /// Each of these four checks asks MainForm.HasPrivilege about one privilege name; the
        /// callers turn to MainForm.AsegurarPrivilegio only when it returns false.
        /// </summary>
        private bool UsuarioPuedeCrearEntradas()
        {
            return MainForm.HasPrivilege("CrearEntradas");
        }

        private bool UsuarioPuedeEditarEntradas()
        {
            return MainForm.HasPrivilege("EditarEntradas");
        }

        private bool UsuarioPuedeEliminarEntradas()
        {
            return MainForm.HasPrivilege("EliminarEntradas");
        }
        /// <summary>
        /// The privilege name here is 'GenerarCodigo', the same one the barcode button passes to
        /// AsegurarPrivilegio.
        /// </summary>
        private bool UsuarioPuedeGenerarCodigos()
        {
            return MainForm.HasPrivilege("GenerarCodigo");
        }

        /// <summary>
        /// Opens a new DatosDeEntrada dialog for one manual entry; saving is done by
        /// BtnRegistrar_Click through the Click handler attached below.
        /// </summary>
        private void btnRegistroManual_Click(object sender, EventArgs e)
        {
            try
            {
                Form owner = this.FindForm();
                if (owner == null)
                {
                    MessageBox.Show("No se pudo verificar privilegios: ventana principal no encontrada.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!UsuarioPuedeCrearEntradas() && !MainForm.AsegurarPrivilegio(owner, "CrearEntradas", "realizar esta acción"))
                {
                    return;
                }

                // Crear instancia del control
                datosEntrada = new DatosDeEntrada();

                // Limpiar TextBox al abrir
                datosEntrada.LoteText.Text = "";

                // Al dar clic en Registrar, también refrescar el DataGrid
                datosEntrada.BtnRegistrar.Click += (s, ev) =>
                {
                    // The form is passed in so the handler reads its fields and can close it after
                    // a successful save.
                    BtnRegistrar_Click(s, ev, datosEntrada);
                    // This reload runs after every click, also when validation stopped the
                    // registration.
                    CargarEntradas();
                };

                // The first product is preselected and its picture shown, so the dialog opens with
                // a picture whenever products exist; the cast expects each item to be a
                // DatosDeEntrada.ProductoModelo.
                if (datosEntrada.ProductoCombo.Items.Count > 0)
                {
                    datosEntrada.ProductoCombo.SelectedIndex = 0; // Índice válido
                    int idProducto = ((DatosDeEntrada.ProductoModelo)datosEntrada.ProductoCombo.SelectedItem).Id;
                    string rutaImagenProducto = ObtenerRutaImagenProducto(idProducto);
                    datosEntrada.CargarImagenProducto(rutaImagenProducto); // Cargar imagen inicial
                }

                // mostrar como dialogo, se ejecuta despues de cualquier inicializacion
                datosEntrada.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog waits until the dialog closes, which BtnRegistrar_Click does with
                // frm.Close() after a successful save.
                datosEntrada.ShowDialog(owner);


            }
            catch (Exception ex)
            {
                MessageBox.Show(this.FindForm(), "Error al abrir el formulario de entrada:\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validates the dialog, then updates or creates the lot and inserts the entry on one
        /// connection, as separate statements without a transaction.
        /// </summary>
        private void BtnRegistrar_Click(object sender, EventArgs e, DatosDeEntrada frm)
        {
            // VALIDACIONES
            if (frm.ProductoCombo.SelectedIndex < 0)
            {
                MessageBox.Show("Selecciona un producto.");
                return;
            }
            if (string.IsNullOrWhiteSpace(frm.LoteText.Text))
            {
                MessageBox.Show("Ingresa el número de lote.");
                return;
            }
            // double.TryParse uses the current culture, so the decimal separator must be the
            // system's own; zero and negative amounts are refused.
            if (!double.TryParse(frm.CantidadText.Text, out double cantidad) || cantidad <= 0)
            {
                MessageBox.Show("Cantidad inválida.");
                return;
            }

            // OBTENER VALORES
            var prod = (DatosDeEntrada.ProductoModelo)frm.ProductoCombo.SelectedItem;
            int idProducto = prod.Id;
            // Manual entries go to the session user's warehouse; the general administrator's
            // (IdAlmacen 0, all warehouses) go to the product's warehouse.
            int idAlmacen = Sesion.UsuarioActual.EsAdminGeneral ? prod.IdAlmacen : Sesion.UsuarioActual.IdAlmacen; // el almacén donde se registra
            // Trimming makes ' A12 ' and 'A12' find the same lot.
            string lote = frm.LoteText.Text.Trim();
            // .Date drops the time of day, so the stored expiry is midnight of the chosen day.
            DateTime fechaCaducidad = frm.FechaCaducidad.Value.Date;

            try
            {
                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    long idLote;

                    // 1) VERIFICAR SI EL LOTE YA EXISTE EN ESTE ALMACÉN
                    string checkLote = @"SELECT id_lote, stock_actual 
                  FROM lotes 
                  WHERE id_producto = @p 
                    AND numero_lote = @l 
                    AND id_almacen = @a";

                    using (MySqlCommand cmdCheck = new MySqlCommand(checkLote, conn))
                    {
                        cmdCheck.Parameters.AddWithValue("@p", idProducto);
                        cmdCheck.Parameters.AddWithValue("@l", lote);
                        cmdCheck.Parameters.AddWithValue("@a", idAlmacen);

                        using (MySqlDataReader r = cmdCheck.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                // SI EXISTE → ACTUALIZAR STOCK
                                idLote = r.GetInt64("id_lote");
                                double stockActual = r.GetDouble("stock_actual");
                                // Closed before the UPDATE, because the connection can have only
                                // one open reader.
                                r.Close();

                                string update = @"UPDATE lotes 
                              SET stock_actual = @nuevo, 
                                  fecha_caducidad = @cad 
                              WHERE id_lote = @id";

                                using (MySqlCommand cmdUp = new MySqlCommand(update, conn))
                                {
                                    // Same rule as the import: the stock grows by the new quantity
                                    // (40 + 10.5 = 50.5), and the expiry chosen now replaces the
                                    // stored one.
                                    cmdUp.Parameters.AddWithValue("@nuevo", stockActual + cantidad);
                                    cmdUp.Parameters.AddWithValue("@cad", fechaCaducidad);
                                    cmdUp.Parameters.AddWithValue("@id", idLote);
                                    cmdUp.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                // SI NO EXISTE → INSERTAR NUEVO LOTE
                                r.Close();

                                string insert = @"INSERT INTO lotes 
                              (id_producto, numero_lote, fecha_caducidad, stock_actual, id_almacen)
                              VALUES (@p, @l, @c, @s, @a)";

                                using (MySqlCommand cmdNew = new MySqlCommand(insert, conn))
                                {
                                    cmdNew.Parameters.AddWithValue("@p", idProducto);
                                    cmdNew.Parameters.AddWithValue("@l", lote);
                                    cmdNew.Parameters.AddWithValue("@c", fechaCaducidad);
                                    cmdNew.Parameters.AddWithValue("@s", cantidad);
                                    cmdNew.Parameters.AddWithValue("@a", idAlmacen);

                                    cmdNew.ExecuteNonQuery();
                                    // LastInsertedId gives the new lot's id to the entry insert
                                    // below.
                                    idLote = cmdNew.LastInsertedId;
                                }
                            }
                        }
                    }

                    // 2) REGISTRAR ENTRADA EN TABLA "entradas"
                    string insertEntrada = @"INSERT INTO entradas 
                  (id_lote, id_almacen, fecha, cantidad)
                  VALUES (@l, @a, NOW(), @c)";

                    using (MySqlCommand cmdEnt = new MySqlCommand(insertEntrada, conn))
                    {
                        cmdEnt.Parameters.AddWithValue("@l", idLote);
                        cmdEnt.Parameters.AddWithValue("@a", idAlmacen);
                        cmdEnt.Parameters.AddWithValue("@c", cantidad);
                        cmdEnt.ExecuteNonQuery();
                    }
                }

                // After this message the grid is reloaded, the event tells subscribers, and the
                // dialog is closed, which ends ShowDialog in btnRegistroManual_Click.
                MessageBox.Show("✔ Entrada registrada correctamente");
                CargarEntradas();
                RefrescarGridEImagen();
                // Disparar evento para notificar a MainForm
                EntradaRegistrada?.Invoke();
                frm.Close();
            }

            catch (Exception ex)
            {
                // On failure the dialog stays open with the user's input, so the entry can be
                // tried again.
                MessageBox.Show("❌ Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Reloads the grid and shows the picture of the first row, the newest entry; with no rows
        /// it clears imagenActual so that the panel shows its notice.
        /// </summary>
        private void RefrescarGridEImagen()
        {
            // Recargar los datos en el DataGridView
            CargarEntradas();

            // Actualizar imagen del primer registro
            if (dgvEntradas.Rows.Count > 0)
            {
                // Rows[0] is the newest entry because the query orders by e.fecha descending.
                string rutaImagen = dgvEntradas.Rows[0].Cells["ruta_imagen"].Value?.ToString();
                CargarImagenEnPanel(rutaImagen);
            }
            else
            {
                imagenActual = null;
                panelContenedor.Invalidate();
            }
        }

        /// <summary>
        /// Runs the query on every keystroke with the trimmed text and the filter chosen at that
        /// moment; an empty text loads everything the warehouse filter allows.
        /// </summary>
        private void TxtBuscar3D_TextChanged(object sender, EventArgs e)
        {
            string texto = txtBuscar3D.Text.Trim();

            // Obtener filtro de la ComboBox
            string filtro = cboFiltro.SelectedItem?.ToString() ?? "Todos";

            // Llamar a CargarEntradas con filtro y texto
            CargarEntradas(filtro, texto);
        }

        // ------ OBTENER RUTA DE LA IMAGEN DEL PRODUCTO ----------
        private string ObtenerRutaImagenProducto(object idProducto)
        {
            // Returns the product's ruta_imagen, or an empty string when there is no such product
            // or the path is NULL; CargarImagenEnPanel turns an empty path into the sin_imagen
            // picture.
            string rutaImagen = "";

            using (MySqlConnection conn = new MySqlConnection(conexionString))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand("SELECT ruta_imagen FROM productos WHERE id_producto = @id", conn))
                {
                    cmd.Parameters.AddWithValue("@id", idProducto);

                    object result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                        rutaImagen = result.ToString();
                }
            }
            return rutaImagen;
        }

        /// <summary>
        /// Restyles a button as flat, with its picture above the label, and scales the picture into
        /// the space left over. Example: a 105 x 160 button whose label measures 19 px high leaves
        /// 160 - (19 + 10) - 20 = 111 px of height and 105 - 20 = 85 px of width, so a 512 x 512
        /// picture becomes 85 x 85.
        /// </summary>
        private void AjustarImagenBotonConTexto(System.Windows.Forms.Button btn, System.Drawing.Image img)
        {
            if (btn == null || img == null) return;

            // Estilo plano
            btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            btn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            btn.BackColor = Color.White;

            // Padding interno para que la imagen y texto no toquen bordes
            btn.Padding = new Padding(5);

            // Margen extra de 10px desde cada borde
            int margenExtra = 10;

            // Calcular altura del texto + padding
            int textoAltura = TextRenderer.MeasureText(btn.Text, btn.Font).Height + 10;

            // Espacio disponible para la imagen dentro del botón
            int espacioImagenAlto = btn.Height - textoAltura - (margenExtra * 2);
            int espacioImagenAncho = btn.Width - (margenExtra * 2);

            // Below 10 px either way the method returns, and the button keeps whatever Image it
            // already had.
            if (espacioImagenAlto < 10 || espacioImagenAncho < 10) return;

            // Calcular tamaño proporcional
            Size tamImagen = AjustarProporcional(img.Size, new Size(espacioImagenAncho, espacioImagenAlto));

            // Crear imagen redimensionada
            Bitmap resized = new Bitmap(img, tamImagen);

            // Asignar la imagen
            btn.Image = resized;
        }

        /// <summary>
        /// Scales by the smaller ratio, so the result fits both limits with its shape kept; the
        /// casts to int truncate. Example: 170 x 100 into 85 x 111 gives ratios 0.5 and 1.11, so
        /// 0.5 wins and the result is 85 x 50.
        /// </summary>
        private Size AjustarProporcional(Size original, Size maximo)
        {
            double ratioX = (double)maximo.Width / original.Width;
            double ratioY = (double)maximo.Height / original.Height;
            double escala = Math.Min(ratioX, ratioY);
            int anchoNuevo = (int)(original.Width * escala);
            int altoNuevo = (int)(original.Height * escala);
            return new Size(anchoNuevo, altoNuevo);
        }

        // ------ CARGAR PRODUCTO ------
        private void CargarProductos(DatosDeEntrada datosControl)
        {
            // Binds every product, of all warehouses, to the combo by name with id_producto as the
            // value; without a form to fill it only shows a message.
            if (datosControl == null)
            {
                MessageBox.Show("El UserControl de datos de entrada no está inicializado.");
                return;
            }

            try
            {
                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    string query = "SELECT id_producto, nombre FROM productos ORDER BY nombre";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        // dt.Load reads the whole result, so the reader and the connection can
                        // close while the combo keeps the data.
                        dt.Load(reader);

                        datosControl.ProductoCombo.DataSource = dt;
                        datosControl.ProductoCombo.DisplayMember = "nombre";
                        datosControl.ProductoCombo.ValueMember = "id_producto";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar productos:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Gives the grid a flat look: teal headers 40 px high, white cells with pale alternate
        /// rows, horizontal lines only, full-row selection, and columns that fill the width and
        /// cannot be resized by the user.
        /// </summary>
        private void AplicarEstiloDGV(DataGridView dgv)
        {
            // Fondo
            dgv.BackgroundColor = Color.White;
            dgv.BorderStyle = BorderStyle.None;
            // Líneas suaves
            dgv.GridColor = Color.FromArgb(220, 220, 220);
            // Without this, the system's visual styles replace the header colours set below.
            dgv.EnableHeadersVisualStyles = false;
            // Celdas minimalistas

            dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;

            dgv.AdvancedCellBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            dgv.AdvancedCellBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
            dgv.AdvancedCellBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
            dgv.AdvancedCellBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;

            // Encabezados flat y grandes
            dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(0, 150, 136); // Verde
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv.ColumnHeadersHeight = 40;
            // Resizing is disabled so that the 40 px header height set above is kept.
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            // Celdas
            dgv.DefaultCellStyle.BackColor = Color.White;
            dgv.DefaultCellStyle.ForeColor = Color.Black;
            dgv.DefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Regular);
            dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0, 200, 185);
            dgv.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Filas alternas muy sutiles
            dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(240, 248, 248);
            dgv.AlternatingRowsDefaultCellStyle.ForeColor = Color.Black;

            // Filas planas con línea
            dgv.RowTemplate.Height = 38;
            dgv.RowHeadersVisible = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToResizeColumns = false;

            // Auto tamaño de columnas
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }
        /// <summary>
        /// Clips the grid to a rounded rectangle and adds a cell painter that draws a dark 2 px
        /// line under the last row.
        /// </summary>
        private void RedondearBordesDataGridView(DataGridView dgv, int radio = 12)
        {
            // The region is rebuilt each time the grid's size changes (the window enlarged or
            // maximized); built once, it would hide what lies past the size at Load.
            EventHandler redondear = (s, e) =>
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    Rectangle rect = new Rectangle(0, 0, dgv.Width, dgv.Height);
                    int diameter = radio * 2;

                    path.StartFigure();
                    path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);                      // Esquina superior izquierda
                    path.AddArc(rect.Right - diameter, rect.Y, diameter, diameter, 270, 90);       // Esquina superior derecha
                    path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90); // Esquina inferior derecha
                    path.AddArc(rect.X, rect.Bottom - diameter, diameter, diameter, 90, 90);       // Esquina inferior izquierda
                    path.CloseFigure();

                    // The region is built from the grid's current size and clips everything
                    // outside the rounded outline. With radio 12 each corner arc is 24 px across.
                    dgv.Region = new Region(path);
                }
            };
            // Run once now for the current size, then again on each size change.
            redondear(dgv, EventArgs.Empty);
            dgv.SizeChanged += redondear;

            // Dibujar línea oscura sólo debajo de la última fila
            dgvEntradas.CellPainting += (s, e) =>
            {
                // Header cells, with index -1, are left to the default painting.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // The grid's own code first paints the whole cell, the line is drawn over it,
                    // and Handled stops a second default paint.
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                    using (Pen pen = new Pen(Color.FromArgb(39, 39, 58), 2))
                    {
                        // Rows.Count - 1 is the last entry because the grid has no new-row line.
                        if (e.RowIndex == dgvEntradas.Rows.Count - 1) // Última fila
                        {
                            e.Graphics.DrawLine(pen,
                                e.CellBounds.Left,
                                e.CellBounds.Bottom - 1,
                                e.CellBounds.Right,
                                e.CellBounds.Bottom - 1);
                        }
                    }

                    e.Handled = true;
                }
            };
        }

        // método para usar en Load del UserControl o form
        private void RegistrarEntradas_Load(object sender, EventArgs e)
        {
            // Runs after EntradasForm_Load, which the constructor attached first.
            AplicarEstiloDGV(dgvEntradas);
            // Each call attaches new SizeChanged and CellPainting handlers; here it runs once per
            // Load.
            RedondearBordesDataGridView(dgvEntradas, 12); // radio de redondeo que queramos
        }

        /// <summary>
        /// Writes one A4 PDF, CodigosBarras_Todos.pdf in the program's CodigosBarras folder, with a
        /// title, the barcode picture and a divider for each lot, then opens it with the default
        /// program. The file is replaced on every call.
        /// </summary>
        internal static void GenerarPDFCodigos(List<string> lotes)
        {
            string carpeta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CodigosBarras");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(carpeta);

            string rutaPDF = Path.Combine(carpeta, "CodigosBarras_Todos.pdf");

            using (var fs = new FileStream(rutaPDF, FileMode.Create))
            using (var doc = new iTextSharp.text.Document(PageSize.A4))
            {
                PdfWriter.GetInstance(doc, fs);
                doc.Open();

                foreach (var lote in lotes)
                {
                    // A picture already named after the lot is reused; otherwise the helper is
                    // asked for one and the path it returns is used.
                    string imgPath = Path.Combine(carpeta, lote + ".png");
                    if (!File.Exists(imgPath))
                        imgPath = CodigoBarrasHelper.GenerarCodigoBarras(lote);

                    doc.Add(new Paragraph("Lote: " + lote, FontFactory.GetFont("Helvetica-Bold", 14)));
                    doc.Add(new Paragraph("\n"));

                    // A lot without a picture file still gets its title and divider, only without
                    // the image.
                    if (File.Exists(imgPath))
                    {
                        var img = iTextSharp.text.Image.GetInstance(imgPath);
                        img.Alignment = Element.ALIGN_CENTER;
                        // ScaleToFit keeps the proportions within a 200 x 100 point box.
                        img.ScaleToFit(200f, 100f);
                        doc.Add(img);
                    }

                    doc.Add(new Paragraph("\n--------------------------------------\n"));
                }

                // Close finishes the document before the using blocks dispose it and the stream,
                // so the file is complete when it is opened below.
                doc.Close();
            }

            // UseShellExecute lets the shell open the PDF with the program associated with it; if
            // Start fails, the exception goes to the caller's catch.
            Process.Start(new ProcessStartInfo(rutaPDF) { UseShellExecute = true });
        }

        /// <summary>
        /// Creates barcode pictures for the lots of one warehouse that still lack a barcode and
        /// have stock, marks those lots and gathers the pictures into the PDF; with no lot pending
        /// it offers reprinting instead.
        /// </summary>
        private void btnGenerarCodigoBarra_Click(object sender, EventArgs e)
        {
            try
            {
                Form owner = this.FindForm();
                if (owner == null)
                {
                    MessageBox.Show("No se pudo verificar privilegios: ventana principal no encontrada.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The same two-step privilege check as the other actions, here for GenerarCodigo.
                if (!UsuarioPuedeGenerarCodigos() && !MainForm.AsegurarPrivilegio(owner, "GenerarCodigo", "generar códigos de barras")) return;

                int idAlmacen;

                // =============================
                // Selección de almacén
                // =============================
                if (Sesion.UsuarioActual.Rol.Equals("ADMINISTRADOR_GENERAL", StringComparison.OrdinalIgnoreCase))
                {
                    using (var frm = new SeleccionarAlmacenForm())
                    {
                        if (frm.ShowDialog(owner) != DialogResult.OK)
                            return;

                        idAlmacen = frm.IdAlmacenSeleccionado;
                    }
                }
                else
                {
                    idAlmacen = Sesion.UsuarioActual.IdAlmacen;

                    if (idAlmacen <= 0)
                    {
                        MessageBox.Show("Tu usuario no tiene un almacén asignado.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // =============================
                // Obtener SOLO lotes NO generados y con stock > 0
                // =============================
                List<string> lotesSinCodigo = new List<string>();

                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();

                    // A NULL and an empty codigo_barras both count as missing; lots with no stock
                    // left are not included.
                    string query = @"
                    SELECT numero_lote 
                    FROM lotes 
                    WHERE (codigo_barras IS NULL OR codigo_barras = '')
                    AND stock_actual > 0
                    AND id_almacen = @alm";


                    using (var cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@alm", idAlmacen);

                        // All the numbers are read and the reader is closed before the UPDATEs
                        // run, since the connection allows only one open reader at a time.
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                                lotesSinCodigo.Add(reader.GetString("numero_lote"));
                        }
                    }



                    // Generar y marcar en BD
                    foreach (string lote in lotesSinCodigo)
                    {
                        // The images are created before the PDF is built, so GenerarPDFCodigos
                        // finds them on disk.
                        // Only the lot of this number in the chosen warehouse is marked; the same
                        // number in another warehouse keeps its own generation.
                        CodigoBarrasHelper.GenerarCodigoBarras(lote, idAlmacen);

                        string updateQuery = "UPDATE lotes SET codigo_generado = 1 WHERE numero_lote=@lote AND id_almacen=@alm";
                        using (var updateCmd = new MySqlCommand(updateQuery, conn))
                        {
                            updateCmd.Parameters.AddWithValue("@lote", lote);
                            updateCmd.Parameters.AddWithValue("@alm", idAlmacen);
                            updateCmd.ExecuteNonQuery();
                        }
                    }
                }

                // =============================
                // Si hay lotes nuevos, generar SOLO esos
                // =============================
                if (lotesSinCodigo.Count > 0)
                {
                    // The PDF holds only the lots found in this run and replaces the previous
                    // CodigosBarras_Todos.pdf.
                    GenerarPDFCodigos(lotesSinCodigo);
                    MessageBox.Show("✅ PDF generado correctamente con los códigos de barras.");
                }
                else
                {
                    MessageBox.Show("No hay lotes nuevos para generar códigos.\n" +
                                    "Puedes reimprimir códigos existentes.",
                                    "Sin lotes nuevos", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Opened only after the notice has been closed; the reprint dialog is modal to
                    // the owner window.
                    ReimprimirCodigoForm frm = new ReimprimirCodigoForm();
                    frm.ShowDialog(owner);
                }
            }
            catch (Exception ex)
            {
                // Any error, including one in the PDF step after lots were already marked, ends
                // here; marks written before it stay in the database.
                MessageBox.Show("❌ Error al generar códigos:\n" + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        // ------ CARGAR COMBO - BUSQUEDA Y INICIALIZAR DATOS ------
        private void EntradasForm_Load(object sender, EventArgs e)
        {
            // Se recarga ya con la tabla en pantalla: cargada en el constructor, sus columnas se
            // generan después y pierden lo que ConfigurarColumnasDataGridView ocultó y ordenó.
            CargarEntradas();
            // These choices must match the case labels in CargarEntradas exactly, or a choice adds
            // no search clause.
            cboFiltro.Items.Clear();
            cboFiltro.Items.AddRange(new string[]
            {
                "Todos",
                "Número Lote",
                "Producto",
                "Clave SAI",
                "Clase"
            });
            cboFiltro.SelectedIndex = 0;
            // Cargar productos al FORM

            if (datosEntrada != null)
            {
                // Skipped on the first load, since datosEntrada stays null until the manual-entry
                // button is used.
                CargarProductos(datosEntrada);
                datosEntrada.LoteText.Text = "";
            }

            // Cargar imagen inicial al FORM
            if (dgvEntradas.Rows.Count > 0)
            {
                var row = dgvEntradas.Rows[0];
                // Only the path is recorded and the panel repainted; the panel draws whatever
                // imagenActual already holds.
                rutaImagenSeleccionada = row.Cells["ruta_imagen"]?.Value?.ToString();
                panelContenedor.Invalidate();
            }

            // ------ ESTILOS DGV ------
            dgvEntradas.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(0, 120, 215); // Azul elegante
            dgvEntradas.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            dgvEntradas.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 10, System.Drawing.FontStyle.Bold);

            dgvEntradas.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 9);


        }
    }
}
