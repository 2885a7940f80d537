using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01
{
    /// <summary>Time synchronisation (header 43): on/off, time zone, update period, NTP server.</summary>
    public class TimeSync : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> gmtTimezones = [];

        public TimeSync()
        {
            // The on/off switch goes into Flags below, not Parameters, so it is kept apart from
            // the three values.
            IsSyncEnabled = Param(1, "Синхронизация", false);
            SelectedTimezone = Param(2, "Часовой пояс", 0);
            // The update period runs from 1 to 65535 minutes; zero is rejected.
            UpdatePeriodMinutes = Param(3, "Период обновления, мин", 60, o => DataValidators.ValidationInt(o, 1, 0xFFFF));
            NtpServerAddress = Param(4, "NTP сервер", "", DataValidators.ValidationIpOrDns);
            Header = 43;
        }

        public ModulParameter IsSyncEnabled { get; }
        public ModulParameter SelectedTimezone { get; }
        public ModulParameter UpdatePeriodMinutes { get; }
        public ModulParameter NtpServerAddress { get; }
        public ObservableCollection<ComboBoxItem> GmtTimezones { get => gmtTimezones; set => SetProperty(ref gmtTimezones, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedTimezone, UpdatePeriodMinutes, NtpServerAddress];
        protected override IEnumerable<ModulParameter> Flags => [IsSyncEnabled];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // The time zone list is keyed by the time zone parameter's own index, not a literal,
            // and is replaced before the base loads the values.
            GmtTimezones = Items(model, Header, SelectedTimezone.Index, locale);
            base.UpdateFromModel(model, locale);
        }
    }
}
