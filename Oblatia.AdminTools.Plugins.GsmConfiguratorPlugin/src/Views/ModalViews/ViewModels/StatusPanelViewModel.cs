/*
 * Holds the status, message and version texts a panel binds to; SetStatus sets the first two
 * through generated properties so bindings are notified.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class StatusPanelViewModel:ObservableObject
    {
        [ObservableProperty]
        public string status;
        [ObservableProperty]
        public string message;
        [ObservableProperty]
        public string version;
        public enum Statuses { ERROR, INFO }
        public void SetStatus(Statuses status, string message)
        {
            // Stores the enum member's name as text, for example "INFO".
            Status = status.ToString();
            Message = message;
        }
    }
}
