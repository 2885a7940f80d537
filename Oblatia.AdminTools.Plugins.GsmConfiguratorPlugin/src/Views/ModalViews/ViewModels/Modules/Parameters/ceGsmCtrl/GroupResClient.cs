/*
 * Exposes the "ResClient" parameter's address, port and time period as strings, and puts its send
 * flag into CurrentValue. UpdateFromModel copies them by position, and ToggleSelection later
 * overrides the flag. Changes on ResClientSettingsGroup surface as a PropChange notification until
 * Dispose unsubscribes.
 */
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    public class GroupResClient : ModulSettings
    {
        public string CtrlHeader { get; set; } = "ResClient";
        /// <summary>
        /// Its CtrlHeader matches the class default. The object is exposed read-only and serves as
        /// the event source that PropChange listens to.
        /// </summary>
        private ModulParameter resClientSettingsGroup = new ModulParameter()
        {
            CtrlHeader = "ResClient",
        };

        private string ipAdress;

        private string tcpPort;

        private string timePeriodGroup;

        private ModulParameter currentValue = new ModulParameter();

        public GroupResClient()
        {
            ResClientSettingsGroup.PropertyChanged += PropChange;
        }

        void PropChange(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PropChange));
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // The lookup uses the literal "ResClient" rather than CtrlHeader, and locale plays no
            // part. A missing parameter yields null with no field changed.
            var resClientParameter = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == "ResClient");

            if (resClientParameter == null)
            {
                return null;
            }

            // There is no DNS entry here, so index 2 is read as the time period. The parameter
            // must have at least three values or the indexing throws. A null Value becomes an
            // empty string.
            IpAdress = resClientParameter.GsmValues[0].Value?.ToString() ?? "";
            TcpPort = resClientParameter.GsmValues[1].Value?.ToString() ?? "";
            TimePeriodGroup = resClientParameter.GsmValues[2].Value?.ToString() ?? "";
            CurrentValue.IsToSend = resClientParameter.Send;

            return resClientParameter;
        }

        public override void ToggleSelection(bool selected)
        {
            // Changes only the flag on CurrentValue. No handler watches CurrentValue, so no
            // PropChange follows.
            CurrentValue.IsToSend = selected;
        }

        public ModulParameter ResClientSettingsGroup => resClientSettingsGroup;

        public ModulParameter CurrentValue { get => currentValue; set => SetProperty(ref currentValue, value); }

        public string IpAdress { get => ipAdress; set => SetProperty(ref ipAdress, value); }

        public string TcpPort { get => tcpPort; set => SetProperty(ref tcpPort, value); }

        public string TimePeriodGroup { get => timePeriodGroup; set => SetProperty(ref timePeriodGroup, value); }

        public void Dispose()
        {
            ResClientSettingsGroup.PropertyChanged -= PropChange;
        }
    }
}
