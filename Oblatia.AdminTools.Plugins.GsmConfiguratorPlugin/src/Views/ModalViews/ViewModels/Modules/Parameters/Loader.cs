using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Firmware loader (MQTT header 66, HTTP header 70): server address and port.</summary>
    public class Loader : ModulParamsSettings
    {
        /// <summary>
        /// No Header is set here, unlike most groups; one type serves both headers named above.
        /// </summary>
        public Loader()
        {
            Address = Param(1, "Адрес сервера", "", DataValidators.ValidationIpOrDns);
            // The default port 0 lies inside the 0 to 65535 range.
            Port = Param(2, "Порт", 0, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
        }

        public ModulParameter Address { get; }
        public ModulParameter Port { get; }

        protected override IEnumerable<ModulParameter> Parameters => [Address, Port];
    }
}
