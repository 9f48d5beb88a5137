using System.Windows.Forms;

namespace MeltaTor
{
    /// <summary>
    /// Página de "Soporte Técnico" que Home carga en su panel.
    /// </summary>
    public partial class Support : UserControl
    {
        public Support()
        {
            InitializeComponent();
        }
    }
}
