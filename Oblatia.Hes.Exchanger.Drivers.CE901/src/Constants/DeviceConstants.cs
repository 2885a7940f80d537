namespace Oblatia.Hes.Exchanger.Drivers.CE901.Constants
{
    /// <summary>
    /// Holds the program mode error text and the prefix used to build device map names.
    /// </summary>
    static class DeviceConstants
    {
        // No paried device / Program mode off
        internal const string ProgramModeError = "No paried device / Program mode off";

        // Carga de identificación del dispositivo y mapeo de comandos de protocolo
        internal const string MapIecPrefix = "PROTO_MAP_IEC_";

        // Frame bytes, as the BCC calculation looks them up in the encoded command.
        internal const byte SOH = 0x01, STX = 0x02, ETX = 0x03;

    }
}
