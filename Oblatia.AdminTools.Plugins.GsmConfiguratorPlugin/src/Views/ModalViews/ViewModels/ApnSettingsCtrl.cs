/*
 * Holds APN settings as plain strings read from the model parameter whose CtrlHeader is "APN",
 * alongside a fixed group parameter for the control and a CurrentValue parameter whose IsToSend
 * carries that parameter's send flag. ToggleSelection changes only that flag, and change
 * notifications from the group parameter are forwarded through PropChange.
 */
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    public class ApnSettingsCtrl : ModulSettings
    {

        public string CtrlHeader { get; set; } = "APN";

        /// <summary>
        /// Контрол, вместе с подписями
        /// </summary>
        private ModulParameter apnSettingsGroup = new()
        {
            CtrlHeader = "APN"
        };
        /// <summary>
        /// Только редактируемое значение
        /// </summary>
        private ModulParameter currentValue = new();
        /// <summary>
        /// Точка доступа/APN
        /// </summary>
        private string accessPoint;
        /// <summary>
        /// Имя пользователя
        /// </summary>
        private string login;
        /// <summary>
        /// Пароль
        /// </summary>
        private string password;
        public ApnSettingsCtrl()
        {
            // ApnSettingsGroup is read-only, so this subscription always stays on the same
            // instance.
            ApnSettingsGroup.PropertyChanged += PropChange;
        }

        private void PropChange(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PropChange));
        }

        public virtual GsmParameter UpdateFromModel(GsmModel model, string locale)
        {
            // Matches on the literal "APN", not on the CtrlHeader property, so changing that
            // property does not change the lookup; returns null without touching any field when
            // nothing matches.
            var result = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == "APN");
            if (result == null)
            {
                return null;
            }
            
            // Values are read by position: 0 is the access point, 1 the login, 2 the password, so
            // the parameter needs at least three values; a null value becomes an empty string.
            AccessPoint = result.GsmValues[0].Value?.ToString() ?? "";
            Login = result.GsmValues[1].Value?.ToString() ?? "";
            Password = result.GsmValues[2].Value?.ToString() ?? "";
            CurrentValue.IsToSend = result.Send;
            return result;

        }
        public override void ToggleSelection(bool selected)
        {
            CurrentValue.IsToSend = selected;
        }

        public ModulParameter ApnSettingsGroup => apnSettingsGroup;

        public ModulParameter CurrentValue
        {
            get => currentValue;
            set => SetProperty(ref currentValue, value);
        }

        public string AccessPoint
        {
            get => accessPoint;
            set => SetProperty(ref accessPoint, value);
        }

        public string Login
        {
            get => login;
            set => SetProperty(ref login, value);
        }

        public string Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }
    }
}
