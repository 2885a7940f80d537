using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>MQTT client (header 82): broker address, port, user, password and root topic.</summary>
    public class MQTTClient : ModulParamsSettings
    {
        public MQTTClient()
        {
            Address = Param(1, "Адрес брокера", "", DataValidators.ValidationIpOrDns);
            // 1883 is the standard MQTT port; any value from 0 to 65535 passes.
            Port = Param(2, "Порт", 1883, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
            // User, password and root topic are given no validator.
            Username = Param(3, "Пользователь", "");
            Password = Param(4, "Пароль", "");
            RootTopic = Param(5, "Корневой топик", "");
            Header = 82;
        }

        public ModulParameter Address { get; }
        public ModulParameter Port { get; }
        public ModulParameter Username { get; }
        public ModulParameter Password { get; }
        public ModulParameter RootTopic { get; }

        protected override IEnumerable<ModulParameter> Parameters => [Address, Port, Username, Password, RootTopic];
    }
}
