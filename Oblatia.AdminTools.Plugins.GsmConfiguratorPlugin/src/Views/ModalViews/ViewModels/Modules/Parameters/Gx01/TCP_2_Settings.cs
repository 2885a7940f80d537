using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.Gx01
{
    /// <summary>
    /// The second TCP connection of the GSM 2G module: its working mode (header 0x4A), server
    /// (header 0x4B), backup working mode (header 0x4C) and backup server (header 0x4D).
    /// </summary>
    public class TCP_2_Settings : ModulSettings
    {
        /// <summary>
        /// Each part's own change is raised again under that part's property name, so a listener on
        /// this object learns of edits made inside any of the four parts. The parts are created
        /// here and never replaced, so the handlers never need detaching.
        /// </summary>
        public TCP_2_Settings()
        {
            WorkingMode.PropertyChanged += (_, _) => OnPropertyChanged(nameof(WorkingMode));
            Tcp2ConnectionSettings.PropertyChanged += (_, _) => OnPropertyChanged(nameof(Tcp2ConnectionSettings));
            BackupWorkingMode.PropertyChanged += (_, _) => OnPropertyChanged(nameof(BackupWorkingMode));
            BackupConnectionSettings.PropertyChanged += (_, _) => OnPropertyChanged(nameof(BackupConnectionSettings));
        }

        /// <summary>
        /// The four parts share two types, and only Header tells each pair apart, so the four
        /// headers must stay distinct.
        /// </summary>
        public BackupWorkingMode WorkingMode { get; } = new() { Header = 0x4A };
        public BackupServer Tcp2ConnectionSettings { get; } = new() { Header = 0x4B };
        public BackupWorkingMode BackupWorkingMode { get; } = new() { Header = 0x4C };
        public BackupServer BackupConnectionSettings { get; } = new() { Header = 0x4D };

        /// <summary>
        /// UpdateFromModel, SetGsmModel, SetGsmModelSelection and Validate all visit the parts in
        /// this order.
        /// </summary>
        private IEnumerable<ModulParamsSettings> Parts => [WorkingMode, Tcp2ConnectionSettings, BackupWorkingMode, BackupConnectionSettings];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            foreach (var part in Parts)
                part.UpdateFromModel(model, locale);
        }

        public void SetGsmModel(GsmModel model)
        {
            foreach (var part in Parts)
                part.SetGsmModel(model);
        }

        public void SetGsmModelSelection(GsmModel model)
        {
            // Every header gets this object's single SelectedForSend, whatever the parts hold on
            // their own.
            foreach (var part in Parts)
                model.SetSendHeader(part.Header, SelectedForSend);
        }

        /// <summary>
        /// Select is lazy, so validation stops at the first failing part; its result is returned,
        /// and Success only when all four pass.
        /// </summary>
        public override ValidationResult Validate() =>
            Parts.Select(x => x.Validate()).FirstOrDefault(x => x != ValidationResult.Success) ?? ValidationResult.Success;
    }
}
