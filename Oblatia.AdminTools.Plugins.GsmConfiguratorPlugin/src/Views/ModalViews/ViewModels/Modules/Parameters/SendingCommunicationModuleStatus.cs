using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Sending the module status to the server (header 0x5C): on/off and period.</summary>
    public class SendingCommunicationModuleStatus : ModulParamsSettings
    {
        public SendingCommunicationModuleStatus()
        {
            // The on/off switch goes into Flags below, not Parameters.
            IsEnabled = Param(1, "Включено", false);
            // The period runs from 1 to 65535 minutes; zero is rejected.
            Period = Param(2, "Период, мин", 60, o => DataValidators.ValidationInt(o, 1, 0xFFFF));
            Header = 0x5C;
        }

        public ModulParameter IsEnabled { get; }
        public ModulParameter Period { get; }

        protected override IEnumerable<ModulParameter> Parameters => [Period];
        protected override IEnumerable<ModulParameter> Flags => [IsEnabled];
    }
}
