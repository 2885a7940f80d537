namespace Oblatia.Hes.Exchanger.Core.Model
{
    /// <summary>
    /// Describes an event type by its unique symbol alone.
    /// </summary>
    public class EventDescriptor
    {
        /// <summary>
        /// Уникальное имя события
        /// </summary>
        public string EventTypeSymbol { get; set; } = string.Empty;
    }
}
