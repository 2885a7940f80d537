using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;

namespace AdminTools.Panels.DevicePages;

/// <summary>
/// A plain read-only table: a caption, a header row and the rows, in a grid of bordered cells; a
/// cell may get a background colour ("#RRGGBB", "" for none) from its text.
/// </summary>
public static class SimpleTable
{
    public static Control Create(string caption, IReadOnlyList<string> header, IEnumerable<string[]> rows, Func<string, string>? cellColor = null, IReadOnlyList<Control>? rowChecks = null,
        Func<int, int, Control?>? cellEditor = null)
    {
        var grid = new Grid();
        // Row checks stand in a first column of their own.
        var first = rowChecks is null ? 0 : 1;
        if (rowChecks is not null) grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        foreach (var _ in header) grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        var all = rows.Prepend(header.ToArray()).ToList();
        for (var r = 0; r < all.Count; r++)
        {
            grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            if (r > 0 && rowChecks?.ElementAtOrDefault(r - 1) is { } check)
            {
                Grid.SetRow(check, r);
                grid.Children.Add(check);
            }
            for (var c = 0; c < all[r].Length && c < header.Count; c++)
            {
                var text = all[r][c];
                var color = r > 0 && c > 0 && text.Length > 0 ? cellColor?.Invoke(text) ?? "" : "";
                var cell = new Border
                {
                    BorderBrush = Brushes.LightGray,
                    BorderThickness = new Thickness(0.5),
                    Padding = new Thickness(4, 1),
                    Background = color == "" ? null : Brush.Parse(color),
                    // A cell that can be changed (a row of a configuration table) holds its editor.
                    Child = (r > 0 ? cellEditor?.Invoke(r - 1, c) : null) ?? new TextBlock { Text = text, FontWeight = r == 0 ? FontWeight.SemiBold : FontWeight.Normal }
                };
                Grid.SetRow(cell, r);
                Grid.SetColumn(cell, c + first);
                grid.Children.Add(cell);
            }
        }
        return new StackPanel { Spacing = 2, Children = { new TextBlock { Text = caption, FontWeight = FontWeight.SemiBold }, grid } };
    }
}
