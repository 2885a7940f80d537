namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    /// <summary>
    /// Holds the user record that is shared by the user write request and the parsed answer.
    /// </summary>
    public class UserSettingsWrite
    {
        /// <summary>
        /// Номер пользователя - uint8 - 0..9
        /// </summary>
        public byte UserNumber { get; set; }
        /// <summary>
        /// Тип пользователя - uint8 - 0-отключен, 1 - услуживающ, 2- расширенный, 3-доп ТК102, 4-доп МЭК1107
        /// </summary>
        public UserType UserType { get; set; }
        /// <summary>
        /// Имя пользователя - ACSII, 20 символов максимум
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Пароль пользователя - 16 символов максимум
        /// </summary>
        public byte[] UserPassword { get; set; }
    }
}
