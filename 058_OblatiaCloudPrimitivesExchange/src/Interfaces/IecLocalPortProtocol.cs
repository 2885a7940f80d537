using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.Interfaces
{
    /// <summary>
    /// DlmsSpodes = 0 is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum IecLocalPortProtocol : int
    {
        DlmsSpodes,
        Auto,
        // names the driver and the interface pages use for the same two protocols
        HDLC = DlmsSpodes,
        PLAIN = Auto,
        RS_Optic_DLMS = DlmsSpodes,
        RS_Local_DLMS = Auto,
    }

    /// <summary>
    /// This enum has no explicit base type, so it is int. OPTO = 0.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum Port
    {
        OPTO,
        COM1,
        COM2,
        COM3,
        // names of the same ports in the driver and the pages; the value is the port bit
        Opto = OPTO,
        Com1 = COM1,
        Com2 = COM2,
        Com3 = COM3,
        Port1 = COM1,
        Port2 = COM2,
        Local = OPTO,
        Optical = OPTO,
        Rs485 = COM1,
        Gsm = COM2,
        DLT645_485 = OPTO,
        DLMS_485 = COM1,
        DLMS_BT = COM2,
        DLMS_USB = COM3,
        Null = 4,
        Port3 = COM3,
    }
}
