namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Parameters
{
    /// <summary>
    /// Запись Журнала Параметров интерфейса электрического выхода.<br />
    /// 07 09 16 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    public class OLP_EWCDS_PARAMETERS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        /// <summary>
        /// Были ли изменены Дополнительные таймауты ответа.
        /// </summary>
        public bool AdditionalResponseTimeoutsChanged
        {
            get
            {
                // Each property tests one bit of Flags, starting at bit 0.
                return (Flags & 1) > 0;
            }
        }

        /// <summary>
        /// Была ли изменена Максимальная величина расхождения времени при работе через EWCDS с часами счетчика.
        /// </summary>
        public bool MaxTimeDeviationChanged
        {
            get
            {
                return (Flags & 2) > 0;
            }
        }

        /// <summary>
        /// Был ли разрешен Режим одновременного опроса по различным каналам связи вне сессии.
        /// </summary>
        public bool SimultaneousCollectionOptionChanged
        {
            get
            {
                return (Flags & 4) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Размер пакета опроса профильных данных по умолчанию.
        /// </summary>
        public bool DefaultPacketSizeChanged
        {
            get
            {
                return (Flags & 8) > 0;
            }
        }

        /// <summary>
        /// Были ли разрешены/запрещены Все параметры дата/время для Счетчиков CE102 и CE208 DLP.
        /// </summary>
        public bool CE102CE208DLPDateChangedOptionChanged
        {
            get
            {
                return (Flags & 16) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Параметры поиска MWDI устройств CE208 DLP 
        /// и сетевые ID devices смежных сетей для устройств CE208 DLP.
        /// </summary>
        public bool PlugAndPlayParametersChanged
        {
            get
            {
                // Bit 5. A change to the search parameters and a change to the adjacent-network
                // IDs share this one bit.
                return (Flags & 32) > 0;
            }
        }

        /// <summary>
        /// Была ли изменена длительность запрета сессий после неудачной попытки сессии.
        /// </summary>
        public bool PostFailureInstallationBanDurationChanged
        {
            get
            {
                return (Flags & 64) > 0;
            }
        }

        /// <summary>
        /// Был ли разрешен Способ чтения текущих накопленных значений для записи профилей.
        /// </summary>
        public bool ReadCumulativeValuesOptionChanged
        {
            get
            {
                return (Flags & 128) > 0;
            }
        }

        /// <summary>
        /// Был ли разрешен Режим чтения интервалов профилей нагрузки из USPD в НСИ.
        /// </summary>
        public bool LoadProfileIntervalControlChanged
        {
            get
            {
                return (Flags & 256) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Сетевые настройки для устройств CE208 DLP.
        /// </summary>
        public bool CommunicationChannelParametersChanged
        {
            get
            {
                return (Flags & 512) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ сокращения заводских номеров для устройств CE102 и IEC1107.
        /// </summary>
        public bool ShortenFactoryNumbersOptionChanged
        {
            get
            {
                // Bit 10.
                return (Flags & 1024) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ контроля заводских номеров для устройств CE102 и IEC1107.
        /// </summary>
        public bool ControlFactoryNumbersOptionChanged
        {
            get
            {
                return (Flags & 2048) > 0;
            }
        }

        /// <summary>
        /// Прошла ли верификация MWDI mode schedule profiles.
        /// </summary>
        public bool MWDIScheduleChanged
        {
            get
            {
                // Bit 12.
                return (Flags & 4096) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Журналы собраны устройствами CE208 DLP.
        /// </summary>
        public bool CollectedLogsChanged
        {
            get
            {
                return (Flags & 8192) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ автоматического чтения мощности после управления реле для устройств CE208 DLP.
        /// </summary>
        public bool ReadPowerAfterRelayControlChanged
        {
            get
            {
                return (Flags & 16384) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Параметры внешнего модема CE850 для CE208 DLP.
        /// </summary>
        public bool CE850ModemParametersChanged
        {
            get
            {
                // Bit 15.
                return (Flags & 32768) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Параметры роутера Nero3.
        /// </summary>
        public bool Nero3RouterParametersChanged
        {
            get
            {
                // Hex for bit 23 (8388608). Bits 16 to 22 have no property.
                return (Flags & 0x00800000) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Параметры координатора CE838.
        /// </summary>
        public bool CE838CoordinatorParametersChanged
        {
            get
            {
                // Bit 24.
                return (Flags & 16777216) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Признак вычитки состояния реле.
        /// </summary>
        public bool ReadRelayStateAfterSignChanged
        {
            get
            {
                // Hex for bit 28 (268435456). Bits 25 to 27 have no property.
                return (Flags & 0x10000000) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Признак ручного\автоматического управления конфигурацией реле счетчиков «CE208-SMP».
        /// </summary>
        public bool CE208SMPRelayConfigurationSignChanged
        {
            get
            {
                // Bit 29.
                return (Flags & 536870912) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ фильтрации событий резервного элемента.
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
