using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours
{
    /// <summary>
    /// Disable = 0 is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum CalculationMaximums : int
    {
        Disable,
        AroundClock,
        OnInterval,
        // names the driver (hours 0-0, 255-255, an interval) and the tariff hours page use, in the order of the page list
        None = Disable,
        NOT_CALCULATE = Disable,
        ShowersFromBeginningOfCurrentDay = Disable,
        All = AroundClock,
        CALCULATE_ALL_DAY = AroundClock,
        ShowersFromBeginningOfCurrentMonth = AroundClock,
        Selected = OnInterval,
        CALCULATE_INTERVAL = OnInterval,
        ShowersFromGivenPeriod = OnInterval,
        // the two modes without hours on the CE210 tariff program page
        OneHour = Disable,
        HalfHour = AroundClock,
    }
}
