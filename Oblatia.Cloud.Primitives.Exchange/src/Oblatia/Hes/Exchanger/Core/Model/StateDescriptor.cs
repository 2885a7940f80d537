namespace Oblatia.Hes.Exchanger.Core.Model
{
    /// <summary>
    /// Describes a state by its unique symbol alone.
    /// </summary>
    public class StateDescriptor
    {
        /// <summary>
        /// Уникальное имя состояния
        /// </summary>
        public string StateSymbol { get; set; } = string.Empty;
    }
}
