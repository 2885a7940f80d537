using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>SIM switching (header 0x59): the mode and the switch period.</summary>
    public class SimParams : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> simModes = [];

        public SimParams()
        {
            SelectedMode = Param(1, "Режим", 0);
            // Unlike most periods here, the switch period accepts zero; the limit is 65535.
            SwitchPeriod = Param(2, "Период, мин", 60, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
            Header = 0x59;
        }

        public ModulParameter SelectedMode { get; }
        public ModulParameter SwitchPeriod { get; }
        public ObservableCollection<ComboBoxItem> SimModes { get => simModes; set => SetProperty(ref simModes, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedMode, SwitchPeriod];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // The literal 1 must match SelectedMode's index; the list is replaced before the base
            // loads the values.
            SimModes = Items(model, Header, 1, locale);
            base.UpdateFromModel(model, locale);
        }
    }
}
