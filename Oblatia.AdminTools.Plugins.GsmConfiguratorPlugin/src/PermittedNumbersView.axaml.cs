using Avalonia;
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

/// <summary>
/// Строка настройки номера разрешенного для SMS-входа
/// </summary>
public partial class PermittedNumbersView : UserControl
{
    /// <summary>
    /// Заголовок параметра
    /// </summary>
    public string ParamHeader
    {
        // Backed by the styled property so the header text, bound by element name rather than
        // DataContext, follows changes.
        get => GetValue(ParamHeaderProperty);
        set => SetValue(ParamHeaderProperty, value);
    }

    /// <summary>
    /// StyledProperty <see cref="ParamHeader"/>
    /// </summary>
    public static readonly StyledProperty<string> ParamHeaderProperty =
        AvaloniaProperty.Register<PermittedNumbersView, string>(nameof(ParamHeader), "");

    /// <summary>
    /// Other bindings rely on DataContext supplying SelectedForSend and NumberList.
    /// </summary>
    public PermittedNumbersView() => InitializeComponent();
}
