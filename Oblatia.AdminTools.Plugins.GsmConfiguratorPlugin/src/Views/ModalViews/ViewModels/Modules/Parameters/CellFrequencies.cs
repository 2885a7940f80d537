using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Operating frequency bands (header 81): the bands chosen, at least one.</summary>
    public class CellFrequencies : ModulParamsSettings
    {
        private ObservableCollection<BitValueVM> freqList = [];

        public CellFrequencies()
        {
            Header = 81;
        }

        public ObservableCollection<BitValueVM> FreqList { get => freqList; set => SetProperty(ref freqList, value); }

        /// <summary>
        /// No plain values: the whole parameter is the bit field at value 1, so base loading only
        /// sets the name and send choice.
        /// </summary>
        protected override IEnumerable<ModulParameter> Parameters => [];

        public void UpdateFromGsmModel(GsmModel model, string locale)
        {
            var bits = model?.GetParametrs().FirstOrDefault(x => x.Header == Header)?.GsmValues.FirstOrDefault(x => x.ShowIndex == 1) as GsmValueBitField;
            if (bits != null)
                FreqList = new(bits.GetVMBitValues(locale));
            UpdateFromModel(model, locale);
        }

        /// <summary>
        /// Replaces value 1 with the OR of the checked bands, e.g. 1 and 4 give 5; base writing is
        /// not called.
        /// </summary>
        public override void SetGsmModel(GsmModel model) => model.SetValue(Header, 1, FreqList.Where(x => x.IsChecked).Aggregate(0, (n, x) => n | x.Value));

        /// <summary>
        /// Fails only when selected for sending, bands are loaded and none is checked.
        /// </summary>
        public ValidationResult ValidateList() =>
            !SelectedForSend || FreqList.Count == 0 || FreqList.Any(x => x.IsChecked) ? ValidationResult.Success : new ValidationResult(Main.GetString("Lang_ValidateContainError", ResourceSource.UsbGsmTools));
    }
}
