// TEMPORAL: esqueletos para ver los errores de miembros; se reemplazan uno a uno.
using System.Windows.Forms;
namespace MeltaTor {
public class DatosDeEntrada : Form { }
public class TextBoxBusqueda3D : UserControl { }
public class EnviarCorreoControl : UserControl { }
public class DatosDeProducto : Form { }
}
