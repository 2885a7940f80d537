namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров интерфейса цифрового счетного входа".<br />
    /// 07 09 06 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров интерфейса цифрового счетного входа".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 1 байт Flags)</param>
    public class OLP_IDCS_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Был ли изменен Режим работы интерфейса цифрового счетного входа
        /// </summary>
        public bool IDCSModeChanged
        {
            // Only bits 0 and 1 of the one-byte Flags value are read. Every other bit is ignored.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Режим регистрации изменения сигналов цифрового счетного входа
        /// </summary>
        public bool IDCSChangeRegistrationModeChanged
        {
            // Bit 1. It can be set at the same time as IDCSModeChanged.
            get { return (Flags & 2 ) > 0; }
        }
        #endregion
    }
}
