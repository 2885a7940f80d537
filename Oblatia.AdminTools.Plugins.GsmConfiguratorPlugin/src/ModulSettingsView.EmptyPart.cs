using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Data.Converters;
using Avalonia.Media;
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class ModulSettingsView : UserControl
    {

    }
}
