namespace Oblatia.Cloud.Primitives.Exchange.Rules
{
    /// <summary>
    /// A const is copied into callers at compile time, so changing it needs the callers rebuilt.
    /// </summary>
    public static class StoConstants
    {
        /// <summary>
        /// Мах количество значений индикации
        /// </summary>
        public const int IndicationMaxCount = 32;
    }
}
