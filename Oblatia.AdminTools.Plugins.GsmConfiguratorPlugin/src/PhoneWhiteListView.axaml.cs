/*
 * An Avalonia user control that exposes a string styled property, ParamHeader, which defaults to
 * empty and binds one-way unless a binding says otherwise.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class PhoneWhiteListView : UserControl
{
    public static readonly StyledProperty<string> ParamHeaderProperty =
        AvaloniaProperty.Register<PhoneWhiteListView, string>(nameof(ParamHeader), "", defaultBindingMode: BindingMode.OneWay);

    public string ParamHeader
    {
        get => GetValue(ParamHeaderProperty);
        set => SetValue(ParamHeaderProperty, value);
    }

    public PhoneWhiteListView()
    {
        // Loads the paired markup; without this call the control shows no content.
        InitializeComponent();
    }
}
