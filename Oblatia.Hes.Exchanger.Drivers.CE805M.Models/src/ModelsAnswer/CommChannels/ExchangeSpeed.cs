/*
 * Exchange speeds stored as UInt32 values and serialized to JSON by member name.
 */
using System;
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ExchangeSpeed : UInt32
    {
        /// <summary>
        /// Each value equals the number in its name, so casting gives the rate directly; for
        /// example, ExchangeSpeed9600 casts to 9600.
        /// </summary>
        ExchangeSpeed2400  = 2400,
        ExchangeSpeed4800  = 4800,
        ExchangeSpeed9600  = 9600,
        ExchangeSpeed19200 = 19200,
        ExchangeSpeed38400 = 38400,
        ExchangeSpeed57600 = 57600,
        ExchangeSpeed115200 = 115200,
        ExchangeSpeed500000 = 500000,
    }
}
