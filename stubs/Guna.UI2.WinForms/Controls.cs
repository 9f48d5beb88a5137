// Stand-in for the Guna UI library (Guna.UI2.WinForms), a control library that no package registry publishes: simple controls.
// FillColor is the back colour; border, radius, shadow, image offsets and state colours are only stored.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Guna.UI2.WinForms {
public class Guna2Panel : Panel {
    public Color FillColor { get => BackColor; set => BackColor = value; }
    public Color BorderColor { get; set; }
    public int BorderRadius { get; set; }
    public int BorderThickness { get; set; }
}
public class Guna2Button : Button {
    public Guna2Button() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
    public Color FillColor { get => BackColor; set => BackColor = value; }
    public Color BorderColor { get; set; }
    public int BorderRadius { get; set; }
    public int BorderThickness { get; set; }
    public Color PressedColor { get; set; }
    public Size ImageSize { get; set; }
    public Point TextOffset { get; set; }
    public ButtonDisabledStyle DisabledState { get; } = new ButtonDisabledStyle();
    public ForeStateStyle HoverState { get; } = new ForeStateStyle();
    public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
    public new HorizontalAlignment ImageAlign { get => Horizontal(base.ImageAlign); set => base.ImageAlign = Content(value); }
    public new HorizontalAlignment TextAlign { get => Horizontal(base.TextAlign); set => base.TextAlign = Content(value); }
    internal static ContentAlignment Content(HorizontalAlignment a) =>
        a == HorizontalAlignment.Left ? ContentAlignment.MiddleLeft : a == HorizontalAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
    internal static HorizontalAlignment Horizontal(ContentAlignment a) =>
        (a & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0 ? HorizontalAlignment.Left
        : (a & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? HorizontalAlignment.Right : HorizontalAlignment.Center;
}
public class Guna2CircleButton : Button {
    public Color FillColor { get => BackColor; set => BackColor = value; }
    public Color BorderColor { get; set; }
    public int BorderThickness { get; set; }
    public Color PressedColor { get; set; }
    public Size ImageSize { get; set; }
    public Point ImageOffset { get; set; }
    public StateStyle HoverState { get; } = new StateStyle();
    public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
    public new HorizontalAlignment ImageAlign { get => Guna2Button.Horizontal(base.ImageAlign); set => base.ImageAlign = Guna2Button.Content(value); }
}
public class Guna2GroupBox : GroupBox {
    public Color BorderColor { get; set; }
    public int BorderRadius { get; set; }
    public int BorderThickness { get; set; }
    public Color CustomBorderColor { get; set; }
    public Padding CustomBorderThickness { get; set; }
}
public class Guna2DateTimePicker : DateTimePicker {
    public Color FillColor { get => BackColor; set => BackColor = value; }
    public Color BorderColor { get; set; }
    public int BorderRadius { get; set; }
    public int BorderThickness { get; set; }
    public StateStyle HoverState { get; } = new StateStyle();
    public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
}
public class Guna2PictureBox : PictureBox {
    public Color FillColor { get => BackColor; set => BackColor = value; }
    /// <summary>
    /// ImageRotate is only stored here and the image is drawn unturned. Guna's picture box rotates
    /// its image by this angle.
    /// </summary>
    public float ImageRotate { get; set; }
}
// Painted by hand: FillColor as background, the filled part in ProgressColor (fading to ProgressColor2 if set).
public class Guna2ProgressBar : ProgressBar {
    Color fill = Color.FromArgb(224, 224, 224), progress = Color.FromArgb(0, 150, 136), progress2;
    public Guna2ProgressBar() { SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true); }
    public Color FillColor { get => fill; set { fill = value; Invalidate(); } }
    public Color ProgressColor { get => progress; set { progress = value; Invalidate(); } }
    public Color ProgressColor2 { get => progress2; set { progress2 = value; Invalidate(); } }
    public Color BorderColor { get; set; }
    public int BorderRadius { get; set; }
    public int BorderThickness { get; set; }
    public TextRenderingHint TextRenderingHint { get; set; }
    protected override void OnPaintBackground(PaintEventArgs e) { }
    protected override void OnPaint(PaintEventArgs e) {
        using (var b = new SolidBrush(fill)) e.Graphics.FillRectangle(b, ClientRectangle);
        int range = Maximum - Minimum, w = range <= 0 ? 0 : (int)((long)ClientSize.Width * (Value - Minimum) / range);
        if (w <= 0 || ClientSize.Height <= 0) return;
        var r = new Rectangle(0, 0, w, ClientSize.Height);
        using (Brush b = progress2.IsEmpty ? (Brush)new SolidBrush(progress)
               : new LinearGradientBrush(new Rectangle(0, 0, ClientSize.Width, ClientSize.Height), progress, progress2, LinearGradientMode.Horizontal))
            e.Graphics.FillRectangle(b, r);
    }
}
}
