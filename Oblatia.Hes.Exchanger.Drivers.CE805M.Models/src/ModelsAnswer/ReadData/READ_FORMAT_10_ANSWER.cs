/*
 * Parses a read reply whose byte 0 is the format selector and whose byte 1 low nibble is the data
 * type shared by all records, followed by 16-byte records. Each record carries its own tariff, a
 * 20-bit accounting channel, a timestamp, a status byte and an 8-byte double value.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData
{
    public class READ_FORMAT_10_ANSWER : FormatReadAnswerAbstract
    {
        public READ_FORMAT_10_ANSWER(Memory<byte> bytes)
        {
            const int REGIT_STATUS_INFO_FORMAT10_SIZE = 16;
            const int CURRENT_CMD_DATE_OFFSET = 2;
            // Only whole records are read: a 40-byte buffer gives (40 - 2) / 16 = 2 records, and
            // its last 6 bytes are ignored.
            var regCount = (bytes.Length - CURRENT_CMD_DATE_OFFSET) / REGIT_STATUS_INFO_FORMAT10_SIZE;
            var buf = bytes.Span;
            var dataType = (Models.ModelsRequest.ReadDataV2_2.DataType)(buf[1] & 0x0F);
            var results = new List<ResultReadingData>();

            for (int i = 0; i < regCount; i++)
            {
                var start = CURRENT_CMD_DATE_OFFSET + i * REGIT_STATUS_INFO_FORMAT10_SIZE;
                var dataSlice = bytes.Slice(start, REGIT_STATUS_INFO_FORMAT10_SIZE);
                var buffData = dataSlice.Span;
                // The channel takes bytes 0 and 1 plus the low nibble of byte 2, and the tariff
                // takes the high nibble of byte 2. On a little-endian host, 0x34 0x12 0xA5 give
                // channel 0x51234 (332340) and tariff 10. BitConverter uses host byte order for
                // the channel and the double.
                results.Add(new ResultReadingData(
                    dataType,
                    (Models.ModelsRequest.ReadDataV2_2.Tariffs)(buffData[2] >> 4),
                    BitConverter.ToInt32([buffData[0], buffData[1], (byte)(buffData[2] & 0x0F), 0x00]),
                    UspdTypeConverter.GetDT32Date(buffData.Slice(3, 4)),
                    (DataStatus)buffData[7],
                    BitConverter.ToDouble(buffData.Slice(8, buffData.Length - 8))));
            }

            ReadingResults = results;
        }
    }
}
