namespace Oblatia.Hes.Exchanger.Core.Model
{
    /// <summary>
    /// FixDt keeps its offset. EventParameters may be null, which is not the same as an empty
    /// dictionary.
    /// </summary>
    public class Event
    {
        /// <summary>
        /// Уникальное имя типа события
        /// </summary>
        public string EventTypeSymbol { get; set; } = string.Empty;
        /// <summary>
        /// Дата и время возникновения условия
        /// </summary>
        public DateTimeOffset FixDt { get; set; }
        /// <summary>
        /// Параметры, сопутствующие событию, приведённые к формату понятному централизованной системе
        /// </summary>
        public Dictionary<string, string>? EventParameters { get; set; }
    }
}
