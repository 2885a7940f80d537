namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Флаг текущего состояния инициативного выхода: the value is the bit number in the 32-bit state
/// and filter words. The first names are those of the filter bits (InitiativeOutputMessagesSto);
/// the command page names the same bits in list order by the second names. Those are the bit number
/// plus 32, so that each value has one name (the pages and the driver take the names by ToString,
/// which is undefined for shared values) and a 32-bit shift by one still sets its bit.
/// </summary>
public enum InitiativeOutputCurrentState
{
    SELF_DIAGNOSTIC_LOG_EVENT = 0,
    VOLTAGE_INTERRUPTION = 1,
    NETWORK_QUALITY_PARAMETERS_LOG_EVENT = 2,
    MAGNETIC_FIELD_EFFECT = 3,
    TERMINAL_COVER_OPEN = 4,
    CASE_OPEN = 5,
    ACTIVE_POWER_LIMIT_EXCEED = 6,
    RELAY_OPERATION_AT_MAXIMUM_CURRENT = 7,
    RELAY_OPERATION_AT_MAGNETIC_FIELD = 8,
    RELAY_OPERATION_AT_MAXIMUM_VOLTAGE = 9,
    RELAY_OPERATION_BY_CURRENT_IMBALANCE = 10,
    RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED = 11,
    CHANGE_STATE_DIGITAL_INPUTS = 12,
    THE_PROGRAMMING_LOG_EVENT = 13,
    CURRENT_IMBALANCE_LIMIT_EXCEED = 14,
    RELAY_OPERATION_BY_EVENT_MATRIX = 15,
    RELAY_TO_CLOSED_STATE = 16,
    ABNORMAL_SITUATION_BREAKAGE_LOW_VOLTAGE_GROUND = 17,
    ABNORMAL_SITUATION_BREAKAGE_OR_SC_GROUND = 18,
    ABNORMAL_SITUATION_PHASE_WIRES_MEDIUM_VOLTAGE = 19,
    VOLTAGE_INTERRUPTION_MORE_10_HOURS = 20,
    OPENING_CM_COMPARTMENT_COVER = 21,
    Alarm = SELF_DIAGNOSTIC_LOG_EVENT + 32,
    Deviation = VOLTAGE_INTERRUPTION + 32,
    Opening = NETWORK_QUALITY_PARAMETERS_LOG_EVENT + 32,
    EnableOutput1 = MAGNETIC_FIELD_EFFECT + 32,
    DisableOutput1 = TERMINAL_COVER_OPEN + 32,
    EnableOutput2 = CASE_OPEN + 32,
    DisableOutput2 = ACTIVE_POWER_LIMIT_EXCEED + 32,
    Minuses = RELAY_OPERATION_AT_MAXIMUM_CURRENT + 32,
    Activity = RELAY_OPERATION_AT_MAGNETIC_FIELD + 32,
    Removal_cover = RELAY_OPERATION_AT_MAXIMUM_VOLTAGE + 32,
    Effects = RELAY_OPERATION_BY_CURRENT_IMBALANCE + 32,
    Active_commands = RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED + 32,
    Power_quality = CHANGE_STATE_DIGITAL_INPUTS + 32,
    MagneticInfluence = THE_PROGRAMMING_LOG_EVENT + 32,
    Input_state_L1 = CURRENT_IMBALANCE_LIMIT_EXCEED + 32,
    Input_state_L2 = RELAY_OPERATION_BY_EVENT_MATRIX + 32,
    Input_state_L3 = RELAY_TO_CLOSED_STATE + 32,
    Low_clock = ABNORMAL_SITUATION_BREAKAGE_LOW_VOLTAGE_GROUND + 32,
    Phase1 = ABNORMAL_SITUATION_BREAKAGE_OR_SC_GROUND + 32,
    Phase2 = ABNORMAL_SITUATION_PHASE_WIRES_MEDIUM_VOLTAGE + 32,
    Phase3 = VOLTAGE_INTERRUPTION_MORE_10_HOURS + 32,
    Change_angle_limit = OPENING_CM_COMPARTMENT_COVER + 32,
}
