using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// A module's phone number and the state of the last exchange with it ("", IN_PROGRESS, OK, ERROR).
    /// </summary>
    public partial class Subscriber : ObservableObject
    {
        [ObservableProperty] private string phoneNumber = "";
        [ObservableProperty] private string status = "";
        [ObservableProperty] private string error = "";
        [ObservableProperty] private bool isFocused;
    }
}
