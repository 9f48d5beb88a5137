using System.Net.Http;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using MySql.Data.MySqlClient;
using System.Text.Json;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using ClosedXML.Excel;
using System.Data.Common;
using System.Linq.Expressions;
using static MeltaTor.CuentasPrivilegios;

namespace MeltaTor
{
    public partial class CuentasPrivilegios : BaseForm
    {
        // Clase para guardar los privilegios del usuario con mapeo simple
        private class PrivilegiosUsuario
        {
            /// <summary>
            /// A key absent from the JSON leaves its flag false, so rights missing from older data
            /// deny access.
            /// </summary>
            [JsonPropertyName("verProductos")]
            public bool VerProductos { get; set; }
            [JsonPropertyName("agregarProductos")]
            public bool AgregarProductos { get; set; }
            [JsonPropertyName("editarProductos")]
            public bool EditarProductos { get; set; }
            [JsonPropertyName("eliminarProductos")]
            public bool EliminarProductos { get; set; }

            [JsonPropertyName("verEntradas")]
            public bool VerEntradas { get; set; }
            [JsonPropertyName("crearEntradas")]
            public bool CrearEntradas { get; set; }
            [JsonPropertyName("editarEntradas")]
            public bool EditarEntradas { get; set; }
            [JsonPropertyName("eliminarEntradas")]
            public bool EliminarEntradas { get; set; }
            /// <summary>
            /// This key keeps the "chk" prefix, unlike the other keys. The create tab writes this
            /// right as "GenerarCodigo", which GenerarCodigo below reads.
            /// </summary>
            [JsonPropertyName("chkGenerarCodigo")]
            public bool chkGenerarCodigo { get; set; }

            [JsonPropertyName("verSalidas")]
            public bool VerSalidas { get; set; }
            [JsonPropertyName("crearSalidas")]
            public bool CrearSalidas { get; set; }
            [JsonPropertyName("editarSalidas")]
            public bool EditarSalidas { get; set; }
            [JsonPropertyName("eliminarSalidas")]
            public bool EliminarSalidas { get; set; }

            [JsonPropertyName("configurarCorreo")]
            public bool ConfigurarCorreo { get; set; }
            [JsonPropertyName("verHistorial")]
            public bool VerHistorial { get; set; }
            [JsonPropertyName("accesoReportes")]
            public bool AccesoReportes { get; set; }
            [JsonPropertyName("gestionUsuarios")]
            public bool GestionUsuarios { get; set; }
            /// <summary>
            /// The key is plural while the property is singular. Serialization uses only this
            /// string, so renaming the property is harmless, but changing the key stops existing
            /// JSON from mapping here.
            /// </summary>
            [JsonPropertyName("crearRespaldos")]
            public bool CrearRespaldo { get; set; }

            // Grafía de la pestaña de creación para estos dos derechos: solo se lee (false no se escribe)
            [JsonPropertyName("GenerarCodigo"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
            public bool GenerarCodigo { get; set; }
            [JsonPropertyName("AccesoBackup"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
            public bool AccesoBackup { get; set; }
        }

        // Clase modelo para almacenar los datos en el ComboBox
        private class UsuarioItem
        {
            public int Id { get; set; }
            public string DisplayText { get; set; }
            public string Usuario { get; set; }
            /// <summary>
            /// The ComboBox shows this text, while Id and Usuario stay on the selected item.
            /// </summary>
            public override string ToString() => DisplayText;  // Muestra el texto en el ComboBox
        }
    }
}
