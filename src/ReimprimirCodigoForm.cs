/*
 * Lists the lots that already have a stored barcode in a checkable list and regenerates labels for
 * the ones the user checks. The constructor styles and wires the buttons, then calls CargarLotes.
 * CargarLotes queries MySQL, filtering by the session user's warehouse unless that user is general
 * admin, and adds LoteModelo items whose ToString is the visible text. btnReimprimir_Click reduces
 * the checked items to distinct lot numbers and passes them to
 * RegistrarEntradas.GenerarPDFCodigos. On success the form closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;

namespace MeltaTor
{
    /// <summary>
    /// Reimprime etiquetas de lotes con código ya generado. El PNG que falte se vuelve a hacer y
    /// el PDF de etiquetas (CodigosBarras_Todos.pdf) se escribe otra vez con los lotes marcados.
    /// </summary>
    public partial class ReimprimirCodigoForm : BaseForm
    {
        /// <summary>
        /// This is read once for each form instance, and every query opens its own connection with
        /// it.
        /// </summary>
        private readonly string conexionString = ConexionHelper.ObtenerCadenaConexion();

        public ReimprimirCodigoForm()
        {
            InitializeComponent();
            // Replaces the designer's BackColor (51, 51, 76) with a darker shade.
            this.BackColor = Color.FromArgb(39, 39, 58);
            this.StartPosition = FormStartPosition.CenterParent;
            EstilosUI.AplicarEstiloButtonConImagen(btnReimprimir, Resources.codigobarras);
            EstilosUI.AplicarEstiloButtonConImagen(btnCancelar, Resources.cancelar);
            // The designer wires only btnClose's Click, so the other two buttons get their
            // handlers here.
            this.btnReimprimir.Click += btnReimprimir_Click;
            // Closing without setting DialogResult leaves a modal caller with Cancel, as WinForms
            // sets it on close.
            this.btnCancelar.Click += (s, e) => this.Close();
            // This runs inside the constructor, so a database error shows its message before the
            // form appears, and the list then stays empty.
            CargarLotes();
        }

        /// <summary>
        /// Lotes con código guardado, del almacén del usuario (de todos para el administrador
        /// general).
        /// </summary>
        private void CargarLotes()
        {
            try
            {
                // The list is cleared first so that a second call does not add the same lots
                // twice.
                clbLotes.Items.Clear();
                bool esAdminGeneral = Sesion.UsuarioActual.EsAdminGeneral;

                using (MySqlConnection conn = new MySqlConnection(conexionString))
                {
                    conn.Open();
                    string sql = @"
                SELECT l.numero_lote, p.nombre, a.almacen
                FROM lotes l
                INNER JOIN productos p ON p.id_producto = l.id_producto
                INNER JOIN almacenes a ON a.id_almacen = l.id_almacen
                WHERE l.codigo_barras IS NOT NULL AND l.codigo_barras <> ''";

                    // This flag also decides, below, whether @alm is added. Both uses must stay
                    // paired, or the command would name a parameter that is never supplied.
                    if (!esAdminGeneral)
                        sql += " AND l.id_almacen = @alm";

                    // ORDER BY is appended after the optional filter because it must close the
                    // statement.
                    sql += " ORDER BY l.numero_lote";

                    using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                    {
                        if (!esAdminGeneral)
                            cmd.Parameters.AddWithValue("@alm", Sesion.UsuarioActual.IdAlmacen);

                        using (MySqlDataReader r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                // Almacen is filled only for the general admin. Other users see a
                                // single warehouse, so ToString leaves the warehouse out for them.
                                clbLotes.Items.Add(new LoteModelo
                                {
                                    NumeroLote = r.GetString("numero_lote"),
                                    Producto = r.GetString("nombre"),
                                    Almacen = esAdminGeneral ? r.GetString("almacen") : null
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar lotes:\n" + ex.Message);
            }
        }

        private void btnReimprimir_Click(object sender, EventArgs e)
        {
            // Un número de lote se imprime una vez aunque varios lotes lo compartan.
            List<string> lotes = clbLotes.CheckedItems.Cast<LoteModelo>()
                .Select(l => l.NumeroLote).Distinct().ToList();

            // Returns with the form still open, so the user can check lots and try again.
            if (lotes.Count == 0)
            {
                MessageBox.Show("Selecciona al menos un lote.");
                return;
            }

            try
            {
                // Las mismas etiquetas que la primera generación.
                RegistrarEntradas.GenerarPDFCodigos(lotes);
                MessageBox.Show("✅ PDF generado correctamente con los códigos de barras.");
                // DialogResult is set before Close so the caller can tell that the PDF was
                // written.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // On failure the form stays open with the selection kept.
                MessageBox.Show("❌ Error al reimprimir códigos:\n" + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (var pen = new Pen(Color.FromArgb(0, 150, 136), 4f))
            {
                // The 4-pixel pen is centred on the rectangle's edge. With a left edge at x=2 it
                // covers 0 to 4, and the right edge at Width-3 covers up to Width-1, so the whole
                // border stays inside the form.
                var rect = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        private void btnClose_Click(object sender, EventArgs e) => this.Close();

        private class LoteModelo
        {
            public string NumeroLote { get; set; }
            public string Producto { get; set; }
            public string Almacen { get; set; }
            public override string ToString()
            {
                // For example, lot "A1" of product "X" shows as "A1 - X", or "A1 - X - Norte" when
                // a warehouse is known.
                return string.IsNullOrEmpty(Almacen)
                    ? $"{NumeroLote} - {Producto}"
                    : $"{NumeroLote} - {Producto} - {Almacen}";
            }
        }
    }
}
