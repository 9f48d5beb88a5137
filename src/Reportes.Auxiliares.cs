/*
 * Draws single cells of a printed table onto a PrintPageEventArgs page and declares a GDI import
 * for rounded-rectangle regions. Each cell helper fills the background, outlines the cell in black
 * and draws the text centred vertically. It then moves the shared x cursor right and advances the
 * column counter, so a row is drawn by calling the helpers in sequence with the same ref x and ref
 * col.
 */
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
        /// <summary>
        /// The width comes from anchosReales[col], so col must be below the array length. For
        /// example, with widths {40, 80}, col 0 and x 10, the cell spans 10 to 50 and leaves x at
        /// 50 and col at 1.
        /// </summary>
        private static void DibujarCeldaAnchoVariable(string texto, ref float x, float y, float[] anchosReales, float altoFila, PrintPageEventArgs e, ref int col, Color bg, Font fData, StringAlignment alineacion = StringAlignment.Center)
        {
            RectangleF rect = new RectangleF(x, y, anchosReales[col], altoFila);
            using (SolidBrush fondo = new SolidBrush(bg))
                e.Graphics.FillRectangle(fondo, rect);
            // The border is drawn after the fill so the fill does not cover it.
            e.Graphics.DrawRectangle(Pens.Black, x, y, anchosReales[col], altoFila);
            using (StringFormat formato = new StringFormat { Alignment = alineacion, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(texto, fData, Brushes.Black, rect, formato);
            x += anchosReales[col++];
        }

        /// <summary>
        /// The width is taken directly rather than from an array, and center false aligns the text
        /// to the near edge.
        /// </summary>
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
            /// <summary>
            /// CreateRoundRectRgn returns a GDI region handle, and the two ellipse sizes set how
            /// rounded the corners are.
            /// </summary>
            [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
            public static extern IntPtr CreateRoundRectRgn(
                int nLeftRect, int nTopRect, int nRightRect, int nBottomRect,
                int nWidthEllipse, int nHeightEllipse);
        }
    }
}
