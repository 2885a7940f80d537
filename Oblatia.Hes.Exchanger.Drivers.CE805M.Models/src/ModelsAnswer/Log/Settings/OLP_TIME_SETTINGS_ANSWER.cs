namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров времени".<br />
    /// 07 09 07 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров времени".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 4 байта Flags)</param>
    public class OLP_TIME_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Был ли изменен Часовой пояс.
        /// </summary>
        public bool TimezoneChanged
        {
            // Each property tests one bit of Flags, bits 0 to 10 in order.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Использование летнего времени.
        /// </summary>
        public bool DaylightSavingTimeUsageChanged
        {
            get { return (Flags & 2 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Значение автокорректора времени.
        /// </summary>
        public bool AutoCorrectionValueChanged
        {
            get { return (Flags & 4 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Интерфейс источника коррекции системного времени.
        /// </summary>
        public bool CorrectionSourceInterfaceChanged
        {
            get { return (Flags & 8 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Адрес источника коррекции системного времени.
        /// </summary>
        public bool CorrectionSourceAddressChanged
        {
            get { return (Flags & 16 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен месяц перехода на зимнее время.
        /// </summary>
        public bool WinterTimeTransitionMonthChanged
        {
            // Bits 5 to 8 cover the winter and summer transition month and hour separately. A full
            // change of the transition rule can set all four bits.
            get { return (Flags & 32 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен час перехода на зимнее время.
        /// </summary>
        public bool WinterTimeTransitionHourChanged
        {
            get { return (Flags & 64 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен месяц перехода на летнее время.
        /// </summary>
        public bool SummerTimeTransitionMonthChanged
        {
            get { return (Flags & 128 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен час перехода на летнее время.
        /// </summary>
        public bool SummerTimeTransitionHourChanged
        {
            get { return (Flags & 256 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры NTP.
        /// </summary>
        public bool NTPParametersChanged
        {
            // Bit 9.
            get { return (Flags & 512 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Использование синхронизации времени по GPS.
        /// </summary>
        public bool GPSTimeSynchronizationUsageChanged
        {
            // Bit 10 is the highest bit read. Bits above it are ignored.
            get { return (Flags & 1024 ) > 0; }
        }
        #endregion
    }
}
