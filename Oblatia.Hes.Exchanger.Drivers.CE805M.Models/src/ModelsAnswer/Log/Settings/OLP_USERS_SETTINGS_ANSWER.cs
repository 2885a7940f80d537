namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров учетных записей".<br />
    /// 07 09 0B - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров учетных записей".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 1 байт Flags)</param>
    public class OLP_USERS_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Был ли изменен Тип учетной записи.
        /// </summary>
        public bool UserTypeChanged
        {
            // Only bits 0 to 2 of the one-byte Flags value are read.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Имя учетной записи.
        /// </summary>
        public bool UserNameChanged
        {
            get { return (Flags & 2 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Пароль учетной записи.
        /// </summary>
        public bool UserPasswordChanged
        {
            // Bit 2. For example, Flags = 7 means the type, name and password all changed.
            get { return (Flags & 4 ) > 0; }
        }
        #endregion
    }
}
