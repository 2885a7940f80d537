/*
 * Decodes a seven-byte cell-signal reply: byte 0 is the sign value, bytes 1 and 2 are the quality
 * and bit error rate, and bytes 3 to 6 are a DT32 timestamp with a zero offset.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.CellSignalQuality
{
    public class CMD_R_GSMGPRS_ST_CELL_SIGNAL_QUALITY_ANSWER
    {
        public ResultCellSignalQuality Answer { get; protected set; }

        public CMD_R_GSMGPRS_ST_CELL_SIGNAL_QUALITY_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;

            // A raw 99 in the quality or bit-error-rate byte becomes null rather than a number,
            // while any other byte value is kept as is.
            Answer = new ResultCellSignalQuality
            {
                NetworkSignalSign = span[0],
                SignalQuality = span[1] == 99 ? null : span[1],
                BitErrorRate = span[2] == 99 ? null : span[2],
                Time = UspdTypeConverter.GetDT32Date(span.Slice(3, 4), TimeSpan.Zero),
            };
        }
    }

    public class ResultCellSignalQuality
    {
        public int NetworkSignalSign { get; set; }
        public int? SignalQuality { get; set; }
        public int? BitErrorRate { get; set; }
        public DateTime Time { get; set; }
    }
}
