/*
 * Turns parsed SMPM uplink packets into the exchanger's measurement, event and tariff-schedule
 * models. The public *PacketProc methods switch on the runtime packet type. They find the target
 * MeasurementDescriptor in a caller-supplied list by PhysType and the TAG_CAT_TARIFF tag, then
 * write timestamped (value, status) pairs into a dictionary the caller owns and passes to every
 * call. EventPacketProc appends Event objects instead, and each of these methods returns the
 * packet's GetPacketSize(). Answer packets go through SmpmUl8bNotUnbAnswerProc, where listed error
 * codes raise exceptions, and unexpected packet types raise UnsupportedDataException. After all
 * packets are processed, GetMeasValues flattens the dictionary into TimestampSequence lists, and
 * the other methods read single settings or build special-day, day, week and season profiles.
 */
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.PowerSupplyParams;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using System.Data;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common
{
    public class SmpmConverter
    {
        /// <summary>
        /// Number of event slots read from each short-journal packet; SmpmUl16bShortJournalBaseProc
        /// indexes SmpmEvents from 0 up to this value minus one.
        /// </summary>
        private const int SmpmEventsCount = 4;
        /// <summary>
        /// The packets carry energies in kWh; measurements are handed on in Wh, the base unit that
        /// the pages' MetricPrefix scales (as the DLMS drivers hand them).
        /// </summary>
        private const int WhInKWh = 1000;
        /// <summary>
        /// The phase meter is consulted only when power-supply parameter packets are converted;
        /// every other conversion in this class works from the packet fields alone.
        /// </summary>
        public SmpmConverter(IPhaseMeter phaseMeter)
        {
            _phaseMeter = phaseMeter;
        }
        private IPhaseMeter _phaseMeter { get; set; }

        /// <summary>
        /// Flattens the nested map built by the *PacketProc methods into one (descriptor, sequence)
        /// pair per descriptor, turning each (value, status) tuple into a Measurement stamped with
        /// its dictionary key. An empty input yields an empty list, and a descriptor with no
        /// timestamps still yields a pair with an empty sequence. Order follows the dictionaries'
        /// enumeration.
        /// </summary>
        public List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>> GetMeasValues(Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas)
        {
            var outDict = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();

            foreach ((MeasurementDescriptor key, Dictionary<DateTimeOffset, (double, MeasurementStatus)> ts) in meas)
            {
                var res = ts.Select((s) => new TimestampData<Measurement>(s.Key, new Measurement(s.Value.Item1, s.Value.Item2)));
                var measSequence = new TimestampSequence<Measurement>();

                foreach (var pair in res)
                {
                    measSequence.Add(pair);
                }

                var p = new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(key, measSequence);
                outDict.Add(p);
            }

            return outDict;
        }

        #region Проц.пакетов

        #region Проц.пакетов интегралов

        /// <summary>
        /// Обрабатывает пакет SmpmUl16bEnergyBase
        /// </summary>
        /// <param name="packet"></param>
        private Dictionary<DateTimeOffset, (double, MeasurementStatus)> SmpmUl16bEnergyBaseProc(SmpmUl16bEnergyBase packet, DateTime date)
        {
            // Converts one integral energy packet into a single-entry map. Only Energy0 and Valid0
            // are read. The timestamp moves from the read date to the boundary that closes the
            // period: daily packets go to the following midnight, monthly packets to the first day
            // of the next month, and any other packet type keeps the date as passed, time of day
            // included.
            var outDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();

            //выцепляем значение энергии
            double meterEnergyValue = packet.Energy0;
            // Status comes from the first validity flag only, mapped by GetMeasState so that true
            // gives Sustenance and false gives Ok.
            MeasurementStatus measStatus = GetMeasState(packet.Valid0);

            switch (packet)
            {
                case SmpmUl16bDailyEnergy:
                    // Time of day is dropped first, so a read on day D at 14:30 is stamped at
                    // 00:00 of day D+1.
                    date = (new DateTime(date.Year, date.Month, date.Day)).AddDays(1);
                    break;
                case SmpmUl16bMonthlyEnergy:
                    // Any day of month M is stamped at 00:00 on day 1 of month M+1; for December,
                    // AddMonths rolls over into January of the next year.
                    date = (new DateTime(date.Year, date.Month, 1)).AddMonths(1);
                    break;
            }
            // kWh become Wh, rounded to 3 decimals: Energy0 = 12.3456 gives 12345.6. Assigning by
            // key leaves exactly one entry in the map.
            outDict[date] = (Math.Round(meterEnergyValue * WhInKWh, 3), measStatus);

            return outDict;
        }

        /// <summary>
        /// Handles one packet of an integral (daily or monthly energy) read. The energy value is
        /// merged into meas under the descriptor chosen by energy type and tariff number. A NotUnb
        /// answer is only checked for error codes, and any other packet type raises
        /// UnsupportedDataException.
        /// </summary>
        public int IntegralPacketProc(Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas,
                                      ISmpmPacket<SmpmPacketsUlId> packet, DateTime date,
                                      IEnumerable<MeasurementDescriptor> integralDescriptors)
        {
            switch (packet)
            {
                case SmpmUl16bDailyEnergy or SmpmUl16bMonthlyEnergy:
                    var energyBasePacket = packet as SmpmUl16bEnergyBase;
                    if (energyBasePacket != null)
                    {
                        // Throws UnsupportedDataException when no integral descriptor matches this
                        // packet's energy type and tariff number.
                        var энергия = GetEnergyBaseDescriptor(energyBasePacket, integralDescriptors);
                        var pDataList = SmpmUl16bEnergyBaseProc(energyBasePacket, date);
                        // When the descriptor already has readings from earlier packets, entries
                        // are appended with Add. Add throws ArgumentException if a timestamp is
                        // already present, so a second packet for the same period and descriptor
                        // is not merged silently.
                        if (meas.ContainsKey(энергия))
                        {
                            foreach (var pData in pDataList)
                            {
                                meas[энергия].Add(pData.Key, pData.Value);
                            }
                        }
                        else
                        {
                            // First packet for this descriptor: the freshly built map is stored as
                            // is, and later packets append into it.
                            meas[энергия] = pDataList;
                        }
                    }
                    break;

                case SmpmUl8bNotUnbAnswer:
                    SmpmUl8bNotUnbAnswerProc((SmpmUl8bNotUnbAnswer)packet); break;
                default:
                    throw new UnsupportedDataException("Пришел пакет, который не запрашивался", true);
            }

            return packet.GetPacketSize();
        }

        #endregion

        #region Проц.миновенных пакетов

        /// <summary>
        /// Handles one packet of a current (instant) energy read. The four current-energy packet
        /// types expand into one reading per tariff flagged in the packet. NotUnb answers are
        /// checked for error codes, Unb answers are accepted without inspection, and anything else
        /// raises UnsupportedDataException.
        /// </summary>
        public int InstantPacketProc(Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas,
                                     ISmpmPacket<SmpmPacketsUlId> packet, DateTime dt,
                                     List<MeasurementDescriptor> instantDescriptors)
        {
            switch (packet)
            {
                // All four current-energy types are handled as SmpmUl16bCurrentEnergyBase; which
                // one arrived matters only for the physical type looked up from the packet id.
                case SmpmUl16bCurrentEnergyAPlus or SmpmUl16bCurrentEnergyAMinus or SmpmUl16bCurrentEnergyRPlus or SmpmUl16bCurrentEnergyRMinus:

                    // Resolves T0 plus one descriptor per set tariff flag for the packet's
                    // physical type. A missing descriptor raises UnsupportedDataException with the
                    // flag false, unlike the integral path.
                    var descriptors = GetCurrentEnergyBaseDescriptor(packet, instantDescriptors);

                    // The returned bool is not read further; the method writes straight into meas.
                    var currentEnergyBase = SmpmUl16bCurrentEnergyBaseProc((SmpmUl16bCurrentEnergyBase)packet, dt, descriptors, meas);
                    break;

                case SmpmUl8bNotUnbAnswer:
                    SmpmUl8bNotUnbAnswerProc((SmpmUl8bNotUnbAnswer)packet); break;
                case SmpmUl8bUnbAnswer:
                    SmpmUl8bUnbAnswerProc((SmpmUl8bUnbAnswer)packet);
                    break;
                default:
                    throw new UnsupportedDataException("Пришел пакет, который мы не запрашивали", true);
            }

            return packet.GetPacketSize();
        }

        /// <summary>
        /// проходимся по дескрипторам и заполняем его полученными данными
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="date"></param>
        /// <param name="meas"></param>
        /// <exception cref="UnsupportedDataException"></exception>
        private bool SmpmUl16bCurrentEnergyBaseProc(SmpmUl16bCurrentEnergyBase packet,
                                     DateTime date, List<MeasurementDescriptor> descriptors,
                                     Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas)
        {
            // Writes one reading per resolved descriptor, all sharing the status derived from
            // ErrState and the caller's timestamp. Each descriptor's entry in meas is replaced
            // rather than merged, so a later packet for the same descriptor overwrites an earlier
            // one.
            var measState = GetMeasState(packet.ErrState);

            foreach (var дескриптор in descriptors)
            {
                var outDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();
                double meterEnergyValue;
                // The value field is chosen by the descriptor's TAG_CAT_TARIFF tag; a tariff
                // outside T0–T4 raises UnsupportedDataException before anything is written for
                // that descriptor.
                switch (дескриптор.Tags["TAG_CAT_TARIFF"])
                {
                    case "T0":
                        meterEnergyValue = packet.EneSumm;
                        break;
                    case "T1":
                        meterEnergyValue = packet.EneField1;
                        break;
                    case "T2":
                        meterEnergyValue = packet.EneField2;
                        break;
                    case "T3":
                        meterEnergyValue = packet.EneField1;
                        break;
                    case "T4":
                        meterEnergyValue = packet.EneField2;
                        break;
                    default:
                        throw new UnsupportedDataException("Пришел тариф, в дескрипторе, который не поддерживается", true);
                }

                // Same kWh-to-Wh scaling and 3-decimal rounding as the integral path, so EneSumm =
                // 1.5 is stored as 1500.
                outDict[date] = (Math.Round(meterEnergyValue * WhInKWh, 3), measState);
                meas[дескриптор] = outDict;
            }

            return true;
        }

        #endregion

        #region Проц.интервальных пакетов

        /// <summary>
        /// Handles one packet of an hourly profile read. Each SmpmUl16bHourProfiles packet carries
        /// eight consecutive hourly values, which are merged into the interval descriptor's map.
        /// NotUnb answers are checked for error codes, and any other packet type raises
        /// UnsupportedDataException.
        /// </summary>
        public int IntervalPacketProc(Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas,
                                      ISmpmPacket<SmpmPacketsUlId> packet, DateTime date,
                                      List<MeasurementDescriptor> intervalDescriptors)
        {
            switch (packet)
            {
                case SmpmUl16bHourProfiles:
                    // Every hour profile lands on the first descriptor whose PhysType is PHT_WAI,
                    // whatever the packet holds.
                    var intervalDescriptor = GetIntervalDescriptors((SmpmUl16bHourProfiles)packet, intervalDescriptors);
                    var pDataList = SmpmUl16bHourProfilesProc((SmpmUl16bHourProfiles)packet, date);

                    // Successive packets cover different eight-hour blocks and are appended. Add
                    // throws ArgumentException if any of a block's timestamps is already in the
                    // map, for example when the same block arrives twice.
                    if (meas.ContainsKey(intervalDescriptor))
                    {
                        foreach (var pData in pDataList)
                        {
                            meas[intervalDescriptor].Add(pData.Key, pData.Value);
                        }
                    }
                    else
                    {
                        meas[intervalDescriptor] = pDataList;
                    }
                    break;
                case SmpmUl8bNotUnbAnswer:
                    SmpmUl8bNotUnbAnswerProc((SmpmUl8bNotUnbAnswer)packet);
                    break;
                default:
                    throw new UnsupportedDataException("Пришел пакет, который мы не запрашивали", true);
            }

            return packet.GetPacketSize();
        }

        /// <summary>
        /// Обработка пакета SmpmUl16bHourProfiles
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="date"></param>
        private Dictionary<DateTimeOffset, (double, MeasurementStatus)> SmpmUl16bHourProfilesProc(SmpmUl16bHourProfiles packet, DateTime date)
        {
            // Expands one packet into eight hourly entries. EhIdx selects the block of eight hours
            // within the day, and each value is stamped at the end of its hour. For example, EhIdx
            // = 2 puts Val0 at 17:00 and Val7 at hour 24, which is 00:00 of the next day.
            var outDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();
            //число измерений в пакете может быть меньше или равно 8
            for (int i = 0; i < 8; i++)
            {
                double meterEnergyValue = 0;
                // Every index from 0 to 7 is covered by the switch below, so these defaults are
                // always overwritten.
                MeasurementStatus measStatus = 0;
                switch (i)
                {
                    case 0:
                        meterEnergyValue = packet.Val0;
                        measStatus = GetMeasState(packet.Valid0);
                        break;
                    case 1:
                        meterEnergyValue = packet.Val1;
                        measStatus = GetMeasState(packet.Valid1);
                        break;
                    case 2:
                        meterEnergyValue = packet.Val2;
                        measStatus = GetMeasState(packet.Valid2);
                        break;
                    case 3:
                        meterEnergyValue = packet.Val3;
                        measStatus = GetMeasState(packet.Valid3);
                        break;
                    case 4:
                        meterEnergyValue = packet.Val4;
                        measStatus = GetMeasState(packet.Valid4);
                        break;
                    case 5:
                        meterEnergyValue = packet.Val5;
                        measStatus = GetMeasState(packet.Valid5);
                        break;
                    case 6:
                        meterEnergyValue = packet.Val6;
                        measStatus = GetMeasState(packet.Valid6);
                        break;
                    case 7:
                        meterEnergyValue = packet.Val7;
                        measStatus = GetMeasState(packet.Valid7);
                        break;
                }

                //расчитываем час по индексу
                int meterHour = (packet.EhIdx * 8) + i + 1;
                // date is reassigned on each pass, but .Date strips the hours added on the pass
                // before, so each timestamp counts from midnight of the original day instead of
                // accumulating.
                date = date.Date.AddHours(meterHour);

                // Same scaling as the energy packets: a value of 0.25 kWh is stored as 250 Wh.
                outDict[date] = (Math.Round(meterEnergyValue * WhInKWh, 3), measStatus);
            }

            return outDict;
        }

        #endregion

        #region Обработка стандартных ответов

        /// <summary>
        /// Checks the error code of a non-UNB answer. Code 0, and any code not listed below, passes
        /// through and the packet size is returned. The three listed codes raise a plain Exception,
        /// not UnsupportedDataException, with the code in the message.
        /// </summary>
        public int SmpmUl8bNotUnbAnswerProc(SmpmUl8bNotUnbAnswer packet)
        {
            switch (packet.ErrCode)
            {
                //Успешно
                case 0: break;
                //Общая ошибка
                case Smpm8bUlNotUNBAnswerErrCode.ERR_COM_UL_NOT_UNB_GENERAL:
                    throw new Exception($"Общая ошибка {packet.ErrCode}");
                //Буфер ответа переполнен
                case Smpm8bUlNotUNBAnswerErrCode.ERR_COM_UL_NOT_UNB_BUF_OVERFLOW:
                    throw new Exception($"Буфер ответа достиг максимума {packet.ErrCode}");
                //Неизвестный идентификатор запроса
                case Smpm8bUlNotUNBAnswerErrCode.ERR_COM_UL_NOT_UNB_UNKNOWN_CMD:
                    throw new Exception($"Такого кода нет {packet.ErrCode}");
            }

            return packet.GetPacketSize();
        }

        /// <summary>
        /// An Unb answer has no field that is checked here; only its size is reported.
        /// </summary>
        private int SmpmUl8bUnbAnswerProc(SmpmUl8bUnbAnswer packet)
        {
            return packet.GetPacketSize();
        }

        #endregion

        #region Проц.констант

        /// <summary>
        /// For steps that expect only an acknowledgement. Unb and NotUnb answers are accepted, the
        /// latter still subject to the error-code check, and every other packet raises
        /// UnsupportedDataException.
        /// </summary>
        public int CommonProc(ISmpmPacket<SmpmPacketsUlId> packet)
        {
            switch (packet)
            {
                case SmpmUl8bUnbAnswer:
                    var SmpmUl8bUnbAnswerPacket = packet as SmpmUl8bUnbAnswer;
                    if (SmpmUl8bUnbAnswerPacket != null)
                    {
                        SmpmUl8bUnbAnswerProc(SmpmUl8bUnbAnswerPacket);
                    }
                    break;
                case SmpmUl8bNotUnbAnswer:
                    var answerPacket = packet as SmpmUl8bNotUnbAnswer;
                    if (answerPacket != null)
                    {
                        SmpmUl8bNotUnbAnswerProc(answerPacket);
                    }
                    break;

                default:
                    throw new UnsupportedDataException("Пришел пакет, который мы не запрашивали", true);
            }
            return packet.GetPacketSize();
        }

        /// <summary>
        /// Обработка текущих часов прибора
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public DateTimeOffset CurrentDeviceClockPacketProc(SmpmUl16bMeterState packet)
        {
            // CurrRTC counts seconds from midnight of the epoch built here, so CurrRTC = 90061
            // gives one day, 1 hour, 1 minute and 1 second past it. The attached offset is the
            // local zone's base offset, which does not include daylight saving.
            var comparisonTime = new DateTime(2012, 01, 01);

            return new DateTimeOffset(comparisonTime.AddSeconds(packet.CurrRTC), TimeZoneInfo.Local.BaseUtcOffset);
        }
        #endregion

        #endregion

        #region Переводим смпм состояния в дто

        private MeasurementStatus GetMeasState(bool state)
        {
            // Maps the packet's flag to a status: true gives Sustenance and false gives Ok, so the
            // Undefined initial value is always overwritten.
            var measState = MeasurementStatus.Undefined;
            if (state)
            {
                measState = MeasurementStatus.Sustenance;
            }
            else
            {
                measState = MeasurementStatus.Ok;
            }

            return measState;
        }

        #endregion

        #region Получение дескриптора

        /// <summary>
        /// Получить дескриптор из пакета девайса на основе типа физ. величины и тарифа
        /// </summary>
        /// <exception cref="UnsupportedDataException"></exception>
        private MeasurementDescriptor GetEnergyBaseDescriptor(SmpmUl16bEnergyBase packet, IEnumerable<MeasurementDescriptor> integralDescriptors)
        {
            // Picks the first descriptor whose PhysType and TAG_CAT_TARIFF tag match the packet's
            // energy type and tariff number. An unknown energy type, or a tariff number above 8,
            // maps to an empty string that matches only a descriptor holding an empty value. Any
            // exception in the lookup, including First on an empty result, becomes
            // UnsupportedDataException.
            MeasurementDescriptor ret;
            try
            {
                ret = integralDescriptors.Where(x => x.PhysType == GetIntegralPhysType(packet.EneType)
                                                   && x.Tags["TAG_CAT_TARIFF"] == GetIntegralTariff(packet.TarNum))
                                         .First();
            }
            catch (Exception)
            {
                throw new UnsupportedDataException("Не удалось получить нужные дескрипторы по типу физ. величины и тарифу", true);
            }

            return ret;
        }

        /// <summary>
        /// Получить дескриптор из пакета девайса на основе типа физ. величины и тарифа
        /// </summary>
        /// <exception cref="UnsupportedDataException"></exception>
        private List<MeasurementDescriptor> GetCurrentEnergyBaseDescriptor(ISmpmPacket<SmpmPacketsUlId> packet,
                                                                           List<MeasurementDescriptor> instantDescriptors)
        {
            // Builds the descriptor list for a current-energy packet by taking, for each tariff
            // name from GetInstantTariffs, the first descriptor with the packet's physical type
            // and that tariff. For example, TarField [true, false, true] asks for T0, T1 and T3. A
            // failed cast or a missing descriptor surfaces as UnsupportedDataException.
            var outDescriptors = new List<MeasurementDescriptor>();
            try
            {
                string physType = GetInstantPhysType(packet.GetSmpmPacketId());
                var tariffs = GetInstantTariffs(((SmpmUl16bCurrentEnergyBase)packet).TarField);

                foreach (string tar in tariffs)
                {
                    var descriptor = instantDescriptors.Where(x => x.PhysType == physType
                                                              && x.Tags["TAG_CAT_TARIFF"] == tar)
                                                      .First();
                    outDescriptors.Add(descriptor);
                }
            }
            catch (Exception)
            {
                throw new UnsupportedDataException("Не удалось получить нужные дескрипторы по типу физ. величины и тарифу", false);
            }

            return outDescriptors;
        }

        /// <summary>
        /// Получить дескриптор из пакета девайса на основе типа физ. величины и тарифа
        /// </summary>
        /// <exception cref="UnsupportedDataException"></exception>
        private MeasurementDescriptor GetIntervalDescriptors(SmpmUl16bHourProfiles packet,
                                                             List<MeasurementDescriptor> intervalDescriptors)
        {
            // The packet is not consulted: the first descriptor with PhysType PHT_WAI is taken,
            // and First throws when the list has none.
            var descriptor = intervalDescriptors.Where(x => x.PhysType == "PHT_WAI").First();

            if (descriptor == null)
            {
                throw new UnsupportedDataException("Не удалось получить интервальный дескриптор при формирвоании ответа", true);
            }

            return descriptor;
        }

        /// <summary>
        /// По SmpmEneType получить physType
        /// </summary>
        private string GetIntegralPhysType(SmpmEneType eneType)
        {
            // The four energy directions map to the same PhysType strings as in
            // GetInstantPhysType, so integral and current readings of one direction match
            // descriptors of the same physical type.
            return eneType switch
            {
                SmpmEneType.ENE_T_ACTIVE_IMPORT => "PHT_WAI",
                SmpmEneType.ENE_T_ACTIVE_EXPORT => "PHT_WAE",
                SmpmEneType.ENE_T_REACTIVE_IMPORT => "PHT_WRI",
                SmpmEneType.ENE_T_REACTIVE_EXPORT => "PHT_WRE",
                _ => string.Empty
            };
        }


        /// <summary>
        /// По номеру тарифа получить тариф
        /// </summary>
        private string GetIntegralTariff(byte tarNum)
        {
            // Tariff numbers 0–8 become T0–T8; any other number becomes an empty string, which
            // then fails the descriptor lookup unless a descriptor carries an empty tariff tag.
            return tarNum switch
            {
                0 => "T0",
                1 => "T1",
                2 => "T2",
                3 => "T3",
                4 => "T4",
                5 => "T5",
                6 => "T6",
                7 => "T7",
                8 => "T8",
                _ => string.Empty
            };
        }


        /// <summary>
        /// По SmpmPacketsUlId получить physType
        /// </summary>
        private string GetInstantPhysType(SmpmPacketsUlId cmdId)
        {
            // Current-energy packets are matched by packet id rather than by an energy-type field;
            // ids other than the four listed give an empty string.
            return cmdId switch
            {
                SmpmPacketsUlId.ENERGY_CURR_IMPORT_A_PLUS => "PHT_WAI",
                SmpmPacketsUlId.ENERGY_CURR_EXPORT_A_MINUS => "PHT_WAE",
                SmpmPacketsUlId.ENERGY_CURR_IMPORT_R_PLUS => "PHT_WRI",
                SmpmPacketsUlId.ENERGY_CURR_EXPORT_R_MINUS => "PHT_WRE",
                _ => string.Empty
            };
        }


        /// <summary>
        /// По тариф филд получить тарифы
        /// </summary>
        private List<string> GetInstantTariffs(bool[] tarField)
        {
            // T0 always comes first, so the total is requested even when no tariff flag is set;
            // each set flag at index i adds tariff T(i+1).
            var outTariffs = new List<string> { "T0" };
            for (int i = 0; i < tarField.Length; i++)
            {
                if (tarField[i])
                {
                    outTariffs.Add("T" + (i + 1).ToString());
                }
            }
            return outTariffs;
        }

        #endregion

        #region Обработка пакетов параметров

        /// <summary>
        /// Обработка пакетов параметров
        /// </summary>
        /// <param name="meas"></param>
        /// <param name="packet"></param>
        /// <param name="dt"></param>
        /// <param name="parametersDescriptors"></param>
        /// <returns></returns>
        public int ParametersPacketProc(Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas,
                                        ISmpmPacket<SmpmPacketsUlId> packet, DateTime dt,
                                        List<MeasurementDescriptor> parametersDescriptors)
        {
            // Handles one power-supply parameter packet. The single-phase CE100 variant is
            // repacked into a SmpmUl16bPowerSupplyParam with only I1, U1, CosF1 and Freq filled,
            // so both formats share one conversion path. NotUnb answers are checked, Unb answers
            // are accepted, and anything else raises UnsupportedDataException.
            switch (packet)
            {
                case SmpmUl16bPowerSupplyParam:
                    SmpmUl16bPowerSupplyParamProc((SmpmUl16bPowerSupplyParam)packet, parametersDescriptors, dt, meas); break;
                case SmpmUl16bCE100PowerSupplyParams1Phase ce100:
                    SmpmUl16bPowerSupplyParamProc(new SmpmUl16bPowerSupplyParam { I1 = ce100.I, U1 = ce100.U, CosF1 = ce100.CosF, Freq = ce100.Freq }, parametersDescriptors, dt, meas); break;
                case SmpmUl8bNotUnbAnswer:
                    SmpmUl8bNotUnbAnswerProc((SmpmUl8bNotUnbAnswer)packet); break;
                case SmpmUl8bUnbAnswer:
                    SmpmUl8bUnbAnswerProc((SmpmUl8bUnbAnswer)packet); break;
                default:
                    throw new UnsupportedDataException("Пришел пакет, который мы не запрашивали", true);
            }

            return packet.GetPacketSize();
        }


        /// <summary>
        /// Writes one reading per parameter descriptor, each value computed by the phase meter from
        /// that descriptor and the packet. A NaN result is kept but flagged Sustenance. Unlike
        /// energies, values are not rescaled, only rounded to 3 decimals, and the descriptor's
        /// entry in meas is replaced, not merged.
        /// </summary>
        private void SmpmUl16bPowerSupplyParamProc(SmpmUl16bPowerSupplyParam packet,
                                                   List<MeasurementDescriptor> parametersDescriptors,
                                                   DateTime date,
                                                   Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas)
        {
            //проходимся по дескрипторам и заполняем его полученными данными
            foreach (var d in parametersDescriptors)
            {
                var outDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();

                double meterEnergyValue = _phaseMeter.ParametersProc(d, packet);

                MeasurementStatus measStatus = Double.IsNaN(meterEnergyValue) ? MeasurementStatus.Sustenance : MeasurementStatus.Ok;

                outDict[date] = (Math.Round(meterEnergyValue, 3), measStatus);
                meas[d] = outDict;
            }
        }


        #endregion

        #region Событийные пакеты

        /// <summary>
        /// Handles one packet of an event journal read by appending parsed events to the caller's
        /// list. NotUnb answers are checked, Unb answers are accepted, and other packet types raise
        /// UnsupportedDataException.
        /// </summary>
        public int EventPacketProc(List<Event> events,
                                    ISmpmPacket<SmpmPacketsUlId> packet,
                                    DateTime date)
        {
            switch (packet)
            {
                case SmpmUl16bShortJournalBase:
                    SmpmUl16bShortJournalBaseProc(events, packet, date);
                    break;
                case SmpmUl8bNotUnbAnswer:
                    SmpmUl8bNotUnbAnswerProc((SmpmUl8bNotUnbAnswer)packet);
                    break;
                case SmpmUl8bUnbAnswer:
                    SmpmUl8bUnbAnswerProc((SmpmUl8bUnbAnswer)packet);
                    break;
                default:
                    throw new UnsupportedDataException("Пришел пакет, который мы не запрашивали", true);
            }

            return packet.GetPacketSize();
        }

        /// <summary>
        /// Reads up to four event slots. The first slot with both TimeFix and EventId at zero ends
        /// the method with return, so later slots in that packet are not read. Each event gets a
        /// type symbol and a single parameter, keyed by the packet's code string, whose value is
        /// the event id in decimal.
        /// </summary>
        private void SmpmUl16bShortJournalBaseProc(List<Event> events,
                                                    ISmpmPacket<SmpmPacketsUlId> packet,
                                                    DateTime date)
        {
            //Внутри пакета содержится 4 события
            for (int i = 0; i < SmpmEventsCount; i++)
            {
                var outDict = new Dictionary<string, string>();
                var spPacket = (SmpmUl16bShortJournalBase)packet;

                var smpmEvent = spPacket.SmpmEvents[i];
                if (smpmEvent.TimeFix == 0 && smpmEvent.EventId == 0)
                {
                    return;
                }

                // The id mappings below throw UnsupportedDataException for packet ids other than
                // EPZ_GET06–EPZ_GET15 and EPZ_GET23. An empty first slot returns before that check
                // is reached.
                var datetime = GetEventFixDtParam(spPacket, smpmEvent);

                var evEented = "EP_SPODES_" + GetEventsParamEventCode(packet);

                outDict[evEented] = smpmEvent.EventId.ToString();

                var evt = new Event
                {
                    FixDt = datetime,
                    EventTypeSymbol = $"ET_SPODES_{GetEventsType(packet)}",
                    EventParameters = outDict
                };

                events.Add(evt);
            }
        }

        /// <summary>
        /// The packet holds a two-digit year and a date, and the event's TimeFix is added as
        /// seconds from that date's midnight. For example, Year = 24 becomes 2024, and TimeFix =
        /// 3600 gives 01:00 on that day.
        /// </summary>
        private DateTime GetEventFixDtParam(SmpmUl16bShortJournalBase packet, SmpmEvent smpmEvent)
        {
            DateTime time = new DateTime(packet.Year + 2000, packet.Mon, packet.Day);
            time = time.AddSeconds(smpmEvent.TimeFix);

            return time;
        }

        /// <summary>
        /// Возвращает тип события из смпм пакета
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private string GetEventsType(ISmpmPacket<SmpmPacketsUlId> packet)
        {
            // Maps each supported journal packet id to the suffix of the event type symbol; ids
            // without an entry raise UnsupportedDataException.
            return packet.GetSmpmPacketId() switch
            {
                SmpmPacketsUlId.EPZ_GET06 => "0.0.99.98.0.255",
                SmpmPacketsUlId.EPZ_GET07 => "0.0.99.98.1.255",
                SmpmPacketsUlId.EPZ_GET08 => "0.0.99.98.2.255",
                SmpmPacketsUlId.EPZ_GET09 => "0.0.99.98.3.255",
                SmpmPacketsUlId.EPZ_GET10 => "0.0.99.98.4.255",
                SmpmPacketsUlId.EPZ_GET11 => "0.0.99.98.5.255",
                SmpmPacketsUlId.EPZ_GET12 => "0.0.99.98.6.255",
                SmpmPacketsUlId.EPZ_GET13 => "0.0.99.98.7.255",
                SmpmPacketsUlId.EPZ_GET14 => "0.0.99.98.8.255",
                SmpmPacketsUlId.EPZ_GET15 => "0.0.99.98.9.255",
                SmpmPacketsUlId.EPZ_GET23 => "0.0.99.98.13.255",
                _ => throw new UnsupportedDataException("Пришел не подходящий сmdId пакета для событий", true)
            };
        }

        /// <summary>
        /// Возвращает код события для параметра из смпм пакета
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private string GetEventsParamEventCode(ISmpmPacket<SmpmPacketsUlId> packet)
        {
            // Gives the suffix of the parameter key that holds the event id. EPZ_GET06 to
            // EPZ_GET14 follow one numbering pattern, while EPZ_GET15 and EPZ_GET23 have codes of
            // their own.
            return packet.GetSmpmPacketId() switch
            {
                SmpmPacketsUlId.EPZ_GET06 => "0.0.96.11.0.255",
                SmpmPacketsUlId.EPZ_GET07 => "0.0.96.11.1.255",
                SmpmPacketsUlId.EPZ_GET08 => "0.0.96.11.2.255",
                SmpmPacketsUlId.EPZ_GET09 => "0.0.96.11.3.255",
                SmpmPacketsUlId.EPZ_GET10 => "0.0.96.11.4.255",
                SmpmPacketsUlId.EPZ_GET11 => "0.0.96.11.5.255",
                SmpmPacketsUlId.EPZ_GET12 => "0.0.96.11.6.255",
                SmpmPacketsUlId.EPZ_GET13 => "0.0.96.11.7.255",
                SmpmPacketsUlId.EPZ_GET14 => "0.0.96.11.8.255",
                SmpmPacketsUlId.EPZ_GET15 => "0.0.96.5.4.255",
                SmpmPacketsUlId.EPZ_GET23 => "1.0.131.27.0.255",
                _ => throw new UnsupportedDataException("Пришел не подходящий сmdId пакета для событий", true)
            };
        }

        #endregion

        #region Благородная пачка

        /// <summary>
        /// Обработка пакета с текущим коэффициентом трансформации
        /// </summary>
        public ushort CurrentTransformationRatioProc(SmpmUl16bMeterInfo meterInfo)
        {
            return meterInfo.CTI;
        }

        /// <summary>
        /// Обработка пакета с коэффициентом трансформации по напряжению
        /// </summary>
        public ushort VoltageTransformationRatioProc(SmpmUl16bMeterInfo meterInfo)
        {
            return meterInfo.CTU;
        }

        /// <summary>
        /// Обработка пакета с интервалом усреднения профиля мощности
        /// </summary>
        public string ProfileAveragingIntervalProc(SmpmUl16bProfileIntervalTimeR profileIntervalTime)
        {
            // The interval is handed back as its ToString text rather than as a number.
            return profileIntervalTime.IntervalTime.ToString();
        }


        /// <summary>
        /// Обработка пакета с коэффициентом трансформации применяемый для энергии
        /// </summary>
        public bool EnergyTransformationCoeffProc(SmpmUl16bEneDirCntR eneDirCnt)
        {
            return eneDirCnt.CoeffApplied;
        }


        /// <summary>
        /// Обработка пакета с количеством направлений измеряемой энергии
        /// </summary>
        public int EnergyDirectionCountProc(SmpmUl16bEneDirCntR eneDirCnt)
        {
            return eneDirCnt.EnergyDirectionsCount;
        }


        /// <summary>
        /// Обработка пакета с напряжением источника питания
        /// </summary>
        public uint AgreedVoltagePowerSupplyProc(SmpmUl16bAgreedVoltageR agreedVoltage)
        {
            return agreedVoltage.Voltage;
        }

        /// <summary>
        /// Обработка пакета с точкой учета
        /// </summary>
        public (string, bool) DevicePointDataProc(SmpmUl16bMeterPointIdR pointData)
        {
            // PartVal bytes are decoded as UTF-8, then control characters other than newline,
            // carriage return and tab are removed, which also drops any NUL bytes. The flag is
            // true only for part index 5.
            var partVal = Encoding.UTF8.GetString(pointData.PartVal);
            var partString = new string(partVal.Where(c => !Char.IsControl(c) || c == '\n' || c == '\r' || c == '\t').ToArray());
            return (partString is null ? string.Empty : partString, pointData.PartIdx == 5);
        }

        /// <summary>
        /// Обработка пакета по дню расчетного периода, в этот день процедура расчетного периода приводит к обнулению показаний
        /// </summary>
        public byte BillingPeriodEndTimeProc(SmpmUl16bPayDayR payDay)
        {
            return payDay.PayDay;
        }

        /// <summary>
        /// Обработка пакета с версией прошивки
        /// </summary>
        public string FirmwareProc(SmpmUl16bMeterInfo meterInfo)
        {
            // Joins SCSDv0, SCSDv1 and SCSDv2, an empty field and SCSDv4 with dots, plus a
            // trailing dot: values 1, 2, 3 and 5 give "1.2.3..5.".
            return $"{meterInfo.SCSDv0}.{meterInfo.SCSDv1}.{meterInfo.SCSDv2}." +
                   $".{meterInfo.SCSDv4}.";
        }


        /// <summary>
        /// Обработка пакета с типом устойства
        /// </summary>
        public string DeviceTypeProc(SmpmUl16bMeterInfo meterInfo)
        {
            // Device type and SMPM version return the SCSDv2 and SCSDv4 fields that FirmwareProc
            // also prints.
            return meterInfo.SCSDv2.ToString();
        }


        /// <summary>
        /// Обработка пакета с серийным номером устойства 
        /// </summary>
        public string SerialNumProc(SmpmUl16bMeterInfo meterInfo)
        {
            return meterInfo.SerialNum.ToString();
        }


        /// <summary>
        /// Обработка пакета с версией смпм 
        /// </summary>
        public string SmpmVersionProc(SmpmUl16bMeterInfo meterInfo)
        {
            return meterInfo.SCSDv4.ToString();
        }


        /// <summary>
        /// Обработка пакета для получения положения реле 
        /// </summary>
        public SmpmRelaySwitch SmpmRelaySwitchPositionProc(SmpmUl16bMeterState meterState)
        {
            return meterState.RelaySwitch;
        }

        /// <summary>
        /// Обработка пакета с состоянием блокировщика 
        /// </summary>
        public SmpmRelayLoadStatus SmpmRelayBlockerStatusProc(SmpmUl16bRelayLoadStatusR relayLoadStatus)
        {
            return relayLoadStatus.RelayLoadStatus;
        }


        /// <summary>
        /// Обработка пакета с состоянием реле нагрузки 
        /// </summary>
        public bool SmpmLoadRelay1Proc(SmpmUl16bRelayLoadStateR relayLoadState)
        {
            return relayLoadState.RelayLoadState;
        }


        /// <summary>
        /// Обработка пакета с режимом управления реле нагрузки 
        /// </summary>
        public SmpmRelayLoadMode SmpmRelayLoadModeProc(SmpmUl16bRelayLoadModeR relayLoadMode)
        {
            return relayLoadMode.RelayLoadMode;
        }


        /// <summary>
        /// Обработка пакета с пороговым значением для контроля величины дифференциального тока 
        /// </summary>
        public uint SmpmThresholdOverDifferentialCurrentValueProc(SmpmUl16bLimDiffValR limDiffVal)
        {
            return limDiffVal.LimDiffVal;
        }


        /// <summary>
        /// Обработка пакета с пороговым значением для контроля температуры 
        /// </summary>
        public uint SmpmThresholdLimiterTemperatureProc(SmpmUl16bLimTemValR limTemVal)
        {
            return limTemVal.LimTemVal;
        }


        /// <summary>
        /// Обработка пакета с пороговым значением для контроля исходящей активной мощности 
        /// </summary>
        public uint SmpmThresholdForLimiterActivePowerProc(SmpmUl16bLimPValR limPVal)
        {
            return limPVal.LimPVal;
        }


        /// <summary>
        /// Обработка пакета с минимальным временем пребывания величины дифференциального тока 
        /// </summary>
        public uint SmpmLimiterMinUnderTimeUnbalansProc(SmpmUl16bLimDiffTimeR limDiffTime)
        {
            return limDiffTime.LimDiffTime;
        }


        /// <summary>
        /// Обработка пакета с минимальным временем пребывания температуры 
        /// </summary>
        public uint SmpmLimiterMinUnderTimeTemperatureProc(SmpmUl16bLimTemTimeR limTemTime)
        {
            return limTemTime.LimTemTime;
        }


        /// <summary>
        /// Обработка пакета с минимальным временем пребывания исходящей активной мощности 
        /// </summary>
        public uint SmpmLimiterMinUnderTimeActivPowerProc(SmpmUl16bLimPTimeR limPTime)
        {
            return limPTime.LimPTime;
        }


        /// <summary>
        /// Обработка пакета с минимальным временем пребывания напряжения фазы 
        /// </summary>
        public uint SmpmLimiterMinUnderTimeVoltageProc(SmpmUl16bLimUTimeR limUTime)
        {
            return limUTime.LimUTime;
        }


        /// <summary>
        /// Обработка пакета с минимальным временем пребывания тока фазы 
        /// </summary>
        public uint SmpmLimiterMinUnderTimeCurrentProc(SmpmUl16bLimITimeR limITime)
        {
            return limITime.LimITime;
        }


        /// <summary>
        /// Обработка пакета с минимальным временем наличия магнитной индукции 
        /// </summary>
        public uint SmpmLimiterMinUnderTimeMagneticProc(SmpmUl16bLimMagTimeR limMagTime)
        {
            return limMagTime.LimMagTime;
        }


        /// <summary>
        /// Обработка пакета с пороговым значением для контроля над напряжением 
        /// </summary>
        public uint SmpmThresholdActionVoltageProc(SmpmUl16bLimUValR limUVal)
        {
            return limUVal.LimUVal;
        }


        /// <summary>
        /// Обработка пакета с пороговым значением для контроля над током 
        /// </summary>
        public uint SmpmThresholdActionCurrentProc(SmpmUl16bLimIValR limIVal)
        {
            return limIVal.LimIVal;
        }


        /// <summary>
        /// Обработка пакета с таблицами спец дней 
        /// </summary>
        public SpecialDaysTable[] SmpmSpecialDaysTableProc(SmpmUl16bSpecialDaysTableR specialDaysTable)
        {
            return specialDaysTable.Tables;
        }

        /// <summary>
        /// Формирует дто для профиля спец дней
        /// </summary>
        /// <param name="specialDaysTables"></param>
        /// <returns></returns>
        public SpecialDaysDTO? GetSpecialDaysDto(List<SpecialDaysTable> specialDaysTables)
        {
            // Converts each table row to a SpecialDay. An empty input list gives null rather than
            // an empty DTO, and a row with an invalid month or day makes the DateOnly constructor
            // throw ArgumentOutOfRangeException.
            var outData = new List<SpecialDay>();
            foreach (var t in specialDaysTables)
            {
                // A yearly day is kept as year 4095 (as FUNC_SET_SPECIAL_DAYS_TABLE writes it) and
                // read back as year 1, the yearly mark of SpecialDay.
                var date = new DateOnly(t.Year == 4095 ? 1 : t.Year, t.Month, t.Day);
                outData.Add(new SpecialDay(date, t.DayId));
            }

            if (outData is not null && outData.Count > 0)
            {
                return new SpecialDaysDTO(outData);
            }

            return null;
        }


        /// <summary>
        /// Обработка пакетов с датой активации пассива 
        /// </summary>
        public DateTime? SmpmSetACTimesProc(SmpmUl16bDataPassivActivationR dataPassivActivation)
        {
            // Fields are used as stored, and unlike the journal date, no 2000 is added to Year. An
            // out-of-range field makes the DateTime constructor throw; otherwise a value is always
            // returned despite the nullable type.
            return new DateTime(
                                year: dataPassivActivation.Year, month: dataPassivActivation.Mon, day: dataPassivActivation.Day,
                                hour: dataPassivActivation.Hh, minute: dataPassivActivation.Mm, second: dataPassivActivation.Ss
                               );
        }


        /// <summary>
        /// Обработка пакетов с на профиля дня 
        /// </summary>
        public List<TariffsDaysProfile> SmpmACDayProfileProc(SmpmUl16bDayProfBaseR dayProf)
        {
            // Collects time-of-use switch points per day id from the packet's slots. A holiday
            // packet files every slot under DayId2; otherwise slots 3 to 5 go to DayId1 and the
            // rest to DayId2. Slots whose tariff is None are skipped, and one profile per day id
            // is returned, in dictionary order.
            IDictionary<int, List<TariffsTimeOfUse>> dayStore = new Dictionary<int, List<TariffsTimeOfUse>>();
            bool isHoliday = dayProf.DayId2 == SmpmRCommands.SmpmDayIdType.HOLIDAY;

            for (int i = 0; i < dayProf.SmpmMeterDays.Count(); i++)
            {
                var time = new TimeSpan(dayProf.SmpmMeterDays[i].Hh, dayProf.SmpmMeterDays[i].Mm, 0);
                var tarif = (Tariff)dayProf.SmpmMeterDays[i].Tar; //52 - T1, 61 - T10, 62 - не определен

                if (tarif == Tariff.None) { continue; }

                var timeOfUse = new TariffsTimeOfUse(time, tarif);

                // Example for a non-holiday packet: slots 0, 1, 2 and 6 onward go to DayId2, and
                // slots 3, 4 and 5 go to DayId1.
                var dayId = isHoliday || i < 3 || i >= 6 ? dayProf.DayId2 : dayProf.DayId1;

                if (!dayStore.ContainsKey(dayId))
                {
                    dayStore[dayId] = new List<TariffsTimeOfUse>();
                }

                // A switch point already present for this day id is judged by TariffsTimeOfUse
                // equality through Contains and is not added twice.
                if (dayStore[dayId].Contains(timeOfUse))
                {
                    continue;
                }

                dayStore[dayId].Add(timeOfUse);
            }

            var outData = new List<TariffsDaysProfile>();
            foreach (var (dayId, times) in dayStore)
            {
                outData.Add(new TariffsDaysProfile(dayId, times));
            }

            return outData;
        }


        /// <summary>
        /// Обработка пакетов с недельным профилем 
        /// </summary>
        public List<TariffsWeekProfile> SmpmACWeekProfileProc(SmpmUl16bWeekProfBaseR weekProf)
        {
            // Error code 62 aborts with a plain Exception before any day is read.
            if (weekProf.ErrCode == 62)
            {
                throw new Exception($"Профиль не получается передать по SMPM ошибка:: {weekProf.ErrCode}");
            }

            //принцип получения профилей недели, выцепляем номер(индекс) дня и его сопоставленный ид дня из взятого массива девайса
            Dictionary<DayOfWeek, int> schedule = new Dictionary<DayOfWeek, int>();
            // The device array starts with Monday, while DayOfWeek numbers Sunday as 0. Index i is
            // cast to a DayOfWeek and the matching device slot is read, so i = 0 is Sunday and
            // reads DayProfs[6], and i = 1 is Monday and reads DayProfs[0]. An array longer than
            // seven reaches the default arm and throws.
            for (int i = 0; i < weekProf.SmpmWeekProf.DayProfs.Count(); i++)
            {
                var day = (DayOfWeek)i;
                schedule[day] = day switch
                {
                    DayOfWeek.Sunday => weekProf.SmpmWeekProf.DayProfs[6], //по-индевидуальным вариантам определяем
                    DayOfWeek.Monday => weekProf.SmpmWeekProf.DayProfs[0], //на какое место массива, нужно взять сопоставленные дни
                    DayOfWeek.Tuesday => weekProf.SmpmWeekProf.DayProfs[1],
                    DayOfWeek.Wednesday => weekProf.SmpmWeekProf.DayProfs[2],
                    DayOfWeek.Thursday => weekProf.SmpmWeekProf.DayProfs[3],
                    DayOfWeek.Friday => weekProf.SmpmWeekProf.DayProfs[4],
                    DayOfWeek.Saturday => weekProf.SmpmWeekProf.DayProfs[5],
                    _ => throw new Exception("Пришел несуществующий день при запросе недельных расписаний")
                };
            }

            //формируем итоговый профиль
            var weekProfile = new TariffsWeekProfile(name: "1", WeekToDayIds: schedule); //для смпм не требуется имя для профиля
            return new List<TariffsWeekProfile>() { weekProfile };
        }


        /// <summary>
        /// Обработка пакетов с именем аккт календаря
        /// </summary>
        internal string SmpmACProfileNameProc(SmpmUl16bNameProfBaseR nameProf)
        {
            return nameProf.Str;
        }


        /// <summary>
        /// Обработка пакетов с сезоном
        /// </summary>
        internal List<TariffsSeason> SmpmACSeasProfileProc(SmpmUl16bWeekSeasBaseR weekSeas, string name)
        {
            // Same rejection of error code 62 as in SmpmACWeekProfileProc.
            if (weekSeas.ErrCode == 62)
            {
                throw new Exception($"Профиль не получается передать по SMPM ошибка:: {weekSeas.ErrCode}");
            }

            // The season start is built from Year, Mon and Day as stored, and an invalid
            // combination makes DateOnly throw. The season takes the caller's name and points at
            // week profile "1", the name SmpmACWeekProfileProc gives its only profile.
            var dateOnly = new DateOnly(weekSeas.Year, weekSeas.Mon, weekSeas.Day);
            var season = new TariffsSeason(name, dateOnly, "1"); //allweeks потом в конвертере трансформируется, поэтому всегда 1

            return new List<TariffsSeason>() { season };
        }

        #endregion
    }
}
