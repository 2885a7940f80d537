/*
 * Reads a self-test record whose bits 0–5 are independent results, covering the clock, RAM, both
 * supply voltages, the clock battery and the SD card.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_SELFTEST_ANSWER : LogRecord
{
    public OLP_SELFTEST_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public bool RealTimeClock 
        => (Flags & 0x01) != 0;
    public bool RAMState 
        => (Flags & 0x02) != 0;
    public bool AC230VState 
        => (Flags & 0x04) !=  0;
    public bool DC9_27V 
        => (Flags & 0x08) != 0;
    public bool RTCBatteryState 
        => (Flags & 0x10) != 0;
    public bool SDCardState 
        => (Flags & 0x20) != 0;
}
