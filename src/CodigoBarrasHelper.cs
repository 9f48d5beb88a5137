using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;
using MySql.Data.MySqlClient;

namespace MeltaTor
{
    public static class CodigoBarrasHelper
    {
        /// <summary>
        /// Read once on first use, so the design-time or runtime choice is fixed for the whole
        /// process.
        /// </summary>
        private static readonly string conexionString = ConexionHelper.ObtenerCadenaConexion();

        /// <summary>
        /// Genera un código de barras Code128 con el número de lote y lo guarda en una carpeta local.
        /// Actualiza el campo codigo_barras en MySQL del lote de ese número en el almacén idAlmacen;
        /// con 0 (la reimpresión, cuyos lotes ya lo tienen) no marca ninguno.
        /// </summary>
        public static string GenerarCodigoBarras(string numeroLote, int idAlmacen = 0)
        {
            // Any failure below lands in the catch, so callers get null instead of an exception.
            try
            {
                // Configuración del generador Code128
                BarcodeWriter writer = new BarcodeWriter
                {
                    Format = BarcodeFormat.CODE_128,
                    Options = new EncodingOptions
                    {
                        Height = 80,
                        Width = 250
                    }
                };

                // 🔹 Carpeta local (relativa al ejecutable)
                string carpeta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CodigosBarras");
                Directory.CreateDirectory(carpeta);

                // 🔹 Ruta completa del archivo
                string rutaLocal = Path.Combine(carpeta, $"{numeroLote}.png");
                // Generating the same lot again overwrites the earlier image, since the lot number
                // is the file name.
                using (Bitmap barcode = writer.Write(numeroLote))
                    barcode.Save(rutaLocal, System.Drawing.Imaging.ImageFormat.Png);

                // 🔹 Actualizar campo codigo_barras en MySQL
                using (MySqlConnection con = new MySqlConnection(conexionString))
                {
                    con.Open();
                    // If no lot matches, zero rows are updated without error, and the saved image
                    // path is still returned.
                    string sql = "UPDATE lotes SET codigo_barras=@codigo WHERE numero_lote=@lote AND id_almacen=@alm";
                    using (MySqlCommand cmd = new MySqlCommand(sql, con))
                    {
                        cmd.Parameters.AddWithValue("@codigo", numeroLote);
                        cmd.Parameters.AddWithValue("@lote", numeroLote);
                        cmd.Parameters.AddWithValue("@alm", idAlmacen);
                        cmd.ExecuteNonQuery();
                    }
                }

                return rutaLocal;
            }
            catch (Exception ex)
            {
                MessageBox.Show("❌ Error generando código de barras: " + ex.Message);
                return null;
            }
        }
    }
}
