/*
 * Picks a MySQL connection string and runs SQL text through it. ObtenerCadenaConexion uses the
 * local design string when the Visual Studio designer hosts the code. Otherwise it builds one from
 * configdb.json beside the executable, and falls back to the remote string when that file is
 * missing. ObtenerDatos and EjecutarComando each ask for the string anew, so the file is re-read
 * on every call. Each also opens its own connection, which is closed on leaving the using block.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Text.Json;
using MySql.Data.MySqlClient;

namespace MeltaTor
{
    public static class ConexionHelper
    {
        /// <summary>
        /// Convert Zero Datetime makes MySQL zero dates read as DateTime.MinValue instead of
        /// throwing, and every date reads as a DateTime.
        /// </summary>
        private static readonly string cadenaRemota =
            "Server=db.example;Port=3306;Database=YOUR_DATABASE;User Id=YOUR_USER;Password=YOUR_PASSWORD;SslMode=Required;Convert Zero Datetime=True;";

        private static readonly string cadenaDiseno =
            "Server=localhost;Database=inventario;User Id=root;Password=;Convert Zero Datetime=True;";

        public static string ObtenerCadenaConexion()
        {
            // Checked first so the designer never reads configdb.json or reaches the remote
            // server.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return cadenaDiseno; // 🔹 Diseñador de VS → base local

            ConfigDB config = LeerConfigDB();
            // The built string sets no Port or SslMode, so the driver's defaults apply for those.
            if (config != null) // 🔹 configdb.json junto al ejecutable
                return $"Server={config.Servidor};Database={config.NombreBD};User Id={config.UsuarioBD};Password={config.ContrasenaBD};Convert Zero Datetime=True;";

            return cadenaRemota; // 🔹 Ejecución real → servidor remoto
        }

        /// <summary>
        /// Lee configdb.json de la carpeta del ejecutable; null si no existe.
        /// </summary>
        public static ConfigDB LeerConfigDB()
        {
            string ruta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configdb.json");
            if (!File.Exists(ruta))
                return null;
            // Malformed JSON throws here, and nothing in this class catches it, so the caller sees
            // the exception.
            return JsonSerializer.Deserialize<ConfigDB>(File.ReadAllText(ruta));
        }

        public static DataTable ObtenerDatos(string query)
        {
            DataTable dt = new DataTable();
            string cadena = ObtenerCadenaConexion();

            using (MySqlConnection conexion = new MySqlConnection(cadena))
            {
                conexion.Open();
                using (MySqlCommand comando = new MySqlCommand(query, conexion))
                using (MySqlDataAdapter adaptador = new MySqlDataAdapter(comando))
                {
                    // A query that matches no rows gives back an empty table, not null.
                    adaptador.Fill(dt);
                }
            }

            return dt;
        }

        public static int EjecutarComando(string query)
        {
            int filasAfectadas = 0;
            string cadena = ObtenerCadenaConexion();

            using (MySqlConnection conexion = new MySqlConnection(cadena))
            {
                conexion.Open();
                using (MySqlCommand comando = new MySqlCommand(query, conexion))
                {
                    // Holds the number of rows the statement changed, which is returned as is.
                    filasAfectadas = comando.ExecuteNonQuery();
                }
            }

            return filasAfectadas;
        }
    }
}
