/*
 * Byte-coded modem types that are serialized to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels
{
    /// <summary>
    /// Тип модема
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ModemType : byte
    {
        Inactive,
        NotPresent,
        /// <summary>
        /// Codes 2 to 7 are unnamed. Numbering resumes at 8, so PLCModemCE860 is 16.
        /// </summary>
        PLCModemCE832C5 = 8,
        PLCRadioModemCE836C1,
        RadioModemCE831C103,
        Nero3Router,
        PLCModemCE838839,
        ModemCE850,
        WitlinkModem,
        WiSUNModem,
        PLCModemCE860,
    }
}
