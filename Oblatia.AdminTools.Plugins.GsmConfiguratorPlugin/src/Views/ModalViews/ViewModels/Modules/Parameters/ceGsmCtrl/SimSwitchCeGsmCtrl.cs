using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters.ceGsmCtrl
{
    /// <summary>SIM switching (SIMSWITCH): forced or by priority, and the SIM.</summary>
    public class SimSwitchCeGsmCtrl : ModulSettings
    {
        private string displayName = "";
        private ObservableCollection<ComboBoxItem> simSwitchModes = [];
        private ObservableCollection<ComboBoxItem> simSwitchValues = [];

        public SimSwitchCeGsmCtrl()
        {
            // A change inside one of the three parameters is raised again as a change of the
            // property that holds it, so bindings on its members refresh.
            SelectedSimSwitch.PropertyChanged += (_, _) => OnPropertyChanged(nameof(SelectedSimSwitch));
            SelectedSimSwitchMode.PropertyChanged += (_, _) => OnPropertyChanged(nameof(SelectedSimSwitchMode));
            SelectedSimSwitchValue.PropertyChanged += (_, _) => OnPropertyChanged(nameof(SelectedSimSwitchValue));
        }

        public string CtrlHeader { get; set; } = "SIMSWITCH";
        public string DisplayName { get => displayName; set => SetProperty(ref displayName, value); }
        public ModulParameter SelectedSimSwitch { get; } = new() { Name = "Переключение SIM", CtrlHeader = "SIMSWITCH" };
        public ModulParameter SelectedSimSwitchMode { get; } = new() { Name = "Режим", CtrlHeader = "SIMSWITCH", Index = 1, Value = 0 };
        public ModulParameter SelectedSimSwitchValue { get; } = new() { Name = "SIM", CtrlHeader = "SIMSWITCH", Index = 2, Value = 0 };
        public ObservableCollection<ComboBoxItem> SimSwitchModes { get => simSwitchModes; set => SetProperty(ref simSwitchModes, value); }
        public ObservableCollection<ComboBoxItem> SimSwitchValues { get => simSwitchValues; set => SetProperty(ref simSwitchValues, value); }

        /// <summary>
        /// Returns the parameter with this CtrlHeader, or null with nothing changed when there is
        /// none. A null model throws.
        /// </summary>
        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            var param = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == CtrlHeader);
            if (param == null)
                return null;
            DisplayName = param.GetTitle(locale);
            // A value that is not fixed, or is missing, gives an empty list. A missing name for
            // the locale gives an empty name.
            ObservableCollection<ComboBoxItem> Items(IGsmValue value) =>
                new(((value as GsmValueFixed)?.FixedValues ?? []).Select(x => new ComboBoxItem { Key = Convert.ToInt32(x.Value), Name = x.Name.TryGetValue(locale, out var n) ? n : "" }));
            // The mode is the value shown first and the SIM the value shown second. If either is
            // missing, 0 is selected for it.
            var mode = param.GsmValues.FirstOrDefault(x => x.ShowIndex == 1);
            var sim = param.GsmValues.FirstOrDefault(x => x.ShowIndex == 2);
            SimSwitchModes = Items(mode);
            SimSwitchValues = Items(sim);
            SelectedSimSwitchMode.Value = Convert.ToInt32(mode?.Value ?? 0);
            SelectedSimSwitchValue.Value = Convert.ToInt32(sim?.Value ?? 0);
            SelectedSimSwitch.IsToSend = param.Send;
            return param;
        }

        /// <summary>
        /// Only the send flag of SelectedSimSwitch changes; the mode and SIM parameters keep
        /// theirs.
        /// </summary>
        public override void ToggleSelection(bool selected) => SelectedSimSwitch.IsToSend = selected;
    }
}
