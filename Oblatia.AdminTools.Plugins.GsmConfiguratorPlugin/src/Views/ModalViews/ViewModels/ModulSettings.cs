using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// Базовый класс, описывающий  модель для настроек одного функционального модуля
    /// </summary>
    public class ModulSettings : ObservableValidator
    {
        /// <summary>
        /// Флаг, что при чтениии/записи настроек необходимо опросить настройки этого функциионального модуля
        /// </summary>
        private bool selectedForSend;
        public bool SelectedForSend
        {
            get => selectedForSend;
            set
            {
                // SetProperty notifies before ToggleSelection, so overrides see the new value;
                // ToggleSelection also runs when the value is unchanged.
                SetProperty(ref selectedForSend, value);
                ToggleSelection(value);
            }
        }
        public virtual void ToggleSelection(bool selected) { }
        /// <summary>
        /// The model may be null; the base does nothing.
        /// </summary>
        public virtual void UpdateFromModel(GsmModel? model, string locale)
        {
        }
        /// <summary>
        /// By default a module always passes validation.
        /// </summary>
        public virtual  ValidationResult Validate()
        {
            return ValidationResult.Success;
        }

    }
}
