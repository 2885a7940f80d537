using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

/// <summary>
/// Класс прототипа отображения параметров подключения, позволяющего считать/записать данные определенного блока в регистрах.
/// </summary>
public partial class NetInformationView : UserControl
{
    /// <summary>
    /// Конструктор для представления.
    /// </summary>
    public NetInformationView()
    {
        // Loads the paired XAML markup; without this call the view stays empty.
        InitializeComponent();
    }
}
