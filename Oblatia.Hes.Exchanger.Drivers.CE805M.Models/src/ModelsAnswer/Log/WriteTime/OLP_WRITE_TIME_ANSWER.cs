/*
 * Rebuilds bytes 4–7 of the record from Flags, with the same byte order on both sides, and decodes
 * them as the time held before the write.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.WriteTime;

public class OLP_WRITE_TIME_ANSWER : LogRecord
{
    public OLP_WRITE_TIME_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public DateTime OldTime
        => UspdTypeConverter.GetDT32Date(BitConverter.GetBytes(this.Flags), TimeSpan.Zero);
}
