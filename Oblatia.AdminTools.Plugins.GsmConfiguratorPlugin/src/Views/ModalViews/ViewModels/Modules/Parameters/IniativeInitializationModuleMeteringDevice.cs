using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Who starts the session with the meter (header 0x5D): the mode.</summary>
    public class IniativeInitializationModuleMeteringDevice : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> workingModes = [];

        public IniativeInitializationModuleMeteringDevice()
        {
            // Mode key 0 is the default until the model is loaded.
            SelectedWorkingModeInit = Param(1, "Режим", 0);
            Header = 0x5D;
        }

        public ModulParameter SelectedWorkingModeInit { get; }
        public ObservableCollection<ComboBoxItem> WorkingModes { get => workingModes; set => SetProperty(ref workingModes, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedWorkingModeInit];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // The literal 1 must match the index given to SelectedWorkingModeInit; the list is
            // replaced before the base loads the values.
            WorkingModes = Items(model, Header, 1, locale);
            base.UpdateFromModel(model, locale);
        }
    }
}
