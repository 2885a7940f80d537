using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>Network mode (NetMode): automatic, GSM or NB-IoT.</summary>
    public class NetMode : CtrlChoiceSettings
    {
        public NetMode() : base("NetMode", "Режим сети") { }

        /// <summary>
        /// Both members are aliases of the base Choice and Choices. The page binds to these names,
        /// and the header NetMode picks the model parameter.
        /// </summary>
        public ModulParameter SelectedNetMode => Choice;
        public ObservableCollection<ComboBoxItem> NetModeTypes => Choices;
    }
}
