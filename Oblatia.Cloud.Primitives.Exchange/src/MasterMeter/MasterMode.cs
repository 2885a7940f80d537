/*
 * Off is 0 and On is 1; Slave is a second name for On.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.MasterMeter
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum MasterMode : int
    {
        Off,
        On,
        // bit 0 of ST_MASTER_METER set
        Slave = On,
    }
}
