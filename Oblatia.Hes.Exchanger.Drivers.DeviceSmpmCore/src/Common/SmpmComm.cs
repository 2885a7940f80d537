/*
 * Runs request and reply exchanges with an SMPM meter over one channel. It turns measurement
 * descriptors, date ranges and settings into downlink buffers through the protocol object, sends
 * them with resends, and splits each reply into uplink packets for the converter, which fills
 * measurement maps, event lists or setting values. Read paths go from descriptors to command id
 * and add field pairs, then to per-date lists, get-data buffers of up to five entries and group
 * requests of up to three buffers. Each reply packet is checked by position against a list of
 * expected packets. InitSmpmConverter must run before any call that uses the converter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.PowerSupplyParams;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;
using Channel = Oblatia.Hes.Exchanger.Core.Abstractions.Channel;
using Runtime = Oblatia.Hes.Exchanger.Core.Abstractions.Runtime;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common
{
    /// <summary>
    /// Holds one protocol object, one channel, the resend settings and one converter. No member
    /// takes a lock, and each exchange writes to and then reads from the same shared channel.
    /// </summary>
    internal class SmpmComm
    {
        List<SmpmUl8bUnbAnswer> expectedUnbPacketsInfo { get; set; } = new();
        ISmpmProtocol _protocol;
        Channel _channelLib;
        Dictionary<string, string> _protocolConfig;
        Runtime _runtime;
        /// <summary>
        /// Resend count and reply wait time, read once in the constructor. SmpmRequestResponse uses
        /// the count to bound its write attempts, and ReadChannelData uses the wait time as its
        /// read timeout.
        /// </summary>
        private readonly SmpmAuthInfo _smpmAuthInfo;
        /// <summary>
        /// Holds null until InitSmpmConverter sets it, so any measurement, event or setting method
        /// called before that fails with a NullReferenceException when it reaches the converter.
        /// </summary>
        private SmpmConverter _smpmConverter = null!;


        /// <summary>
        /// Largest number of send entries packed into one get-data request. For example, 12 entries
        /// for one date give requests of 5, 5 and 2 entries.
        /// </summary>
        const int SMPM_GET_DATA_BATCH_SIZE = 5;
        /// <summary>
        /// Largest number of get-data buffers wrapped into one group request. For example, 7
        /// buffers give group requests of 3, 3 and 1 buffers.
        /// </summary>
        const int SMPM_MAX_GROUP_PACKETS_COUNT = 3;

        /// <summary>
        /// Reads the SMPM_RESEND_COUNT and SMPM_WAIT_TIME keys from the protocol configuration. A
        /// missing key throws KeyNotFoundException, and a value that is not numeric or not a time
        /// span throws from Convert or TimeSpan.Parse. The converter is not created here and waits
        /// for InitSmpmConverter.
        /// </summary>
        public SmpmComm(
            ISmpmProtocol protocol,
            Channel channel,
            Dictionary<string, string> protocolConfig,
            Runtime runtime)
        {
            _runtime = runtime;
            _protocol = protocol;
            _channelLib = channel;
            _protocolConfig = protocolConfig;
            _smpmAuthInfo = new SmpmAuthInfo
            {
                ResendCount = Convert.ToUInt32(_protocolConfig["SMPM_RESEND_COUNT"]),
                WaitTime = TimeSpan.Parse(_protocolConfig["SMPM_WAIT_TIME"])
            };
        }   
        public void InitSmpmConverter(string deviceType)
        {
            // CE207 and CE100 both use the single-phase meter model and CE307 uses the three-phase
            // one. Any other type string, including different letter case, throws and leaves the
            // converter unset.
            _smpmConverter = deviceType switch
            {
                "CE207" or "CE100" =>
                    new SmpmConverter(new SinglePhaseMeter()),
                "CE307" =>
                    new SmpmConverter(new ThreePhaseMeter()),
                _ =>
                    throw new UnsupportedDataException(
                        "Не удалось создать SmpmConverter т.к. не был получен соответствующий тип устройства",
                        isActual: true)
            };
        }
        #region Измерения (интегральные)
        /// <summary>
        /// Reads daily or monthly energy totals for every descriptor over the range.
        /// GetIntegralSendInfo builds one command entry per descriptor and GetIntegralSendData
        /// copies that list to each date. MeasIntegralEnergy then runs the exchanges for one date
        /// at a time.
        /// </summary>
        public async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> MeasIntegral<T>(
            IEnumerable<MeasurementDescriptor> integralDescriptors,
            SmpmPacketsUlId integralCmdId,
            DateTime dtStart,
            DateTime dtEnd,
            CancellationToken ct = default)
        where T : SmpmUl16bEnergyBase, ISmpmPacket<SmpmPacketsUlId>, new()
        {
            var packetsSendInfo = GetIntegralSendInfo(integralCmdId, integralDescriptors, ct);
            var integralSendData = GetIntegralSendData(dtEnd, dtStart, packetsSendInfo, ct);
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            // Dates run backwards from the day or month before dtEnd. Each date has its own
            // exchanges and its own GetMeasValues call, so the pairs for the dates are appended to
            // the result one after another and are not merged.
            foreach (var (date, sendData) in integralSendData)
            {
                var meas = await MeasIntegralEnergy<T>(date, sendData, integralDescriptors, ct);
                result.AddRange(_smpmConverter.GetMeasValues(meas));
            }
            return result;
        }
        /// <summary>
        /// Fetches one date's values. The get-data buffers are grouped into group requests, and the
        /// reply packets to each group are fed to IntegralPacketProc, which writes into the shared
        /// meas map and uses the date passed in here.
        /// </summary>
        private async Task<Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>> MeasIntegralEnergy<T>(
            DateTime date, List<SmpmPacketInfo> sendDataInfo, IEnumerable<MeasurementDescriptor> integralDescriptors,
            CancellationToken ct)
            where T : SmpmUl16bEnergyBase, ISmpmPacket<SmpmPacketsUlId>, new()
        {
            var getDataBuffers = GenerateGetDataPacketsBuffers(date, sendDataInfo, ct);
            var dlGroupOutBuffers = GenerateDlGroupRequestPackets(getDataBuffers, ct);
            Dictionary<MeasurementDescriptor,
                    Dictionary<DateTimeOffset, (double, MeasurementStatus)>>
                meas = new();
            // Built from the same entry list, in the same order as the request buffers. The n-th
            // reply packet across all groups is therefore checked against the n-th expected
            // packet.
            var expectedPacketsInfo = GetExpectedIntegralPacketsInfo<T>(date, sendDataInfo, ct);
            // Not reset for each group buffer. After a group fails part way, the next group's
            // first packet is compared with the entry where the count stopped.
            var expectedPacketsInfoCounter = 0;

            foreach (var outBuf in dlGroupOutBuffers)
            {
                try
                {
                    // On a TcpUnbBS channel nothing is read and rd is 0, so the while loop below
                    // never runs and this date adds no values.
                    var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);
                    var tmpBuf = inBuf;
                    var offset = 0;
                    while (offset < rd)
                    {
                        // tmpBuf always starts at the first unread byte, so the deserialiser
                        // parses the next packet from position zero.
                        var packet = GetDeserialisedUlPacket(tmpBuf, ct);

                        var expectedPacket = expectedPacketsInfo[expectedPacketsInfoCounter];
                        // Only packet ids are compared, and Answer or RftBus packets pass whatever
                        // was expected. Those packets still take up one expected position.
                        if (!CheckIsExpectedPacket(packet, expectedPacket))
                            throw new UnsupportedDataException(
                                $"Пришел неожиданный пакет {packet}",
                                isActual: true);

                        expectedPacketsInfoCounter++;
                        // The converter returns how many bytes the packet took up. That count
                        // moves the offset to the next packet in the same reply.
                        offset += _smpmConverter.IntegralPacketProc(meas, packet, date, integralDescriptors);
                        // Copies the rest of the 8192-byte buffer, trailing zeros included. The
                        // loop bound rd, not the buffer length, stops parsing.
                        tmpBuf = inBuf.Skip(offset).Take(inBuf.Length - offset).ToArray();
                    }
                }
                catch (OperationCanceledException) when (ct.IsCancellationRequested)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // A parse failure, an unexpected packet, or more packets than expected (the
                    // list index throws ArgumentOutOfRangeException) ends the work on this reply.
                    // The error is logged and the method moves on to the next group buffer. Values
                    // already stored in meas are kept.
                    _runtime.LogError(e.Message);
                }
            }
            return meas;
        }
        /// <summary>
        /// Writes the request and reads a reply of at least 8 bytes, and resends while the reply is
        /// shorter. Write failures, such as a closed channel or a partial write, throw straight out
        /// and do not use up a resend.
        /// </summary>
        private async Task<(byte[] inBuf, int rd)> SmpmRequestResponse(byte[] outBuf, CancellationToken ct = default)
        {
            // Used both for the placeholder returned when nothing is read and as the largest read
            // size passed to ReadChannelData.
            var bufSize = 8192;
            var inBuf = new byte[bufSize];
            var rd = 0;
            var resendCounter = 0;
            var received = false;

            // ResendCount bounds the number of write attempts. With a count of 3, a reply under 8
            // bytes three times ends the loop after three writes. With a count of 0 the body never
            // runs, so nothing is sent and rd stays 0.
            while (!received && resendCounter != _smpmAuthInfo.ResendCount)
            {
                await WriteChannelData(outBuf, ct);

                // A TcpUnbBS channel does not wait for a reply: after one write the zero buffer
                // and rd 0 are returned.
                var isUnbBS = IsUnbBSChannel();
                if (isUnbBS)
                    break;

                (inBuf, rd) = await ReadChannelData(bufSize, ct);

                // Anything shorter than 8 bytes counts as no reply. Eight bytes is also the
                // threshold ReadChannelData reads up to, so a reply at or above it ends the loop.
                if (rd < 8)
                {
                    _runtime.LogError($"Было прочитано меньше {8} байт");
                    resendCounter++;
                    continue;
                }

                received = true;
                break;
            }

            // If every attempt fails, the last read is returned as is. Callers see rd < 8 and do
            // not throw; SmpmExchange reports it as a failed command.
            return (inBuf, rd);
        }
        /// <summary>
        /// Splits the get-data buffers into consecutive runs of at most
        /// SMPM_MAX_GROUP_PACKETS_COUNT and asks the protocol for one group request per run,
        /// keeping the order. An empty list gives an empty result.
        /// </summary>
        private List<byte[]> GenerateDlGroupRequestPackets(
            List<byte[]> getDataBuffers,
            CancellationToken ct = default)
        {
            var result = new List<byte[]>();
            var skip = 0;
            while (skip < getDataBuffers.Count)
            {
                // With fewer than three buffers the whole list is taken at once. For longer lists
                // Take stops at three, and Skip with the running count moves past the runs already
                // used.
                var batch = getDataBuffers.Skip(skip)
                    .Take(Math.Min(SMPM_MAX_GROUP_PACKETS_COUNT, getDataBuffers.Count)).ToList();
                skip += batch.Count;
                var outBuf = GenerateDlGroupRequestPacket(batch, ct);
                result.Add(outBuf);
            }
            return result;
        }
        /// <summary>
        /// Gives one entry per descriptor, in descriptor order, all with the same command id. The
        /// add field holds each descriptor's tariff and energy type, as built by
        /// GetIntegralAddField.
        /// </summary>
        public List<SmpmPacketInfo> GetIntegralSendInfo(SmpmPacketsUlId integralCmdId, IEnumerable<MeasurementDescriptor> integralDescriptors, CancellationToken ct = default)
        {
            var packetsSendInfo = new List<SmpmPacketInfo>();
            foreach (var item in integralDescriptors)
            {
                var cmdId = integralCmdId;
                var addField = GetIntegralAddField(item.Tags, item.PhysType);
                packetsSendInfo.Add(new SmpmPacketInfo(cmdId, addField));
            }
            return packetsSendInfo;
        }

        /// <summary>
        /// Packs the tariff number into the low four bits and the energy type code into bits 4 and
        /// 5. For example, tariff T2 with PHT_WRI gives 2 | 32 = 34 (0x22). A missing
        /// TAG_CAT_TARIFF key throws KeyNotFoundException, and an unknown tariff or physical type
        /// throws UnsupportedDataException.
        /// </summary>
        public static ushort GetIntegralAddField(IReadOnlyDictionary<string, string> tags, string physType)
        {
            ushort addField = 0;
            var lower4Bits = addField;
            var tariff = tags["TAG_CAT_TARIFF"] switch
            {
                "T0" => 0,
                "T1" => 1,
                "T2" => 2,
                "T3" => 3,
                "T4" => 4,
                _ => throw new UnsupportedDataException(
                    "Не удалось получить тариф для интегральных показаний", isActual: true)
            };
            addField = (ushort)(lower4Bits | tariff);

            var upper4Bits = addField;
            var physTypeCode = physType switch
            {
                "PHT_WAI" => 0,
                "PHT_WAE" => 16,
                "PHT_WRI" => 32,
                "PHT_WRE" => 48,
                _ => throw new UnsupportedDataException(
                    "Не удалось получить physType для интегральных показаний", isActual: true)
            };
            addField = (ushort)(upper4Bits | physTypeCode);

            return addField;
        }
        /// <summary>
        /// Maps each date to ask for onto its own copy of the entry list. The command id of the
        /// first entry chooses between daily and monthly stepping, so all entries are expected to
        /// share it. An empty entry list throws from First.
        /// </summary>
        public Dictionary<DateTime, List<SmpmPacketInfo>> GetIntegralSendData(
            DateTime dtEnd,
            DateTime dtStart,
            List<SmpmPacketInfo> packetsSendInfo,
            CancellationToken ct = default)
        {
            var result = new Dictionary<DateTime, List<SmpmPacketInfo>>();
            var cmdId = packetsSendInfo.First().CmdId;
            switch (cmdId)
            {
                case SmpmPacketsUlId.GetDay:
                    // TotalDays is truncated. From 10:00 on day 1 to 08:00 on day 4 is 2.9 days,
                    // so 2 dates are asked for: the day before dtEnd's day, and the day before
                    // that.
                    var days = (int)(dtEnd - dtStart).TotalDays;
                    for (int i = 0; i < days; i++)
                    {
                        var date = dtEnd.Date.AddDays(-i - 1);
                        // Each date gets a new list holding the same entries, so adding to one
                        // date's list does not change another's.
                        result[date] = new List<SmpmPacketInfo>(packetsSendInfo);
                    }

                    break;
                case SmpmPacketsUlId.GetMonth:
                    // Day numbers play no part here. From any day in November to any day in
                    // February of the next year gives 3, so the first days of January, December
                    // and November are asked for when dtEnd falls on the first of the month, and
                    // otherwise the same day numbers in those months.
                    var monthDifference = GetMonthsDifference(dtStart, dtEnd);
                    for (int i = 0; i < monthDifference; i++)
                    {
                        var date = dtEnd.Date.AddMonths(-i - 1);
                        result[date] = new List<SmpmPacketInfo>(packetsSendInfo);
                    }

                    break;
                default:
                    throw new UnsupportedDataException("Пришел id не для интегральных значений", isActual: true);
            }
            return result;
        }
        /// <summary>
        /// Counts calendar month steps and ignores days. For November to February of the next year:
        /// years 1 and months -9, which becomes years 0 and months 3, so the result is 3. An end
        /// date before the start gives a negative result, and the loops that use it then run zero
        /// times.
        /// </summary>
        private static int GetMonthsDifference(DateTime startDate, DateTime endDate)
        {
            var yearsDifference = endDate.Year - startDate.Year;
            var monthsDifference = endDate.Month - startDate.Month;

            if (monthsDifference < 0)
            {
                yearsDifference--;
                monthsDifference += 12;
            }

            return yearsDifference * 12 + monthsDifference;
        }

        /// <summary>
        /// Compares the runtime type name of the channel only, so a type with any other name,
        /// including a subclass, counts as a channel that replies.
        /// </summary>
        public bool IsUnbBSChannel()
        {
            var channelType = _channelLib.GetType().Name;
            return channelType == "TcpUnbBSChannel";
        }
        /// <summary>
        /// Throws before writing when the channel is closed, and after writing when the channel
        /// reports fewer bytes written than the buffer holds. Both cases end the exchange instead
        /// of triggering a resend.
        /// </summary>
        private async Task WriteChannelData(byte[] outBuf, CancellationToken ct)
        {
            if (!_channelLib.IsOpen)
                throw new UnsupportedDataException("Канал связи не открыт", isActual: true);

            var wr = await _channelLib.WriteAsync(outBuf, ct);
            if (wr != outBuf.Length)
                throw new UnsupportedDataException(
                    "Не удалось отправить данные в канал связи",
                    isActual: true);
        }
        /// <summary>
        /// Reads into a fresh buffer until at least 8 bytes have arrived, the channel returns 0, or
        /// a token cancels. The second value returned is the total number of bytes read, not a
        /// position to resume from.
        /// </summary>
        private async Task<(byte[] inBuf, int offset)> ReadChannelData(int bufSize, CancellationToken ct = default)
        {
            var inBuf = new byte[bufSize];
            // The timeout token is linked with the caller's token, so the reads stop at whichever
            // comes first: the configured wait time or cancellation by the caller.
            var timeoutCts = new CancellationTokenSource(_smpmAuthInfo.WaitTime);
            using var lnCt = CancellationTokenSource.CreateLinkedTokenSource(ct, timeoutCts.Token);
            var offset = 0;

            // Stops as soon as 8 or more bytes are in the buffer. Bytes of the reply that arrive
            // after the read that crossed that mark are not waited for here.
            while (offset < 8)
            {
                var rd = await _channelLib.ReadAsync(inBuf, offset, bufSize - offset, lnCt.Token);
                // A zero-length read ends the loop with whatever has arrived so far. The caller
                // then sees fewer than 8 bytes and resends.
                if (rd == 0)
                {
                    _runtime.LogDebug(
                        $"Не удалось прочитать данные из канала связи {rd}");

                    break;
                }

                offset += rd;
            }


            return (inBuf, offset);
        }
        /// <summary>
        /// Parses one uplink packet from the start of the buffer given. Callers pass the unread
        /// remainder of a reply so that packets are taken one after another.
        /// </summary>
        private ISmpmPacket<SmpmPacketsUlId> GetDeserialisedUlPacket(byte[] inBuf, CancellationToken ct = default)
        {
            var packet = _protocol.DeserialiseUlPacket(inBuf, ct);
            if (packet == null!)
                throw new UnsupportedDataException("Не удалось распарсить пакет", isActual: true);
            return packet;
        }
        /// <summary>
        /// Wraps the protocol call and turns a null or empty result into an
        /// UnsupportedDataException, so callers never send an empty group request.
        /// </summary>
        private byte[] GenerateDlGroupRequestPacket(List<byte[]> bufs, CancellationToken ct)
        {
            var result = _protocol.GenerateDlGroupRequestPacket(bufs, ct);

            if (result == null || result.Length == 0)
                throw new UnsupportedDataException(
                    $"Не удалось сформировать запрос {result}",
                    isActual: true);
            return result;
        }
        /// <summary>
        /// Builds one get-data request for a date and a list of entries. A null or empty result
        /// from the protocol throws instead of being sent.
        /// </summary>
        private byte[] GetOutBuf(DateTime date, List<SmpmPacketInfo> packetsInfo, CancellationToken ct = default)
        {
            var result = _protocol.GenerateDlGetDataPacket(date, packetsInfo, ct);

            if (result == null || result.Length == 0)
                throw new UnsupportedDataException(
                    $"Не удалось сформировать запрос {result}",
                    isActual: true);
            return result;
        }
        /// <summary>
        /// Builds one expected packet per entry, in entry order. Only the packet id is compared
        /// later by CheckIsExpectedPacket; the index, tariff and energy type fields are set here
        /// but nothing in this class reads them.
        /// </summary>
        private List<T> GetExpectedIntegralPacketsInfo<T>(DateTime date, List<SmpmPacketInfo> sendData, CancellationToken ct = default) where T : SmpmUl16bEnergyBase, ISmpmPacket<SmpmPacketsUlId>, new()
        {
            var expected = new List<T>();
            foreach (var packetsInfo in sendData)
            {
                var packet = new T();
                switch (packetsInfo.CmdId)
                {
                    case SmpmPacketsUlId.GetDay:
                    {
                        // The daily index is the day number within the year, so the 10th of
                        // February gives 41. The monthly index below is the month number from 1 to
                        // 12.
                        packet.Idx = (ushort)date.DayOfYear;
                        break;
                    }
                    case SmpmPacketsUlId.GetMonth:
                    {
                        packet.Idx = (ushort)date.Month;
                        break;
                    }
                    default:
                        throw new UnsupportedDataException(
                            "Пришел не подходящий CmdId пакета для интегральных показаний",
                            isActual: true);
                }

                // Reads back the low four bits written by GetIntegralAddField, so an add field of
                // 0x22 gives tariff 2.
                packet.TarNum = IntegralGetTarNum(
                    packetsInfo.AddField);
                packet.EneType = IntegralGetEneType(
                    packetsInfo.AddField);
                expected.Add(packet);
            }

            return expected;
        }
        private byte IntegralGetTarNum(ushort addField)
        {
            return (byte)(addField & 0x0f);
        }   
        private SmpmEneType IntegralGetEneType(ushort addField)
        {
            return (SmpmEneType)((addField >> 4) & 0x02);
        }
        #endregion

        #region Измерения (мощности)

        /// <summary>
        /// Reads current energy values for the given entries. A failure outside the per-buffer
        /// handling, such as building the buffers, an unknown command id or GetMeasValues itself,
        /// is rethrown as UnsupportedDataException with isActual false. Cancellation passes through
        /// unchanged.
        /// </summary>
        internal async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasInstants(List<SmpmPacketInfo> sendDataInfo, List<MeasurementDescriptor> instantDescriptors, CancellationToken ct)
        {
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            try
            {
                var meas = await GetInstantMeas(sendDataInfo, instantDescriptors, ct);

                result.AddRange(_smpmConverter.GetMeasValues(meas));
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException(
                    "Не удалось запросить интегральные измерения " + e.Message,
                    isActual: false);
            }

            return result;
        }
        /// <summary>
        /// Same request, check and parse loop as MeasIntegralEnergy, but with the current time as
        /// the request date, the current energy packets as the expected list, and InstantPacketProc
        /// as the handler.
        /// </summary>
        private async Task<Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>> GetInstantMeas(List<SmpmPacketInfo> sendDataInfo, List<MeasurementDescriptor> instantDescriptors, CancellationToken ct = default)
        {
            // Local wall-clock time. It is used both for the request and as the time handed to the
            // converter with every packet of this read.
            var dt = DateTime.Now;
            var getDataBuffers = GenerateGetDataPacketsBuffers(dt, sendDataInfo, ct);
            var dlGroupOutBuffers = GenerateDlGroupRequestPackets(getDataBuffers, ct);
            var meas = new Dictionary<MeasurementDescriptor,
                Dictionary<DateTimeOffset, (double, MeasurementStatus)>>();
            var expectedPacketsInfo = GetExpectedInstantPacketsInfo(dt, sendDataInfo, ct);
            var expectedPacketsInfoCounter = 0;

            foreach (var outBuf in dlGroupOutBuffers)
            {
                try
                {
                    var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);
                    var tmpBuf = inBuf;
                    var offset = 0;

                    while (offset < rd)
                    {
                        var packet = GetDeserialisedUlPacket(tmpBuf, ct);
                        var expectedPacket = (ISmpmPacket<SmpmPacketsUlId>)expectedPacketsInfo[expectedPacketsInfoCounter];
                        if (!CheckIsExpectedPacket(packet, expectedPacket))
                            throw new UnsupportedDataException(
                                $"Пришел неожиданный пакет {packet}",
                                isActual: true);

                        expectedPacketsInfoCounter++;
                        offset += _smpmConverter.InstantPacketProc(meas, packet, dt, instantDescriptors);
                        tmpBuf = inBuf.Skip(offset).Take(inBuf.Length - offset).ToArray();
                    }
                }
                catch (OperationCanceledException) when (ct.IsCancellationRequested)
                {
                    throw;
                }
                catch (Exception e)
                {
                    _runtime.LogError(e.Message);
                }
            }
            return meas;
        }
        /// <summary>
        /// One expected packet per entry, with its type chosen by command id and its tariff flags
        /// taken from the add field. Only the id takes part in the check.
        /// </summary>
        private List<SmpmUl16bCurrentEnergyBase> GetExpectedInstantPacketsInfo(DateTime dt, List<SmpmPacketInfo> sendDataInfo, CancellationToken ct)
        {
            var expected = new List<SmpmUl16bCurrentEnergyBase>();

            foreach (var packetsInfo in sendDataInfo)
            {
                var packet = GetExpectedInstantPacketInfo(packetsInfo.CmdId);
                packet.TarField = InstantGetTarNum(packetsInfo.AddField);
                expected.Add(packet);
            }

            return expected;
        }
        /// <summary>
        /// Turns the low eight bits of the add field into flags, where index i is bit i. For
        /// example, 0x05 gives true at indexes 0 and 2 and false at the other six.
        /// </summary>
        private bool[] InstantGetTarNum(ushort addField)
        {
            var tarField = new bool[8];

            for (int i = 0; i < tarField.Length; i++)
            {
                tarField[i] = i switch
                {
                    0 => (addField & 0x01) != 0,
                    1 => (addField & 0x02) != 0,
                    2 => (addField & 0x04) != 0,
                    3 => (addField & 0x08) != 0,
                    4 => (addField & 0x10) != 0,
                    5 => (addField & 0x20) != 0,
                    6 => (addField & 0x40) != 0,
                    7 => (addField & 0x80) != 0,
                    _ => throw new UnsupportedDataException("не удалось получить значение тарифов для ожидаемых интегральных показаний", isActual: true)
                };
            }
            return tarField;
        }
        /// <summary>
        /// Maps the four current energy command ids (A+, A-, R+, R-) to empty packet objects of the
        /// matching type. Any other id throws.
        /// </summary>
        private SmpmUl16bCurrentEnergyBase GetExpectedInstantPacketInfo(SmpmPacketsUlId cmdId)
        {
            return cmdId switch
            {
                SmpmPacketsUlId.CurrentEnergyAPlus => new SmpmUl16bCurrentEnergyAPlus(),
                SmpmPacketsUlId.CurrentEnergyAMinus => new SmpmUl16bCurrentEnergyAMinus(),
                SmpmPacketsUlId.CurrentEnergyRPlus => new SmpmUl16bCurrentEnergyRPlus(),
                SmpmPacketsUlId.CurrentEnergyRMinus => new SmpmUl16bCurrentEnergyRMinus(),
                _ => throw new UnsupportedDataException(
                    "Пришел не подходящий CmdId пакета для интегральных показаний",
                    isActual: true)
            };
        }
        /// <summary>
        /// Sets one bit for the tariff tag: T1 gives bit 0 and T8 gives bit 7, so T3 gives 0x04,
        /// while T0 gives 0. An empty tag dictionary returns 0 without reading the tariff, and a
        /// dictionary with tags but no TAG_CAT_TARIFF key throws KeyNotFoundException.
        /// </summary>
        public ushort GetInstantAddField(IReadOnlyDictionary<string, string> tags)
        {
            ushort result = 0;
            foreach (var _ in tags)
            {
                result |= tags["TAG_CAT_TARIFF"] switch
                {
                    "T0" => 0x00,
                    "T1" => 0x01,
                    "T2" => 0x02,
                    "T3" => 0x04,
                    "T4" => 0x08,
                    "T5" => 0x10,
                    "T6" => 0x20,
                    "T7" => 0x40,
                    "T8" => 0x80,
                    _ => throw new UnsupportedDataException(
                        "Не удалось получить доп поле GetInstantAddField",
                        isActual: true)
                };
            }
            return result;
        }

        /// <summary>
        /// Add field of a CE100 energy request (UL500): the tariff bits of the descriptor's tags,
        /// as for the current energies; the map gives the packet of the physical type.
        /// </summary>
        public ushort GetUL500AddField(IReadOnlyDictionary<string, string> tags, string physType) => GetInstantAddField(tags);

        /// <summary>
        /// Add field of a CE100 instant power request (UL501): one bit per power quantity, in the
        /// order |P|, P+, P-, |Q|, Q+, Q-.
        /// </summary>
        public ushort GetUL501AddField(string physType)
        {
            // The position of the physical type in this list is the bit number. For example,
            // PHT_qI is at index 4, so the add field is 1 << 4 = 0x10.
            var index = Array.IndexOf(new[] { "PHT_p_abs", "PHT_pI", "PHT_pE", "PHT_q_abs", "PHT_qI", "PHT_qE" }, physType);
            if (index < 0)
                throw new UnsupportedDataException($"Не удалось получить доп поле GetUL501AddField для {physType}", isActual: true);
            return (ushort)(1 << index);
        }

        #endregion

        #region Получение среза показаний мощности
        /// <summary>
        /// Reads 8-hour profile blocks between dtStart and dtEnd for all descriptors in one pass.
        /// Unlike MeasIntegral, every date shares one set of exchanges and a single GetMeasValues
        /// call.
        /// </summary>
        internal async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> MeasInterval(
            string measDecr,
            List<MeasurementDescriptor> intervalDescriptors,
            SmpmPacketsUlId intervalCmdId,
            DateTime dtStart,
            DateTime dtEnd,
            CancellationToken ct = default)
        {
            var intervalSendData = GetIntervalSendData(intervalCmdId, intervalDescriptors, dtEnd, dtStart, ct);

            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            var meas = await MeasIntervalEnergy(intervalSendData, intervalDescriptors, ct);
            result.AddRange(_smpmConverter.GetMeasValues(meas));
            return result;
        }
        /// <summary>
        /// Keys are block end times. Blocks that end at midnight are filed under the previous
        /// day. Entries from all descriptors with the same key are appended to one list.
        /// </summary>
        private Dictionary<DateTime, List<SmpmPacketInfo>> GetIntervalSendData(SmpmPacketsUlId intervalCmdId, List<MeasurementDescriptor> intervalDescriptors, DateTime dtEnd, DateTime dtStart, CancellationToken ct = default)
        {
            var result = new Dictionary<DateTime, List<SmpmPacketInfo>>();
            foreach (var item in intervalDescriptors)
            {
                var cmdId = intervalCmdId;
                // The loop steps back 8 hours and stops once the block end is before dtStart.
                // For example, dtEnd 14:30 yields 16:00, then 08:00, then 00:00 (filed under the
                // previous day with add field 2), then 16:00 of the previous day, and so on.
                for (var date = SetStartDate(dtEnd); date >= dtStart; date = date.AddHours(-8))
                {
                    var tempDate = date.Hour == 0 ? date.AddDays(-1) : date;
                    var addField = GetIntervalAddField(tempDate);
                    var newPacketSendInfo = new SmpmPacketInfo(cmdId, addField);
                    if (result.ContainsKey(tempDate))
                    {
                        result[tempDate].Add(newPacketSendInfo);
                    }
                    else
                    {
                        result[tempDate] = new List<SmpmPacketInfo> { newPacketSendInfo };
                    }
                }
            }
            return result;

        }
        /// <summary>
        /// Moves the time up to the end of its 8-hour block and zeroes minutes and seconds:
        /// 00:00 of the next day for hours 17–23, 16:00 for hours 9–16, and 08:00 for hours 1–8.
        /// Hour 0 matches no case, so the value is returned unchanged, minutes included (it is in
        /// the previous day's last block, which ends at this midnight).
        /// </summary>
        private DateTime SetStartDate(DateTime date)
        {
            var dtSub = date;
            switch (date.Hour)
            {
                case > 16 and < 24:
                    dtSub = new DateTime(dtSub.Year, dtSub.Month, dtSub.Day, 0, 0, 0).AddDays(1);
                    break;
                case > 8 and <= 16:
                    dtSub = new DateTime(dtSub.Year, dtSub.Month, dtSub.Day, 16, 0, 0);
                    break;
                case > 0 and <= 8:
                    dtSub = new DateTime(dtSub.Year, dtSub.Month, dtSub.Day, 8, 0, 0);
                    break;
            }
            return dtSub;
        }
        /// <summary>
        /// Block number within a day, from the hour of the block end: 08:00 gives 0, 16:00 gives 1,
        /// and midnight gives 2. Hours 17 to 23 also give 2, and hours 1 to 8 give 0.
        /// </summary>
        private static ushort GetIntervalAddField(DateTime date)
        {
            ushort addField = 0;
            switch (date.Hour)
            {
                case 0: case > 16 and < 24:
                    addField = 0x02;
                    break;
                case > 8 and <= 16:
                    addField = 0x01;
                    break;
                case > 0 and <= 8:
                    addField = 0x00;
                    break;
            }
            return addField;
        }
        /// <summary>
        /// Builds the requests date by date, but sends them as one run of group requests. Each
        /// packet's date is looked up by its position, as is the expected packet.
        /// </summary>
        private async Task<Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>> MeasIntervalEnergy(Dictionary<DateTime, List<SmpmPacketInfo>> sendData, List<MeasurementDescriptor> intervalDescriptors, CancellationToken ct = default)
        {
            var getDataBuffers = GenerateIntervalGetDataPacketsBuffers(sendData, ct);
            var dlGroupOutBuffers = GenerateDlGroupRequestPackets(getDataBuffers, ct);
            var meas = new Dictionary<MeasurementDescriptor,
                Dictionary<DateTimeOffset, (double, MeasurementStatus)>>();
            // Holds one expected packet per entry, taken key by key and then entry by entry, which
            // is the order in which the request buffers are built.
            var expectedPacketsInfo = GetExpectedIntervalPacketsInfo(sendData, ct);
            // Holds one date per key, not one per entry, and is indexed with the same counter as
            // the expected packets.
            var expectedDates = GetExpectedIntervalDates(sendData, ct);
            var expectedPacketsInfoCounter = 0;

            foreach (var outBuf in dlGroupOutBuffers)
            {
                try
                {
                    var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);
                    var tmpBuf = inBuf;
                    var offset = 0;

                    while (offset < rd)
                    {
                        var packet = GetDeserialisedUlPacket(tmpBuf, ct);
                        var expectedPacket = expectedPacketsInfo[expectedPacketsInfoCounter];
                        // IntervalPacketProc gets this date and not the time of the block end. The
                        // hour only survives in the add field of the expected packet.
                        var expectedDate = expectedDates[expectedPacketsInfoCounter];
                        if (!CheckIsExpectedPacket(packet, expectedPacket))
                            throw new UnsupportedDataException(
                                $"Пришел неожиданный пакет {packet}",
                                isActual: true);

                        expectedPacketsInfoCounter++;
                        offset += _smpmConverter.IntervalPacketProc(
                            meas,
                            packet,
                            expectedDate,
                            intervalDescriptors);
                        tmpBuf = inBuf.Skip(offset).Take(inBuf.Length - offset).ToArray();
                    }
                }
                catch (OperationCanceledException) when (ct.IsCancellationRequested)
                {
                    throw;
                }
                catch (Exception e)
                {
                    _runtime.LogError(e.Message);
                }
            }
            return meas;
        }
        /// <summary>
        /// Strips the time from each send-data key, in the order the dictionary gives its keys. A
        /// midnight block's key is already the previous day, so it yields that day.
        /// </summary>
        private List<DateTime> GetExpectedIntervalDates(Dictionary<DateTime, List<SmpmPacketInfo>> sendData, CancellationToken ct)
        {
            var result = new List<DateTime>();

            foreach (var (date, _) in sendData)
            {
                result.Add(date.Date);
            }

            return result;
        }
        /// <summary>
        /// Builds get-data buffers key by key, so no single buffer mixes dates. The group requests
        /// built later can still combine buffers of different dates.
        /// </summary>
        private List<byte[]> GenerateIntervalGetDataPacketsBuffers(Dictionary<DateTime, List<SmpmPacketInfo>> sendData, CancellationToken ct = default)
        {
            var result = new List<byte[]>();

            foreach (var (date, packetsInfo) in sendData)
            {
                var bufs = GenerateGetDataPacketsBuffers(date, packetsInfo, ct);
                result.AddRange(bufs);
            }
            return result;
        }
        /// <summary>
        /// DayIdx comes from the key and EhIdx from the block number. For example, the block that
        /// ends at midnight starting day 41 is filed under day 40, so it expects DayIdx 40 with
        /// EhIdx 2.
        /// </summary>
        private List<SmpmUl16bHourProfiles> GetExpectedIntervalPacketsInfo(Dictionary<DateTime, List<SmpmPacketInfo>> sendData, CancellationToken ct = default)
        {
            var expected = new List<SmpmUl16bHourProfiles>();

            foreach (var (date, packetInfo) in sendData)
            {
                foreach (var info in packetInfo)
                {
                    var packet = new SmpmUl16bHourProfiles
                    {
                        DayIdx = (ushort)date.DayOfYear,
                        EhIdx = (byte)info.AddField
                    };

                    expected.Add(packet);
                }
            }
            return expected;
        }
        #endregion

        #region Конфигурируемые параметры
        /// <summary>
        /// Collects the id of each object info in order. A null item is mapped to Undefined, so a
        /// null item, or an item whose id is Undefined, makes the whole call throw.
        /// </summary>
        public List<SmpmPacketsUlId> GetPacketsCmdIds(IEnumerable<SmpmObjectInfo> smpmObjectInfos, CancellationToken ct = default)
        {
            var cmdIds =
                smpmObjectInfos.Select(x => x == null! ? SmpmPacketsUlId.Undefined : x.Id).ToList();

            if (cmdIds.Contains(SmpmPacketsUlId.Undefined))
                throw new UnsupportedDataException(
                    "Возникла ошибка при получении id команд",
                    isActual: true);
            return cmdIds;
        }
        /// <summary>
        /// Returns the protocol method name that builds the given downlink packet. Ids other than
        /// GetData, SetLCR and SetTime give an empty string.
        /// </summary>
        public string GetMethodName(SmpmPacketsDlId name)
        {
            var result = string.Empty;
            switch (name)
            {
                case SmpmPacketsDlId.GetData:
                    result = nameof(_protocol.GenerateDlGetDataPacket);
                    break;
                case SmpmPacketsDlId.SetLCR:
                    result = nameof(_protocol.GenerateSetLCRPacket);
                    break;
                case SmpmPacketsDlId.SetTime:
                    result = nameof(_protocol.GenerateSetTimePacket);
                    break;
            }

            return result;
        }
        /// <summary>
        /// Accepts a packet whose id matches the expected one, and also any Answer or RftBus packet
        /// whatever was expected. Packet contents are not compared.
        /// </summary>
        private bool CheckIsExpectedPacket(
            ISmpmPacket<SmpmPacketsUlId> packet,
            ISmpmPacket<SmpmPacketsUlId> expectedPacket)
        {
            var expectedId = expectedPacket.GetSmpmPacketId();
            var packetId = packet.GetSmpmPacketId();
            return packetId == expectedId || packetId == SmpmPacketsUlId.Answer ||
                   packetId == SmpmPacketsUlId.RftBus;
        }

        #endregion
        
        #region Общие методы
        /// <summary>
        /// Packs the entries for one date into get-data requests of at most
        /// SMPM_GET_DATA_BATCH_SIZE entries, keeping their order. An empty entry list gives no
        /// buffers, and a protocol failure on any batch throws through GetOutBuf.
        /// </summary>
        private List<byte[]> GenerateGetDataPacketsBuffers(DateTime date, List<SmpmPacketInfo> sendDataInfo, CancellationToken ct = default)
        {
            var result = new List<byte[]>();
            var skip = 0;
            while (skip < sendDataInfo.Count)
            {
                // The memory stream only copies the protocol buffer into a new array before it is
                // added.
                using var ms = new MemoryStream();
                var count = Math.Min(SMPM_GET_DATA_BATCH_SIZE, sendDataInfo.Count - skip);
                var packetsInfo = sendDataInfo.GetRange(skip, count).ToList();
                if (packetsInfo.Count == 0)
                    throw new UnsupportedDataException(
                        $"Нет элементов для формирования запроса {packetsInfo}",
                        isActual: true);
                var outBuf = GetOutBuf(date, packetsInfo,ct);
                ms.Write(outBuf);
                result.Add(ms.ToArray());
                skip += count;
            }

            return result;
        }
        /// <summary>
        /// Sends one command and lets the converter process the first reply packet. Any exception
        /// is logged and gives false, as does a reply shorter than 8 bytes. On a TcpUnbBS channel
        /// no reply is read, so the sent command gives true.
        /// </summary>
        internal async Task<bool> SmpmExchange(byte[] outBuf, CancellationToken ct = default)
        {
            var result = true;
            var isUnbBS = IsUnbBSChannel();
            var expectedPacketsInfo = new SmpmUl8bNotUnbAnswer();
            try
            {
                var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);
                if (isUnbBS)
                    return result;
                // Also reached when the resend count is 0 and nothing was sent. The exception is
                // caught below and turns into a false result.
                if (rd < 8)
                    throw new UnsupportedDataException($"Было прочитано меньше {8} байт", isActual: true);
                var offset = 0;
                var packet = GetDeserialisedUlPacket(inBuf, ct);
                // Only the first packet of the reply is parsed. Any bytes after it are ignored,
                // and the byte count returned by the converter is not used further.
                offset += _smpmConverter.CommonProc(packet);
            }
            catch (Exception e)
            {
                _runtime.LogError(e.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Builds the set-time command for dt, and throws instead of returning a null or empty
        /// buffer.
        /// </summary>
        internal byte[] GetSetTimeOutBuf(DateTime dt, CancellationToken ct = default)
        {
            var result = _protocol.GenerateSetTimePacket(dt, ct);

            if (result == null || result.Length == 0)
                throw new UnsupportedDataException(
                    $"Не удалось сформировать запрос {result}",
                    isActual: true);
            return result;
        }
        /// <summary>
        /// Builds the load relay command from the relay id and the operation code, and throws
        /// instead of returning a null or empty buffer.
        /// </summary>
        internal byte[] GetFuncRelayOutBuf(int relayId, int relayOperation, CancellationToken ct = default)
        {
            var result = _protocol.GenerateSetLCRPacket(relayId, relayOperation, ct);

            if (result == null || result.Length == 0)
                throw new UnsupportedDataException(
                    $"Не удалось сформировать запрос {result}",
                    isActual: true);
            return result;
        }
        /// <summary>
        /// Builds the write-parameters command from a prepared downlink packet, and throws instead
        /// of returning a null or empty buffer.
        /// </summary>
        internal byte[] GetWriteParametersOutBuf(ISmpmPacket<SmpmPacketsDlId> packet, CancellationToken ct = default)
        {
            var result = _protocol.GenerateSetWriteParametersPacket(packet, ct);

            if (result == null || result.Length == 0)
                throw new UnsupportedDataException(
                    $"Не удалось сформировать запрос {result}",
                    isActual: true);
            return result;
        }
        #endregion

        #region Чтение параметров

        /// <summary>
        /// Reads supply network parameters for the given entries. It has the same error wrapping as
        /// ReadMeasInstants: cancellation passes through and any other failure becomes an
        /// UnsupportedDataException with isActual false.
        /// </summary>
        internal async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasParameters(List<SmpmPacketInfo> sendDataInfo, List<MeasurementDescriptor> parametersDescriptors, CancellationToken ct)
        {
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            try
            {
                var meas = await GetParametersMeas(sendDataInfo, parametersDescriptors, ct);

                result.AddRange(_smpmConverter.GetMeasValues(meas));
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException(
                    "Не удалось запросить интегральные измерения " + e.Message,
                    isActual: false);
            }

            return result;
        }
        /// <summary>
        /// Puts all entries into a single get-data request, with no splitting into batches of five
        /// and no group request, and parses the one reply with ParametersPacketProc. Errors inside
        /// the exchange are logged, and the values already parsed are returned.
        /// </summary>
        private async Task<Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>> GetParametersMeas(List<SmpmPacketInfo> sendDataInfo, List<MeasurementDescriptor> parametersDescriptors, CancellationToken ct)
        {
            var dt = DateTime.Now;
            var outBuf = GetOutBuf(dt, sendDataInfo, ct);
            var meas = new Dictionary<MeasurementDescriptor,
                Dictionary<DateTimeOffset, (double, MeasurementStatus)>>();
            var expectedPacketsInfo = GetExpectedParametersPacketsInfo(dt, sendDataInfo, ct);
            var expectedPacketsInfoCounter = 0;

            try
            {
                var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);
                var tmpBuf = inBuf;
                var offset = 0;

                while (offset < rd)
                {
                    var packet = GetDeserialisedUlPacket(tmpBuf, ct);
                    var expectedPacket = (ISmpmPacket<SmpmPacketsUlId>)expectedPacketsInfo[expectedPacketsInfoCounter];
                    if (!CheckIsExpectedPacket(packet, expectedPacket))
                        throw new UnsupportedDataException(
                            $"Пришел неожиданный пакет {packet}",
                            isActual: true);

                    expectedPacketsInfoCounter++;
                    offset += _smpmConverter.ParametersPacketProc(meas, packet, dt, parametersDescriptors);
                    tmpBuf = inBuf.Skip(offset).Take(inBuf.Length - offset).ToArray();
                }
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                throw;
            }
            catch (Exception e)
            {
                _runtime.LogError(e.Message);
            }
            return meas;
        }
        /// <summary>
        /// Gives one expected packet per entry, as objects; GetParametersMeas casts each one back
        /// to the packet interface when it uses it.
        /// </summary>
        private List<object> GetExpectedParametersPacketsInfo(DateTime dt, List<SmpmPacketInfo> sendDataInfo, CancellationToken ct)
        {
            var expected = new List<object>();

            foreach (var packetsInfo in sendDataInfo)
            {
                // The CE100 asks for its network parameters with its own packet.
                ISmpmPacket<SmpmPacketsUlId> packet = packetsInfo.CmdId == SmpmUl16bCE100PowerSupplyParams1Phase.CmdNum
                    ? new SmpmUl16bCE100PowerSupplyParams1Phase() : new SmpmUl16bPowerSupplyParam();
        
                expected.Add(packet);
            }
        
            return expected;
        }

        #endregion

        #region Получение событий
        /// <summary>
        /// Walks back one day at a time from dtEnd. For each day it asks for short journal records
        /// with an add field equal to the number already taken for that day, so the same day is
        /// asked again until it returns nothing or a record too old or empty. The loop ends once
        /// dtSelect falls before dtStart; the time of day of dtEnd is kept at each step.
        /// </summary>
        internal async Task<TimestampSequence<Event>> Events(
            string eventType,
            SmpmPacketsUlId eventCmdId,
            DateTime dtStart,
            DateTime dtEnd,
            CancellationToken ct = default)
        {
            var result = new TimestampSequence<Event>();
            // Number of records already taken from the current day. It is reset to 0 on every step
            // back to the previous day.
            var add = 0;
            var dtSelect = dtEnd;
            while (dtSelect >= dtStart)
            {
                _runtime.LogInfo(
                    $"eventCmdId = {eventCmdId} dtSelect = {dtSelect} add = {add}");
                var packetsSendData = GetEventSendData(eventCmdId, dtSelect, add, ct);
                // GetEventSendData always creates this date as its only key, so the lookup cannot
                // miss.
                var events = await GetEvents(dtSelect, packetsSendData[dtSelect], ct);
                if (events.Count == 0)
                {
                    add = 0;
                    dtSelect = dtSelect.AddDays(-1);
                    continue;
                }
                foreach (var ev in events)
                {
                    // A record fixed before dtStart, or one with no parameters, moves the walk to
                    // the previous day. The records after it in the same reply are dropped.
                    if (ev.FixDt < dtStart || ev.EventParameters.Count == 0)
                    {
                        add = 0;
                        dtSelect = dtSelect.AddDays(-1);
                        break;
                    }
                    _runtime.LogInfo(
                        $"EventTypeSymbol = {ev.EventTypeSymbol}, FixDt = {ev.FixDt}");
                    foreach (var (paramName, word) in ev.EventParameters)
                    {
                        _runtime.LogInfo(
                            $"ParamName = {paramName}, Code/Word = {word}");
                    }
                    // Each stored record is stamped with the current UTC time, not with its FixDt.
                    result.Add(new TimestampData<Event>(DateTimeOffset.UtcNow, ev));
                    add += 1;
                }
                // After a full batch, the same day is asked again with the larger add field. For
                // example, a day that returned 2 records is asked again with add 2, and an empty
                // reply then moves the walk on to the previous day.
                continue;
            }
            return result;
        }
        /// <summary>
        /// Sends each get-data buffer as it is, without a group request, and lets EventPacketProc
        /// append the parsed records to the shared list. A failure is logged and the next buffer is
        /// tried.
        /// </summary>
        private async Task<List<Event>> GetEvents(DateTime date, List<SmpmPacketInfo> sendDataInfo, CancellationToken ct)
        {
            var getDataBuffers = GenerateGetDataPacketsBuffers(date, sendDataInfo, ct);
            var expectedPacketsInfo = GetExpectedEventPacketsInfo(date, sendDataInfo, ct);
            var expectedPacketsInfoCounter = 0;
            var events = new List<Event>();

            foreach (var outBuf in getDataBuffers)
            {
                try
                {
                    var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);
                    var tmpBuf = inBuf;
                    var offset = 0;

                    while (offset < rd)
                    {
                        var packet = GetDeserialisedUlPacket(tmpBuf, ct);
                        var expectedPacket = (ISmpmPacket<SmpmPacketsUlId>)expectedPacketsInfo[expectedPacketsInfoCounter];
                        if (!CheckIsExpectedPacket(packet, expectedPacket))
                            throw new UnsupportedDataException(
                                $"Пришел неожиданный пакет {packet}",
                                isActual: true);

                        expectedPacketsInfoCounter++;
                        offset += _smpmConverter.EventPacketProc(events, packet, date);
                        tmpBuf = inBuf.Skip(offset).Take(inBuf.Length - offset).ToArray();
                    }
                }
                catch (OperationCanceledException) when (ct.IsCancellationRequested)
                {
                    throw;
                }
                catch (Exception e)
                {
                    _runtime.LogError(e.Message);
                }
            }
            return events;
        }

        /// <summary>
        /// One expected journal packet per entry, with its type chosen by the event command id.
        /// </summary>
        private List<SmpmUl16bShortJournalBase> GetExpectedEventPacketsInfo(DateTime date, List<SmpmPacketInfo> sendDataInfo,
            CancellationToken ct)
        {
            var expected = new List<SmpmUl16bShortJournalBase>();

            foreach (var packetsInfo in sendDataInfo)
            {
                var packet = GetExpectedEventPacketInfo(packetsInfo.CmdId);
                expected.Add(packet);
            }

            return expected;
        }

        /// <summary>
        /// Maps each event command id to an empty packet object of the matching journal type. Any
        /// other id throws UnsupportedDataException.
        /// </summary>
        private SmpmUl16bShortJournalBase GetExpectedEventPacketInfo(SmpmPacketsUlId cmdId)
        {
            return cmdId switch
            {
                SmpmPacketsUlId.EventU => new SmpmUl16bShortJournalU(),
                SmpmPacketsUlId.EventI => new SmpmUl16bShortJournalI(),
                SmpmPacketsUlId.EventPowerOnOff => new SmpmUl16bShortJournalPowerOnOff(),
                SmpmPacketsUlId.EventDataCorrection => new SmpmUl16bShortJournalDataCorrection(),
                SmpmPacketsUlId.EventExternalInfluence => new SmpmUl16bShortJournalExternalInfluence(),
                SmpmPacketsUlId.EventCommunicationEvents => new SmpmUl16bShortJournalCommunicationEvents(),
                SmpmPacketsUlId.EventAccessControl => new SmpmUl16bShortJournalAccessControl(),
                SmpmPacketsUlId.EventSelfDiagnosis => new SmpmUl16bShortJournalSelfDiagnosis(),
                SmpmPacketsUlId.EventExceedTan => new SmpmUl16bShortJournalExceedTan(),
                SmpmPacketsUlId.EventQualityNetworkParameters => new SmpmUl16bShortJournalQualityNetworkParameters(),
                SmpmPacketsUlId.EventTimeСorrection => new SmpmUl16bShortJournalTimeCorrection(),
                _ => throw new UnsupportedDataException(
                    "Не подходящий сmdId пакета для событий",
                    isActual: true)
            };
        }
        /// <summary>
        /// Builds a single-entry send map for one date. The add field is the number of records to
        /// skip on that date.
        /// </summary>
        private Dictionary<DateTime, List<SmpmPacketInfo>> GetEventSendData(SmpmPacketsUlId eventCmdId, DateTime date, int add, CancellationToken ct)
        {
            var result = new Dictionary<DateTime, List<SmpmPacketInfo>>();
            var addField = GetEventAddField(add);
            var newPacketSendInfo = new SmpmPacketInfo(eventCmdId, addField);
            if (result.ContainsKey(date))
            {
                result[date].Add(newPacketSendInfo);
            }
            else
            {
                result[date] = new List<SmpmPacketInfo> { newPacketSendInfo };
            }
            return result;
        }
        /// <summary>
        /// Passes the record count through as the add field. A count above 65535 does not fit in
        /// the ushort.
        /// </summary>
        private ushort GetEventAddField(int add)
        {
            return (ushort)add;
        }

        #endregion
        /// <summary>
        /// Asks for the meter information packet with add field 0 and returns the parsed packet. If
        /// the exchange fails, cancellation included, the error is logged and a fresh, unfilled
        /// SmpmUl16bMeterInfo is returned.
        /// </summary>
        internal async Task<SmpmUl16bMeterInfo> GetSmpmMeterInfo(CancellationToken ct)
        {
            var sendDataInfo = new List<SmpmPacketInfo>
            {
                new(SmpmPacketsUlId.MeterInfo,0)
            };

            var dt = DateTime.Now;
            var getDataBuffers = GenerateGetDataPacketsBuffers(dt, sendDataInfo, ct);
            var expectedPacketsInfo = new SmpmUl16bMeterInfo();
            var smpmMeterInfo = new SmpmUl16bMeterInfo();

            foreach (var outBuf in getDataBuffers)
            {
                try
                {
                    var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);
                    var tmpBuf = inBuf;
                    var packet = GetDeserialisedUlPacket(tmpBuf, ct);
                    var expectedPacket = expectedPacketsInfo;
                    if (!CheckIsExpectedPacket(packet, expectedPacket))
                        throw new UnsupportedDataException("Не удалось получить SmpmUl16bMeterInfoId", isActual: true);
                    // An Answer or RftBus packet passes the check but is not a SmpmUl16bMeterInfo,
                    // so this cast gives null and the method returns null.
                    smpmMeterInfo = packet as SmpmUl16bMeterInfo;
                }
                catch (Exception e)
                {
                    _runtime.LogError(e.Message);
                }
            }
            return smpmMeterInfo;
        }
        #region ВПО

        /// <summary>
        /// Requests a single packet of type T, with the command id taken from a new T and add field
        /// 0. Errors from building the request or from the null check are rethrown with isActual
        /// false, while cancellation passes through.
        /// </summary>
        public async Task<T> SmpmGetOnePacket<T>(DateTime dt, CancellationToken ct = default)
        where T: ISmpmPacket<SmpmPacketsUlId>, new()
        {
            try
            {
                var packet = new T();
                var id = packet.GetSmpmPacketId();

                var packetsCmdId = new List<SmpmPacketInfo>
                {
                    new(id, 0)
                };

                var outBuf = GetOutBuf(dt, packetsCmdId,ct);
                // GetSmpmPacket logs its own failures and returns a new T instead, so a failed
                // exchange often comes back as an empty packet rather than null.
                packet = await GetSmpmPacket<T>(outBuf, ct);
                if (packet == null!)
                    throw new UnsupportedDataException(
                        $"SmpmGetOnePacket не удалось получить пакет с типом {typeof(T)}",
                        isActual: true);

                return packet;
            }
            catch (UnsupportedDataException e)
            {
                throw new UnsupportedDataException(
                    $"Возникла ошибка при чтении ВПО: " + e.Message, isActual: false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException(
                    $"Чтение объекта ВПО {typeof(T)} - ошибка {e.Message}", isActual: false);
            }
        }
        /// <summary>
        /// Same as the overload above, except that the caller supplies the add field of the
        /// request.
        /// </summary>
        public async Task<T> SmpmGetOnePacket<T>(DateTime dt, ushort addField, CancellationToken ct = default)
            where T : ISmpmPacket<SmpmPacketsUlId>, new()
        {
            try
            {
                var packet = new T();
                var id = packet.GetSmpmPacketId();

                var packetsCmdId = new List<SmpmPacketInfo>
                {
                    new(id, addField)
                };

                var outBuf = GetOutBuf(dt, packetsCmdId,ct);
                packet = await GetSmpmPacket<T>(outBuf, ct);
                if (packet == null!)
                    throw new UnsupportedDataException(
                        $"SmpmGetOnePacket не удалось получить пакет с типом {typeof(T)}",
                        isActual: true);

                return packet;
            }
            catch (UnsupportedDataException e)
            {
                throw new UnsupportedDataException(
                    $"Возникла ошибка при чтении ВПО: " + e.Message, isActual: false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException(
                    $"Чтение объекта ВПО {typeof(T)} - ошибка {e.Message}", isActual: false);
            }
        }
        /// <summary>
        /// This method and the ones after it hand a packet that was already read to the converter
        /// chosen by InitSmpmConverter, and do no channel input or output.
        /// </summary>
        public DateTimeOffset SmpmGetCurrentDeviceClock(SmpmUl16bMeterState meterState)
        {
            return _smpmConverter.CurrentDeviceClockPacketProc(meterState);
        }

        public ushort GetCurrentTransformationRatio(SmpmUl16bMeterInfo meterInfo)
        {
             return _smpmConverter.CurrentTransformationRatioProc(meterInfo);
        }
        public ushort GetVoltageTransformationRatio(SmpmUl16bMeterInfo meterInfo)
        {
             return _smpmConverter.VoltageTransformationRatioProc(meterInfo);
        }

        internal string SmpmGetProfileAveragingInterval(SmpmUl16bProfileIntervalTimeR profileIntervalTime)
        {
            return _smpmConverter.ProfileAveragingIntervalProc(profileIntervalTime);
        }
        internal bool GetEnergySettingsTransformationCoeff(SmpmUl16bEneDirCntR eneDirCnt)
        {
            return _smpmConverter.EnergyTransformationCoeffProc(eneDirCnt);
        }
        internal int GetEnergyDirectionCount(SmpmUl16bEneDirCntR eneDirCnt)
        {
            return _smpmConverter.EnergyDirectionCountProc(eneDirCnt);
        }
        internal uint GetAgreedVoltagePowerSupply(SmpmUl16bAgreedVoltageR agreedVoltage)
        {
            return _smpmConverter.AgreedVoltagePowerSupplyProc(agreedVoltage);
        }
        internal (string?,bool) GetDevicePointData(SmpmUl16bMeterPointIdR pointData)
        {
            return _smpmConverter.DevicePointDataProc(pointData);
        }
        internal byte GetBillingPeriodEndTime(SmpmUl16bPayDayR payDay)
        {
            return _smpmConverter.BillingPeriodEndTimeProc(payDay);
        }
        internal string GetFirmware(SmpmUl16bMeterInfo meterInfo)
        {
            return _smpmConverter.FirmwareProc(meterInfo);
        }

        internal string GetDeviceType (SmpmUl16bMeterInfo meterInfo)
        {
            return _smpmConverter.DeviceTypeProc(meterInfo);
        }

        internal string GetSerialNum(SmpmUl16bMeterInfo meterInfo)
        {
            return _smpmConverter.SerialNumProc(meterInfo);
        }

        internal string GetSmpmVersion(SmpmUl16bMeterInfo meterInfo)
        {
            return _smpmConverter.SmpmVersionProc(meterInfo);
        }

        internal SmpmRelaySwitch GetRelaySwitchPosition(SmpmUl16bMeterState meterState)
        {
            return _smpmConverter.SmpmRelaySwitchPositionProc(meterState);
        }
        internal SmpmRelayLoadStatus GetRelayBlockerStatus(SmpmUl16bRelayLoadStatusR relayLoadStatus)
        {
            return _smpmConverter.SmpmRelayBlockerStatusProc(relayLoadStatus);
        }
        internal bool GetLoadRelay1(SmpmUl16bRelayLoadStateR relayLoadState)
        {
            return _smpmConverter.SmpmLoadRelay1Proc(relayLoadState);
        }
        internal SmpmRelayLoadMode GetRelayLoadMode(SmpmUl16bRelayLoadModeR relayLoadMode)
        {
            return _smpmConverter.SmpmRelayLoadModeProc(relayLoadMode);
        }
        internal uint GetThresholdOverDifferentialCurrentValue(SmpmUl16bLimDiffValR limDiffVal)
        {
            return _smpmConverter.SmpmThresholdOverDifferentialCurrentValueProc(limDiffVal);
        }
        internal uint GetThresholdLimiterTemperature(SmpmUl16bLimTemValR limTemVal)
        {
            return _smpmConverter.SmpmThresholdLimiterTemperatureProc(limTemVal);
        }
        internal uint GetThresholdForLimiterActivePower(SmpmUl16bLimPValR limPVal)
        {
            return _smpmConverter.SmpmThresholdForLimiterActivePowerProc(limPVal);
        }
        internal uint GetLimiterMinUnderTimeUnbalans(SmpmUl16bLimDiffTimeR limDiffTime)
        {
            return _smpmConverter.SmpmLimiterMinUnderTimeUnbalansProc(limDiffTime);
        }
        internal uint GetLimiterMinUnderTimeTemperature(SmpmUl16bLimTemTimeR limTemTime)
        {
            return _smpmConverter.SmpmLimiterMinUnderTimeTemperatureProc(limTemTime);
        }
        internal uint GetLimiterMinUnderTimeActivPower(SmpmUl16bLimPTimeR limPTime)
        {
            return _smpmConverter.SmpmLimiterMinUnderTimeActivPowerProc(limPTime);
        }
        internal uint GetLimiterMinUnderTimeVoltage(SmpmUl16bLimUTimeR limUTime)
        {
            return _smpmConverter.SmpmLimiterMinUnderTimeVoltageProc(limUTime);
        }
        internal uint GetLimiterMinUnderTimeCurrent(SmpmUl16bLimITimeR limITime)
        {
            return _smpmConverter.SmpmLimiterMinUnderTimeCurrentProc(limITime);
        }
        internal uint GetLimiterMinUnderTimeMagnetic(SmpmUl16bLimMagTimeR limMagTime)
        {
            return _smpmConverter.SmpmLimiterMinUnderTimeMagneticProc(limMagTime);
        }
        internal uint GetThresholdActionVoltage(SmpmUl16bLimUValR limUVal)
        {
            return _smpmConverter.SmpmThresholdActionVoltageProc(limUVal);
        }
        internal uint GetThresholdActionCurrent(SmpmUl16bLimIValR limIVal)
        {
            return _smpmConverter.SmpmThresholdActionCurrentProc(limIVal);
        }
        internal SpecialDaysTable[] GetSpecialDaysTable(SmpmUl16bSpecialDaysTableR specialDaysTable)
        {
            return _smpmConverter.SmpmSpecialDaysTableProc(specialDaysTable);
        }
        internal SpecialDaysDTO? GetSpecialDaysDto(List<SpecialDaysTable> specialDaysTables)
        {
            return _smpmConverter.GetSpecialDaysDto(specialDaysTables);
        }
        internal DateTime? GetSetACTime(SmpmUl16bDataPassivActivationR dataPassivActivation)
        {
            return _smpmConverter.SmpmSetACTimesProc(dataPassivActivation);
        }
        internal List<TariffsDaysProfile> GetACDayProfile(SmpmUl16bDayProfBaseR dayProf)
        {
            return _smpmConverter.SmpmACDayProfileProc(dayProf);
        }
        internal List<TariffsWeekProfile> GetACWeekProfile(SmpmUl16bWeekProfBaseR weekProf)
        {
            return _smpmConverter.SmpmACWeekProfileProc(weekProf);        
        }
        /// <summary>
        /// Declared async but awaits nothing, so the task it returns is already complete.
        /// </summary>
        internal async Task<string> GetSmpmACProfileName(SmpmUl16bNameProfBaseR nameProf)
        {
            return _smpmConverter.SmpmACProfileNameProc(nameProf);
        }
        internal List<TariffsSeason> GetACSeasProfile(SmpmUl16bWeekSeasBaseR weekSeas, string name)
        {
            return _smpmConverter.SmpmACSeasProfileProc(weekSeas, name);
        }
        
        /// <summary>
        /// Sends one request and keeps the last packet of type T found in the reply. A NotUnb
        /// answer is passed to the converter and kept out of the result, and any other packet ends
        /// parsing. Every exception, cancellation included, is logged, and the caller then gets the
        /// last T seen or a new T.
        /// </summary>
        internal async Task<T> GetSmpmPacket<T>(
            byte[] outBuf,
            CancellationToken ct) where T : ISmpmPacket<SmpmPacketsUlId>, new()
        {
            var response = new T();
            try
            {
                var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);

                var tmpBuf = inBuf;
                var offset = 0;

                while (offset < rd)
                {
                    var packet = GetDeserialisedUlPacket(tmpBuf, ct);
                    switch (packet)
                    {
                        case T smpmPacket:
                            response = smpmPacket;
                            break;
                        // An 8-byte NotUnb answer can come in the same reply as the data packet.
                        // It is handed to the converter, and the response keeps whatever T was
                        // already found.
                        case SmpmUl8bNotUnbAnswer smpmUl8bAnswer:
                            _smpmConverter.SmpmUl8bNotUnbAnswerProc(smpmUl8bAnswer);
                            break;
                        default:
                            throw new UnsupportedDataException(
                                $"Возникла ошибка при получении ответа, пришел не тот пакет {packet}",
                                isActual: true);
                    }

                    // Moves the offset by the size the packet reports, not by a converter's byte
                    // count as the measurement loops do.
                    offset += packet.GetPacketSize();
                    tmpBuf = inBuf.Skip(offset).Take(inBuf.Length - offset).ToArray();
                }
            }
            catch (Exception e)
            {
                _runtime.LogError(e.Message);
            }

            return response;
        }
        /// <summary>
        /// Like GetSmpmPacket, but only packets of type T are accepted, so an answer packet in the
        /// reply ends parsing. The error is logged, and the T already found, or a new T, is
        /// returned.
        /// </summary>
        internal async Task<T> SetSmpmPacket<T>(
            byte[] outBuf,
            CancellationToken ct) where T : ISmpmPacket<SmpmPacketsUlId>, new()
        {
            var response = new T();
            try
            {
                var (inBuf, rd) = await SmpmRequestResponse(outBuf, ct);

                var tmpBuf = inBuf;
                var offset = 0;

                while (offset < rd)
                {
                    var packet = GetDeserialisedUlPacket(tmpBuf, ct);

                    switch (packet)
                    {
                        case T smpmPacket:
                            response = smpmPacket;
                            break;
                        default:
                            throw new UnsupportedDataException(
                                $"Возникла ошибка при получении ответа, пришел не тот пакет {packet}",
                                isActual: true);
                    }

                    offset += packet.GetPacketSize();
                    tmpBuf = inBuf.Skip(offset).Take(inBuf.Length - offset).ToArray();
                }
            }
            catch (Exception e)
            {
                _runtime.LogError(e.Message);
            }

            return response;
        }
        #endregion
    }
}
