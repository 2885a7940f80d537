/*
 * Parses a read reply for a single accounting channel. A 5-byte header carries the selector, the
 * shared data type and tariff nibbles, and a 24-bit channel. It is followed by 13-byte records of
 * timestamp, status and 8-byte double, and every result repeats the header's type, tariff and
 * channel.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData
{
    public class READ_FORMAT_12_ANSWER : FormatReadAnswerAbstract
    {
        public READ_FORMAT_12_ANSWER(Memory<byte> bytes)
        {
            const int READ_STATUS_INFO_TIME_FORMAT_SIZE = 13;
            const int CURRENT_CMD_DATE_OFFSET = 5;
            // A 31-byte reply gives (31 - 5) / 13 = 2 records; a partial trailing record is
            // ignored.
            var regCount = (bytes.Length - CURRENT_CMD_DATE_OFFSET) / READ_STATUS_INFO_TIME_FORMAT_SIZE;
            var buf = bytes.Span;
            var dataType = (Models.ModelsRequest.ReadDataV2_2.DataType)(buf[1] & 0x0F);
            var tariff = (Models.ModelsRequest.ReadDataV2_2.Tariffs)(buf[1] >> 4);
            // Header bytes 2-4 are padded with a zero high byte, and host byte order applies.
            var accountingChannel = BitConverter.ToInt32([buf[2], buf[3], buf[4], 0x00]);
            var results = new List<ResultReadingData>();
            for (int i = 0; i < regCount; i++)
            {
                var start = CURRENT_CMD_DATE_OFFSET + i * READ_STATUS_INFO_TIME_FORMAT_SIZE;
                var dataSlice = bytes.Slice(start, READ_STATUS_INFO_TIME_FORMAT_SIZE);
                var buffData = dataSlice.Span;
                // Record layout: bytes 0-3 timestamp, byte 4 status, bytes 5-12 value.
                results.Add(new ResultReadingData(
                    dataType,
                    tariff,
                    accountingChannel,
                    UspdTypeConverter.GetDT32Date(buffData.Slice(0, 4)),
                    (DataStatus)buffData[4],
                    BitConverter.ToDouble(buffData.Slice(5, buffData.Length - 5))));
            }

            ReadingResults = results;
        }
    }
}
