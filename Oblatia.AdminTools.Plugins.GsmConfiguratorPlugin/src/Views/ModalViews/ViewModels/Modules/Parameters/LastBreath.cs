using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>"Last breath" message on power loss (header 0x55): mode, server address and port.</summary>
    public class LastBreath : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> workingModes = [];

        public LastBreath()
        {
            SelectedWorkingMode = Param(1, "Режим", 0);
            // Uses the Nullable validator, where Loader, MQTTClient and NarodMon use
            // ValidationIpOrDns.
            Address = Param(2, "Адрес сервера", "", DataValidators.ValidationIpOrDnsNullable);
            // The default port 0 lies inside the 0 to 65535 range.
            Port = Param(3, "Порт", 0, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
            Header = 0x55;
        }

        public ModulParameter SelectedWorkingMode { get; }
        public ModulParameter Address { get; }
        public ModulParameter Port { get; }
        public ObservableCollection<ComboBoxItem> WorkingModes { get => workingModes; set => SetProperty(ref workingModes, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedWorkingMode, Address, Port];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // The literal 1 must match SelectedWorkingMode's index; the list is replaced before
            // the base loads the values.
            WorkingModes = Items(model, Header, 1, locale);
            base.UpdateFromModel(model, locale);
        }
    }
}
