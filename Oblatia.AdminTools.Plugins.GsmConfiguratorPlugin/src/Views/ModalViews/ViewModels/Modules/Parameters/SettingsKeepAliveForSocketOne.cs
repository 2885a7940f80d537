using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Keep-alive timing of the first socket (header 0x5B): period, reply wait, retries.</summary>
    public class SettingsKeepAliveForSocketOne : ModulParamsSettings
    {
        public SettingsKeepAliveForSocketOne()
        {
            // Both times run from 1 to 65535 seconds, so zero is rejected.
            DispatchPeriod = Param(1, "Период отправки, с", 60, o => DataValidators.ValidationInt(o, 1, 0xFFFF));
            WaitTimeForResponceHeartbeat = Param(2, "Ожидание ответа, с", 10, o => DataValidators.ValidationInt(o, 1, 0xFFFF));
            // Zero retries is allowed; the limit is 255.
            NumberRetriesBeforeForcedReconnection = Param(3, "Повторов до переподключения", 3, o => DataValidators.ValidationInt(o, 0, 0xFF));
            Header = 0x5B;
        }

        public ModulParameter DispatchPeriod { get; }
        public ModulParameter WaitTimeForResponceHeartbeat { get; }
        public ModulParameter NumberRetriesBeforeForcedReconnection { get; }

        protected override IEnumerable<ModulParameter> Parameters => [DispatchPeriod, WaitTimeForResponceHeartbeat, NumberRetriesBeforeForcedReconnection];
    }
}
