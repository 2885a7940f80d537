/*
 * Decodes a 16-byte time reply. Bytes 0–2 and 4–6 give the UTC date and time, with byte 3 skipped,
 * and bytes 7–15 feed DateTimeLocalUspd, where byte 10 is the day of week and is passed last.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time
{
    public class CMD_R_TIME_ANSWER
    {
        public CMD_R_TIME_ANSWER() { }

        public CMD_R_TIME_ANSWER(Memory<byte> raw)
        {
            TimeUTC = new DateTime(raw.Span[0] + 2000, raw.Span[1], raw.Span[2], raw.Span[4], raw.Span[5], raw.Span[6]);
            TimeLocal = new DateTimeLocalUspd(raw.Span[7], raw.Span[8], raw.Span[9], raw.Span[11], raw.Span[12], raw.Span[13], raw.Span[14], raw.Span[15], raw.Span[10]);
        }

        public DateTime TimeUTC { get; set; }
        public DateTimeLocalUspd TimeLocal { get; set; }
    }
}
