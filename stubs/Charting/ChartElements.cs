// Stands in for the chart control (System.Windows.Forms.DataVisualization.Charting) that Mono lacks:
// Mono's copy throws NotImplementedException as soon as an area, series, legend or title is added.
// This file holds the chart elements, with only the members MeltaTor's code uses; Chart.cs draws them.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartImageFormat { Png }
    public enum Docking { Top, Right, Bottom, Left }
    public enum SeriesChartType { Column, Pie }

    /// <summary>A list that tells its chart when it changes, so the control repaints.</summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        internal Action Changed;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class TitleCollection : ChartElementCollection<Title>
    {
        /// <summary>chart.Titles.Add("text") shows that text as a title.</summary>
        public Title Add(string text) { var t = new Title(text); Add(t); return t; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>A string X becomes the category label under the column; a number is kept as X.</summary>
        public int AddXY(object xValue, double yValue)
        {
            var p = new DataPoint { YValue = yValue };
            if (xValue is string s) p.AxisLabel = s;
            else p.XValue = Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
            Add(p);
            return Count - 1;
        }

        public int AddY(double yValue) { Add(new DataPoint { YValue = yValue }); return Count - 1; }
    }

    public class DataPoint
    {
        internal double XValue, YValue;
        internal string AxisLabel = "";
        public DataPoint() { }
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValue = yValue; }
        public string Label { get; set; } = "";
        public string LegendText { get; set; } = "";
        public Color Color { get; set; }          // Empty: the series colour, else the palette
        public Color BorderColor { get; set; }    // Empty: a thin white edge
        public int BorderWidth { get; set; } = 1;
    }

    public class Series
    {
        public Series() : this("") { }
        public Series(string name) { Name = name; }
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public DataPointCollection Points { get; } = new DataPointCollection();
        public bool IsValueShownAsLabel { get; set; }
        /// <summary>A .NET number format, optionally mixed with #VALY, #VALX, #PERCENT{P1}, #TOTAL, #LEGENDTEXT.</summary>
        public string LabelFormat { get; set; } = "";
        public Color Color { get; set; }
        public Color LabelForeColor { get; set; } = Color.Black;
        public Font Font { get; set; } = ChartFonts.Small;
        /// <summary>Only "PieLabelStyle=Outside" is understood.</summary>
        public string CustomProperties { get; set; } = "";
    }

    public class LabelStyle { public Color ForeColor { get; set; } = Color.Black; }
    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Gainsboro;
    }

    public class Axis
    {
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        /// <summary>On the X axis, label every Interval-th column; 0 picks a step that avoids overlaps.</summary>
        public double Interval { get; set; }
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = ChartFonts.Small;
        public Color TitleForeColor { get; set; } = Color.Black;
    }

    public class ChartArea3DStyle { public bool Enable3D { get; set; } }

    public class ChartArea
    {
        public ChartArea() : this("") { }
        public ChartArea(string name) { Name = name; }
        public string Name { get; set; }
        public Color BackColor { get; set; }      // fills the plot rectangle of column charts
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();   // tilts pies
    }

    public class Title
    {
        internal string Text;
        public Title(string text) { Text = text ?? ""; }
        public Title(string text, Docking docking, Font font, Color color) : this(text)
        { Docking = docking; Font = font; ForeColor = color; }
        public Docking Docking { get; set; } = Docking.Top;   // Bottom docks at the foot, the rest at the top
        public Font Font { get; set; } = ChartFonts.Title;
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Legend
    {
        public Legend() : this("") { }
        public Legend(string name) { Name = name; }
        public string Name { get; set; }
        public Font Font { get; set; } = ChartFonts.Small;
        public Docking Docking { get; set; } = Docking.Right;
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
    }

    internal static class ChartFonts
    {
        internal static readonly Font Small = new Font(FontFamily.GenericSansSerif, 8.5f);
        internal static readonly Font Title = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
    }
}
