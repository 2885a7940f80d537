/*
 * Avalonia user control with a bindable ParamHeader text property that defaults to empty, and a
 * layout loaded from XAML when it is constructed.
 */
using Avalonia;
using Avalonia.Controls;


namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class InitiativeMessageServerView : UserControl
{
    public static readonly StyledProperty<string> ParamHeaderProperty = AvaloniaProperty.Register<InitiativeMessageServerView, string>(
        "ParamHeader",
        "");
    
    public string ParamHeader
    {
        get => GetValue(ParamHeaderProperty);
        set => SetValue(ParamHeaderProperty, value);
    }
    
    public InitiativeMessageServerView()
    {
        // Builds the child controls from the paired XAML before anything uses them.
        InitializeComponent();
    }
}
