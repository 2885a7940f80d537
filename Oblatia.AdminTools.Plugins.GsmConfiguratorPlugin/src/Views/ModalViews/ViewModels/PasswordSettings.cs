/*
 * Holds the new access password of a GSM module configuration as one validated parameter. Change
 * events from that parameter are forwarded to this object. UpdateFromModel loads the parameter and
 * takes the display name from the model's title, and ToggleSelection sets whether the password is
 * sent.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Models;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public partial class PasswordSettings : ModulSettings
    {
        [ObservableProperty]
        private string displayName = "Новый пароль доступа";

        [ObservableProperty]
        ModulParameter newPassword = new ModulParameter
        {
            Hint = "Пароль",
            Name = "Пароль",
            Header = (byte)GsmConfigHeaders.Password,
            Index= (int)GsmConfigHeaders.Index_1,
            Validation = DataValidators.ValidationPassword
            
        };


        public PasswordSettings()
        {
            NewPassword.PropertyChanged += PropChange;
        }

        private void PropChange(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Uses the handler's own name to tell observers that something in the password
            // parameter changed.
            OnPropertyChanged(nameof(PropChange));
        }

        public override System.ComponentModel.DataAnnotations.ValidationResult? Validate()
        {
            // With a single parameter, this returns that parameter's failure, or Success when it
            // passes.
            var result = new List<ValidationResult>()
            {
                NewPassword.Validate(NewPassword.Value)
            }
            .FirstOrDefault(x => x != ValidationResult.Success);
            if (result is not null) return result;
            return ValidationResult.Success;
        }

        public override void UpdateFromModel(GsmModelLib.ConfigJsonModel.GsmModel model, string locale)
        {
            // The parameter receives the whole model and loads itself, rather than being matched
            // here by header and index.
            NewPassword.UpdateFromModel(model, locale);
            var prm = model.GetParametrs().FirstOrDefault(x => x.Header == NewPassword.Header);
            // If no parameter has a matching header, the default display name stays.
            if (prm is null)
                return;
            DisplayName = prm.Title[locale];
        }
        public override void ToggleSelection(bool selected)
        {
            // Sets the flag directly, because the password does not depend on any mode.
            NewPassword.IsToSend = selected;
        }
    }
}
