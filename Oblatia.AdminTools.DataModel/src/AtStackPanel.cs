using Oblatia.AdminTools.DataModel.AbstractUI;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Layout that stacks its children in one row or one column.
/// </summary>
public class AtStackPanel : DrawableWidgetBase, ILayout
{
    private PanelOrientation _orientation = PanelOrientation.Default;
    private ObservableCollection<IDrawableWidget> _children = new();

    public PanelOrientation Orientation
    {
        get => _orientation;
        set => SetAndNotify(ref _orientation, value);
    }

    public ObservableCollection<IDrawableWidget> Children
    {
        get => _children;
        set => SetAndNotify(ref _children, value ?? new());
    }

    /// <summary>
    /// Widgets with the given Tag among the children and, through nested layouts, their children.
    /// </summary>
    public IEnumerable<IDrawableWidget> GetChildrensByTag(object tag)
        => Children.LinearizeTree(x => x is ILayout layout ? layout.Children : Enumerable.Empty<IDrawableWidget>()).Where(x => Equals(x.Tag, tag));
}
