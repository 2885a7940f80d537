/*
 * Avalonia user control exposing two styled properties, a header text and a maximum length, which
 * XAML, styles or bindings can set.
 */
using Avalonia;
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class BasicParameterView : UserControl
{
    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public static readonly StyledProperty<string> ParamHeaderProperty =
        AvaloniaProperty.Register<BasicParameterView, string>(nameof(ParamHeader), "");
    public string ParamHeader
    {
        get => GetValue(ParamHeaderProperty);
        set => SetValue(ParamHeaderProperty, value);
    }

    /// <summary>
    /// Defaults to 50 when unset.
    /// </summary>
    public static readonly StyledProperty<int> MaxLengthProperty =
        AvaloniaProperty.Register<BasicParameterView, int>(nameof(MaxLength), 50);
    public int MaxLength
    {
        get => GetValue(MaxLengthProperty);
        set => SetValue(MaxLengthProperty, value);
    }

    public BasicParameterView()
    {
        // Loads the paired XAML markup.
        InitializeComponent();
    }
}
