/*
 * Holds the four configdb.json values that ConexionHelper reads to build a connection string, with
 * each JSON key fixed to its property name.
 */
using System.Text.Json.Serialization;

namespace MeltaTor
{
    public class ConfigDB
    {
        [JsonPropertyName("Servidor")]
        public string Servidor { get; set; }

        [JsonPropertyName("UsuarioBD")]
        public string UsuarioBD { get; set; }

        [JsonPropertyName("ContrasenaBD")]
        public string ContrasenaBD { get; set; }

        [JsonPropertyName("NombreBD")]
        public string NombreBD { get; set; }
    }
}
