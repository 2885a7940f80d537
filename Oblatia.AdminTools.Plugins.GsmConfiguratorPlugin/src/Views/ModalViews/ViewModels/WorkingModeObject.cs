using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Models;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// The module's working mode (header 34): SMS only, client (through DALNOVO), server or NIDD; the
    /// choice is held as its name and written as the mode bits.
    /// </summary>
    public class WorkingModeObject : ModulSettings
    {
        private byte header = (byte)GsmConfigHeaders.WorkingMode;
        private string displayName = "";
        /// <summary>
        /// Keys and names are both the mode names, the same strings SelectedWorkingMode.Value
        /// holds.
        /// </summary>
        private ObservableCollection<ComboBoxItem> workingModes = new(new[] { "SMS", "Client", "ClientDALNOVO", "Server", "NIDD" }.Select(x => new ComboBoxItem { Key = x, Name = x }));
        private ModulParameter selectedWorkingMode = new() { Name = "Режим работы", Index = 1, Value = "SMS", Header = (byte)GsmConfigHeaders.WorkingMode };

        public WorkingModeObject()
        {
            SelectedWorkingMode.PropertyChanged += (_, _) => OnPropertyChanged(nameof(SelectedWorkingMode));
        }

        public string CtrlHeader { get; set; }

        public byte Header
        {
            get => header;
            set
            {
                // The parameter follows the header, so reads and writes use the same header.
                SetProperty(ref header, value);
                SelectedWorkingMode.Header = value;
            }
        }

        public string DisplayName { get => displayName; set => SetProperty(ref displayName, value); }
        public ObservableCollection<ComboBoxItem> WorkingModes { get => workingModes; set => SetProperty(ref workingModes, value); }
        public ModulParameter SelectedWorkingMode { get => selectedWorkingMode; set => SetProperty(ref selectedWorkingMode, value); }

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // The parameter is found by Header, not by CtrlHeader.
            var parameter = model?.GetParametrs().FirstOrDefault(x => x.Header == Header);
            if (parameter == null)
                return;
            DisplayName = parameter.GetTitle(locale);
            var value = parameter.GsmValues.FirstOrDefault(x => x.ShowIndex == 1);
            if (value == null)
                return;
            // The current name is kept when the locale has none.
            SelectedWorkingMode.Name = value.ValueName.TryGetValue(locale, out var name) ? name : SelectedWorkingMode.Name;
            // A mode byte with no name gives an empty string, which falls back to SMS.
            SelectedWorkingMode.Value = Convert.ToByte(value.Value).GetWorkingModeString() is { Length: > 0 } mode ? mode : "SMS";
            SelectedWorkingMode.IsToSend = parameter.Send;
        }

        /// <summary>
        /// The mode is always written as value 1 of Header.
        /// </summary>
        public void SetGsmModel(GsmModel model) => model.SetValue(Header, 1, SelectedWorkingMode.GetWorkingModeBytes());

        public override void ToggleSelection(bool selected) => SelectedWorkingMode.IsToSend = selected;

        public override ValidationResult Validate() => SelectedWorkingMode.Validate(SelectedWorkingMode.Value) ?? ValidationResult.Success;
    }
}
