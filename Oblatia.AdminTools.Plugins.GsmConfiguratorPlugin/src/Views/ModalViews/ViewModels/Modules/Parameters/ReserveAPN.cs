using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels.Modules.Parameters
{
    /// <summary>
    /// A reserve access point (headers 0xB0 to 0xB4): APN, user, password, authentication, flag,
    /// operator code, registration time and packet retries.
    /// </summary>
    public class ReserveAPN : ModulParamsSettings
    {
        private ObservableCollection<ComboBoxItem> authTypes = [];
        private ObservableCollection<ComboBoxItem> flags = [];
        private string apnName = "";

        /// <summary>
        /// No Header is set here; one type serves the headers 0xB0 to 0xB4, so each instance needs
        /// its header assigned.
        /// </summary>
        public ReserveAPN()
        {
            // Indices 1 to 8 follow the order of the Parameters list below; a new parameter takes
            // the next free index.
            AccessPoint = Param(1, "APN", "", DataValidators.ValidationApn);
            Login = Param(2, "Имя пользователя", "", DataValidators.ValidationApnLogin);
            Password = Param(3, "Пароль", "", DataValidators.ValidationApnPassword);
            SelectedAuthType = Param(4, "Тип аутентификации", 0);
            SelectedFlag = Param(5, "Флаг", 0);
            // The operator code is given no validator.
            Mcc_mnc = Param(6, "MCC/MNC", "");
            // Registration time runs from 0 to 65535 seconds and retries from 0 to 255; zero is
            // allowed for both.
            RegistrationTime = Param(7, "Время регистрации, с", 60, o => DataValidators.ValidationInt(o, 0, 0xFFFF));
            PacketRetries = Param(8, "Повторы пакетов", 3, o => DataValidators.ValidationInt(o, 0, 0xFF));
        }

        public string CtrlHeader { get; set; }
        public string ApnName { get => apnName; set => SetProperty(ref apnName, value); }
        public ModulParameter AccessPoint { get; }
        public ModulParameter Login { get; }
        public ModulParameter Password { get; }
        public ModulParameter SelectedAuthType { get; }
        public ModulParameter SelectedFlag { get; }
        public ModulParameter Mcc_mnc { get; }
        public ModulParameter RegistrationTime { get; }
        public ModulParameter PacketRetries { get; }
        /// <summary>
        /// This class does not fill these lists itself; they start empty.
        /// </summary>
        public ObservableCollection<ComboBoxItem> AuthTypes { get => authTypes; set => SetProperty(ref authTypes, value); }
        public ObservableCollection<ComboBoxItem> Flags { get => flags; set => SetProperty(ref flags, value); }

        protected override IEnumerable<ModulParameter> Parameters => [AccessPoint, Login, Password, SelectedAuthType, SelectedFlag, Mcc_mnc, RegistrationTime, PacketRetries];
    }
}
