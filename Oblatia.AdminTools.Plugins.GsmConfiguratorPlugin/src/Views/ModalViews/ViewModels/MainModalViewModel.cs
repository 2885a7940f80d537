/*
 * Builds the view model for the GSM configurator modal. One shared settings object is created
 * first and passed to each module view model and to the state reader. The module view models are
 * gathered into a list, and a handler on the settings switches the active module whenever the
 * selected module changes. The window commands minimize, toggle maximize or close the window they
 * are given.
 */
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class MainModalViewModel : ObservableObject
    {
        [ObservableProperty] private SettingsViewModel settings;

        [ObservableProperty] private ModulSettingsViewModel nx01Model;

        [ObservableProperty] private ModulSettingsViewModel nx02Model;

        [ObservableProperty] private ModulSettingsViewModel gx04Model;

        [ObservableProperty] private ModulSettingsViewModel gx01Model;

        [ObservableProperty] private ModulSettingsViewModel nx02ceGsmCtrlModel;
        

        [ObservableProperty] private StateReadingViewModel  stateReading;

        [ObservableProperty] private ModulSettingsViewModel modulSettings;

        [ObservableProperty] private ObservableCollection<ModulSettingsViewModel> modules;

        [ObservableProperty] private WindowState mainWindowState;

        public MainModalViewModel(ILogger logger, bool storeUsed)
        {
            // Settings is created first because every module view model and the state reader take
            // it in their constructors.
            Settings = new SettingsViewModel(storeUsed, logger);
            Nx01Model = new NB01_SettingsViewModel(Settings);
            Nx02Model = new NB02_SettingsViewModel(Settings);
            Gx04Model = new GB04_SettingsViewModel(Settings);
            Gx01Model = new Gx01_SettingsViewModel(Settings);
            Nx02ceGsmCtrlModel = new Nx02_ceGsmCtrl_SettingsViewModel(Settings);

            StateReading = new StateReadingViewModel(Settings, Nx02ceGsmCtrlModel);

            // Modules are matched by ModulType against the selected module's ModulName. A name
            // with no match leaves ModulSettings unchanged.
            Modules = new ObservableCollection<ModulSettingsViewModel>() { Nx01Model, Nx02Model, Gx04Model, Gx01Model, Nx02ceGsmCtrlModel };
            Settings.PropertyChanged += (e, a) =>
            {
                if (a.PropertyName == nameof(Settings.CurrentModuleModel))
                {
                    // While InProgress is set, a selection change neither saves the name nor
                    // switches the module.
                    if (Settings.CurrentModuleModel != null && !Settings.InProgress)
                    {
                        Main.KeyValueStore.Save("UsbModuleSelected", Settings.CurrentModuleModel.ModulName);
                        var newContext = Modules.FirstOrDefault(x=> x.ModulType==Settings.CurrentModuleModel.ModulName);

                        if (newContext != null)
                        {
                            var c = Settings.ModuleModels.FirstOrDefault(x => x.ModulName == newContext.ModulType);


                            ModulSettings = newContext;
                            // Fields are refreshed only when ModuleModels has an entry with the
                            // same name. Otherwise the module keeps its current values.
                            if (c != null)
                                ModulSettings.UpdateFieldsFromModel(c.GsmModel, c.AdditionalVersionsModels);
                        }
                    }
                }
            };
            ModulSettings = null;
            // Unlike the handler, this line requires CurrentModuleModel to be non-null when the
            // constructor runs. If it is null, reading ModulName throws.
            ModulSettings = Modules.FirstOrDefault(x => x.ModulType == Settings.CurrentModuleModel.ModulName);
        }

        [RelayCommand]
        public void HideProgram(Window win)
        {
            if (win == null)
                return;
            win.WindowState = WindowState.Minimized;
        }

        [RelayCommand]
        public void SwitchWindowState(Window win)
        {
            if (win == null)
                return;

          // Maximized becomes Normal, and any other state, including Minimized, becomes Maximized.
          win.WindowState = win.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            MainWindowState = win.WindowState;
        }

        [RelayCommand]
        public void ProgramClose(Window win)
        {
            // A null window is ignored.
            win?.Close();
        }
    }
}
