using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>Keep-alive of the first socket (header 0x5A): its mode.</summary>
    public class KeepAliveForSocketOne : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> workingModes = [];

        public KeepAliveForSocketOne()
        {
            // Mode key 0 is the default until the model is loaded.
            SelectedWorkingModeKeepAliveSocketOne = Param(1, "Режим", 0);
            Header = 0x5A;
        }

        public ModulParameter SelectedWorkingModeKeepAliveSocketOne { get; }
        public ObservableCollection<ComboBoxItem> WorkingModes { get => workingModes; set => SetProperty(ref workingModes, value); }

        protected override IEnumerable<ModulParameter> Parameters => [SelectedWorkingModeKeepAliveSocketOne];

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            // The literal 1 must match the index given to SelectedWorkingModeKeepAliveSocketOne;
            // the list comes before the base loads the values.
            WorkingModes = Items(model, Header, 1, locale);
            base.UpdateFromModel(model, locale);
        }
    }
}
