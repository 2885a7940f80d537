using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>The SIM card the settings are for (SimNumber): current, SIM1 or SIM2.</summary>
    public class SimNumberCtrl : CtrlChoiceSettings
    {
        public SimNumberCtrl() : base("SimNumber", "Номер SIM") { }

        /// <summary>
        /// Both members are aliases of the base Choice and Choices. The page binds to these names,
        /// and the header SimNumber picks the model parameter.
        /// </summary>
        public ModulParameter SelectedSimNumber => Choice;
        public ObservableCollection<ComboBoxItem> SimNumberTypes => Choices;
    }
}
