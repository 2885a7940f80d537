namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Parameters
{
    /// <summary>
    /// Запись Журнала Параметров каналов цифрового сопряжения.<br />
    /// 07 09 14 - Код Журнала<br />
    /// ==================================<br />
    /// | Аргумент |      Описание       |<br />
    /// | Flags    | Поля события журнала|<br />
    /// ==================================
    /// </summary>
    public class OLP_CDS_PARAMETERS_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        /// <summary>
        /// Был ли изменен Тип счетчика Modbus.
        /// </summary>
        public bool DeviceTypeChanged
        {
            // This class has no primary-constructor doc, but like the others it is built from the
            // record bytes passed to LogRecord. Each property tests one bit of Flags, starting at
            // bit 0.
            get
            {
                return (Flags & 1) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ передачи событий по выделенному каналу.
        /// </summary>
        public bool ExportOptionChanged
        {
            get
            {
                return (Flags & 2) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Параметры интерфейса RS-232.
        /// </summary>
        public bool ModbusDiscreteChannelParametersChanged
        {
            get
            {
                // Bit 2.
                return (Flags & 4) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Пароль доступа к Счетчику Modbus.
        /// </summary>
        public bool DeviceAccessPasswordChanged
        {
            get
            {
                return (Flags & 8) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Сетевой адрес счетчика Modbus.
        /// </summary>
        public bool DeviceAddressChanged
        {
            get
            {
                return (Flags & 16) > 0;
            }
        }

        /// <summary>
        /// Было ли изменено Способ передачи событий по выделенному каналу.
        /// </summary>
        public bool EventSendingOptionChanged
        {
            get
            {
                // Bit 5. Its doc matches that of ExportOptionChanged at bit 1, but the two test
                // different bits.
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
        /// Был ли Способ вычитки состояния реле после управления.
        /// </summary>
        public bool StatusReadingOptionChanged
        {
            get
            {
                return (Flags & 128) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Идентификатор порогового значения Modbus.
        /// </summary>
        public bool ThreesholdGroupChanged
        {
            get
            {
                return (Flags & 256) > 0;
            }
        }

        /// <summary>
        /// Была ли изменена Расчетная группа для параметров Modbus.
        /// </summary>
        public bool AccountingGroupChanged
        {
            get
            {
                return (Flags & 512) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Сетевые порты для устройств TCP.
        /// </summary>
        public bool TCPPortsChanged
        {
            get
            {
                // Bit 10. No property reads bit 11 (2048).
                return (Flags & 1024) > 0;
            }
        }

        /// <summary>
        /// Был ли изменен Способ обработки событий.
        /// </summary>
        public bool EventReadingOptionChanged
        {
            get
            {
                // Bit 12. Bits 13 and 14 have no property.
                return (Flags & 4096) > 0;
            }
        }
        
        /// <summary>
        /// Был ли изменен Канал связи с прибором учета.
        /// </summary>
        public bool CommunicationChannelChanged
        {
            get
            {
                // Bit 15.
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
        /// Был ли изменен Параметры протокола DLMS-UA.
        /// </summary>
        public bool DLMSParametersChanged
        {
            get
            {
                // Bit 19.
                return (Flags & 524288) > 0;
            }
        }

        /// <summary>
        /// Были ли изменены Параметры групп контроля активной мощности и интервалов опроса.
        /// </summary>
        public bool CAandIOAChanged
        {
            get
            {
                // Bit 20, the same value as 1048576.
                return (Flags & 1_048_576) > 0;
            }
        }

        /// <summary>
        /// Было ли изменено состояние "использование заводских паролей" для IEC1107 устройств.
        /// </summary>
        public bool DefaultMWDIPasswordsChanged
        {
            get
            {
                // Bit 27. Bits 21 to 26 and bits 28 to 31 have no property here.
                return (Flags & 134217728) > 0;
            }
        }
    }
}
