namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров дневных графиков".<br />
    /// 07 09 03 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |     Описание        |<br />
    /// | Flags    |Поля события журнала |<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров дневных графиков".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 1 байт Flags)</param>
    public class OLP_TARIFFS_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Был ли изменен Дневной график 1.
        /// </summary>
        public bool DailySchedule1Changed
        {
            // Flags is read here up to bit 26, which needs more than the one byte the doc comment
            // mentions. Bits 0 to 15 are daily schedules 1 to 16, with schedule N at bit N-1.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 2.
        /// </summary>
        public bool DailySchedule2Changed
        {
            get { return (Flags & 2 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 3.
        /// </summary>
        public bool DailySchedule3Changed
        {
            get { return (Flags & 4 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 4.
        /// </summary>
        public bool DailySchedule4Changed
        {
            get { return (Flags & 8 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 5.
        /// </summary>
        public bool DailySchedule5Changed
        {
            get { return (Flags & 16 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 6.
        /// </summary>
        public bool DailySchedule6Changed
        {
            get { return (Flags & 32 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 7.
        /// </summary>
        public bool DailySchedule7Changed
        {
            get { return (Flags & 64 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 8.
        /// </summary>
        public bool DailySchedule8Changed
        {
            // Bit 7 is schedule 8. Schedule 9 starts the second byte.
            get { return (Flags & 128 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 9.
        /// </summary>
        public bool DailySchedule9Changed
        {
            get { return (Flags & 256 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 10.
        /// </summary>
        public bool DailySchedule10Changed
        {
            get { return (Flags & 512 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 11.
        /// </summary>
        public bool DailySchedule11Changed
        {
            get { return (Flags & 1024 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 12.
        /// </summary>
        public bool DailySchedule12Changed
        {
            get { return (Flags & 2048 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 13.
        /// </summary>
        public bool DailySchedule13Changed
        {
            get { return (Flags & 4096 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 14.
        /// </summary>
        public bool DailySchedule14Changed
        {
            get { return (Flags & 8192 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 15.
        /// </summary>
        public bool DailySchedule15Changed
        {
            get { return (Flags & 16384 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Дневной график 16.
        /// </summary>
        public bool DailySchedule16Changed
        {
            get { return (Flags & 32768 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 1.
        /// </summary>
        public bool SeasonSchedule1Changed
        {
            // Bits 16 to 23 are season schedules 1 to 8, with schedule N at bit N+15. For example,
            // season schedule 3 is mask 262144 (bit 18).
            get { return (Flags & 65536 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 2.
        /// </summary>
        public bool SeasonSchedule2Changed
        {
            get { return (Flags & 131072 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 3.
        /// </summary>
        public bool SeasonSchedule3Changed
        {
            get { return (Flags & 262144 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 4.
        /// </summary>
        public bool SeasonSchedule4Changed
        {
            get { return (Flags & 524288 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 5.
        /// </summary>
        public bool SeasonSchedule5Changed
        {
            get { return (Flags & 1048576 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 6.
        /// </summary>
        public bool SeasonSchedule6Changed
        {
            get { return (Flags & 2097152 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 7.
        /// </summary>
        public bool SeasonSchedule7Changed
        {
            get { return (Flags & 4194304 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Сезонный график 8.
        /// </summary>
        public bool SeasonSchedule8Changed
        {
            get { return (Flags & 8388608 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Суточные графики.
        /// </summary>
        public bool DailySchedulesChanged
        {
            // Bits 24 to 26 are group flags. They are separate from the per-schedule bits above,
            // so a group flag does not imply any single schedule bit.
            get { return (Flags & 16777216 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Сезонные графики.
        /// </summary>
        public bool SeasonSchedulesChanged
        {
            get { return (Flags & 33554432 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Специальные дни.
        /// </summary>
        public bool SpecialDaysChanged
        {
            // Bit 26 is the highest bit read.
            get { return (Flags & 67108864 ) > 0; }
        }

        #endregion
    }
}
