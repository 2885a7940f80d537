/*
 * Baud rate choices, serialized to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange
{
  [JsonConverter(typeof(JsonStringEnumConverter))]
  public enum CommSpeed
  {
    /// <summary>
    /// Integer values count up from 0, so Baud9600 casts to 5, not 9600.
    /// </summary>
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
