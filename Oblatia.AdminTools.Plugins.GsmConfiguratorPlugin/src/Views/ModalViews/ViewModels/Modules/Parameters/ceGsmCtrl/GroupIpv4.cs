/*
 * Exposes the four values of the "Rem4" parameter as editable strings and keeps its send flag in
 * CurrentValue. UpdateFromModel reads the values by position, and ToggleSelection later replaces
 * the flag. Changes on Ipv4SettingsGroup are raised again as a notification named PropChange until
 * Dispose detaches the handler.
 */
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    public class GroupIpv4 : ModulSettings
    {
        public string CtrlHeader { get; set; } = "Rem4";

        private ModulParameter ipv4SettingsGroup = new ModulParameter()
        {
            CtrlHeader = "Rem4",
        };

        private string ipAdress;

        private string tcpPort;

        private string dnsAddress;

        private string timePeriodGroup;

        /// <summary>
        /// This object receives the send flag, but no handler is attached to it, unlike
        /// Ipv4SettingsGroup.
        /// </summary>
        private ModulParameter currentValue = new ModulParameter();

        public GroupIpv4()
        {
            Ipv4SettingsGroup.PropertyChanged += PropChange;
        }

        void PropChange(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PropChange));
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // The match is on the literal "Rem4", so editing CtrlHeader has no effect here. The
            // locale is unused, and a missing parameter returns null with all fields untouched.
            var ipv4satParameter = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == "Rem4");

            if (ipv4satParameter == null)
            {
                return null;
            }

            // The order is fixed: 0 address, 1 port, 2 DNS, 3 time period. Fewer than four values
            // makes an index throw. Each null Value becomes "", and other values become text
            // through ToString.
            IpAdress = ipv4satParameter.GsmValues[0].Value?.ToString() ?? "";
            TcpPort = ipv4satParameter.GsmValues[1].Value?.ToString() ?? "";
            DnsAddress = ipv4satParameter.GsmValues[2].Value?.ToString() ?? "";
            TimePeriodGroup = ipv4satParameter.GsmValues[3].Value?.ToString() ?? "";
            CurrentValue.IsToSend = ipv4satParameter.Send;

            return ipv4satParameter;
        }

        public override void ToggleSelection(bool selected)
        {
            CurrentValue.IsToSend = selected;
        }

        /// <summary>
        /// This property is read-only and nothing in this class modifies it, so PropChange fires
        /// only when outside code changes this instance.
        /// </summary>
        public ModulParameter Ipv4SettingsGroup => ipv4SettingsGroup;

        public ModulParameter CurrentValue { get => currentValue; set => SetProperty(ref currentValue, value); }

        public string IpAdress { get => ipAdress; set => SetProperty(ref ipAdress, value); }

        public string TcpPort { get => tcpPort; set => SetProperty(ref tcpPort, value); }

        public string DnsAddress { get => dnsAddress; set => SetProperty(ref dnsAddress, value); }

        public string TimePeriodGroup { get => timePeriodGroup; set => SetProperty(ref timePeriodGroup, value); }

        public void Dispose()
        {
            Ipv4SettingsGroup.PropertyChanged -= PropChange;
        }
    }
}
