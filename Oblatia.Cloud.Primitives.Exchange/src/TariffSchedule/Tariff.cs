/*
 * Tariff numbers whose value equals the digit in the name, T1 = 1 to T8 = 8; None is 0 though
 * declared last.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule
{
    /// <summary>
    /// Тарифы
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum Tariff
    {
        T1 = 1,
        T2 = 2,
        T3 = 3,
        T4 = 4,
        T5 = 5,
        T6 = 6,
        T7 = 7,
        T8 = 8,
        // no tariff
        None = 0,
    }
}
