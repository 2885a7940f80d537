using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>IP transport (IPTRANSPORT): TCP or UDP.</summary>
    public class IpTransportCeGsmCtrl : CtrlChoiceSettings
    {
        /// <summary>
        /// Both members are aliases of the base Choice and Choices. The page binds to these names,
        /// and the header IPTRANSPORT picks the model parameter.
        /// </summary>
        public IpTransportCeGsmCtrl() : base("IPTRANSPORT", "Транспорт") { }

        public ModulParameter SelectedIpTransportType => Choice;
        public ObservableCollection<ComboBoxItem> IpTransportTypes => Choices;
    }
}
