using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>Clearing of the permitted numbers (ClrWhite).</summary>
    public class ClearWhiteNumbers : CtrlChoiceSettings
    {
        /// <summary>
        /// The names and keys of the choices come from the model, not from this class.
        /// </summary>
        public ClearWhiteNumbers() : base("ClrWhite", "Очистка белого списка") { }

        /// <summary>
        /// These expose the base choice and list under the names the view binds.
        /// </summary>
        public ModulParameter SelectedClearWhiteNumbers => Choice;
        public ObservableCollection<ComboBoxItem> ClearTypes => Choices;
    }
}
