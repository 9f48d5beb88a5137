/*
 * A checkbox that paints itself: a circle outlined in ActiveColor, filled in when checked, with
 * the text to its right. Changing Checked repaints it, and resizing keeps its height fitted to the
 * circle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MeltaTor
{
    // =================================================================
    // CLASE AUXILIAR RoundCheckBox
    // =================================================================
    public class RoundCheckBox : CheckBox
    {
        [Browsable(true)]
        public Color ActiveColor { get; set; } = Color.FromArgb(0, 150, 136); // Teal/Verde estilo MeltaTor

        [Browsable(true)]
        public int CircleSize { get; set; } = 18;

        protected override void OnPaint(PaintEventArgs pevent)
        {
            pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Painting over the parent's back colour blends the control into its container. With
            // no parent it clears to Transparent.
            pevent.Graphics.Clear(Parent?.BackColor ?? Color.Transparent);

            // Centers the circle vertically. For example, Height 24 and CircleSize 18 give y = (24
            // - 18) / 2 = 3.
            Rectangle rect = new Rectangle(0, (Height - CircleSize) / 2, CircleSize, CircleSize);

            using (Pen p = new Pen(ActiveColor, 2))
            {
                pevent.Graphics.DrawEllipse(p, rect);
            }

            if (Checked)
            {
                using (SolidBrush sb = new SolidBrush(ActiveColor))
                {
                    pevent.Graphics.FillEllipse(sb, rect);
                }
            }

            using (Brush tb = new SolidBrush(ForeColor))
            {
                StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center };
                pevent.Graphics.DrawString(Text, Font, tb, CircleSize + 6, (Height / 2f) - 1, sf);
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            // OnPaint reads Checked, so the circle would show the old state until some other
            // repaint.
            Invalidate(); // Fuerza el repintado
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Any size change resets Height to CircleSize + 6, which is 24 with the default of 18.
            Height = CircleSize + 6; // Mantiene un tamaño visual agradable
        }
    }
}
