namespace Oblatia.Hes.Exchanger.Core.Model
{
    /// <summary>
    /// CreateCopy assigns ChannelConfig and ProtocolConfig by reference, so the copy and the source
    /// share the same two dictionaries. Adding or changing an entry through one shows in the other.
    /// Assigning a new dictionary to the copy's property leaves the source untouched.
    /// </summary>
    public class DeviceConfiguration
    {
        /// <summary>
        /// Идентификатор устройства
        /// </summary>
        public Guid DeviceId { get; set; }
        /// <summary>
        /// Наименование класса устройства (DLL)
        /// </summary>
        public string DeviceLibrary { get; set; } = string.Empty;
        /// <summary>
        /// Приём\передача трассы обмена с устройством
        /// </summary>
        public bool LogTrace { get; set; }
        /// <summary>
        /// Признак приёма\передачи логов устройства на сервер
        /// </summary>
        public bool LogAppLevel { get; set; }
        /// <summary>
        /// Наименование канала обмена
        /// </summary>
        public string ChannelSymbol { get; set; } = string.Empty;
        /// <summary>
        /// Конфигурация канала обмена
        /// </summary>
        public Dictionary<string, string> ChannelConfig { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Наименование сетевого протокола
        /// </summary>
        public string ProtocolSymbol { get; set; } = string.Empty;
        /// <summary>
        /// Конфигурация сетевого протокола
        /// </summary>
        public Dictionary<string, string> ProtocolConfig { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Наименование описателя протокола
        /// </summary>
        public string ProtocolMapSymbol { get; set; } = string.Empty;

        /// <summary>
        /// Создать копию конфигурации с привязкой к устройству
        /// </summary>
        public DeviceConfiguration CreateCopy() =>
            new DeviceConfiguration()
            {
                DeviceId = this.DeviceId,
                DeviceLibrary = this.DeviceLibrary,
                LogTrace = this.LogTrace,
                LogAppLevel = this.LogAppLevel,
                ChannelSymbol = this.ChannelSymbol,
                ChannelConfig = this.ChannelConfig,
                ProtocolSymbol = this.ProtocolSymbol,
                ProtocolConfig = this.ProtocolConfig,
                ProtocolMapSymbol = this.ProtocolMapSymbol,
            };

    }
}
