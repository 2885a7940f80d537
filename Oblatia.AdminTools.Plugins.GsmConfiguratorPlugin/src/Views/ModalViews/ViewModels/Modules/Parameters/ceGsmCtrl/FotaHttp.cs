/*
 * Keeps the address and port of the "FotaHttp" parameter as editable strings, plus its send flag
 * in CurrentValue. UpdateFromModel fills them by position, and ToggleSelection overrides the flag
 * afterwards. Only FotaHttpGroup is watched: its changes are passed on as a PropChange
 * notification until Dispose.
 */
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    public class FotaHttp : ModulSettings
    {
        public string CtrlHeader { get; set; } = "FotaHttp";

        private ModulParameter fotaHttpGroup = new ModulParameter()
        {
            CtrlHeader = "FotaHttp",
        };

        private string ipAdress;

        private string tcpPort;

        private ModulParameter currentValue = new ModulParameter();

        public FotaHttp()
        {
            FotaHttpGroup.PropertyChanged += PropChange;
        }

        void PropChange(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PropChange));
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // The lookup uses the literal "FotaHttp", not the CtrlHeader property, so changing
            // that property does not change what is read. The locale argument is not used.
            var fotaHttpParameter = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == "FotaHttp");

            if (fotaHttpParameter == null)
            {
                return null;
            }

            // Index 0 is taken as the address and index 1 as the port, so a parameter with fewer
            // than two values throws. A null Value becomes an empty string, and a value such as
            // 8080 becomes "8080".
            IpAdress = fotaHttpParameter.GsmValues[0].Value?.ToString() ?? "";
            TcpPort = fotaHttpParameter.GsmValues[1].Value?.ToString() ?? "";
            CurrentValue.IsToSend = fotaHttpParameter.Send;

            return fotaHttpParameter;
        }

        public override void ToggleSelection(bool selected)
        {
            CurrentValue.IsToSend = selected;
        }

        public ModulParameter FotaHttpGroup => fotaHttpGroup;

        /// <summary>
        /// CurrentValue has no handler attached, so setting IsToSend on it is not passed on through
        /// PropChange.
        /// </summary>
        public ModulParameter CurrentValue { get => currentValue; set => SetProperty(ref currentValue, value); }

        public string IpAdress { get => ipAdress; set => SetProperty(ref ipAdress, value); }

        public string TcpPort { get => tcpPort; set => SetProperty(ref tcpPort, value); }

        public void Dispose()
        {
            FotaHttpGroup.PropertyChanged -= PropChange;
        }
    }
}
