/*
 * An Avalonia user control that exposes a styled ParamHeader text property, so markup can bind or
 * style it.
 */
using Avalonia.Controls;
using Avalonia;
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class LastBreathView : UserControl
{
    /// <summary>
    /// Defaults to an empty string until a value is set or bound.
    /// </summary>
    public static readonly StyledProperty<string> ParamHeaderProperty =
        AvaloniaProperty.Register<LastBreathView, string>(nameof(ParamHeader), "");

    public string ParamHeader
    {
        get => GetValue(ParamHeaderProperty);
        set => SetValue(ParamHeaderProperty, value);
    }

    public LastBreathView()
    {
        InitializeComponent();
    }
}
