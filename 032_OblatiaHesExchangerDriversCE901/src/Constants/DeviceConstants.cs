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

    }
}
