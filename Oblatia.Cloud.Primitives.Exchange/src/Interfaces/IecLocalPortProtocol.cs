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
        Null = 4,
    }

    /// <summary>
    /// Names of the same ports in the driver and the pages; the value is the port bit. They are not
    /// enum members, so ToString, GetNames and JSON give only OPTO, COM1, COM2, COM3 (the names the
    /// ST_PORT_* state keys and the port checks use).
    /// </summary>
    public static class PortNames
    {
        extension(Port)
        {
            public static Port Opto => Port.OPTO;
            public static Port Com1 => Port.COM1;
            public static Port Com2 => Port.COM2;
            public static Port Com3 => Port.COM3;
            public static Port Port1 => Port.COM1;
            public static Port Port2 => Port.COM2;
            public static Port Port3 => Port.COM3;
            public static Port Local => Port.OPTO;
            public static Port Optical => Port.OPTO;
            public static Port Rs485 => Port.COM1;
            public static Port Gsm => Port.COM2;
            public static Port DLT645_485 => Port.OPTO;
            public static Port DLMS_485 => Port.COM1;
            public static Port DLMS_BT => Port.COM2;
            public static Port DLMS_USB => Port.COM3;
        }
    }
}
