/*
 * Windows Forms base window; derived forms inherit the shared resource icon.
 */
using System.Windows.Forms;
using MeltaTor.Properties;

namespace MeltaTor
{
    public class BaseForm : Form
    {
        public BaseForm()
        {
            this.Icon = Resources.icono;
        }
    }
}
