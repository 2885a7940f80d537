using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>APN authentication (AUTHTYPE): none, PAP or CHAP.</summary>
    public class AuthTypeCeGsmCtrl : CtrlChoiceSettings
    {
        /// <summary>
        /// The names and keys of the choices come from the model, not from this class.
        /// </summary>
        public AuthTypeCeGsmCtrl() : base("AUTHTYPE", "Тип аутентификации") { }

        /// <summary>
        /// These expose the base choice and list under the names the view binds.
        /// </summary>
        public ModulParameter SelectedAuthType => Choice;
        public ObservableCollection<ComboBoxItem> AuthTypes => Choices;
    }
}
