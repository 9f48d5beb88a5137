using MeltaTor.Properties;
using Guna.UI2.WinForms;
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging; // NECESARIO PARA BITMAP
using System.Drawing.Printing;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;

using ClosedXML.Excel;


namespace MeltaTor
{
    public partial class Reportes : BaseForm
    {
        private static void DibujarCeldaAnchoVariable(string texto, ref float x, float y, float[] anchosReales, float altoFila, PrintPageEventArgs e, ref int col, Color bg, Font fData, StringAlignment alineacion = StringAlignment.Center)
        {
            // Width comes from anchosReales[col], so col must stay below the array length. On
            // return x has moved right by that width and col is one higher, e.g. x 50 with width
            // 80 gives 130.
            RectangleF rect = new RectangleF(x, y, anchosReales[col], altoFila);
            using (SolidBrush fondo = new SolidBrush(bg))
                e.Graphics.FillRectangle(fondo, rect);
            e.Graphics.DrawRectangle(Pens.Black, x, y, anchosReales[col], altoFila);
            using (StringFormat formato = new StringFormat { Alignment = alineacion, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(texto, fData, Brushes.Black, rect, formato);
            x += anchosReales[col++];
        }

        private static void DibujarCeldaAnchoFijo(string text, ref float x, float y, float anchoCol, float altoFila, PrintPageEventArgs e, ref int col, Color fondo, Font fDat, bool center = true)
        {
            RectangleF rect = new RectangleF(x, y, anchoCol, altoFila);
            using (SolidBrush pincel = new SolidBrush(fondo))
                e.Graphics.FillRectangle(pincel, rect);
            e.Graphics.DrawRectangle(Pens.Black, x, y, anchoCol, altoFila);
            using (StringFormat formato = new StringFormat { Alignment = center ? StringAlignment.Center : StringAlignment.Near, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(text, fDat, Brushes.Black, rect, formato);
            x += anchoCol;
            // col is advanced even though the width is passed in, so the counter stays in step
            // with cells drawn by DibujarCeldaAnchoVariable.
            col++;
        }

        internal static class NativeMethodsReporte
        {
            [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
            public static extern IntPtr CreateRoundRectRgn(
                int nLeftRect, int nTopRect, int nRightRect, int nBottomRect,
                int nWidthEllipse, int nHeightEllipse);
        }
    }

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
            // Painting is fully custom, so the background is cleared to the parent's colour first.
            pevent.Graphics.Clear(Parent?.BackColor ?? Color.Transparent);

            // Centres the circle vertically, e.g. Height 24 and CircleSize 18 put its top at 3.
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
            // OnPaint reads Checked, so a repaint is needed to show the new state.
            Invalidate(); // Fuerza el repintado
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Setting Height here raises another resize, but the value is then unchanged, so it
            // settles. With the default of 18 the height is 24.
            Height = CircleSize + 6; // Mantiene un tamaño visual agradable
        }
    }

    public static class Sesion
    {
        public static Usuario UsuarioActual { get; set; }
        /// <summary>
        /// Returns 0 while no user is set.
        /// </summary>
        public static int IdUsuario => UsuarioActual?.IdUsuario ?? 0;
    }
}
