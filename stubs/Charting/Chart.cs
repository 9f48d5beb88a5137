// Stands in for the chart control (System.Windows.Forms.DataVisualization.Charting) that Mono lacks.
// Chart draws its titles, legend, column series and pie series with plain System.Drawing, the same
// routine serving OnPaint and SaveImage. Only the first chart area is used, and a chart holding a pie
// series draws that pie (the first one) instead of columns.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Palette = {
            Color.FromArgb(52, 120, 200), Color.FromArgb(240, 150, 40), Color.FromArgb(80, 170, 90),
            Color.FromArgb(210, 70, 70), Color.FromArgb(140, 100, 190), Color.FromArgb(40, 170, 180),
            Color.FromArgb(230, 200, 60), Color.FromArgb(150, 110, 80), Color.FromArgb(120, 120, 120) };
        static readonly Regex Keyword = new Regex(@"#(VALY|VALX|VAL|PERCENT|TOTAL|LEGENDTEXT)(\{([^}]*)\})?");

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Series.Changed = ChartAreas.Changed = Legends.Changed = Titles.Changed = Invalidate;
        }

        public ChartElementCollection<Series> Series { get; } = new ChartElementCollection<Series>();
        public ChartElementCollection<ChartArea> ChartAreas { get; } = new ChartElementCollection<ChartArea>();
        public ChartElementCollection<Legend> Legends { get; } = new ChartElementCollection<Legend>();
        public TitleCollection Titles { get; } = new TitleCollection();
        protected override Size DefaultSize => new Size(300, 300);
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Writes what OnPaint would show, at the control's size, as a PNG.</summary>
        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            int w = Width > 0 ? Width : 300, h = Height > 0 ? Height : 300;
            using (var bmp = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(bmp)) Render(g, new Rectangle(0, 0, w, h));
                // The format argument is ignored and the bitmap is always written as PNG. The real
                // Chart encodes the image in the requested ChartImageFormat.
                bmp.Save(imageStream, ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, ClientRectangle);
        }

        void Render(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, bounds);
            RectangleF r = bounds;
            r.Inflate(-6, -6);
            foreach (Title t in Titles)
            {
                float th = g.MeasureString(t.Text, t.Font, Math.Max(1, (int)r.Width)).Height;
                bool bottom = t.Docking == Docking.Bottom;
                DrawText(g, t.Text, t.Font, t.ForeColor, new RectangleF(r.X, bottom ? r.Bottom - th : r.Y, r.Width, th),
                         StringAlignment.Center, StringAlignment.Near);
                r.Height -= th + 4;
                if (!bottom) r.Y += th + 4;
            }
            Series pie = Series.FirstOrDefault(s => s.ChartType == SeriesChartType.Pie);
            List<Series> columns = Series.Where(s => s.ChartType == SeriesChartType.Column).ToList();
            // Legend entries: a pie lists its points, columns list their series.
            var entries = new List<KeyValuePair<Color, string>>();
            if (pie != null)
                for (int i = 0; i < pie.Points.Count; i++)
                {
                    DataPoint p = pie.Points[i];
                    string text = p.LegendText.Length > 0 ? p.LegendText : p.Label.Length > 0 ? p.Label
                                : p.AxisLabel.Length > 0 ? p.AxisLabel : p.XValue.ToString("G");
                    entries.Add(new KeyValuePair<Color, string>(ColorOf(pie, p, i), Expand(text, p, Total(pie), false)));
                }
            else
                for (int k = 0; k < columns.Count; k++)
                    entries.Add(new KeyValuePair<Color, string>(ColorOf(columns[k], null, k),
                        columns[k].Name.Length > 0 ? columns[k].Name : "Series" + (k + 1)));
            // A pie always gets a legend, being unreadable without one; columns only when the caller added one.
            if (Legends.Count > 0 || pie != null) r = DrawLegend(g, r, Legends.Count > 0 ? Legends[0] : new Legend(), entries);
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
            if (r.Width < 20 || r.Height < 20) return;
            if (pie != null) DrawPie(g, r, area, pie);
            else if (columns.Any(s => s.Points.Count > 0)) DrawColumns(g, r, area, columns);
        }

        static Color ColorOf(Series s, DataPoint p, int index) =>
            p != null && !p.Color.IsEmpty ? p.Color : !s.Color.IsEmpty ? s.Color : Palette[index % Palette.Length];

        static double Total(Series s) => s.Points.Sum(p => Math.Max(0, p.YValue));

        /// <summary>The point's Label, else (when values are shown) the series LabelFormat, else "".</summary>
        static string LabelOf(Series s, DataPoint p, double total)
        {
            if (p.Label.Length > 0) return Expand(p.Label, p, total, false);
            if (!s.IsValueShownAsLabel) return "";
            // In the real Chart, LabelFormat is a .NET format string for the Y value. Here a
            // standard specifier such as "N2" or "P1" contains neither 0 nor #, so Expand writes
            // it out as literal text.
            return s.LabelFormat.Length > 0 ? Expand(s.LabelFormat, p, total, true) : p.YValue.ToString("G");
        }

        /// <summary>Replaces #VALY, #PERCENT{P1}... keywords. In a LabelFormat, the text between
        /// keywords that holds 0 or # is a number format applied to the Y value.</summary>
        static string Expand(string text, DataPoint p, double total, bool formatLiterals)
        {
            var sb = new StringBuilder();
            int at = 0;
            Func<string, string> literal = t => formatLiterals && t.IndexOfAny(new[] { '0', '#' }) >= 0 ? p.YValue.ToString(t) : t;
            foreach (Match m in Keyword.Matches(text))
            {
                sb.Append(literal(text.Substring(at, m.Index - at)));
                string f = m.Groups[3].Value;
                switch (m.Groups[1].Value)
                {
                    case "PERCENT": sb.Append((total > 0 ? p.YValue / total : 0).ToString(f.Length > 0 ? f : "P2")); break;
                    case "TOTAL": sb.Append(total.ToString(f)); break;
                    case "LEGENDTEXT": sb.Append(p.LegendText); break;
                    case "VALX": sb.Append(p.AxisLabel.Length > 0 ? p.AxisLabel : p.XValue.ToString(f)); break;
                    default: sb.Append(p.YValue.ToString(f)); break;
                }
                at = m.Index + m.Length;
            }
            return sb.Append(literal(text.Substring(at))).ToString();
        }

        static void DrawText(Graphics g, string text, Font font, Color color, RectangleF r, StringAlignment h, StringAlignment v)
        {
            using (var b = new SolidBrush(color.IsEmpty ? Color.Black : color))
            using (var sf = new StringFormat { Alignment = h, LineAlignment = v, Trimming = StringTrimming.EllipsisCharacter })
                g.DrawString(text, font, b, r, sf);
        }

        /// <summary>Draws the legend at its docking edge and returns the room left for the plot.</summary>
        static RectangleF DrawLegend(Graphics g, RectangleF r, Legend lg, List<KeyValuePair<Color, string>> items)
        {
            if (items.Count == 0) return r;
            float lh = lg.Font.GetHeight(g) + 6, sw = lh - 8;
            List<float> widths = items.Select(i => Math.Min(g.MeasureString(i.Value, lg.Font).Width, r.Width * 0.4f) + sw + 12).ToList();
            bool vertical = lg.Docking == Docking.Left || lg.Docking == Docking.Right;
            float w = vertical ? widths.Max() : Math.Min(r.Width, widths.Sum());
            float h = vertical ? Math.Min(r.Height, items.Count * lh) : lh;
            Func<float, float> align = space => lg.Alignment == StringAlignment.Near ? 0 : lg.Alignment == StringAlignment.Center ? space / 2 : space;
            float x = lg.Docking == Docking.Right ? r.Right - w : lg.Docking == Docking.Left ? r.Left : r.Left + align(r.Width - w);
            float y = lg.Docking == Docking.Top ? r.Top : lg.Docking == Docking.Bottom ? r.Bottom - h : r.Top + align(r.Height - h);
            for (int i = 0; i < items.Count; i++)
            {
                if (vertical && y + lh > r.Bottom + 1) break;
                float iw = vertical ? w : widths[i];
                if (!vertical && x + iw > r.Right + 1) break;
                using (var b = new SolidBrush(items[i].Key)) g.FillRectangle(b, x, y + (lh - sw) / 2, sw, sw);
                g.DrawRectangle(Pens.Gray, x, y + (lh - sw) / 2, sw, sw);
                DrawText(g, items[i].Value, lg.Font, Color.Black, new RectangleF(x + sw + 4, y, iw - sw - 4, lh), StringAlignment.Near, StringAlignment.Center);
                if (vertical) y += lh; else x += iw;
            }
            switch (lg.Docking)
            {
                case Docking.Right: r.Width -= w + 8; break;
                case Docking.Left: r.X += w + 8; r.Width -= w + 8; break;
                case Docking.Top: r.Y += h + 4; r.Height -= h + 4; break;
                default: r.Height -= h + 4; break;
            }
            return r;
        }

        static double NiceStep(double raw)
        {
            double e = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / e;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * e;
        }

        static void DrawColumns(Graphics g, RectangleF r, ChartArea a, List<Series> cols)
        {
            int n = cols.Max(s => s.Points.Count);
            List<double> ys = cols.SelectMany(s => s.Points).Select(p => p.YValue).ToList();
            double lo = Math.Min(0, ys.Min()), hi = Math.Max(0, ys.Max());
            if (hi == lo) hi = lo + 1;
            double step = NiceStep((hi - lo) / 5);
            if (ys.All(v => v == Math.Floor(v))) step = Math.Max(step, 1);
            lo = Math.Floor(lo / step) * step;
            hi = Math.Ceiling(hi / step) * step;
            var ticks = new List<double>();
            for (int i = 0; lo + i * step <= hi + step / 1000; i++) ticks.Add(lo + i * step);

            Font lf = ChartFonts.Small;
            float lh = lf.GetHeight(g), vh = cols.Max(s => s.Font.GetHeight(g));
            float yLabelW = ticks.Max(v => g.MeasureString(v.ToString("#,##0.##"), lf).Width);
            float yTitleH = a.AxisY.Title.Length > 0 ? a.AxisY.TitleFont.GetHeight(g) + 4 : 0;
            float xTitleH = a.AxisX.Title.Length > 0 ? a.AxisX.TitleFont.GetHeight(g) + 4 : 0;
            var plot = RectangleF.FromLTRB(r.Left + yTitleH + yLabelW + 6, r.Top + vh + 4, r.Right - 8, r.Bottom - xTitleH - 2 * lh - 6);
            if (plot.Width < 10 || plot.Height < 10) return;
            if (!a.BackColor.IsEmpty) using (var b = new SolidBrush(a.BackColor)) g.FillRectangle(b, plot);
            Func<double, float> Y = v => plot.Bottom - (float)((v - lo) / (hi - lo)) * plot.Height;

            using (var grid = new Pen(a.AxisY.MajorGrid.LineColor))
                foreach (double v in ticks)
                {
                    if (a.AxisY.MajorGrid.Enabled) g.DrawLine(grid, plot.Left, Y(v), plot.Right, Y(v));
                    // Tick labels here always use "#,##0.##". The real Chart formats them with the
                    // axis LabelStyle.Format.
                    DrawText(g, v.ToString("#,##0.##"), lf, a.AxisY.LabelStyle.ForeColor,
                             new RectangleF(plot.Left - yLabelW - 6, Y(v) - lh / 2, yLabelW + 2, lh), StringAlignment.Far, StringAlignment.Center);
                }

            // Category labels come from the first series that has a point at that index.
            float slot = plot.Width / n;
            Func<int, string> xLabel = i =>
            {
                DataPoint p = cols.Where(s => s.Points.Count > i).Select(s => s.Points[i]).First();
                return p.AxisLabel.Length > 0 ? p.AxisLabel : p.XValue != 0 ? p.XValue.ToString("G") : (i + 1).ToString();
            };
            int every = a.AxisX.Interval >= 1 ? (int)a.AxisX.Interval
                      : Math.Max(1, (int)Math.Ceiling((Enumerable.Range(0, n).Max(i => g.MeasureString(xLabel(i), lf).Width) + 4) / slot));
            using (var grid = new Pen(a.AxisX.MajorGrid.LineColor))
                for (int i = 0; i < n; i += every)
                {
                    float cx = plot.Left + (i + 0.5f) * slot;
                    if (a.AxisX.MajorGrid.Enabled) g.DrawLine(grid, cx, plot.Top, cx, plot.Bottom);
                    DrawText(g, xLabel(i), lf, a.AxisX.LabelStyle.ForeColor,
                             new RectangleF(cx - slot * every / 2f, plot.Bottom + 3, slot * every, 2 * lh + 1), StringAlignment.Center, StringAlignment.Near);
                }

            float bw = slot * 0.8f / cols.Count;
            for (int k = 0; k < cols.Count; k++)
                for (int i = 0; i < cols[k].Points.Count; i++)
                {
                    DataPoint p = cols[k].Points[i];
                    float x = plot.Left + i * slot + slot * 0.1f + k * bw, y0 = Y(0), y1 = Y(p.YValue);
                    using (var b = new SolidBrush(ColorOf(cols[k], p, k)))
                        g.FillRectangle(b, x, Math.Min(y0, y1), bw, Math.Abs(y1 - y0));
                    // Columns pass a total of 0, so #PERCENT gives 0 and #TOTAL gives 0 in column
                    // labels. The real Chart computes both from the series values.
                    string label = LabelOf(cols[k], p, 0);
                    if (label.Length > 0)
                        DrawText(g, label, cols[k].Font, cols[k].LabelForeColor,
                                 new RectangleF(x - slot / 2, p.YValue >= 0 ? y1 - vh - 2 : y1 + 2, bw + slot, vh + 2),
                                 StringAlignment.Center, StringAlignment.Near);
                }

            using (var axis = new Pen(Color.Gray))
            {
                g.DrawLine(axis, plot.Left, plot.Top, plot.Left, plot.Bottom);
                g.DrawLine(axis, plot.Left, Y(0), plot.Right, Y(0));
            }
            if (xTitleH > 0)
                DrawText(g, a.AxisX.Title, a.AxisX.TitleFont, a.AxisX.TitleForeColor,
                         new RectangleF(plot.Left, plot.Bottom + 2 * lh + 4, plot.Width, xTitleH), StringAlignment.Center, StringAlignment.Near);
            if (yTitleH > 0)
            {
                GraphicsState state = g.Save();
                g.TranslateTransform(r.Left, r.Top + r.Height / 2);
                g.RotateTransform(-90);
                DrawText(g, a.AxisY.Title, a.AxisY.TitleFont, a.AxisY.TitleForeColor,
                         new RectangleF(-r.Height / 2, 0, r.Height, yTitleH), StringAlignment.Center, StringAlignment.Near);
                g.Restore(state);
            }
        }

        static void DrawPie(Graphics g, RectangleF r, ChartArea a, Series s)
        {
            double total = Total(s);
            if (total <= 0) return;
            // Of the series custom properties, only PieLabelStyle=Outside is read. The real Chart
            // also honours others, such as PieStartAngle.
            bool outside = s.CustomProperties.Replace(" ", "").IndexOf("PieLabelStyle=Outside", StringComparison.OrdinalIgnoreCase) >= 0;
            List<string> labels = s.Points.Select(p => LabelOf(s, p, total)).ToList();
            SizeF big = labels.Select(l => g.MeasureString(l, s.Font)).Aggregate(SizeF.Empty, (m, z) => new SizeF(Math.Max(m.Width, z.Width), Math.Max(m.Height, z.Height)));
            float mx = outside ? big.Width + 24 : 8, my = outside ? big.Height + 16 : 8;
            float d = Math.Min(r.Width - 2 * mx, r.Height - 2 * my);
            if (d < 40) d = Math.Min(r.Width, r.Height) * 0.6f;
            bool tilt = a.Area3DStyle.Enable3D;
            // The 3D look is a fixed flattening to 0.6 of the diameter plus a depth of 0.08 of it.
            // The real Chart builds its 3D view from Area3DStyle settings such as Inclination.
            float ph = tilt ? d * 0.6f : d, depth = tilt ? d * 0.08f : 0;
            var pie = new RectangleF(r.Left + (r.Width - d) / 2, r.Top + (r.Height - ph - depth) / 2, d, ph);
            float cx = pie.Left + d / 2, cy = pie.Top + ph / 2;

            // GDI+ pie angles are true angles, so on a tilted (elliptical) pie the edge lies at radius
            // 1/sqrt(cos²/rx² + sin²/ry²) along each direction.
            Func<double, float, PointF> at = (deg, f) =>
            {
                double t = deg * Math.PI / 180, c = Math.Cos(t), sn = Math.Sin(t);
                double rad = 1 / Math.Sqrt(c * c / (d * d / 4) + sn * sn / (ph * ph / 4)) * f;
                return new PointF(cx + (float)(c * rad), cy + (float)(sn * rad));
            };
            for (int layer = (int)depth; layer >= 0; layer--)
            {
                float start = -90;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    float sweep = (float)(360 * Math.Max(0, p.YValue) / total);
                    if (sweep <= 0) continue;
                    Color c = ColorOf(s, p, i);
                    if (layer > 0) c = Color.FromArgb(c.A, c.R * 7 / 10, c.G * 7 / 10, c.B * 7 / 10);
                    using (var b = new SolidBrush(c)) g.FillPie(b, pie.X, pie.Y + layer, d, ph, start, sweep);
                    if (layer == 0)
                        using (var pen = new Pen(p.BorderColor.IsEmpty ? Color.White : p.BorderColor, Math.Max(1, p.BorderWidth)))
                            g.DrawPie(pen, pie.X, pie.Y, d, ph, start, sweep);
                    start += sweep;
                }
            }

            float angle = -90;
            for (int i = 0; i < s.Points.Count; i++)
            {
                float sweep = (float)(360 * Math.Max(0, s.Points[i].YValue) / total), mid = angle + sweep / 2;
                angle += sweep;
                if (sweep <= 0 || labels[i].Length == 0) continue;
                SizeF size = g.MeasureString(labels[i], s.Font);
                if (!outside)
                {
                    PointF c = at(mid, 0.62f);
                    DrawText(g, labels[i], s.Font, s.LabelForeColor, new RectangleF(c.X - size.Width / 2, c.Y - size.Height / 2, size.Width + 1, size.Height + 1), StringAlignment.Center, StringAlignment.Center);
                    continue;
                }
                PointF edge = at(mid, 1f), bend = at(mid, 1.12f);
                bool right = bend.X >= cx;
                var end = new PointF(bend.X + (right ? 8 : -8), bend.Y);
                g.DrawLines(Pens.Gray, new[] { edge, bend, end });
                DrawText(g, labels[i], s.Font, s.LabelForeColor,
                         new RectangleF(right ? end.X + 2 : end.X - size.Width - 2, end.Y - size.Height / 2, size.Width + 1, size.Height + 1),
                         right ? StringAlignment.Near : StringAlignment.Far, StringAlignment.Center);
            }
        }
    }
}
