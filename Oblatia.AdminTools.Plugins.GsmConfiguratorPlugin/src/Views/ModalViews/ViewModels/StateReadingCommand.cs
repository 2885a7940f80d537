/*
 * Pairs a byte code and label with a StateReadingViewModel; the generated command hands that code
 * to its GetStatus method.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class StateReadingCommand : ObservableObject
    {
        [ObservableProperty]
        private StateReadingViewModel stateReading;
        [ObservableProperty]
        private string displayName = "s";

        [ObservableProperty]
        private byte value;

        /// <summary>
        /// The stateReading field must be set before the command runs.
        /// </summary>
        [RelayCommand]
        public void GetStatus() { stateReading.GetStatus(value); }
    }

}
