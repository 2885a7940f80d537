using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings
{
    /// <summary>
    /// Запись Журнала "Параметров счетчика".<br />
    /// 07 09 02 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    /// <remarks>
    /// Инициализирует запись журнала "Параметров счетчика".
    /// </remarks>
    /// <param name="bytes">Memory с данными записи (ожидается 4 байта Flags)</param>
    public class OLP_MWDI_SETTINGS_ASNWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        /// <summary>
        /// Был ли изменен Тип счетчика.
        /// </summary>
        public bool MWDITypeChanged
        {
            get
            {
                // Each property tests one bit of a four-byte Flags value. This is bit 0.
                return (Flags & 1) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен ID счетчика.
        /// </summary>
        public bool MWDIIdChanged
        {
            get
            {
                // This mask is bit 2. No property here reads bit 1 (value 2), so that bit is
                // ignored.
                return (Flags & 4) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Пароль доступа счетчика.
        /// </summary>
        public bool MWDIPasswordChanged
        {
            get
            {
                return (Flags & 8) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Сетевой адрес счетчика.
        /// </summary>
        public bool MWDIAddressChanged
        {
            get
            {
                // Bit 4.
                return (Flags & 16) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ возвращения события.
        /// </summary>
        public bool EventSendingOptionChanged
        {
            get
            {
                return (Flags & 32) > 0;
            }
        }

        /// <summary>
        /// Была ли изменена Версия протокола обмена со счетчиком.
        /// </summary>
        public bool VersionChanged
        {
            get
            {
                return (Flags & 64) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ автоматического чтения текущего накопленного значения после управления реле.
        /// </summary>
        public bool ReadingCurrentCumulativeValueAfterRelayControlOptionChanged
        {
            get
            {
                return (Flags & 128) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен ID модема приборов учета.
        /// </summary>
        public bool MWDIModemIdChanged
        {
            get
            {
                // Bit 8, the first bit of the second byte.
                return (Flags & 256) > 0;
            }
        }

        /// <summary>
        /// Была ли изменена Расчетная группа.
        /// </summary>
        public bool AccountingGroupChanged
        {
            get
            {
                return (Flags & 512) > 0;
            }
        }

        /// <summary>
        /// Было ли разрешено/запрещено Сокращение заводского номера счетчика.
        /// </summary>
        public bool SerialNumberShorteningOptionChanged
        {
            get
            {
                return (Flags & 1024) > 0;
            }
        }

        /// <summary>
        /// Была ли изменена Процедура проверки уникальности заводского номера счетчика.
        /// </summary>
        public bool SerialNumberControlOptionChanged
        {
            get
            {
                return (Flags & 2048) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Признак вычитки состояния реле.
        /// </summary>
        public bool RelayStateReadFlagChanged
        {
            get
            {
                return (Flags & 4096) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Сбор журналов.
        /// </summary>
        public bool LogCollectionChanged
        {
            get
            {
                return (Flags & 8192) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ автоматического чтения мощности после управления реле.
        /// </summary>
        public bool PowerReadingAfterRelayControlOptionChanged
        {
            get
            {
                return (Flags & 16384) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Канал связи с прибором учета.
        /// </summary>
        public bool CommunicationChannelChanged
        {
            get
            {
                return (Flags & 32768) > 0;
            }
        }

        /// <summary>
        /// Была ли изменен Адрес абонента или Номер счетчика БУА.
        /// </summary>
        public bool SubscriberChanged
        {
            get
            {
                // Bit 16, the first bit of the third byte.
                return (Flags & 65536) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Статус прибора учета электрической энергии.
        /// </summary>
        public bool StatusChanged
        {
            get
            {
                return (Flags & 131072) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен заводской номер.
        /// </summary>
        public bool SerialNumberChanged
        {
            get
            {
                return (Flags & 262144) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Параметры паузы опроса счетчиков CE208-DLP.
        /// </summary>
        public bool CE208DLPPollingPauseParametersChanged
        {
            get
            {
                return (Flags & 524288) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Номер подчиненного интерфейса RS-485, подключенного к каналу связи.
        /// </summary>
        public bool CE208DLPFrequencyChanged
        {
            get
            {
                // Bit 20. The doc comment describes an RS-485 interface number, while the property
                // name refers to frequency. Only the bit position counts when decoding.
                return (Flags & 1048576) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Идентификатор сети счетчика CE208-DLP.
        /// </summary>
        public bool CE208DLPNetworkIdChanged
        {
            get
            {
                return (Flags & 2097152) > 0;
            }
        }

        /// <summary>
        /// Было ли разрешено/запрещено Признак записи в счетчик смены всех параметров для серий счетчиков "CE208-DLP", "CE208-SMP".
        /// </summary>
        public bool CE208DLPWriteAllParametersSignChanged
        {
            get
            {
                return (Flags & 4194304) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Параметры роутера Nero3.
        /// </summary>
        public bool Nero3RouterParametersChanged
        {
            get
            {
                // Bit 23.
                return (Flags & 8388608) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Идентификатор расчетной группы.
        /// </summary>
        public bool AccountingGroupParametersChanged
        {
            get
            {
                // This mask is bit 25. No property reads bit 24 (16777216), so a set bit 24 is
                // ignored.
                return (Flags & 33554432) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Признак автоматического чтения состояния реле в журнал конца суток.
        /// </summary>
        public bool RelayStateOnEndOfDayReadingsCollectionSignChanged
        {
            get
            {
                // Bit 26.
                return (Flags & 67108864) > 0;
            }
        }

        /// <summary>
        /// Было ли изменено состояние использование заводских паролей счетчиков "CE102-XXX", "NP3xx", "СПСЧ 438-ХТХ", "EVT NP301XX"
        /// </summary>
        public bool DefaultMWDIPasswordsChanged
        {
            get
            {
                return (Flags & 134217728) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Признак чтения состояния реле после управления для счетчиков "CE208-XXX" и "CE308-XXX".
        /// </summary>
        public bool RelayStateReadAfterControlSignChanged
        {
            get
            {
                return (Flags & 268435456) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Признак ручного\автоматического управления конфигурацией реле счетчиков «CE208-SMP».
        /// </summary>
        public bool CE208_SMP_RelayConfigurationControlSignChanged
        {
            get
            {
                // Bit 29.
                return (Flags & 536870912) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Признак тарифного снятия показаний для счетчика CE102-1-XXX.
        /// </summary>
        public bool CE102TariffBasedReadingSignChanged
        {
            get
            {
                // Bit 30.
                return (Flags & 1073741824) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен способ фильтрации событий резервного элемента
        /// </summary>
        public bool BackupElementEventFilteringOptionChanged
        {
            get
            {
                // This mask is bit 31 extended with ones across the upper 32 bits,
                // 0xFFFFFFFF80000000. For a four-byte Flags value it is true only when bit 31 is
                // set.
                return (Flags & 18446744071562067968) > 0;
            }
        }
    }
}
