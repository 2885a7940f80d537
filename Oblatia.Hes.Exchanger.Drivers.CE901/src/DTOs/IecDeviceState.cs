namespace Oblatia.Hes.Exchanger.Drivers.CE901.DTOs
{
    /// <summary>
    /// Class containing the device identification.
    /// </summary>
    public class IecDeviceState
    {
        /// <summary>
        /// DeviceType.
        /// </summary>
        public string DeviceType { get; set; } = string.Empty;

        /// <summary>
        /// Mapa de Dispositivos es usado por los Conectores para determinar si un DLMS OBIS Code necesita Constantes, Escalas o formatos particulares.
        /// </summary>
        public string DeviceMap { get; set; } = string.Empty;
    }
}
