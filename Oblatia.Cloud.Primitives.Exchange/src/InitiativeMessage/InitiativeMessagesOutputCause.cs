/*
 * Holds two string-serialized enums: the cause code for sending an initiative message, and the
 * transport it goes over.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.InitiativeMessage
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum InitiativeMessagesOutputCause : int
    {
        None = 0x00,
        EmergencySituation = 0x01,
        TurnOff = 0x02,
        PowerInterruption = 0x03,
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum TransportServiceType : int
    {
        TCP = 0x00,
        UDP = 0x01,
        /// <summary>
        /// The values skip from 0x01 to 0x05 and then 200, and Tcp and Hdlc reuse TCP and HDLC.
        /// </summary>
        HDLC = 0x05,
        CommunicationModule = 200,
        // names the delivery method page uses
        Tcp = TCP,
        Hdlc = HDLC,
    }
}
