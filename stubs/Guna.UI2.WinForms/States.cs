// Stand-in for the Guna UI library (Guna.UI2.WinForms), a control library that no package registry publishes: state and decoration objects.
// They only hold values; the owner control, if any, is repainted when one changes.
using System.Drawing;
using System.Windows.Forms;
namespace Guna.UI2.WinForms {
public class StateStyle {
    internal Control Owner;
    Color fill, border;
    protected void Changed() => Owner?.Invalidate();
    public Color FillColor { get => fill; set { fill = value; Changed(); } }
    public Color BorderColor { get => border; set { border = value; Changed(); } }
}
public class ForeStateStyle : StateStyle {
    Color fore;
    public Color ForeColor { get => fore; set { fore = value; Changed(); } }
}
public class ButtonDisabledStyle : ForeStateStyle { public Color CustomBorderColor { get; set; } }
public class TextBoxDisabledStyle : ForeStateStyle { public Color PlaceholderForeColor { get; set; } }
public class CheckBoxStateStyle : StateStyle {
    int thickness, radius;
    public int BorderThickness { get => thickness; set { thickness = value; Changed(); } }
    public int BorderRadius { get => radius; set { radius = value; Changed(); } }
}
public class TabButtonStateStyle : ForeStateStyle {
    Color inner; Font font;
    public Color InnerColor { get => inner; set { inner = value; Changed(); } }
    public Font Font { get => font; set { font = value; Changed(); } }
}
public class ShadowDecoration {
    public bool Enabled { get; set; }
    public int Depth { get; set; }
    public Color Color { get; set; }
}
}
