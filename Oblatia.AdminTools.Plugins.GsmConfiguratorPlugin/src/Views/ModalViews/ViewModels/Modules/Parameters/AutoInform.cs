using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Automatic reports (header 61): on/off, the tariffs sent, the period and the day.</summary>
    public class AutoInform : ModulParamsSettings
    {
        private ObservableCollection<BitValueVM> tariffsToSend = [];
        private ObservableCollection<ComboBoxItem> periods = [];

        public AutoInform()
        {
            IsEnabled = Param(1, "Включено", false);
            SelectedPeriod = Param(3, "Период", 0);
            DateNumber = Param(4, "День", 1, o => DataValidators.ValidationInt(o, 1, 31));
            Header = 61;
        }

        public ModulParameter IsEnabled { get; }
        public ModulParameter SelectedPeriod { get; }
        public ModulParameter DateNumber { get; }
        public ObservableCollection<BitValueVM> TariffsToSend { get => tariffsToSend; set => SetProperty(ref tariffsToSend, value); }
        public ObservableCollection<ComboBoxItem> Periods { get => periods; set => SetProperty(ref periods, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedPeriod, DateNumber];
        protected override IEnumerable<ModulParameter> Flags => [IsEnabled];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // Period items are loaded before the values, so the list exists when the selected
            // period is set.
            Periods = Items(model, Header, SelectedPeriod.Index, locale);
            // Value 2 is a bit field kept outside Parameters; if the model lacks it, the previous
            // list stays.
            var tariffs = model?.GetParametrs().FirstOrDefault(x => x.Header == Header)?.GsmValues.FirstOrDefault(x => x.ShowIndex == 2) as GsmValueBitField;
            if (tariffs != null)
                TariffsToSend = new(tariffs.GetVMBitValues(locale));
            base.UpdateFromModel(model, locale);
        }

        public override void SetGsmModel(GsmModel model)
        {
            base.SetGsmModel(model);
            // Tariffs are written as the OR of the checked bits: checked 1 and 4 give 5, none
            // checked gives 0.
            model.SetValue(Header, 2, TariffsToSend.Where(x => x.IsChecked).Aggregate(0, (n, x) => n | x.Value));
        }
    }
}
