/*
 * Builds a UTC DateTime from six bytes: years since 2000, month, day, hour, minute and second.
 * Out-of-range values throw ArgumentOutOfRangeException.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time
{
    public class CMD_W_TIME_ANSWER
    {
        public DateTime DateTimeUTC { get; }
        public CMD_W_TIME_ANSWER(Memory<byte> bytes) { 
            DateTimeUTC = new DateTime(bytes.Span[0] + 2000, bytes.Span[1], bytes.Span[2], bytes.Span[3], bytes.Span[4], bytes.Span[5], DateTimeKind.Utc);
        }
    }
}
