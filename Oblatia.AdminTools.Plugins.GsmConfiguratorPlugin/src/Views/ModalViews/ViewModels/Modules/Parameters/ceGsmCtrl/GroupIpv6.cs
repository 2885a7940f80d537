/*
 * Exposes the four values of the "Rem6" parameter as text fields, with the send flag held in
 * CurrentValue. UpdateFromModel copies them by position, and ToggleSelection overwrites the flag
 * on user choice. Notifications from Ipv6SettingsGroup are relayed under the name PropChange, and
 * Dispose removes that relay.
 */
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    public class GroupIpv6 : ModulSettings
    {
        public string CtrlHeader { get; set; } = "Rem6";

        private ModulParameter ipv6SettingsGroup = new ModulParameter()
        {
            CtrlHeader = "Rem6",
        };

        private string ipAdress;

        private string tcpPort;

        private string dnsAddress;

        private string timePeriodGroup;

        /// <summary>
        /// This object carries IsToSend, but it is not subscribed to, so flag changes are not
        /// relayed.
        /// </summary>
        private ModulParameter currentValue = new ModulParameter();

        public GroupIpv6()
        {
            Ipv6SettingsGroup.PropertyChanged += PropChange;
        }

        void PropChange(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PropChange));
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // The literal "Rem6" is searched, not the CtrlHeader property, and locale is ignored.
            // When nothing matches, the method returns null before any field is set.
            var ipv6satParameter = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == "Rem6");

            if (ipv6satParameter == null)
            {
                return null;
            }

            // Values are read strictly by index: 0 address, 1 port, 2 DNS, 3 time period. A
            // shorter list throws. A null Value gives "", and a value such as 53 gives "53".
            IpAdress = ipv6satParameter.GsmValues[0].Value?.ToString() ?? "";
            TcpPort = ipv6satParameter.GsmValues[1].Value?.ToString() ?? "";
            DnsAddress = ipv6satParameter.GsmValues[2].Value?.ToString() ?? "";
            TimePeriodGroup = ipv6satParameter.GsmValues[3].Value?.ToString() ?? "";
            CurrentValue.IsToSend = ipv6satParameter.Send;

            return ipv6satParameter;
        }

        public override void ToggleSelection(bool selected)
        {
            CurrentValue.IsToSend = selected;
        }

        /// <summary>
        /// This instance is only read here, so PropChange is raised only when other code changes
        /// it.
        /// </summary>
        public ModulParameter Ipv6SettingsGroup => ipv6SettingsGroup;

        public ModulParameter CurrentValue { get => currentValue; set => SetProperty(ref currentValue, value); }

        public string IpAdress { get => ipAdress; set => SetProperty(ref ipAdress, value); }

        public string TcpPort { get => tcpPort; set => SetProperty(ref tcpPort, value); }

        public string DnsAddress { get => dnsAddress; set => SetProperty(ref dnsAddress, value); }

        public string TimePeriodGroup { get => timePeriodGroup; set => SetProperty(ref timePeriodGroup, value); }

        public void Dispose()
        {
            Ipv6SettingsGroup.PropertyChanged -= PropChange;
        }
    }
}
