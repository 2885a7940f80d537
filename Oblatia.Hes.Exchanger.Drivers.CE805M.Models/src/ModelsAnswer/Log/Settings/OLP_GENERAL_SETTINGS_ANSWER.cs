namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись журнала "Общих настроек".<br />
    /// 07 09 08 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Общих настроек".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 4 байта Flags)</param>
    public class OLP_GENERAL_SETTINGS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        #region Properties
        /// <summary>
        /// Был ли изменен Сетевой адрес / Объект ID
        /// </summary>
        public bool NetworkAddressOrObjectIdChanged
        {
            // Every property in this class tests one bit of Flags. A value above 0 means the bit
            // is set. Bit order follows the log's field order: this is bit 0, and each following
            // property doubles the mask. For example, Flags = 5 sets this bit and the bit for
            // DefaultSessionTimeoutChanged.
            get { return (Flags & 1 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Заводской номер прибора / ID прибора
        /// </summary>
        public bool DeviceAddressOrIdChanged
        {
            // Bit 1. Several bits can be set together, because one log record can report many
            // changed settings at once.
            get { return (Flags & 2 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Таймаут ожидания по умолчанию
        /// </summary>
        public bool DefaultSessionTimeoutChanged
        {
            get { return (Flags & 4) > 0; }
        }

        /// <summary>
        /// Был ли разрешен Разрешение смены системного времени в счетчике
        /// </summary>
        public bool MeterTimeChangePermitted
        {
            // Bit 3. Unlike its neighbours, this flag reports that time changes were permitted,
            // not that a value changed.
            get { return (Flags & 8 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Параметры интерфейса RS-232 / GSM
        /// </summary>
        public bool RS232OrGSMParametersChanged
        {
            get { return (Flags & 16 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры интерфейса CAN / Ethernet
        /// </summary>
        public bool CanOrEthernetParametersChanged
        {
            get { return (Flags & 32 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры интерфейса RS-485-1
        /// </summary>
        public bool RS485_1ParametersChanged
        {
            get { return (Flags & 64 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры интерфейса RS-485-2 / Параметры дополнительного интерфейса RS-485
        /// </summary>
        public bool RS485_2OrAdditionalRS485ParametersChanged
        {
            get { return (Flags & 128 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры интерфейса генератора испытательных сигналов / Параметры интерфейса коммуникационного модуля
        /// </summary>
        public bool TestGeneratorOrCommunicationModuleParametersChanged
        {
            // Bit 8, the first bit of the second byte. The doc comment expects four bytes of
            // Flags, so masks up to bit 31 are used here.
            get { return (Flags & 256 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры интерфейса прямого доступа
        /// </summary>
        public bool DirectAccessInterfaceParametersChanged
        {
            get { return (Flags & 512 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Дополнительное время ответа МВДИ
        /// </summary>
        public bool MWDIAnswerAdditionalTimeoutChanged
        {
            get { return (Flags & 1024 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Максимальная величина расхождения времени МВДИ с часами прибора
        /// </summary>
        public bool MaxMWDITimeDeviationChanged
        {
            get { return (Flags & 2048 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Способ одновременного использования нескольких интерфейсов для сбора информации по выделенному каналу
        /// </summary>
        public bool SimultaneousMultiInterfaceCollectionUsageChanged
        {
            get { return (Flags & 4096 ) > 0; }
        }

        /// <summary>
        /// Изменено ли Параметры формата представления данных и ведения журналов
        /// </summary>
        public bool DataFormatOrLoggingParametersChanged
        {
            get { return (Flags & 8192 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры сканирования и автонастройки
        /// </summary>
        public bool ScanningAndAutoConfigurationParametersChanged
        {
            get { return (Flags & 16384 ) > 0; }
        }

        /// <summary>
        /// Изменена ли Максимальная глубина опроса событий / Максимальное количество обрабатываемых запросов МВДИ
        /// </summary>
        public bool MaxEventCollectionDepthOrMaxMWDICountChanged
        {
            get { return (Flags & 32768 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Интервалы опроса данных
        /// </summary>
        public bool DataCollectionIntervalsChanged
        {
            // Bit 16, the first bit of the third byte.
            get { return (Flags & 65536 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Использование групповых чтений объектов
        /// </summary>
        public bool GroupReadUsageChanged
        {
            get { return (Flags & 131072 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Максимальный размер пакета опроса данных
        /// </summary>
        public bool MaxDataCollectionPacketSizeChanged
        {
            get { return (Flags & 262144 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Управление повторением адресов МВДИ
        /// </summary>
        public bool MWDIAddressDuplicationControlChanged
        {
            get { return (Flags & 524288 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Длительность запрета связи после неудачной попытки инсталляции МВДИ
        /// </summary>
        public bool MWDICommunicationBanDurationAfterFailureChanged
        {
            get { return (Flags & 1048576 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Управление записью интервалов профилей нагрузки
        /// </summary>
        public bool LoadProfileIntervalControlChanged
        {
            get { return (Flags & 2097152 ) > 0; }
        }

        /// <summary>
        /// Было ли изменено Использование сеансового режима
        /// </summary>
        public bool SessionModeUsageChanged
        {
            get { return (Flags & 4194304 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры интерфейса WiFi
        /// </summary>
        public bool WiFiParametersChanged
        {
            get { return (Flags & 8388608 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры опроса тарифов / Параметры SSH клиента
        /// </summary>
        public bool TariffCollectionOrSshClientParametersChanged
        {
            // Bit 24, the first bit of the fourth byte. From here each property tests a bit in the
            // highest byte of a four-byte Flags value.
            get { return (Flags & 16777216 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Скорость обмена интерфейса USB
        /// </summary>
        public bool USBExchangeSpeedChanged
        {
            get { return (Flags & 33554432 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Параметры каналов связи
        /// </summary>
        public bool CommunicationChannelParametersChanged
        {
            get { return (Flags & 67108864 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Данные абонента
        /// </summary>
        public bool SubscriberDataChanged
        {
            get { return (Flags & 134217728 ) > 0; }
        }

        /// <summary>
        /// Были ли изменены Дополнительные параметры чтения / Параметры SSH сервера
        /// </summary>
        public bool ReadSpecialParametersOrSSHServerParametersChanged
        {
            get { return (Flags & 268435456 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Режим телеуправления 2 / Параметры VPN
        /// </summary>
        public bool Telecontrol2ModeOrVPNParametersChanged
        {
            // Bit 29.
            get { return (Flags & 536870912 ) > 0; }
        }

        /// <summary>
        /// Был ли изменен Период телеуправления 2 / Параметры шифрования
        /// </summary>
        public bool Telecontrol2PeriodOrEncryptionParametersChanged
        {
            // Bit 30.
            get { return (Flags & 1073741824 ) > 0; }
        }

        /// <summary>
        /// Была ли изменена Длительность импульса телеуправления 2
        /// </summary>
        public bool Telecontrol2PulseDurationChanged
        {
            // This literal is bit 31 extended with ones across the upper 32 bits of a 64-bit mask,
            // 0xFFFFFFFF80000000. For a four-byte Flags value, the test is true only when bit 31
            // is set.
            get { return (Flags & 18446744071562067968 ) > 0; }
        }
        #endregion
    }
}
