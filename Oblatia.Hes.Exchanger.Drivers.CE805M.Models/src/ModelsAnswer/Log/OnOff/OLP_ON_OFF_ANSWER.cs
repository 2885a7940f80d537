/*
 * Sorts one raw on/off log record by the low bit of byte 4. When that bit is set, the record is
 * parsed as an OFF record and typed Update or Off by its VPO-update flag. When it is clear, the
 * record is parsed as an ON record.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.OnOff
{
    public class OLP_ON_OFF_ANSWER : LogRecord
    {
        public OnOffEventType EventType { get; }
        public OLP_OFF_ANSWER OffRecord { get; protected set; }
        public OLP_ON_ANSWER OnRecord { get; protected set; }

        public OLP_ON_OFF_ANSWER(Memory<byte> rawBytesRecord) : base(rawBytesRecord)
        {
            if ((rawBytesRecord.Span[4] & 0x01) != 0x00)
            {
                OffRecord = new OLP_OFF_ANSWER(rawBytesRecord);
                if (OffRecord.VPOUpdating)
                {
                    EventType = OnOffEventType.Update;
                    return;
                }
                else
                {
                    EventType = OnOffEventType.Off;
                    return;
                }
            }
            // Runs only when the bit is clear, so OffRecord stays null for ON events.
            OnRecord = new OLP_ON_ANSWER(rawBytesRecord);
            EventType = OnOffEventType.On;
        }
    }
}
