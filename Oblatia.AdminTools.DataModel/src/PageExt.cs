/*
 * Gives each derived page one root vertical stack panel, built and styled in the constructor
 * before any subclass code runs, and exposed read-only through Layout so subclasses add their
 * content to it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Oblatia.AdminTools.DataModel;

public abstract class PageExt : PageBase
{
    private readonly ILayout _rootLayout;
    
    public PageExt()
    {
        var rootDesk = new AtStackPanel
        {
            Orientation = PanelOrientation.Vertical
        };
        rootDesk.SetProperty<Margin, Space>(5);
        rootDesk.SetProperty<Padding, Space>(5);
        rootDesk.SetProperty<BackgroundColor, Color>(new Color("#FFFFFF"));
        rootDesk.SetProperty<ForegroundColor, Color>(new Color("#000000"));
        // Bottom vertical and stretched horizontal alignment keep the panel at the bottom of its
        // container, across its full width.
        rootDesk.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Bottom);
        rootDesk.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Stretch);
        _rootLayout  = rootDesk;
    }

    public ILayout Layout => _rootLayout;
}
