/*
 * Parses a log read reply into a flat list of entries. The header gives the log type, the last
 * record id, the start and end times and a record limit. Each record after it adds its id, its
 * fixation time and a signed value, plus a line state for the protection-line type only.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CipsLog;
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_LOG
{
    /// <summary>
    /// A 15-byte header followed by 10-byte records; the header values are copied onto every
    /// record.
    /// </summary>
    public class CEAC_R_CIPS_LOG_ANSWER
    {
        public List<CipsLogResponse> Answer { get; }

        public CEAC_R_CIPS_LOG_ANSWER(Memory<byte> bytes)
        {
            const ushort HEADER_SIZE = 15;
            const ushort RECORD_SIZE = 10;

            // A header-only reply means no records and yields an empty list.
            if (bytes.Length == HEADER_SIZE)
            {
                Answer = new List<CipsLogResponse>();
                // Returning here skips header decoding, so a header-only reply gives no log type
                // or times to the caller.
                return;
            }

            Answer = new List<CipsLogResponse>();

            var type = (CipsLogType)bytes.Span[0];
            // Header layout is byte 0 for the type, 1-4 for the last record id, 5-8 for the start,
            // 9-12 for the end and 13-14 for the maximum record count, and multi-byte integers are
            // little-endian.
            var lastRecordId = BinaryPrimitives.ReadUInt32LittleEndian(bytes.Span.Slice(1, 4));
            var startTime = UspdTypeConverter.GetDT32Date(bytes.Span.Slice(5, 4), TimeSpan.Zero);
            var endTime = UspdTypeConverter.GetDT32Date(bytes.Span.Slice(9, 4), TimeSpan.Zero);
            var maxAnswerRecords = BinaryPrimitives.ReadUInt16LittleEndian(bytes.Span.Slice(13, 2));

            // A partial trailing record is dropped; 38 bytes give (38-15)/10 = 2 records.
            int recordsCount = (bytes.Length - HEADER_SIZE) / RECORD_SIZE;
            // A reply of 16 to 24 bytes passes the header-only check but still yields no records,
            // for example 20 gives (20-15)/10 = 0.
            for (int i = 0; i < recordsCount; i++)
            {
                // Record i starts at 15 + 10i, so the third record (i = 2) covers bytes 35 to 44.
                var recordOffset = HEADER_SIZE + (i * RECORD_SIZE);
                var record = bytes.Slice(recordOffset, RECORD_SIZE).Span;
                // Only the last-records log type carries a line-state byte at record offset 9;
                // other types leave it null.
                var lineDefense = type == CipsLogType.CIPS_PROTECTION_LINE
                    ? (ProtectionLineState)(sbyte)record[9]
                    : (ProtectionLineState?)null;

                // Record layout is a little-endian id in bytes 0-3, the fixation time in 4-7 and
                // byte 8 read as signed, so 255 becomes -1.
                var logRecord = new CipsLogResponse
                {
                    LogType = type,
                    LastRecordId = lastRecordId,
                    StartTime = startTime,
                    EndTime = endTime,
                    MaxAnswerRecords = maxAnswerRecords,
                    RecordId = BinaryPrimitives.ReadUInt32LittleEndian(record.Slice(0, 4)),
                    FixationTime = UspdTypeConverter.GetDT32Date(record.Slice(4, 4), TimeSpan.Zero),
                    LogValue = (sbyte)record[8],
                    LineDefense = lineDefense
                };

                Answer.Add(logRecord);
            }
        }
    }

    public class CipsLogResponse
    {
        public CipsLogType LogType { get; set; }
        public uint LastRecordId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public ushort MaxAnswerRecords { get; set; }
        public uint RecordId { get; set; }
        public DateTime FixationTime { get; set; }
        public sbyte LogValue { get; set; }
        public ProtectionLineState? LineDefense { get; set; }
    }
}
