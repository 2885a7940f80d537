using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Cellular mode (header 80): the network the module registers in.</summary>
    public class CellModes : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> modeList = [];

        public CellModes()
        {
            SelectedCellMode = Param(1, "Режим сети", 0);
            // Header 80 by default; CellType replaces it with its own header.
            Header = 80;
        }

        public ModulParameter SelectedCellMode { get; }
        public ObservableCollection<ComboBoxItem> ModeList { get => modeList; set => SetProperty(ref modeList, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedCellMode];

        public void UpdateFromGsmModel(GsmModel model, string locale)
        {
            // Mode items are loaded before the values, so the list exists when the selected mode
            // is set.
            ModeList = Items(model, Header, 1, locale);
            UpdateFromModel(model, locale);
        }
    }
}
