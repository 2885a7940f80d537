using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>
    /// The backup connection: its working mode and retry time (header 0x56), and two backup servers
    /// (headers 0x57 and 0x58).
    /// </summary>
    public class BackupConnection : ModulSettings
    {
        public BackupConnection()
        {
            // A change in any part is raised as a change of that part here.
            WorkingMode.PropertyChanged += (_, _) => OnPropertyChanged(nameof(WorkingMode));
            Settings1.PropertyChanged += (_, _) => OnPropertyChanged(nameof(Settings1));
            Settings2.PropertyChanged += (_, _) => OnPropertyChanged(nameof(Settings2));
        }

        /// <summary>
        /// Headers 0x56, 0x57 and 0x58 (86, 87, 88) are set after each part's constructor has made
        /// its parameters, so the header setter reaches them.
        /// </summary>
        public BackupWorkingMode WorkingMode { get; } = new() { Header = 0x56 };
        public BackupServer Settings1 { get; } = new() { Header = 0x57 };
        public BackupServer Settings2 { get; } = new() { Header = 0x58 };

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            WorkingMode.UpdateFromModel(model, locale);
            Settings1.UpdateFromModel(model, locale);
            Settings2.UpdateFromModel(model, locale);
        }

        public void SetGsmModel(GsmModel model)
        {
            WorkingMode.SetGsmModel(model);
            Settings1.SetGsmModel(model);
            Settings2.SetGsmModel(model);
        }

        public override void ToggleSelection(bool selected)
        {
            // Sets each part's own send choice, where a single parameter's ToggleSelection marks
            // its values instead.
            WorkingMode.SelectedForSend = selected;
            Settings1.SelectedForSend = selected;
            Settings2.SelectedForSend = selected;
        }

        /// <summary>
        /// All three are validated; the first failure in the order mode, server 1, server 2 is
        /// returned.
        /// </summary>
        public override ValidationResult Validate() =>
            new[] { WorkingMode.Validate(), Settings1.Validate(), Settings2.Validate() }.FirstOrDefault(x => x != ValidationResult.Success) ?? ValidationResult.Success;
    }

    /// <summary>Working mode of the backup connection and its retry time.</summary>
    public class BackupWorkingMode : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> workingModes = [];

        /// <summary>
        /// No header here: the owner sets it after construction, otherwise it stays 0.
        /// </summary>
        public BackupWorkingMode()
        {
            SelectedWorkingMode = Param(1, "Режим", 0);
            // Retry time in seconds, 0 to 65535, 60 by default.
            RetryTime = Param(2, "Время повтора, с", 60, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
        }

        public ModulParameter SelectedWorkingMode { get; }
        public ModulParameter RetryTime { get; }
        public ObservableCollection<ComboBoxItem> WorkingModes { get => workingModes; set => SetProperty(ref workingModes, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedWorkingMode, RetryTime];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // Items for value 1, the index of SelectedWorkingMode, loaded before the values are
            // read.
            WorkingModes = Items(model, Header, 1, locale);
            base.UpdateFromModel(model, locale);
        }
    }

    /// <summary>A backup server: address and port.</summary>
    public class BackupServer : ModulParamsSettings
    {
        /// <summary>
        /// No header here either; the owner sets it after construction.
        /// </summary>
        public BackupServer()
        {
            Address = Param(1, "Адрес сервера", "", DataValidators.ValidationIpOrDnsNullable);
            Port = Param(2, "Порт", 0, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
        }

        public ModulParameter Address { get; }
        public ModulParameter Port { get; }

        protected override IEnumerable<ModulParameter> Parameters => [Address, Port];
    }
}
