/*
 * Parses a six-byte signal-quality reply into a SignalQualityStat: byte 0 is the strength, bytes 1
 * to 4 are a DT32 timestamp decoded with a zero offset, and byte 5 is a flag where any nonzero
 * value reads as true.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CEAC_R_SIGNAL_QUALITY_STAT
{
    public class CEAC_R_SIGNAL_QUALITY_STAT_ANSWER
    {
        public SignalQualityStat Answer { get; }

        public CEAC_R_SIGNAL_QUALITY_STAT_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;

            Answer = new SignalQualityStat()
            {
                SignalStrength = span[0],
                Time = UspdTypeConverter.GetDT32Date(span.Slice(1, 4), TimeSpan.Zero),
                SignalQuality = span[5] != 0
            };
        }
    }

    public class SignalQualityStat
    {
        public int SignalStrength { get; set; }
        public DateTime Time { get; set; }
        public bool SignalQuality { get; set; }
    }
}
