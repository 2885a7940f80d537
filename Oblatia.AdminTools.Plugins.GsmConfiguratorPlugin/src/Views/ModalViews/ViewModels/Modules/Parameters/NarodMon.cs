using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Reporting to the NarodMon service (header 45): on/off, server, port, period.</summary>
    public class NarodMon : ModulParamsSettings
    {
        public NarodMon()
        {
            // The on/off switch goes into Flags below, not Parameters.
            IsEnabled = Param(1, "Включено", false);
            Address = Param(2, "Адрес сервера", "", DataValidators.ValidationIpOrDns);
            // The default port 8283 lies inside the 0 to 65535 range.
            Port = Param(3, "Порт", 8283, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
            // The period is capped at 255 minutes, narrower than the other periods here; zero is
            // rejected.
            UpdatePeriod = Param(4, "Период, мин", 5, o => DataValidators.ValidationInt(o, 1, 0xFF));
            Header = 45;
        }

        public ModulParameter IsEnabled { get; }
        public ModulParameter Address { get; }
        public ModulParameter Port { get; }
        public ModulParameter UpdatePeriod { get; }

        protected override IEnumerable<ModulParameter> Parameters => [Address, Port, UpdatePeriod];
        protected override IEnumerable<ModulParameter> Flags => [IsEnabled];
    }
}
