/*
 * Reads a power record whose bits 0–4 each flag one event. These are AC failure and restore, DC
 * failure and restore, and cell discharge.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_POWER_ANSWER : LogRecord
{
    public OLP_POWER_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public bool AcVoltageFailed
                => (Flags & 0x01) != 0x00;
    public bool AcVoltageRestored
                => (Flags & 0x02) != 0x00;
    public bool DcVoltageFailed
                => (Flags & 0x04) != 0x00;
    public bool DcVoltageRestored
                => (Flags & 0x08) != 0x00;
    public bool LithiumCellDischarged
                => (Flags & 0x10) != 0x00;
}
