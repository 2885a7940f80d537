using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Network type and bands of the module (one parameter): mode list and band list.</summary>
    public class CellType : ModulSettings
    {
        private string displayName = "";

        public CellType(byte header)
        {
            // Both parts share this header, replacing the 80 and 81 their constructors set; modes
            // read value 1, bands value 2.
            CellModesObject.Header = header;
            CellFrequenciesObject.Header = header;
            CellModesObject.PropertyChanged += (_, _) => OnPropertyChanged(nameof(CellModesObject));
            CellFrequenciesObject.PropertyChanged += (_, _) => OnPropertyChanged(nameof(CellFrequenciesObject));
        }

        public string DisplayName { get => displayName; set => SetProperty(ref displayName, value); }
        public CellModes CellModesObject { get; } = new();
        public CellTypeFrequencies CellFrequenciesObject { get; } = new();

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            CellModesObject.UpdateFromGsmModel(model, locale);
            CellFrequenciesObject.UpdateFromGsmModel(model, locale);
            // Name and send choice are taken from the modes part; both parts read them from the
            // same parameter.
            DisplayName = CellModesObject.DisplayName;
            SelectedForSend = CellModesObject.SelectedForSend;
        }

        public void SetGsmModel(GsmModel model)
        {
            CellModesObject.SetGsmModel(model);
            CellFrequenciesObject.SetGsmModel(model);
        }

        /// <summary>
        /// Only the band list is checked here.
        /// </summary>
        public override ValidationResult Validate() => CellFrequenciesObject.ValidateList();
    }

    /// <summary>The bands of the network type parameter (its second value).</summary>
    public class CellTypeFrequencies : CellFrequencies
    {
        /// <summary>
        /// Hides rather than overrides the base method: a call through a CellFrequencies reference
        /// reads value 1 instead of 2.
        /// </summary>
        public new void UpdateFromGsmModel(GsmModel model, string locale)
        {
            var bits = model?.GetParametrs().FirstOrDefault(x => x.Header == Header)?.GsmValues.FirstOrDefault(x => x.ShowIndex == 2) as GsmValueBitField;
            if (bits != null)
                FreqList = new(bits.GetVMBitValues(locale));
            UpdateFromModel(model, locale);
        }

        /// <summary>
        /// Writes the OR of the checked bands to value 2.
        /// </summary>
        public override void SetGsmModel(GsmModel model) => model.SetValue(Header, 2, FreqList.Where(x => x.IsChecked).Aggregate(0, (n, x) => n | x.Value));
    }
}
