// Stand-in for the Guna UI library (Guna.UI2.WinForms), a control library that no package registry publishes: text box, combo box, check box.
// FillColor is the back colour; border, radius, shadow and hover/focus/disabled colours are only stored.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace Guna.UI2.WinForms {
// PlaceholderText is drawn greyed over the box while Text is empty; it never goes into Text.
public class Guna2TextBox : TextBox {
    string placeholder = "";
    public Color FillColor { get => BackColor; set => BackColor = value; }
    public string DefaultText { get => Text; set => Text = value; }
    public string PlaceholderText { get => placeholder; set { placeholder = value ?? ""; Invalidate(); } }
    public Color BorderColor { get; set; }
    public int BorderRadius { get; set; }
    public int BorderThickness { get; set; }
    public TextBoxDisabledStyle DisabledState { get; } = new TextBoxDisabledStyle();
    public StateStyle HoverState { get; } = new StateStyle();
    public StateStyle FocusedState { get; } = new StateStyle();
    public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
    protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); Invalidate(); }
    protected override void OnGotFocus(System.EventArgs e) { base.OnGotFocus(e); Invalidate(); }
    protected override void OnLostFocus(System.EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    protected override void WndProc(ref Message m) {
        base.WndProc(ref m);
        if (m.Msg != 0x000F || placeholder.Length == 0 || TextLength > 0 || !IsHandleCreated) return;
        var flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl |
            (TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : 0) |
            (Multiline ? 0 : TextFormatFlags.SingleLine);
        // While the box is enabled, this stub always draws the placeholder in
        // SystemColors.GrayText. Guna's text box takes that colour from its own
        // PlaceholderForeColor property, which the stub does not have.
        Color c = !Enabled && !DisabledState.PlaceholderForeColor.IsEmpty ? DisabledState.PlaceholderForeColor : SystemColors.GrayText;
        using (var g = CreateGraphics()) TextRenderer.DrawText(g, placeholder, Font, new Rectangle(1, 1, ClientSize.Width - 2, ClientSize.Height - 2), c, flags);
    }
}
// Draws its own items when DrawMode is owner-draw (GetItemText, ForeColor/BackColor, selection highlighted),
// then raises DrawItem as usual.
public class Guna2ComboBox : ComboBox {
    // The designer files give these combos a transparent BackColor, which a WinForms combo
    // (and its edit box) refuses: it keeps its own colour instead.
    public override Color BackColor { get => base.BackColor; set { if (value.A == 255) base.BackColor = value; } }
    public Color FillColor { get => BackColor; set => BackColor = value; }
    public Color FocusedColor { get; set; }
    public Color BorderColor { get; set; }
    public int BorderRadius { get; set; }
    public int BorderThickness { get; set; }
    public StateStyle FocusedState { get; } = new StateStyle();
    public StateStyle HoverState { get; } = new StateStyle();
    protected override void OnDrawItem(DrawItemEventArgs e) {
        if (DrawMode != DrawMode.Normal) {
            bool sel = (e.State & DrawItemState.Selected) != 0;
            Color back = sel ? (FocusedColor.IsEmpty ? SystemColors.Highlight : FocusedColor) : BackColor;
            Color fore = !Enabled ? SystemColors.GrayText : sel ? SystemColors.HighlightText : ForeColor;
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.Bounds);
            if (e.Index >= 0 && e.Index < Items.Count)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, Rectangle.Inflate(e.Bounds, -3, 0), fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
        base.OnDrawItem(e);
    }
}
// Painted by hand: the box uses CheckedState/UncheckedState colours, the text follows it.
public class Guna2CheckBox : CheckBox {
    public CheckBoxStateStyle CheckedState { get; } = new CheckBoxStateStyle();
    public CheckBoxStateStyle UncheckedState { get; } = new CheckBoxStateStyle();
    public Guna2CheckBox() {
        CheckedState.Owner = UncheckedState.Owner = this;
        CheckedState.FillColor = CheckedState.BorderColor = SystemColors.Highlight;
        UncheckedState.FillColor = SystemColors.Window; UncheckedState.BorderColor = SystemColors.ControlDark; UncheckedState.BorderThickness = 1;
    }
    protected override void OnPaint(PaintEventArgs e) {
        var g = e.Graphics;
        base.OnPaintBackground(e);
        var st = CheckState == CheckState.Unchecked ? UncheckedState : CheckedState;
        int s = System.Math.Min(14, ClientSize.Height - 2), y = (ClientSize.Height - s) / 2;
        var box = new Rectangle(1, y, s, s);
        using (var b = new SolidBrush(Enabled ? st.FillColor : SystemColors.Control)) g.FillRectangle(b, box);
        if (st.BorderThickness > 0 && !st.BorderColor.IsEmpty)
            using (var p = new Pen(st.BorderColor, st.BorderThickness) { Alignment = PenAlignment.Inset }) g.DrawRectangle(p, box.X, box.Y, box.Width - 1, box.Height - 1);
        // The tick colour comes from the fill's brightness: white below 0.6, black otherwise. For
        // example, a Highlight-blue fill gets a white tick. Guna's check box has a separate
        // CheckMarkColor setting, which this stub lacks.
        Color mark = st.FillColor.GetBrightness() < 0.6f ? Color.White : Color.Black;
        if (CheckState == CheckState.Checked) {
            var old = g.SmoothingMode; g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var p = new Pen(mark, 2f))
                g.DrawLines(p, new[] { new PointF(box.X + s * .22f, box.Y + s * .5f), new PointF(box.X + s * .42f, box.Y + s * .72f), new PointF(box.X + s * .8f, box.Y + s * .28f) });
            g.SmoothingMode = old;
        } else if (CheckState == CheckState.Indeterminate)
            using (var b = new SolidBrush(mark)) g.FillRectangle(b, Rectangle.Inflate(box, -s / 4, -s / 4));
        var text = new Rectangle(box.Right + 4, 0, System.Math.Max(0, ClientSize.Width - box.Right - 4), ClientSize.Height);
        TextRenderer.DrawText(g, Text, Font, text, Enabled ? ForeColor : SystemColors.GrayText,
            TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | (ShowKeyboardCues ? 0 : TextFormatFlags.HidePrefix));
        if (Focused && ShowFocusCues) ControlPaint.DrawFocusRectangle(g, text);
    }
}
}
