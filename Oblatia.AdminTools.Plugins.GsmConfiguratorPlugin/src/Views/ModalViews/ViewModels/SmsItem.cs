using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// Элемент класса, описывающего  модель одного SMS сообщения 
    /// </summary>
    public partial class SmsItem : ObservableObject
    {
        /// <summary>
        /// Индекс SMS сообщения
        /// </summary>
        [ObservableProperty]
        private int index;
        /// <summary>
        /// Текст SMS сообщения
        /// </summary>
        [ObservableProperty]
        private string text;

    }
}
