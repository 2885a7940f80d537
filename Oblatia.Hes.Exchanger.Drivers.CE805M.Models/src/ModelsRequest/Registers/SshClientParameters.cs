using System.Net;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    /// <summary>
    /// Holds the remote-maintenance client settings. The string fields are cut or padded to 32
    /// bytes, and the hour and minute values are single bytes.
    /// </summary>
    public class SshClientParameters
    {
        /// <summary>
        /// IP-адрес сервера
        /// </summary>
        public IPAddress IPAddress { get; set; }
        /// <summary>
        /// Порт подключения к серверу
        /// </summary>
        public ushort Port { get; set; }
        /// <summary>
        /// Порт подключения к серверу SSH
        /// </summary>
        public ushort SshPort { get; set; }
        /// <summary>
        /// Имя пользователя для подключения
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Пароль пользователя
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Дата окончания срока действия - Время до которого разрешено производить выгрузку данных или обновление ПО
        /// </summary>
        public DateTime LogsUploadExpirationDate { get; set; }
        /// <summary>
        /// Часы выгрузки архивов. Выгрузка будет производиться в течение суток в указанный час
        /// </summary>
        public byte LogsUploadHourUtc { get; set; }
        /// <summary>
        /// Максимальное время выгрузки(минут)
        /// </summary>
        public byte MaxLogsUploadDurationMinutes { get; set; }
        /// <summary>
        /// Управление обновлением ПО
        /// </summary>
        public SshUpdateMode UpdateMode { get; set; }
        /// <summary>
        /// Час времени UTC - время проверки новой версии сервером
        /// </summary>
        public byte UpdateCheckHourUtc { get; set; }
        /// <summary>
        /// Максимальное время, отводимое на загрузку обновлённых файлов ПО.
        /// </summary>
        public byte MaxUpdateDownloadDurationMinutes { get; set; }
    }
}
