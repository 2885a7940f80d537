namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>Settings page of the NB-IoT module: the same general settings as the GSM 2G + NB-IoT module.</summary>
    public class NB01_SettingsViewModel : NB02_SettingsViewModel
    {
        public NB01_SettingsViewModel(SettingsViewModel settings) : base(settings, "NB-IoT")
        {
        }
    }
}
