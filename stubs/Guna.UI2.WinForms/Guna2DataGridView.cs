// Stand-in for the Guna UI library (Guna.UI2.WinForms), a control library that no package registry publishes: data grid view.
// ThemeStyle writes straight through to the grid: header style to ColumnHeadersDefaultCellStyle,
// rows to DefaultCellStyle and RowTemplate, alternating rows to AlternatingRowsDefaultCellStyle.
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Guna.UI2.WinForms {
public class Guna2DataGridView : DataGridView {
    public GridThemeStyle ThemeStyle { get; }
    public Guna2DataGridView() { EnableHeadersVisualStyles = false; ThemeStyle = new GridThemeStyle(this); }
}
public class GridThemeStyle {
    readonly DataGridView g;
    internal GridThemeStyle(DataGridView grid) {
        g = grid;
        HeaderStyle = new GridHeaderStyle(grid);
        RowsStyle = new GridRowsStyle(grid);
        AlternatingRowsStyle = new GridCellStyle(() => grid.AlternatingRowsDefaultCellStyle);
    }
    public GridHeaderStyle HeaderStyle { get; }
    public GridRowsStyle RowsStyle { get; }
    public GridCellStyle AlternatingRowsStyle { get; }
    public Color BackColor { get => g.BackgroundColor; set => g.BackgroundColor = value; }
    public Color GridColor { get => g.GridColor; set => g.GridColor = value; }
    public bool ReadOnly { get => g.ReadOnly; set => g.ReadOnly = value; }
}
public class GridCellStyle {
    readonly Func<DataGridViewCellStyle> s;
    internal GridCellStyle(Func<DataGridViewCellStyle> style) { s = style; }
    public Color BackColor { get => s().BackColor; set => s().BackColor = value; }
    public Color ForeColor { get => s().ForeColor; set => s().ForeColor = value; }
    public Font Font { get => s().Font; set => s().Font = value; }
    public Color SelectionBackColor { get => s().SelectionBackColor; set => s().SelectionBackColor = value; }
    public Color SelectionForeColor { get => s().SelectionForeColor; set => s().SelectionForeColor = value; }
}
public class GridHeaderStyle : GridCellStyle {
    readonly DataGridView g;
    internal GridHeaderStyle(DataGridView grid) : base(() => grid.ColumnHeadersDefaultCellStyle) { g = grid; }
    public DataGridViewHeaderBorderStyle BorderStyle { get => g.ColumnHeadersBorderStyle; set => g.ColumnHeadersBorderStyle = value; }
    public DataGridViewColumnHeadersHeightSizeMode HeaightSizeMode { get => g.ColumnHeadersHeightSizeMode; set => g.ColumnHeadersHeightSizeMode = value; }
    public int Height { get => g.ColumnHeadersHeight; set => g.ColumnHeadersHeight = value; }
}
public class GridRowsStyle : GridCellStyle {
    readonly DataGridView g;
    internal GridRowsStyle(DataGridView grid) : base(() => grid.DefaultCellStyle) { g = grid; }
    public DataGridViewCellBorderStyle BorderStyle { get => g.CellBorderStyle; set => g.CellBorderStyle = value; }
    public int Height {
        get => g.RowTemplate.Height;
        set { g.RowTemplate.Height = value; foreach (DataGridViewRow r in g.Rows) if (!r.IsNewRow || g.AllowUserToAddRows) r.Height = value; }
    }
}
}
