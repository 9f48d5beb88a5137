// Stand-in for the Guna UI library (Guna.UI2.WinForms), a control library that no package registry publishes: tab control.
// Owner-drawn tab headers of TabButtonSize in the idle/selected state colours and fonts, the rest of the tab
// strip in TabMenuBackColor (hover state only stored); DrawItem and the other TabControl events are raised as usual.
using System.Drawing;
using System.Windows.Forms;
namespace Guna.UI2.WinForms {
public class Guna2TabControl : TabControl {
    Size buttonSize = new Size(180, 40);
    public TabButtonStateStyle TabButtonIdleState { get; } = new TabButtonStateStyle();
    public TabButtonStateStyle TabButtonSelectedState { get; } = new TabButtonStateStyle();
    public TabButtonStateStyle TabButtonHoverState { get; } = new TabButtonStateStyle();
    public Color TabMenuBackColor { get; set; }
    public Guna2TabControl() {
        TabButtonIdleState.Owner = TabButtonSelectedState.Owner = TabButtonHoverState.Owner = this;
        DrawMode = TabDrawMode.OwnerDrawFixed;
        SizeMode = TabSizeMode.Fixed;
    }
    // Width x height of one tab button; for tabs on the left or right WinForms expects ItemSize turned.
    public Size TabButtonSize {
        get => buttonSize;
        set { buttonSize = value; base.ItemSize = Alignment == TabAlignment.Left || Alignment == TabAlignment.Right ? new Size(value.Height, value.Width) : value; }
    }
    // The callers set ItemSize as the button's width x height too.
    public new Size ItemSize { get => base.ItemSize; set => TabButtonSize = value; }
    protected override void OnDrawItem(DrawItemEventArgs e) {
        if (e.Index >= 0 && e.Index < TabCount) {
            var st = e.Index == SelectedIndex ? TabButtonSelectedState : TabButtonIdleState;
            using (var b = new SolidBrush(st.FillColor.IsEmpty ? SystemColors.Control : st.FillColor)) e.Graphics.FillRectangle(b, e.Bounds);
            if (!st.InnerColor.IsEmpty && st.InnerColor != st.FillColor)
                using (var b = new SolidBrush(st.InnerColor)) e.Graphics.FillRectangle(b, e.Bounds.X, e.Bounds.Y, 4, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, st.Font ?? Font, Rectangle.Inflate(e.Bounds, -6, 0),
                st.ForeColor.IsEmpty ? ForeColor : st.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
        base.OnDrawItem(e);
    }
    // After the normal painting, fill the part of the tab strip that no tab covers.
    protected override void WndProc(ref Message m) {
        base.WndProc(ref m);
        if (m.Msg != 0x000F || TabMenuBackColor.IsEmpty || TabCount == 0 || !IsHandleCreated) return;
        Rectangle a = GetTabRect(0), z = GetTabRect(TabCount - 1), r;
        switch (Alignment) {
            case TabAlignment.Left: r = new Rectangle(0, z.Bottom, a.Right, Height - z.Bottom); break;
            case TabAlignment.Right: r = new Rectangle(a.Left, z.Bottom, Width - a.Left, Height - z.Bottom); break;
            case TabAlignment.Bottom: r = new Rectangle(z.Right, a.Top, Width - z.Right, Height - a.Top); break;
            default: r = new Rectangle(z.Right, 0, Width - z.Right, a.Bottom); break;
        }
        using (var g = CreateGraphics()) using (var b = new SolidBrush(TabMenuBackColor)) g.FillRectangle(b, r);
    }
}
}
