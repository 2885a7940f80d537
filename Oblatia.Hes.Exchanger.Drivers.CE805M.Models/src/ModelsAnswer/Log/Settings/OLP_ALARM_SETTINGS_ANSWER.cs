/*
 * Decodes an alarm settings record in which each Flags bit marks one changed setting. Bits 0–4
 * cover the connection type, interval, dial mode and phone numbers. Bits 8–15 cover channels 1–8,
 * and bits 24–27 cover the events and SIM options.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings;

public class OLP_ALARM_SETTINGS_ANSWER : LogRecord
{
    public OLP_ALARM_SETTINGS_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public bool ConnectionTypeChanged 
                    => (Flags & 0x00000001) != 0;

    public bool NotificationIntervalChanged 
                    => (Flags & 0x00000002) != 0;
    public bool DialModeChanged 
                    => (Flags & 0x00000004) != 0;
    public bool MainPhoneNumberChanged 
                    => (Flags & 0x00000008) != 0;
    public bool ReservePhoneNumberChanged 
                    => (Flags & 0x00000010) != 0;
    /// <summary>
    /// Channel n uses bit n+7, so 0x00000400 marks channel 3.
    /// </summary>
    public bool Channel1ParametersChanged =>
(Flags & 0x00000100) != 0;
    public bool Channel2ParametersChanged =>
(Flags & 0x00000200) != 0;
    public bool Channel3ParametersChanged =>
(Flags & 0x00000400) != 0;
    public bool Channel4ParametersChanged =>
(Flags & 0x00000800) != 0;
    public bool Channel5ParametersChanged =>
(Flags & 0x00001000) != 0;
    public bool Channel6ParametersChanged =>
(Flags & 0x00002000) != 0;
    public bool Channel7ParametersChanged =>
(Flags & 0x00004000) != 0;
    public bool Channel8ParametersChanged =>
(Flags & 0x00008000) != 0;
    /// <summary>
    /// Bits 5–7 and 16–23 are not read by any property.
    /// </summary>
    public bool TransmittedEventsChanged =>
(Flags & 0x01000000) != 0;
    public bool EventStorageDurationChanged =>
(Flags & 0x02000000) != 0;
    public bool SIMCardUsageChanged =>
(Flags & 0x04000000) != 0;
    public bool UsedSIMCardChanged =>
(Flags & 0x08000000) != 0;
}
