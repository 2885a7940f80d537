namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров интегрального счетчика".<br />
    /// 07 09 05 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров интегрального счетчика".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 1 байт Flags)</param>
    public class OLP_ICS_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Была ли изменена Константа интегрального счетчика
        /// </summary>
        public bool IsICSConstantChanged
        {
            // The doc comment says Flags holds one byte. Only bits 0 to 6 are read, so this is bit
            // 0. Bit 7 has no property.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Десятичное положение переносимой величины
        /// </summary>
        public bool IsICSResolutionChanged
        {
            get { return (Flags & 2 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Коэффициент трансформации тока
        /// </summary>
        public bool IsICSCurrentTransformerRatioChanged
        {
            get { return (Flags & 4 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Коэффициент трансформации напряжения
        /// </summary>
        public bool IsICSVoltageTransformerRatioChanged
        {
            get { return (Flags & 8 ) > 0; }
        }

        /// <summary>
        /// Были ли записаны начальные показания
        /// </summary>
        public bool IsICSInitialReadingsRecorded
        {
            // Bit 4 marks that initial readings were recorded, not that a value changed.
            get { return (Flags & 16 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Коэффициент пересчета газового счетчика и счетчика воды, теплосчетчика
        /// </summary>
        public bool IsGasWaterHeatMeterConversionFactorChanged
        {
            get { return (Flags & 32 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Расчетная группа
        /// </summary>
        public bool IsAccountingGroupChanged
        {
            // Bit 6. For example, Flags = 0x41 sets both this flag and IsICSConstantChanged.
            get { return (Flags & 64 ) > 0; }
        }
        #endregion
    }
}
