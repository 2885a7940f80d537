namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров модуля GSM-GPRS".<br />
    /// 07 09 0F - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров модуля GSM-GPRS".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 4 байта Flags)</param>
    public class OLP_GSMMODULE_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Был ли изменен Режим работы
        /// </summary>
        public bool OperatingModeChanged
        {
            // Every property here tests one bit of a four-byte Flags value, starting at bit 0. Any
            // nonzero result means the matching modem setting was changed in the logged event.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Входящее CSD-соединение с SIM
        /// </summary>
        public bool IncomingCSDConnectionSIMChanged
        {
            get { return (Flags & 2 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры SIM1
        /// </summary>
        public bool SIM1ParametersChanged
        {
            get { return (Flags & 4 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры SIM2
        /// </summary>
        public bool SIM2ParametersChanged
        {
            get { return (Flags & 8 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен IP-адрес сервера
        /// </summary>
        public bool ServerIPaddressChanged
        {
            // Bit 4. Server address, port and domain name are separate bits, so a change to one
            // does not set the others.
            get { return (Flags & 16 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен TCP-порт сервера
        /// </summary>
        public bool ServerTCPPortChanged
        {
            get { return (Flags & 32 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Системный адрес
        /// </summary>
        public bool SystemAddressChanged
        {
            get { return (Flags & 64 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Тайм-аут протокола
        /// </summary>
        public bool ProtocolTimeoutChanged
        {
            get { return (Flags & 128 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Количество повторений
        /// </summary>
        public bool RetryCountChanged
        {
            // Bit 8, the first bit of the second byte.
            get { return (Flags & 256 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Количество попыток подключения
        /// </summary>
        public bool ConnectionAttemptCountChanged
        {
            get { return (Flags & 512 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Период проверки канала связи
        /// </summary>
        public bool ConnectionChannelCheckPeriodChanged
        {
            get { return (Flags & 1024 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Тайм-аут перехода SIM-карты в дежурный режим
        /// </summary>
        public bool StandbySIMCardTimeoutChanged
        {
            get { return (Flags & 2048 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Тайм-аут перехода Опрос->Передача
        /// </summary>
        public bool PollingToTransmissionModeTimeoutChanged
        {
            get { return (Flags & 4096 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Режим подключения
        /// </summary>
        public bool ConnectionModeChanged
        {
            get { return (Flags & 8192 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Дни недели подключений
        /// </summary>
        public bool ConnectionDaysOfWeekChanged
        {
            get { return (Flags & 16384 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Часы подключений
        /// </summary>
        public bool ConnectionHoursChanged
        {
            get { return (Flags & 32768 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Доменное имя сервера
        /// </summary>
        public bool ServerDomainNameChanged
        {
            // Bit 16, the first bit of the third byte. Its partner in the modem settings is the
            // server domain name read by CEAR_DOMAIN_NAME_ANSWER.
            get { return (Flags & 65536 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Тайм-аут следующей попытки подключения к серверу
        /// </summary>
        public bool NextServerConnectionAttemptTimeoutChanged
        {
            get { return (Flags & 131072 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Период рестарта GSM-модуля
        /// </summary>
        public bool GSMModuleRestartPeriodChanged
        {
            get { return (Flags & 262144 ) > 0; }
        }

        /// <summary>
        /// Была ли ли включена/выключена возможность рестарта GSM-модуля после отключения сеанса
        /// </summary>
        public bool GSMModuleRestartAfterDisconnectChanged
        {
            get { return (Flags & 524288 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Максимальный период неактивности канала для рестарта
        /// </summary>
        public bool ChannelInactivityTimeoutForRestartChanged
        {
            get { return (Flags & 1048576 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Ключ шифрования
        /// </summary>
        public bool EncryptionKeyChanged
        {
            // Bit 21. It marks a change of the key that CEAR_ENCRIPTION_KEY_ANSWER reads back.
            get { return (Flags & 2097152 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Время рестарта GSM-модуля при отсутствии соединения или трафика
        /// </summary>
        public bool GSMModuleConnectionOrTrafficAbsenceRestartTimeChanged
        {
            get { return (Flags & 4194304 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры рестарта GSM-модуля
        /// </summary>
        public bool GSMModulePeriodicalRestartOptionChanged
        {
            get { return (Flags & 8388608 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Период запроса качества сигнала
        /// </summary>
        public bool SignalQualityRequestPeriodChanged
        {
            // Bit 24, the first bit of the fourth byte.
            get { return (Flags & 16777216 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Скорость передачи данных для CSD соединения
        /// </summary>
        public bool CSDExchangeSpeedChanged
        {
            // Bit 25 is the highest bit read here. Bits 26 to 31 have no property, so they are
            // ignored even when set.
            get { return (Flags & 33554432 ) > 0; }
        }
        #endregion
    }
}
