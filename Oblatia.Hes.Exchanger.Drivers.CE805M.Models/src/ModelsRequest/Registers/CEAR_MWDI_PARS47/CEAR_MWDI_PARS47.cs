using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Helper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47
{
    /// <summary>
    /// Регистр чтения параметров настройки ПУ
    /// </summary>
    public class CEAR_MWDI_PARS47_GR : RegisterAbstract
    {
        /// <summary>
        /// The read request for register 27 returns an empty Memory rather than any bytes.
        /// </summary>
        public CEAR_MWDI_PARS47_GR()
        {
            RegisterId = 27;
        }

        /// <summary>
        /// Получить запрос в виде байтов
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {
            return default;
        }
    }

    /// <summary>
    /// Регистр записи параметров настройки ПУ
    /// </summary>
    public class
        CEAR_MWDI_PARS47_GR_CONTROL : RegisterAbstract
    {
        /// <summary>
        /// Register 27 write body holding one meter's settings. Field order in ToBytes is the wire
        /// layout, so it must not be reordered.
        /// </summary>
        public CEAR_MWDI_PARS47_GR_CONTROL(

            string serial,
            MeterType type,
            string version,
            string address, 
            byte channelNumber,
            ushort abonentNumber,
            MeterStatus state,
            EventInitiativeBottomFlags eventBottomInit,
            ThresholdGroup thresholds,
            byte accountingGroup,
            byte tariffGroup,
            ushort portTCP
            )
        {
            RegisterId = 27;
            Serial = serial;
            MeterType = type;
            Version = version;
            Address = address;
            ChannelNumber = channelNumber;
            AbonentNumber = abonentNumber;
            State = state;
            EventBottomInit = eventBottomInit;
            AccountingGroup = accountingGroup;
            TariffGroup = tariffGroup;
            PortTCP = portTCP;
            ThresholdGroup = thresholds;
        }
        
        /// <summary>
        /// Заводской номер, не более 16 символов в кодировке ASCII.
        /// Не ASCII-символы (ч.н.ASCII < 0x20 или ч.н.ASCII > 0x7F) недопустимы.
        /// Запрещены (недопустимы) начальные нулевые символы.
        /// </summary>
        public string Serial { get; set; }
        
        /// <summary>
        /// Тип счетчика, узла, модема.
        /// 0 Нет
        /// 1 «СЕ102»
        /// 2 «C102»
        /// 3 «C102М»
        /// 4 «СС103»
        /// 5 «СЕ102М»
        /// 6 «СЕ101-R5»
        /// 7 «СЕ101-R6»
        /// 8 «CC101»
        /// 9 «СС301»
        /// 10 «СЕ301»
        /// 11 «СС603»
        /// 12 «СС804»
        /// 13 «СЕ308»
        /// 14 «СЕ208»
        /// 15 «C206»
        /// 16 «СЕ102М»
        /// 17 «СЕ102М»
        /// 18 «СС603М»
        /// 19 «СЕ102М»
        /// 20 «СЕ602М»
        /// 21 «СЕ602»
        /// 22 «СЕ101-R31»
        /// 23 «СЕ101-R32»
        /// 24 «СЕ102М»
        /// 25 «СЕ102М»
        /// 26 «СЕ103»
        /// 27 «СС103»
        /// 28 «СЕ102»
        /// 29 «СЕ102М»
        /// 30 «СЕ102М»
        /// 31 «CC103»
        ///32 «СЕ103»
        ///33 «СЕ304»
        ///34 «С206»
        ///35 «СЕ101-R5»
        ///36 «СЕ101-R6»
        ///37 «СЕ303»
        ///38 «СЕ101-R5»
        ///39 «СЕ101-R6»
        ///40 «СЕ602R4»
        ///41 «СЕ602S2-R4»
        ///42 «СЕ602S2-R4»
        ///43 «СС411»
        ///44 «СЕ102М»
        ///45 «СЕ103М»
        ///46 «СЕ103М»
        ///47 «СЕ103М»
        ///48 «СЕ103М»
        ///49 «СЕ303»
        ///50 «СЕ303»
        ///51 «СЕ303»
        ///52 «СЕ304»
        ///53 «СЕ801»
        ///54 «НЕВА101-R5»
        ///55 «НЕВА101-R6»
        ///56 «НЕВА103»
        ///61 «МАК200»
        ///62 «СЕ102КР»
        ///63 «МАК103»
        ///64 «МАК103»
        ///65 «СЕ200»
        ///75 «СЕ200»
        ///76 «СЕ200»
        ///117 «СЕ310»
        ///118 «СЕ702»
        ///119 «СЕ802»
        ///120 «СЕ803»
        ///121 «СЕ502»
        ///122 «СЕ203»
        ///123 «СЕ303»
        ///124 «СС501М»
        ///124 «СС501М-G»
        ///124 «СС501М-P»
        ///125 «CC101M»
        ///126 «СЕ321»
        ///127 «М6успд»
        ///128 «УСПД-RTU01»
        ///129 «УСПД-IEC01»
        /// </summary>
        public MeterType MeterType { get; set; }
        
        /// <summary>
        /// Версия счетчика, узла, модема. Представляет собой 16-битное целое беззнаковое значение типа WORD.
        /// Например, версия 2.45 будет передана в виде целого значения 245 (0x00F5).
        /// </summary>
        public string Version { get; set; }
        
        /// <summary>
        /// Адрес ПУ в последовательном интерфейсе, не более 20 символов в кодировке ASCII.
        /// Не ASCII-символы (ч.н.ASCII < 0x20 или ч.н.ASCII > 0x7F) недопустимы.
        /// Запрещены (недопустимы) начальные нулевые символы.
        /// При этом завершающие нулевые символы сохраняются.
        /// Например, строка «1» будет передана в виде массива символов 0x31 0x00 0x00 0x00 0x00 0x00, строка  «001» будет передана в виде массива
        /// символов 0x30 0x30 0x31 0x00 0x00 0x00, буквы — в виде кода ASCII.
        /// </summary>   
        public string Address { get; set; }
        
        /// <summary>
        /// Номер канала связи, в котором расположен этот ПУ, для ПУ, подключенных к Цифровому порту ПУ или имеющих адрес ПУ в ЛС или ЛВС.
        /// </summary>         
        public byte ChannelNumber { get; set; }
        
        /// <summary>
        /// Номер абонента, который идентифицирует ПУ при адресации по ЛВС по модели источник-получатель с расширенным диапазоном адресации.
        /// </summary>       
        public ushort AbonentNumber { get; set; }
        
        /// <summary>
        /// Состояние счетчика. 
        /// 0x00 – Подтвержден
        /// 0x01 – Добавлен
        /// 0xFF – Заблокирован
        /// </summary>
        public MeterStatus State { get; set; }
        
        /// <summary>
        /// Факт нижнего порогового события может быть запрошен унифицированными механизмами выполнения команд ГР с использованием расширенного набора регистров событий УСПД.
        /// </summary>
        public EventInitiativeBottomFlags EventBottomInit { get; set; }
        
        /// <summary>
        /// Номер группы учета (0–127)
        /// </summary>          
        public byte AccountingGroup { get; set; }
        
        /// <summary>
        /// Номер тарифной группы (0–127). Группы контроля порогов мощности (0–127)
        /// </summary>  
        public byte TariffGroup { get; set; }
        
        /// <summary>
        /// Номер базового порта TCP/IP счетчика (0–65535)
        /// </summary>               
        public ushort PortTCP { get; set; }
        
        /// <summary>
        /// Группы контроля порога мощности (0–7)
        /// </summary> 
        public ThresholdGroup ThresholdGroup { get; set; }

        /// <summary>
        /// Получить байты тела
        /// </summary>
        /// <returns></returns>
        public override Memory<byte> ToBytes()
        {

            // Layout: serial (16), type (1), version (2), address (20), channel (1), subscriber
            // number (2), state (1), event flags with the threshold group (1), accounting group
            // (1), tariff group (1), TCP port (2).
            var result = new List<byte>();
            
            result.AddRange(HelpFunctions.GetSTRxBytes(Serial,16));
            result.Add((byte)MeterType);
            // BitConverter follows host byte order. On little-endian hosts, version "2.45" becomes
            // 245 and is sent as 0xF5 0x00.
            result.AddRange(BitConverter.GetBytes(GetVersionBytes(Version)));
            result.AddRange(HelpFunctions.GetSTRxBytes(Address,20));
            result.Add(ChannelNumber);
            result.AddRange(BitConverter.GetBytes(AbonentNumber));
            result.Add((byte)State);
            // The bottom event flags and the threshold group share a single byte. Their bit ranges
            // must not overlap, or the OR merges them.
            result.Add((byte)((byte)EventBottomInit | (byte)ThresholdGroup));
            result.Add(AccountingGroup);
            result.Add(TariffGroup);
            result.AddRange(BitConverter.GetBytes(PortTCP));
           
            return result.ToArray();
        }
        
        public static CEAR_MWDI_PARS47_GR_Builder Builder() => new();
        
        /// <summary>
        /// Converts "major.minor" to major*100+minor. For example, "2.45" gives 245 and "3" gives
        /// 300. Null or empty input gives 0.
        /// </summary>
        public static ushort GetVersionBytes(string version)
        {
            ushort versionBytes = 0;
            const int protocolVersionCorrelation = 100;

            if (String.IsNullOrEmpty(version))
                return versionBytes;
            
            int dotIndex = version.IndexOf('.');

            ushort major = 0, minor = 0;
        
            if (dotIndex > -1)
            {
                string majorPart = version.Substring(0, dotIndex);
                // The minor part is added without scaling, so "2.5" gives 205 rather than 250.
                // Non-numeric parts throw from Convert.
                minor = Convert.ToUInt16(version.Substring(dotIndex + 1, version.Length - majorPart.Length - 1));
                major = Convert.ToUInt16(majorPart);
            }
            else
            {
                major = Convert.ToUInt16(version);
            }

            Func<int, int> shift = value => value * protocolVersionCorrelation;
            Action<int> checkValid = (value) =>
            {
                // The sum is computed in int so that overflow past 65535 can be detected. For
                // example, "700.0" gives 70000 and throws.
                if (value > UInt16.MaxValue)
                {
                    throw new InvalidVersionException("Значение версии превышает максимальный предел uint");
                }
            };

            var resultVersion = shift(major) + minor;
            checkValid(resultVersion);

            
            versionBytes = (ushort)(resultVersion);

            return versionBytes;
        }
    }

    /// <summary>
    /// Fluent builder for the register 27 write. It starts with an empty serial and address,
    /// accounting and tariff groups of 1, threshold group 2, and Confirmed state.
    /// </summary>
    public class CEAR_MWDI_PARS47_GR_Builder
    {
        private CEAR_MWDI_PARS47_GR_CONTROL _cmd;

        public CEAR_MWDI_PARS47_GR_Builder()
        {
            _cmd = new CEAR_MWDI_PARS47_GR_CONTROL("", 
                                                   MeterType.None, 
                                                   "",
                                                   "",
                                                   0,
                                                   0, 
                                                   MeterStatus.Confirmed,
                                                   EventInitiativeBottomFlags.None,
                                                   ThresholdGroup.ThresholdGroup2,
                                                   1,
                                                   1,
                                                   0);
        }

        public CEAR_MWDI_PARS47_GR_Builder SetSerialNumber(string serial)
        {
            // The serial is trimmed before storage. A null serial throws here.
            _cmd.Serial = serial.Trim();
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetMeterType(MeterType type)
        {
            _cmd.MeterType = type;
            return this;
        }
        
        public CEAR_MWDI_PARS47_GR_Builder SetChannelNumber(byte channel)
        {
            _cmd.ChannelNumber = channel;
            return this;
        }


        public CEAR_MWDI_PARS47_GR_Builder SetAddresss(string address)
        {
            _cmd.Address = address;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetVersion(string version)
        {
            _cmd.Version = version;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetAbonentNumber(ushort abonentNumber)
        {
            _cmd.AbonentNumber = abonentNumber;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetMeterState(MeterStatus state)
        {
            _cmd.State = state;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetPortTCP(ushort port)
        {
            _cmd.PortTCP = port;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetTarrifGroup(byte tariff)
        {
            _cmd.TariffGroup = tariff;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetAccountingGroup(byte accountGroup)
        {
            _cmd.AccountingGroup = accountGroup;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetThresholdGroup(ThresholdGroup threshold)
        {
            _cmd.ThresholdGroup = threshold;
            return this;
        }

        public CEAR_MWDI_PARS47_GR_Builder SetBelowInitiativeEvent(EventInitiativeBottomFlags @event)
        {
            _cmd.EventBottomInit = @event;
            return this;
        }
        
        /// <summary>
        /// Build and the implicit conversion hand out the same instance, so later setter calls
        /// still change an already built command.
        /// </summary>
        public CEAR_MWDI_PARS47_GR_CONTROL Build() => _cmd;

        public static implicit operator CEAR_MWDI_PARS47_GR_CONTROL(CEAR_MWDI_PARS47_GR_Builder builder)
            => builder._cmd;
    }
}
