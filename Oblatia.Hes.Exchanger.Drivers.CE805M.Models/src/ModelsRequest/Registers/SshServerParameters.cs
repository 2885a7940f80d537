namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    /// <summary>
    /// Holds the server settings. ClientAddresses is a space-separated list of IP addresses.
    /// </summary>
    public class SshServerParameters
    {
        /// <summary>
        /// Чтение/запись версии ПО
        /// </summary>
        public byte SoftwareVersion { get; set; }
        /// <summary>
        /// Порт SSH-сервера
        /// </summary>
        public ushort Port { get; set; }
        /// <summary>
        /// Через пробел - IP-адреса
        /// </summary>
        public string ClientAddresses { get; set; }
    }
}
