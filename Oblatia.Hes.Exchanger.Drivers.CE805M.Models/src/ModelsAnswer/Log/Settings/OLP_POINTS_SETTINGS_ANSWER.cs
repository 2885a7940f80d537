namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров точки учета".<br />
    /// 07 09 0A - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров точки учета".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 1 байт Flags)</param>
    public class OLP_POINTS_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        /// <summary>
        /// Были ли изменены Параметры точки учета.
        /// </summary>
        public bool AccountPointParametersChanged
        {
            // Bit 0 is the only flag in this record. Other bits of the byte are ignored.
            get { return (Flags & 1 ) > 0; }
        }
    }
}
