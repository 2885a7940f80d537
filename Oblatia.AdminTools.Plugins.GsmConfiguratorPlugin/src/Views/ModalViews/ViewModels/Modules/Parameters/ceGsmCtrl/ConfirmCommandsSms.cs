using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>Whether the module confirms commands by SMS (ConfSMS).</summary>
    public class ConfirmCommandsSms : CtrlChoiceSettings
    {
        /// <summary>
        /// The names and keys of the choices come from the model, not from this class.
        /// </summary>
        public ConfirmCommandsSms() : base("ConfSMS", "Подтверждение команд SMS") { }

        /// <summary>
        /// These expose the base choice and list under the names the view binds.
        /// </summary>
        public ModulParameter SelectedConfirmCommandsSms => Choice;
        public ObservableCollection<ComboBoxItem> ConfirmCommandsSmsTypes => Choices;
    }
}
