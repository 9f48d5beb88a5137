/*
 * Shows sent alerts from the MySQL table historial_alertas in a grid, lets the user narrow them by
 * date range, status and search text, and exports rows to an .xlsx file. Each grid load opens its
 * own connection, creates the table if absent, fills a DataTable, binds it to a grid whose eight
 * columns are defined once, then colors rows by status and writes the row count into the filter
 * label. The constructor wires the filter events before setting the default dates, so a filtered
 * load runs before Load, and Load then replaces it with a load that ignores the date, status and
 * search filters. Which warehouse's rows appear depends on Sesion.UsuarioActual.
 */
using ClosedXML.Excel;
using Guna.UI2.WinForms;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MeltaTor
{
    public partial class Historial : UserControl
    {
        /// <summary>
        /// Connection string read once in the constructor; every method here opens and disposes its
        /// own connection with it.
        /// </summary>
        private string cadenaConexion;

        public Historial()
        {
            InitializeComponent();
            // Must be assigned before the default dates below are set, because those assignments
            // raise ValueChanged and start a query with this string.
            cadenaConexion = ConexionHelper.ObtenerCadenaConexion();

            btnRefrescar.Click += btnRefrescar_Click;
            btnExportarExcel.Click += btnExportarExcel_Click;
            txtBuscar.TextChanged += txtBuscar_TextChanged;
            // The handlers are attached before the date defaults are assigned, so setting dtpDesde
            // and dtpHasta below fires Filtros_Changed and loads filtered data during
            // construction.
            cmbFiltroEstado.SelectedIndexChanged += Filtros_Changed;
            dtpDesde.ValueChanged += Filtros_Changed;
            dtpHasta.ValueChanged += Filtros_Changed;

            EstilosUI.AplicarEstiloButtonConImagen(btnExportarExcel, Properties.Resources.excel, null, 24);
            EstilosUI.AplicarEstiloButtonConImagen(btnRefrescar, Properties.Resources.actualizar, null, 24);
            EstilosUI.AplicarEstiloDatePicker(dtpDesde);
            EstilosUI.AplicarEstiloDatePicker(dtpHasta);
            EstilosUI.AplicarEstiloComboBox(cmbFiltroEstado);
            EstilosUI.AplicarEstiloTextBox(txtBuscar);

            // The designer value differs from this one, so ValueChanged fires here; the default
            // range is the last 30 days up to today.
            dtpDesde.Value = DateTime.Now.AddDays(-30);
            dtpHasta.Value = DateTime.Now;
        }

        private void Historial_Load(object sender, EventArgs e)
        {
            // Runs the unfiltered load after the constructor's filtered one, so the grid first
            // shown holds up to 500 newest rows regardless of the dates, status and search box;
            // the next filter change or Actualizar applies them.
            CargarHistorialAlertas();
            MostrarCorreoConfigurado();
        }

        private void ConfigurarDataGridView()
        {
            // Clearing first makes a repeat call rebuild the same eight columns instead of
            // appending duplicates.
            dgvHistorial.Columns.Clear();
            dgvHistorial.AutoGenerateColumns = false; // solo estas columnas, enlazadas por DataPropertyName

            // Column Name values are what other code looks up, such as row.Cells["Estado"];
            // DataPropertyName must match the SELECT aliases or the column stays empty.
            DataGridViewColumn[] columns = new DataGridViewColumn[]
            {
                new DataGridViewTextBoxColumn { Name = "FechaEnvio", DataPropertyName = "fecha_envio", HeaderText = "📅 Fecha Envío", Width = 150, DefaultCellStyle = new DataGridViewCellStyle { Format = "dd/MM/yyyy HH:mm" } },
                new DataGridViewTextBoxColumn { Name = "CorreoDestino", DataPropertyName = "correo_destino", HeaderText = "📧 Correo Destino", Width = 250 },
                new DataGridViewTextBoxColumn { Name = "Asunto", DataPropertyName = "asunto", HeaderText = "📋 Asunto", Width = 200 },
                new DataGridViewTextBoxColumn { Name = "TipoAlerta", DataPropertyName = "tipo_alerta", HeaderText = "🎯 Tipo Alerta", Width = 120 },
                new DataGridViewTextBoxColumn { Name = "ProductosIncluidos", DataPropertyName = "productos_incluidos", HeaderText = "📦 Productos", Width = 80, DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter } },
                new DataGridViewTextBoxColumn { Name = "Estado", DataPropertyName = "estado", HeaderText = "✅ Estado", Width = 100 },
                new DataGridViewTextBoxColumn { Name = "Detalles", DataPropertyName = "detalles", HeaderText = "📝 Detalles", Width = 150 },
                new DataGridViewTextBoxColumn { Name = "Usuario", DataPropertyName = "usuario", HeaderText = "👤 Usuario", Width = 120 }
            };

            // Callers invoke this only while the grid has no columns, so the definitions are built
            // once per control.
            dgvHistorial.Columns.AddRange(columns);
        }

        private void CargarHistorialAlertas()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    // This load and the filtered one create the table. Running either against an
                    // empty database then gives an empty grid instead of a missing-table error.
                    CrearTablaHistorialSiNoExiste(conn);

                    string query;

                    // A general admin sees rows of every warehouse here, while the filtered load
                    // limits the admin to warehouse 1.
                    if (Sesion.UsuarioActual.EsAdminGeneral)
                    {
                        query = @"
                SELECT 
                    fecha_envio,
                    correo_destino,
                    asunto,
                    tipo_alerta,
                    productos_incluidos,
                    estado,
                    detalles,
                    usuario
                FROM historial_alertas
                ORDER BY fecha_envio DESC
                LIMIT 500";
                    }
                    else
                    {
                        query = @"
                SELECT 
                    fecha_envio,
                    correo_destino,
                    asunto,
                    tipo_alerta,
                    productos_incluidos,
                    estado,
                    detalles,
                    usuario
                FROM historial_alertas
                WHERE id_almacen = @alm
                ORDER BY fecha_envio DESC
                LIMIT 500";
                    }

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        // The parameter is added only for the non-admin query, the only one that
                        // contains @alm.
                        if (!Sesion.UsuarioActual.EsAdminGeneral)
                            cmd.Parameters.AddWithValue("@alm", Sesion.UsuarioActual.IdAlmacen);

                        using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);

                            // Whichever load runs first defines the columns; later loads keep
                            // them.
                            if (dgvHistorial.Columns.Count == 0)
                                ConfigurarDataGridView();

                            // Binding replaces the rows, so row colors must be applied after this,
                            // not before.
                            dgvHistorial.DataSource = dt;
                            AplicarFormatoFilas();
                            ActualizarContadorRegistros(dt.Rows.Count);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from connecting to filling, ends here with the grid left as it was.
                MessageBox.Show("Error cargando historial:\n" + ex.Message);
            }
        }

        private void CargarHistorialFiltrado()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();
                    // Las fechas por defecto del constructor la ejecutan antes que Load: también crea la tabla
                    CrearTablaHistorialSiNoExiste(conn);

                    // WHERE 1=1 lets each optional filter below be appended uniformly as an AND
                    // clause.
                    string query = @"
                SELECT 
                    fecha_envio,
                    correo_destino,
                    asunto,
                    tipo_alerta,
                    productos_incluidos,
                    estado,
                    detalles,
                    usuario,
                    adjuntos
                FROM historial_alertas
                WHERE 1=1";

                    // Collected parameters are attached after the final SQL text is built,
                    // matching only the clauses actually appended.
                    var parametros = new List<MySqlParameter>();

                    // Filtro por almacén actual
                    if (Sesion.UsuarioActual.EsAdminGeneral)
                    {
                        // The general admin is fixed to warehouse 1 in this load.
                        query += " AND id_almacen = 1"; // MATRIZ
                    }
                    else
                    {
                        query += " AND id_almacen = @idAlmacen";
                        parametros.Add(new MySqlParameter("@idAlmacen", Sesion.UsuarioActual.IdAlmacen));
                    }

                    // Filtro por fecha
                    query += " AND DATE(fecha_envio) BETWEEN @desde AND @hasta";
                    // Only the date parts are compared, and BETWEEN includes both ends: a range
                    // from the 1st to the 31st keeps a row sent on the 31st at 23:59. A start
                    // after the end returns no rows.
                    parametros.Add(new MySqlParameter("@desde", dtpDesde.Value.Date));
                    parametros.Add(new MySqlParameter("@hasta", dtpHasta.Value.Date));

                    // Filtro por estado
                    if (cmbFiltroEstado.SelectedIndex > 0)
                    {
                        string estado = cmbFiltroEstado.SelectedItem.ToString();
                        // The comparison is against the exact item text from the designer, so
                        // changing an item's text there stops its filter being applied.
                        if (estado == "✅ Éxito")
                        {
                            query += " AND estado LIKE '%Éxito%'";
                        }
                        else if (estado == "❌ Error")
                        {
                            query += " AND estado LIKE '%Error%'";
                        }
                    }

                    // Filtro por búsqueda
                    if (!string.IsNullOrWhiteSpace(txtBuscar.Text))
                    {
                        query += @" AND (
                                correo_destino LIKE @busqueda 
                                OR asunto LIKE @busqueda 
                                OR detalles LIKE @busqueda
                             )";
                        // The text is wrapped in % for a substring match; any % or _ the user
                        // types also acts as a LIKE wildcard.
                        parametros.Add(new MySqlParameter("@busqueda", $"%{txtBuscar.Text}%"));
                    }

                    // The limit applies after filtering, so at most the 500 newest matching rows
                    // are shown.
                    query += " ORDER BY fecha_envio DESC LIMIT 500";

                    using (var cmd = new MySqlCommand(query, conn))
                    {
                        foreach (var param in parametros)
                        {
                            cmd.Parameters.Add(param);
                        }

                        using (var adapter = new MySqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            // The adjuntos column is fetched too, but with AutoGenerateColumns off
                            // and no column bound to it, it is not displayed.
                            adapter.Fill(dt);
                            // Las fechas por defecto del constructor ejecutan esta carga antes que Load: también define las columnas
                            if (dgvHistorial.Columns.Count == 0)
                                ConfigurarDataGridView();
                            dgvHistorial.DataSource = dt;
                            AplicarFormatoFilas();
                            ActualizarContadorRegistros(dt.Rows.Count);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the unfiltered load, errors here show a titled box with an error icon.
                MessageBox.Show(
                    "Error al cargar historial filtrado: " + ex.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void CrearTablaHistorialSiNoExiste(MySqlConnection conn)
        {
            // IF NOT EXISTS makes this a no-op when the table exists; it never changes the columns
            // of a table already present.
            string query = @"
    CREATE TABLE IF NOT EXISTS historial_alertas (
        id INT AUTO_INCREMENT PRIMARY KEY,
        fecha_envio DATETIME NOT NULL,
        correo_destino VARCHAR(500) NOT NULL,
        asunto VARCHAR(255) NOT NULL,
        tipo_alerta VARCHAR(50) NOT NULL,
        productos_incluidos INT DEFAULT 0,
        estado VARCHAR(50) NOT NULL,
        detalles TEXT,
        adjuntos TEXT,
        usuario VARCHAR(100),
        id_almacen INT NOT NULL,
        created_at TIMESTAMP DEFAULT CURRENT_TIMESTAMP,
        INDEX idx_fecha (fecha_envio),
        INDEX idx_almacen (id_almacen)
    )";

            using (MySqlCommand cmd = new MySqlCommand(query, conn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private void MostrarCorreoConfigurado()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(cadenaConexion))
                {
                    conn.Open();

                    // The general admin reads the configuration of warehouse 1, matching the
                    // filtered load.
                    int idAlmacen = Sesion.UsuarioActual.EsAdminGeneral ? 1 : Sesion.UsuarioActual.IdAlmacen;

                    string query = @"
            SELECT correo_smtp, correo_destino
            FROM configuracion_smtp
            WHERE id_almacen = @alm
            LIMIT 1";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@alm", idAlmacen);

                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Only the first matching row is used because of LIMIT 1.
                            if (reader.Read())
                            {
                                // Siempre muestra remitente + destino
                                lblCorreoInfo.Text =
                                    $"📧 Remitente: {reader.GetString(0)} | " +  // correo_smtp
                                    $"Destino: {reader.GetString(1)}";          // correo_destino
                            }
                            else
                            {
                                lblCorreoInfo.Text = "⚠ No hay configuración SMTP";
                            }

                            // Resetting to white undoes the red left by an earlier failed attempt.
                            lblCorreoInfo.ForeColor = Color.White;
                        }
                    }
                }
            }
            catch
            {
                // Failures are shown only in the label, without a message box.
                lblCorreoInfo.Text = "⚠ Error cargando configuración SMTP";
                lblCorreoInfo.ForeColor = Color.Red;
            }
        }

        private void AplicarFormatoFilas()
        {
            // Runs after binding; each row gets a color from its Estado text.
            foreach (DataGridViewRow row in dgvHistorial.Rows)
            {
                if (row.Cells["Estado"].Value != null)
                {
                    string estado = row.Cells["Estado"].Value.ToString();

                    // The checks are case-sensitive substring matches: a status containing Éxito
                    // or Exitoso turns green, one containing Error or Fallido turns red, and
                    // anything else yellow.
                    if (estado.Contains("Éxito") || estado.Contains("Exitoso"))
                    {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(220, 255, 220);
                        row.DefaultCellStyle.ForeColor = Color.FromArgb(0, 100, 0);
                    }
                    else if (estado.Contains("Error") || estado.Contains("Fallido"))
                    {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(255, 220, 220);
                        row.DefaultCellStyle.ForeColor = Color.FromArgb(139, 0, 0);
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(255, 255, 220);
                        row.DefaultCellStyle.ForeColor = Color.FromArgb(153, 102, 0);
                    }
                }
            }
        }

        private void ActualizarContadorRegistros(int count)
        {
            // This replaces the whole label text that the designer set, appending the count of
            // rows just loaded.
            lblFiltros.Text = $"Filtros: Fecha | Estado | Búsqueda | Registros: {count}";
        }

        private void btnRefrescar_Click(object sender, EventArgs e)
        {
            // Both calls handle their own errors, so the confirmation message below appears after
            // they return whichever way they ended.
            CargarHistorialFiltrado();
            MostrarCorreoConfigurado();
            MostrarMensajeTemporal("Historial actualizado correctamente", Color.FromArgb(0, 150, 136));
        }

        private void btnExportarExcel_Click(object sender, EventArgs e)
        {
            ExportarHistorialExcel();
        }

        private void txtBuscar_TextChanged(object sender, EventArgs e)
        {
            // Each text change creates its own one-shot 500 ms timer, so typing three characters
            // schedules three reloads, each half a second after its keystroke.
            Timer searchTimer = new Timer();
            searchTimer.Interval = 500;
            searchTimer.Tick += (s, args) =>
            {
                // Stopping and disposing inside Tick makes each timer fire only once.
                searchTimer.Stop();
                searchTimer.Dispose();
                CargarHistorialFiltrado();
            };
            searchTimer.Start();
        }

        private void Filtros_Changed(object sender, EventArgs e)
        {
            CargarHistorialFiltrado();
        }

        /// <summary>
        /// Exports up to 500 newest rows of the current warehouse; the date, status and search
        /// filters of the grid are not applied.
        /// </summary>
        private void ExportarHistorialExcel()
        {
            try
            {
                using (var sfd = new SaveFileDialog())
                {
                    sfd.Filter = "Archivo Excel (*.xlsx)|*.xlsx";
                    // The suggested name carries the current date and time as yyyyMMdd_HHmmss, so
                    // repeated exports do not propose the same file.
                    sfd.FileName = $"Historial_Alertas_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx";

                    // Cancelling the dialog returns before any database work.
                    if (sfd.ShowDialog() != DialogResult.OK)
                        return;

                    using (var conn = new MySqlConnection(cadenaConexion))
                    {
                        conn.Open();

                        // Solo exportar del almacén actual
                        string query = @"
                    SELECT 
                        fecha_envio,
                        correo_destino,
                        asunto,
                        tipo_alerta,
                        productos_incluidos,
                        estado,
                        detalles,
                        usuario
                    FROM historial_alertas
                    WHERE 1=1";

                        var parametros = new List<MySqlParameter>();

                        // Filtro por almacén actual
                        string nombreAlmacenActual;

                        if (Sesion.UsuarioActual.EsAdminGeneral)
                        {
                            query += " AND id_almacen = 1"; // MATRIZ
                            // The label written into the sheet is fixed for the admin, while other
                            // users get their session's warehouse name.
                            nombreAlmacenActual = "MATRIZ";
                        }
                        else
                        {
                            query += " AND id_almacen = @idAlmacen";
                            parametros.Add(new MySqlParameter("@idAlmacen", Sesion.UsuarioActual.IdAlmacen));
                            nombreAlmacenActual = Sesion.UsuarioActual.Almacen;
                        }

                        query += " ORDER BY fecha_envio DESC LIMIT 500";

                        using (var cmd = new MySqlCommand(query, conn))
                        {
                            foreach (var param in parametros)
                                cmd.Parameters.Add(param);

                            using (var adapter = new MySqlDataAdapter(cmd))
                            {
                                DataTable dt = new DataTable();
                                adapter.Fill(dt);

                                using (var wb = new XLWorkbook())
                                {
                                    var ws = wb.Worksheets.Add("Historial Alertas");

                                    // Titulo principal
                                    ws.Cell(1, 1).Value = "Historial de Alertas Enviadas - MeltaTor";
                                    ws.Cell(1, 1).Style.Font.Bold = true;
                                    ws.Cell(1, 1).Style.Font.FontSize = 16;
                                    // Merging across eight columns matches the eight headers
                                    // below; rows 1 to 3 hold the title block and row 4 stays
                                    // empty.
                                    ws.Range(1, 1, 1, 8).Merge();

                                    // Subtítulo almacén
                                    ws.Cell(2, 1).Value = $"Almacén: {nombreAlmacenActual}";
                                    ws.Range(2, 1, 2, 8).Merge();
                                    ws.Cell(2, 1).Style.Font.Bold = true;

                                    // Fecha y estadísticas
                                    ws.Cell(3, 1).Value = $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm} | Registros: {dt.Rows.Count}";
                                    ws.Range(3, 1, 3, 8).Merge();
                                    ws.Cell(3, 1).Style.Font.Italic = true;

                                    // Encabezados
                                    string[] headers = {
                                "Fecha Envío",
                                "Correo Destino",
                                "Asunto",
                                "Tipo Alerta",
                                "Productos",
                                "Estado",
                                "Detalles",
                                "Usuario"
                            };

                                    for (int i = 0; i < headers.Length; i++)
                                    {
                                        // Headers go in row 5, so data starts at row 6.
                                        var cell = ws.Cell(5, i + 1);
                                        cell.Value = headers[i];
                                        cell.Style.Font.Bold = true;
                                        cell.Style.Fill.BackgroundColor = XLColor.FromArgb(0, 150, 136);
                                        cell.Style.Font.FontColor = XLColor.White;
                                        cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                                    }

                                    // Datos
                                    int row = 6;
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        for (int col = 0; col < headers.Length; col++)
                                        {
                                            // Values are read by position, so the SELECT column
                                            // order must match the headers. Each value goes in as
                                            // its text in the current culture, which ClosedXML reads
                                            // back as a date or number where it can. A DBNull
                                            // converts to an empty string.
                                            ws.Cell(row, col + 1).Value = dr[col]?.ToString() ?? "";
                                        }
                                        // After the loop, row points one past the last data row:
                                        // with 10 rows it ends at 16.
                                        row++;
                                    }

                                    // Ajustar columnas
                                    ws.Columns().AdjustToContents();

                                    // Bordes
                                    var range = ws.Range(5, 1, row - 1, headers.Length);
                                    // The bordered range runs from the header row to row - 1; with
                                    // no data rows that is row 5 alone.
                                    range.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                    range.Style.Border.InsideBorder = XLBorderStyleValues.Thin;

                                    // The file is written before the success message, so an
                                    // exception after this point leaves the file saved.
                                    wb.SaveAs(sfd.FileName);
                                }
                            }
                        }
                    }

                    MostrarMensajeTemporal($"Excel exportado correctamente: {Path.GetFileName(sfd.FileName)}", Color.FromArgb(40, 167, 69));
                    // The saved path is passed to Process.Start to open it; an exception here is
                    // reported by the catch even though the export succeeded.
                    Process.Start(sfd.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Error al exportar Excel: " + ex.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        private void MostrarMensajeTemporal(string mensaje, Color color)
        {
            // The label is centered horizontally at y 180, over the filter row: in a control 1200
            // wide it starts at x 450.
            Label lblMensaje = new Label()
            {
                Text = mensaje,
                BackColor = color,
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                AutoSize = false,
                Height = 40,
                Width = 300,
                Location = new Point((this.Width - 300) / 2, 180),
                Padding = new Padding(10)
            };

            this.Controls.Add(lblMensaje);
            // Bringing it to front keeps it above the filter controls it overlaps.
            lblMensaje.BringToFront();

            // Each call gets its own timer, so several messages can be visible at once and each
            // disappears 3 seconds after it appeared.
            Timer timer = new Timer { Interval = 3000 };
            timer.Tick += (s, e) =>
            {
                this.Controls.Remove(lblMensaje);
                // The label is removed from Controls before disposing, so the control never holds
                // a disposed child.
                lblMensaje.Dispose();
                timer.Stop();
                timer.Dispose();
            };
            timer.Start();
        }


    }
}
