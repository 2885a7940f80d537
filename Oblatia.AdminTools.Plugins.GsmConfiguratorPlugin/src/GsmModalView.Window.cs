using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    /// <summary>
    /// The USB modem window: modem port, module and password, subscribers on the left, the module's
    /// settings and state pages on the right; the module and store choices are kept between runs.
    /// </summary>
    public partial class GsmModalView
    {
        public GsmModalView()
        {
            InitializeComponent();
        }

        public GsmModalView(Window owner, ILogger logger) : this()
        {
            Owner = owner;
            Icon = owner?.Icon;
            DataContext = new MainModalViewModel(logger, true);
            moduleSelector.ItemTemplate = new FuncDataTemplate<object>((_, _) => CreateModuleNameView());
            smsLists.ItemTemplate = new FuncDataTemplate<object>((_, _) => CreateSmsListView());
        }
    }
}
