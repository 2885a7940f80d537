/*
 * Decodes a channel settings record in which bits 0–2 flag changes to source, measured value and
 * serial number.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings;

public class OLP_CHANS_SETTINGS_ANSWER : LogRecord
{
    public OLP_CHANS_SETTINGS_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public bool DataChannelsSourceChanged 
                    => (Flags & 0x01) != 0;
    public bool MeasuredValueChaged 
                    => (Flags & 0x02) != 0;
    public bool DeviceSerialNumberChanged 
                    => (Flags & 0x04) != 0;
}
