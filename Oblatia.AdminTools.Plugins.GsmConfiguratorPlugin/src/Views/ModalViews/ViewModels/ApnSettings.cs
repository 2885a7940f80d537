/*
 * Edits a device's APN connection settings: access point, authentication type, login and password.
 * UpdateFromModel fills the four parameters from a GsmModel and, for the authentication type, also
 * builds the combo-box choices and picks the current one. Validate checks the three text fields
 * and reports the first failure, and ToggleSelection marks all four for sending or not. Changes
 * inside any of the parameters are forwarded as a change notification on this object through
 * PropChange.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Linq;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;


namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public class ApnSettings : ModulSettings
    {
        public ApnSettings()
        {
            // Subscribes to the parameter objects created by the field initializers, which run
            // before this body; assigning a new parameter through a setter does not move the
            // subscription.
            AccessPoint.PropertyChanged += PropChange;
            Login.PropertyChanged += PropChange;
            Password.PropertyChanged += PropChange;
            SelectedAuthType.PropertyChanged += PropChange;
        }

        private void PropChange(object sender, PropertyChangedEventArgs e)
        {
            // Raises a notification named after the handler rather than after the changed
            // parameter, so listeners on this object only learn that some nested value changed.
            OnPropertyChanged(nameof(PropChange));
        }

        public override ValidationResult? Validate()
        {
            var validationList = new List<ValidationResult?>()
            {
                AccessPoint.Validate(AccessPoint.Value),
                Login.Validate(Login.Value),
                Password.Validate(Password.Value),
            };

            // ValidationResult.Success is null, so this picks the first failing result in list
            // order (APN, then login, then password); when all three pass it yields null and
            // Success is returned. The authentication type is not checked.
            var result = validationList.FirstOrDefault(x => x != System.ComponentModel.DataAnnotations.ValidationResult.Success);
            if (result != null)
            {
                return result;
            }
            return ValidationResult.Success;
        }

        private ModulParameter accessPoint = new()
        {
            Value = string.Empty,
            Header = 35,
            Index = 1,
            Name = "APN",
            Validation = DataValidators.ValidationApn
        };

        public ModulParameter AccessPoint
        {
            get => accessPoint;
            set => SetProperty(ref accessPoint, value);
        }

        /// <summary>
        /// Stays null until UpdateFromModel finds a fixed value list for the authentication type.
        /// </summary>
        private ObservableCollection<ComboBoxItem> authTypes;
        public ObservableCollection<ComboBoxItem> AuthTypes
        {
            get => authTypes;
            set => SetProperty(ref authTypes, value);
        }

        private ModulParameter selectedAuthType = new()
        {
            Value = (byte)0,
            Header = 64,
            Index = 1,
            Name = "Тип Аутентификации"
        };
        public ModulParameter SelectedAuthType
        {
            get => selectedAuthType;
            set => SetProperty(ref selectedAuthType, value);
        }

        private ModulParameter login = new()
        {
            Value = string.Empty,
            Header = 36,
            Index = 1,
            Name = "Имя пользователя",
            Validation = DataValidators.ValidationApnLogin
        };
        public ModulParameter Login
        {
            get => login;
            set => SetProperty(ref login, value);
        }

        private ModulParameter password = new()
        {
            Value = string.Empty,
            Header = 37,
            Index = 1,
            Name = "Пароль",
            Validation = DataValidators.ValidationApnPassword
        };
        public ModulParameter Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }

        public override void UpdateFromModel(GsmModel model, string locale)
        {
            AccessPoint.UpdateFromModel(model, locale);
            SelectedAuthType.UpdateFromModel(model, locale);
            Login.UpdateFromModel(model, locale);
            Password.UpdateFromModel(model, locale);

            // Header (64) and Index (1) of the auth-type parameter locate its entry in the model:
            // first the parameter whose Header matches, then the value whose ShowIndex matches; if
            // either is missing the method returns and AuthTypes keeps its previous items.
            var authVariants = model.GetParametrs()
                .FirstOrDefault(x => x.Header == SelectedAuthType.Header);

            if (authVariants == null)
            {
                return;
            }
            var gsmValueFixed =
                authVariants.GsmValues.FirstOrDefault(x => x.ShowIndex ==
                                                           SelectedAuthType.Index) as GsmValueFixed;
            if (gsmValueFixed == null)
            {
                return;
            }
            AuthTypes = new ObservableCollection<ComboBoxItem>(gsmValueFixed.GetComboBoxItemsByte(locale));
            // Runs after SelectedAuthType.UpdateFromModel, so this value replaces whatever that
            // call set; the fixed value must also be a GsmValueUInt8 or the cast throws.
            SelectedAuthType.Value = Convert.ToByte(((GsmValueUInt8)gsmValueFixed).Value);
        }

        public override void ToggleSelection(bool selected)
        {
            AccessPoint.IsToSend = selected;
            SelectedAuthType.IsToSend = selected;
            Login.IsToSend = selected;
            Password.IsToSend = selected;
        }
    }
}
