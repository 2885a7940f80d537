/*
 * Turns a 32-bit alarm register value into the set of alarm names whose bits are set. It tests
 * each bit from 0 to 31 against a fixed table mapping bit positions to names; set bits with no
 * table entry are ignored, and a value of 0 gives an empty set.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

internal static class AlarmRegisterConverter
{
    public static IReadOnlyCollection<string> ParseAlarms(UInt32 value)
    {
        // 32 bits for a uint, so every bit of the register is tested.
        const int maxbit = sizeof(uint) * 8;
        HashSet<string> alarmsSet = [];
        for (int bit = 0; bit < maxbit; bit++)
        {
            // Example: value 0x11 has bits 0 and 4 set, giving SELF_DIAGNOSTIC_LOG_EVENT and
            // TERMINAL_COVER_OPEN; bits 21 to 31 have no table entry and are skipped even when
            // set.
            if (((value >> bit) & 1) == 1 && _alarmConst.TryGetValue((uint)bit, out var alarmName))
            {
                alarmsSet.Add(alarmName);
            }
        }
        return alarmsSet;
    }
    
    /// <summary>
    /// Keyed by bit position, 0 to 20; an alarm named here only when its bit is set.
    /// </summary>
    private static Dictionary<uint, string> _alarmConst = new Dictionary<uint, string>{ 
        { 0, "SELF_DIAGNOSTIC_LOG_EVENT" },
        { 1, "VOLTAGE_INTERRUPTION" },
        { 2, "NETWORK_QUALITY_PARAMETERS_LOG_EVENT" },
        { 3, "MAGNETIC_FIELD_EFFECT" },
        { 4, "TERMINAL_COVER_OPEN" },
        { 5, "CASE_OPEN" },
        { 6, "ACTIVE_POWER_LIMIT_EXCEED" },
        { 7, "RELAY_OPERATION_AT_MAXIMUM_CURRENT" },
        { 8, "RELAY_OPERATION_AT_MAGNETIC_FIELD" },
        { 9, "RELAY_OPERATION_AT_MAXIMUM_VOLTAGE" },
        { 10, "RELAY_OPERATION_BY_CURRENT_IMBALANCE" },
        { 11, "RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED" },
        { 12, "CHANGE_STATE_DIGITAL_INPUTS" },
        { 13, "THE_PROGRAMMING_LOG_EVENT" },
        { 14, "CURRENT_IMBALANCE_LIMIT_EXCEED" },
        { 15, "RELAY_OPERATION_BY_EVENT_MATRIX" },
        { 16, "RELAY_TO_CLOSED_STATE" },
        { 17, "ABNORMAL_SITUATION_BREAKAGE_LOW_VOLTAGE_GROUND" },
        { 18, "ABNORMAL_SITUATION_BREAKAGE_OR_SC_GROUND" },
        { 19, "ABNORMAL_SITUATION_PHASE_WIRES_MEDIUM_VOLTAGE" },
        { 20, "VOLTAGE_INTERRUPTION_MORE_10_HOURS" }
    };
}
