using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// Settings page of the GSM 2G + NB-IoT module: the general settings (channels, APN, password,
    /// reset period), written into the module model under their legacy headers.
    /// </summary>
    public class NB02_SettingsViewModel : ModulSettingsViewModel
    {
        public NB02_SettingsViewModel(SettingsViewModel settings) : this(settings, "GSM 2G + NB-IoT")
        {
        }

        protected NB02_SettingsViewModel(SettingsViewModel settings, string modulType) : base(settings)
        {
            ModulType = modulType;
            // Without an entry of this module type, the fields keep their defaults.
            var entry = Settings.ModuleModels.FirstOrDefault(x => x.ModulName == ModulType);
            if (entry != null)
                UpdateFieldsFromModel(entry.GsmModel, entry.AdditionalVersionsModels);
        }

        public override void UpdateGSMModel()
        {
            // Every send flag is cleared first, so only the headers flagged below go out.
            Settings.ResetModelSelection();
            var model = Settings.CurrentModuleModel;
            model.SetValue(Password.NewPassword.Header, Password.NewPassword.Index, Password.NewPassword.Value);
            NetChannels.WorkingMode.SetGsmModel(model);
            model.UpdateModel(NetChannels.IpAddressOrDomain);
            model.UpdateModel(NetChannels.Port);
            model.UpdateModel(NetChannels.ConnectionRetryTime);
            model.UpdateModel(ResetPeriod);
            model.UpdateModel(ApnSettings.AccessPoint);
            model.UpdateModel(ApnSettings.Login);
            model.UpdateModel(ApnSettings.Password);
            model.UpdateModel(ApnSettings.SelectedAuthType);

            // The working mode and the new password take their send flags from their own
            // selections, not from the parameters written above.
            model.SetSendHeader(NetChannels.WorkingMode.Header, NetChannels.WorkingMode.SelectedWorkingMode.IsToSend);
            model.SetSendHeader(Password.NewPassword.Header, Password.SelectedForSend);
            model.SetSendHeader(NetChannels.IpAddressOrDomain);
            model.SetSendHeader(NetChannels.Port);
            model.SetSendHeader(NetChannels.ConnectionRetryTime);
            model.SetSendHeader(ResetPeriod);
            model.SetSendHeader(ApnSettings.AccessPoint.Header, ApnSettings.AccessPoint.IsToSend);
            model.SetSendHeader(ApnSettings.Login.Header, ApnSettings.Login.IsToSend);
            model.SetSendHeader(ApnSettings.Password.Header, ApnSettings.Password.IsToSend);
            model.SetSendHeader(ApnSettings.SelectedAuthType.Header, ApnSettings.SelectedAuthType.IsToSend);
        }
    }
}
