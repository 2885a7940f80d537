/*
 * Decodes a 157-byte GSM/GPRS status reply into GpsStatusV4_11. The constructor walks the buffer
 * at fixed offsets in ascending order, reading connection flags and timestamps, module text
 * fields, four address bytes, server, DalnoVo and CSD states, a baud rate and a serial byte
 * format. Every 4-byte time is decoded as DT32 with a zero offset. getFormatByte turns the final
 * byte into a string such as 8-N-1.
 */
using System;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatusV4_11
{
    public class CMD_R_GSMGPRS_ST_GPS_STATUS_V4_11_ANSWER
    {
        public GpsStatusV4_11 Answer { get; protected set; }

        public CMD_R_GSMGPRS_ST_GPS_STATUS_V4_11_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;

            var result = new GpsStatusV4_11
            {
                GprsConnectionStatus = span[0] != 0,
                GprsLastConnectDateTime = UspdTypeConverter.GetDT32Date(span.Slice(1, 4), TimeSpan.Zero),
                GprsLastDisconnectDateTime = UspdTypeConverter.GetDT32Date(span.Slice(5, 4), TimeSpan.Zero),
                GprsLastReconnectDateTime = UspdTypeConverter.GetDT32Date(span.Slice(9, 4), TimeSpan.Zero),
                GsmModuleImei = UspdTypeConverter.GetStringUTF8(span.Slice(13, 16)),
                NetworkOperationMode = UspdTypeConverter.GetStringUTF8(span.Slice(29, 50))
            };

            // Bytes 79 to 82 are copied as four separate ints in buffer order, so the bytes 0A 00
            // 00 01 give [10, 0, 0, 1].
            var ipAddress = span.Slice(79, 4);
            result.IpAddress = ipAddress.ToArray().Select(x => (int)x).ToArray();

            result.GsmModuleVersion = UspdTypeConverter.GetStringUTF8(span.Slice(83, 50));
            result.GsmLastReinitDateTime = UspdTypeConverter.GetDT32Date(span.Slice(133, 4), TimeSpan.Zero);

            var serverCheckResultValue = span[137];
            // A raw 0x80 at offset 137 is mapped to 0 before the enum cast, so it is reported as
            // the ServerCheckResult member numbered 0; every other byte passes through unchanged.
            var serverCheckResultValueHack = serverCheckResultValue != 0x80 ? span[137] : 0;
            var serverCheckResult = (ServerCheckResult)serverCheckResultValueHack;
            
            result.ServerCheckResult = serverCheckResult;
            result.LastServerConnectionCheckDateTime = UspdTypeConverter.GetDT32Date(span.Slice(138, 4), TimeSpan.Zero);

            result.DalnoVoConnectionState = (DalnoVoConnectionState)span[142];
            result.DalnoVoConnectionStatusChangeDateTime = UspdTypeConverter.GetDT32Date(span.Slice(143, 4), TimeSpan.Zero);

            result.CsdConnectionState = (CsdConnectionState)span[147];
            result.CsdConnectionStatusChangeDateTime = UspdTypeConverter.GetDT32Date(span.Slice(148, 4), TimeSpan.Zero);

            // The baud rate is a signed 32-bit little-endian integer at offset 152; the bytes 00
            // C2 01 00 read as 115200.
            result.GsmInterfaceBaudRate = BinaryPrimitives.ReadInt32LittleEndian(span.Slice(152, 4));
            // The last byte, at offset 156, is turned into text; a parity value of 3 makes
            // getFormatByte throw, which aborts the whole constructor.
            result.ByteFormat = getFormatByte(span[156]);

            Answer = result;
        }

        /// <summary>
        /// Builds a data-bits/parity/stop-bits string from a bit field. Bit 0 picks 8 or 7 data
        /// bits, bits 1 and 2 pick N, E or O parity, and bit 3 picks 2 or 1 stop bits. For example,
        /// 0x03 gives 8-E-1 and 0x09 gives 8-N-2. Higher bits are ignored.
        /// </summary>
        private string getFormatByte(byte value)
        {
            var numStopBits = (value & 0x01) != 0 ? '8' : '7';
            var parityBits = (value & 0x06) >> 1;
            // Both parity bits set gives a value of 3, which has no mapping and throws
            // ArgumentOutOfRangeException.
            var parityChar = parityBits switch
            {
                0 => 'N',
                1 => 'E',
                2 => 'O',
                _ => throw new ArgumentOutOfRangeException(nameof(value))
            };
            var stopBits = (value & 0x08) != 0 ? '2' : '1';
            return $"{numStopBits}-{parityChar}-{stopBits}";
        }
    }

    /// <summary>
    /// Holds the decoded status; the times come from DT32 fields and IpAddress holds four octets as
    /// ints.
    /// </summary>
    public class GpsStatusV4_11
    {
        public bool GprsConnectionStatus { get; set; }
        public DateTime GprsLastConnectDateTime { get; set; }
        public DateTime GprsLastDisconnectDateTime { get; set; }
        public DateTime GprsLastReconnectDateTime { get; set; }
        public string GsmModuleImei { get; set; }
        public string NetworkOperationMode { get; set; }
        public int[] IpAddress { get; set; }
        public string GsmModuleVersion { get; set; }
        public DateTime GsmLastReinitDateTime { get; set; }
        public ServerCheckResult ServerCheckResult { get; set; }
        public DateTime LastServerConnectionCheckDateTime { get; set; }
        public DalnoVoConnectionState DalnoVoConnectionState { get; set; }
        public DateTime DalnoVoConnectionStatusChangeDateTime { get; set; }
        public CsdConnectionState CsdConnectionState { get; set; }
        public DateTime CsdConnectionStatusChangeDateTime { get; set; }
        public int GsmInterfaceBaudRate { get; set; }
        public string ByteFormat { get; set; }
    }
}
