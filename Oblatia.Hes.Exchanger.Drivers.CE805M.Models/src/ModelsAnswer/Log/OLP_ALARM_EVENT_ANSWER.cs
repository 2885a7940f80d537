/*
 * Decodes an alarm event record: byte 0 is the source, byte 1 the source channel and byte 2 the
 * event type.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_ALARM_EVENT_ANSWER : LogRecord
{
    public OLP_ALARM_EVENT_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public byte EventSource => 
                        (byte)Flags;

    public byte EventSourceChannelNumber =>
                        (byte)(Flags >> 8);

    public IDCEventType EventType 
                    => (IDCEventType)(byte)(Flags >> 16);
}
