namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Push button widget; the view calls Clicked when the user presses it.
/// </summary>
public class AtPushButton : DrawableWidgetBase
{
    private string _caption = "";
    private byte[]? _icon;

    public string Caption
    {
        get => _caption;
        set => SetAndNotify(ref _caption, value);
    }

    public byte[]? Icon
    {
        get => _icon;
        set => SetAndNotify(ref _icon, value);
    }

    /// <summary>
    /// A delegate field rather than an event: pages both assign and subscribe to it.
    /// </summary>
    public EventHandler? Clicked;
}
