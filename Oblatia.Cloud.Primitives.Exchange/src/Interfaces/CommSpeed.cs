/*
 * Serial baud rates as ordinal codes from Baud300 = 0 up to Baud115200 = 9, not the rates
 * themselves.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.Interfaces
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum CommSpeed : int
    {
        Baud300,
        Baud600,
        Baud1200,
        Baud2400,
        Baud4800,
        Baud9600,
        Baud19200,
        Baud38400,
        Baud57600,
        Baud115200
    }
}
