using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.PushListener;

/// <summary>
/// Avalonia UserControl с настройками плагина "PushListener" в AdminTools.
/// </summary>
public partial class SettingsView : UserControl
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="SettingsView"/>.
    /// </summary>
    /// <remarks>
    /// Загружает разметку из XAML-файла <c>/Views/SettingsView.axaml</c>.
    /// </remarks>
    public SettingsView()
    {
        // No DataContext is set here; the markup's bindings resolve against one inherited or
        // assigned later.
        InitializeComponent();
    }
}
