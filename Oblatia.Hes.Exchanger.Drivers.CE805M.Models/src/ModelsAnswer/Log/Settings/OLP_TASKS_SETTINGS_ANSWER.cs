namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров задач".<br />
    /// 07 09 04 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров задач".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 1 байт Flags)</param>
    public class OLP_TASKS_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        /// <summary>
        /// Были ли изменены Параметры задач.
        /// </summary>
        public bool TasksParametersChanged
        {
            // Bit 0 is the only flag in this record. Other bits are ignored.
            get { return (Flags & 1 ) > 0; }
        }
    }
}
