/*
 * Parses a read reply with a 2-byte header: the selector, then a byte whose low nibble is the data
 * type and whose high nibble is the tariff, both shared by every record. The header is followed by
 * 16-byte records, each holding a 24-bit channel, a timestamp, a status byte and an 8-byte double.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData
{
    public class READ_FORMAT_11_ANSWER : FormatReadAnswerAbstract
    {
        public READ_FORMAT_11_ANSWER(Memory<byte> bytes)
        {
            const int READ_STATUS_INFO_FORMAT11_SIZE = 16;
            const int CURRENT_CMD_DATE_OFFSET = 2;
            // Trailing bytes short of a full 16-byte record are dropped; a 2-byte reply yields an
            // empty list.
            var regCount = (bytes.Length - CURRENT_CMD_DATE_OFFSET) / READ_STATUS_INFO_FORMAT11_SIZE;
            var buf = bytes.Span;
            var dataType = (Models.ModelsRequest.ReadDataV2_2.DataType)(buf[1] & 0x0F);
            var tariff = (Models.ModelsRequest.ReadDataV2_2.Tariffs)(buf[1] >> 4);
            var results = new List<ResultReadingData>();

            for (int i = 0; i < regCount; i++)
            {
                var start = CURRENT_CMD_DATE_OFFSET + i * READ_STATUS_INFO_FORMAT11_SIZE;
                var dataSlice = bytes.Slice(start, READ_STATUS_INFO_FORMAT11_SIZE);
                var buffData = dataSlice.Span;
                // All three channel bytes count here, unlike format 10: on a little-endian host,
                // 0x34 0x12 0xA5 give 0xA51234 (10818100). Bytes 3-6 are the timestamp, byte 7 the
                // status and bytes 8-15 the value.
                results.Add(new ResultReadingData(
                    dataType,
                    tariff,
                    BitConverter.ToInt32([buffData[0], buffData[1], buffData[2], 0x00]),
                    UspdTypeConverter.GetDT32Date(buffData.Slice(3, 4)),
                    (DataStatus)buffData[7],
                    BitConverter.ToDouble(buffData.Slice(8, buffData.Length - 8))));
            }

            ReadingResults = results;
        }
    }
}
