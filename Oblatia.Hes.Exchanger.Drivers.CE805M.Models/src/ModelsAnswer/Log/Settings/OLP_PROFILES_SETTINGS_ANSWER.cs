namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров учетного канала".<br />
    /// 07 09 01 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |     Описание        |<br />
    /// | Flags    |Поля события журнала |<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров учетного канала".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 1 байт Flags)</param>
    public class OLP_PROFILES_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Было ли изменено Описание профиля.
        /// </summary>
        public bool ProfileDescriptionChanged
        {
            // Each property tests one bit of a one-byte Flags value, bits 0 to 7 in order. For
            // example, Flags = 0x0A sets ProfileValueTypeChanged and ProfileTimePeriodChanged.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Тип данных профиля.
        /// </summary>
        public bool ProfileValueTypeChanged
        {
            get { return (Flags & 2 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Область хранения данных.
        /// </summary>
        public bool ProfileDataLocationChanged
        {
            get { return (Flags & 4 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Время интегрирования профиля.
        /// </summary>
        public bool ProfileTimePeriodChanged
        {
            get { return (Flags & 8 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Количество тарифов профиля.
        /// </summary>
        public bool ProfileTariffQuantityChanged
        {
            // Bit 4.
            get { return (Flags & 16 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Источник данных.
        /// </summary>
        public bool ProfileSourceChanged
        {
            get { return (Flags & 32 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Количество учетных каналов в профиле.
        /// </summary>
        public bool ProfileAccountingChannelQuantityChanged
        {
            get { return (Flags & 64 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Учетные каналы.
        /// </summary>
        public bool ProfileAccountingChannelsChanged
        {
            // Bit 7 is the highest bit in a one-byte Flags value, so all eight bits have a
            // property.
            get { return (Flags & 128 ) > 0; }
        }
        #endregion
    }
}
