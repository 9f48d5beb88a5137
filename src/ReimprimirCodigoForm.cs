using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using MeltaTor.Properties;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Rectangle = System.Drawing.Rectangle;

namespace MeltaTor
{
    /// <summary>
    /// Reimprime etiquetas de lotes con código ya generado. El PNG que falte se vuelve a hacer y
    /// el PDF de etiquetas (CodigosBarras_Todos.pdf) se escribe otra vez con los lotes marcados.
    /// </summary>
    public partial class ReimprimirCodigoForm : BaseForm
    {
        private readonly string conexionString = ConexionHelper.ObtenerCadenaConexion();

        public ReimprimirCodigoForm()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(39, 39, 58);
            this.StartPosition = FormStartPosition.CenterParent;
            EstilosUI.AplicarEstiloButtonConImagen(btnReimprimir, Resources.codigobarras);
            EstilosUI.AplicarEstiloButtonConImagen(btnCancelar, Resources.cancelar);
            this.btnReimprimir.Click += btnReimprimir_Click;
            this.btnCancelar.Click += (s, e) => this.Close();
            this.chkTodos.CheckedChanged += (s, e) =>
            {
                for (int i = 0; i < clbLotes.Items.Count; i++)
                    clbLotes.SetItemChecked(i, chkTodos.Checked);
            };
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

                    if (!esAdminGeneral)
                        sql += " AND l.id_almacen = @alm";

                    sql += " ORDER BY l.numero_lote";

                    using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                    {
                        if (!esAdminGeneral)
                            cmd.Parameters.AddWithValue("@alm", Sesion.UsuarioActual.IdAlmacen);

                        using (MySqlDataReader r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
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

            if (lotes.Count == 0)
            {
                MessageBox.Show("Selecciona al menos un lote.");
                return;
            }

            try
            {
                string carpeta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CodigosBarras");
                Directory.CreateDirectory(carpeta);
                string rutaPDF = Path.Combine(carpeta, "CodigosBarras_Todos.pdf");

                // Las mismas etiquetas que la primera generación (RegistrarEntradas.GenerarPDFCodigos).
                using (var fs = new FileStream(rutaPDF, FileMode.Create))
                using (var doc = new Document(PageSize.A4))
                {
                    PdfWriter.GetInstance(doc, fs);
                    doc.Open();

                    foreach (var lote in lotes)
                    {
                        // Solo se rehace la imagen que falta.
                        string imgPath = Path.Combine(carpeta, lote + ".png");
                        if (!File.Exists(imgPath))
                            imgPath = CodigoBarrasHelper.GenerarCodigoBarras(lote);

                        doc.Add(new Paragraph("Lote: " + lote, FontFactory.GetFont("Helvetica-Bold", 14)));
                        doc.Add(new Paragraph("\n"));

                        if (File.Exists(imgPath))
                        {
                            var img = iTextSharp.text.Image.GetInstance(imgPath);
                            img.Alignment = Element.ALIGN_CENTER;
                            img.ScaleToFit(200f, 100f);
                            doc.Add(img);
                        }

                        doc.Add(new Paragraph("\n--------------------------------------\n"));
                    }

                    doc.Close();
                }

                Process.Start(new ProcessStartInfo(rutaPDF) { UseShellExecute = true });
                MessageBox.Show("✅ PDF generado correctamente con los códigos de barras.");
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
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
                return string.IsNullOrEmpty(Almacen)
                    ? $"{NumeroLote} - {Producto}"
                    : $"{NumeroLote} - {Producto} - {Almacen}";
            }
        }
    }
}
