using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01
{
    /// <summary>
    /// The first TCP connection of the GSM 2G module: the communication channel settings, and its
    /// backup working mode (header 0x48) and backup server (header 0x49).
    /// </summary>
    public class TCP_1_Settings : ModulSettings
    {
        public TCP_1_Settings(NetChannelsSettingsGx01 netChannels)
        {
            // The channel settings are passed in and only watched here; this object does not load,
            // write or validate them.
            NetChannels = netChannels;
            NetChannels.PropertyChanged += (_, _) => OnPropertyChanged(nameof(NetChannels));
            BackupWorkingMode.PropertyChanged += (_, _) => OnPropertyChanged(nameof(BackupWorkingMode));
            BackupConnectionSettings.PropertyChanged += (_, _) => OnPropertyChanged(nameof(BackupConnectionSettings));
        }

        public NetChannelsSettingsGx01 NetChannels { get; }
        /// <summary>
        /// Headers 0x48 and 0x49 (72 and 73), set after each part has made its parameters.
        /// </summary>
        public BackupWorkingMode BackupWorkingMode { get; } = new() { Header = 0x48 };
        public BackupServer BackupConnectionSettings { get; } = new() { Header = 0x49 };

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // This object's own send choice is not read from the model.
            BackupWorkingMode.UpdateFromModel(model, locale);
            BackupConnectionSettings.UpdateFromModel(model, locale);
        }

        public void SetGsmModel(GsmModel model)
        {
            BackupWorkingMode.SetGsmModel(model);
            BackupConnectionSettings.SetGsmModel(model);
        }

        public void SetGsmModelSelection(GsmModel model)
        {
            // Both headers follow this object's send choice, not the parts' own.
            model.SetSendHeader(BackupWorkingMode.Header, SelectedForSend);
            model.SetSendHeader(BackupConnectionSettings.Header, SelectedForSend);
        }

        public override ValidationResult Validate() =>
            new[] { BackupWorkingMode.Validate(), BackupConnectionSettings.Validate() }.FirstOrDefault(x => x != ValidationResult.Success) ?? ValidationResult.Success;
    }
}
