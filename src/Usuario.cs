using System.Collections.Generic;

namespace MeltaTor
{
    /// <summary>
    /// Usuario que inició sesión; LoginForm lo guarda en Sesion.UsuarioActual.
    /// IdAlmacen es 0 para el administrador general (todos los almacenes).
    /// </summary>
    public class Usuario
    {
        public int IdUsuario { get; set; }
        public string Nombre { get; set; }
        public string Rol { get; set; }
        public string Almacen { get; set; }
        public int IdAlmacen { get; set; }
        public int IdAlmacenSMTP { get; set; }
        public HashSet<string> Privilegios { get; set; } = new HashSet<string>();

        public bool EsAdminGeneral => Rol == "ADMINISTRADOR_GENERAL";
        public bool EsAdminSucursal => Rol == "ADMINISTRADOR";
    }
}
