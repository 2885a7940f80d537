/*
 * Decodes a fixed-layout SSH client settings reply of at least 79 bytes into SshClientParameters.
 * Multi-byte numbers are read little-endian through BinaryPrimitives, and text fields are fixed
 * 32-byte UTF-8 areas. A packed two-byte date is unpacked into a DateTime before the object is
 * built.
 */
using System;
using System.Buffers.Binary;
using System.Net;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers
{
    public class CEAR_SSH_CLIENT_PARAMS_ANSWER
    {
        public SshClientParameters Answer { get; }

        public CEAR_SSH_CLIENT_PARAMS_ANSWER(Memory<byte> bytes)
        {
            var buff = bytes.Span;
            ushort bitDataDateTime = BinaryPrimitives.ReadUInt16LittleEndian(buff.Slice(72, 2));

            // In the packed date, bits 15-9 are years after 2000 (0-127), bits 8-5 the month and
            // bits 4-0 the day. The month check must come before DaysInMonth, which throws for
            // months outside 1-12.
            int year = ((bitDataDateTime >> 9) & 0x7F) + 2000;
            int month = (bitDataDateTime >> 5) & 0x0F;
            int day = (bitDataDateTime >> 0) & 0x1F;


            // A zero or out-of-range month or day, as in an all-zero date field, gives
            // DateTime.MinValue instead of failing the whole parse.
            var date = month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year, month)
                ? new DateTime(year, month, day)
                : DateTime.MinValue;
            // Layout: 0-3 IPv4 address, 4-5 and 6-7 ports, 8-39 user name, 40-71 password, and
            // 74-78 single-byte hours, durations and update mode.
            Answer = new SshClientParameters()
            {
                IPAddress = new IPAddress(buff.Slice(0, 4)),
                Port = BinaryPrimitives.ReadUInt16LittleEndian(buff.Slice(4, 2)),
                SshPort = BinaryPrimitives.ReadUInt16LittleEndian(buff.Slice(6, 2)),
                Username = UspdTypeConverter.GetStringUTF8(buff.Slice(8, 32)),
                Password = UspdTypeConverter.GetStringUTF8(buff.Slice(40, 32)),
                LogsUploadExpirationDate = date,
                LogsUploadHourUtc = buff[74],
                MaxLogsUploadDurationMinutes = buff[75],
                UpdateMode = (SshUpdateMode)buff[76],
                UpdateCheckHourUtc = buff[77],
                MaxUpdateDownloadDurationMinutes = buff[78]
            };
        }
    }
}
