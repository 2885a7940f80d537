namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

/// <summary>
/// Symbols of the device states read and written through SMP-M packets; each constant is its own
/// symbol, so it serves both as a state name and in nameof.
/// </summary>
public static class DevicePacketTypes
{
    /// <summary>
    /// nameof yields the identifier, so renaming a constant here also changes the state name it
    /// carries. Any stored or matched name would then stop matching.
    /// </summary>
    public const string ST_AC_ACTIVE_DAY_PROFILE_TABLE = nameof(ST_AC_ACTIVE_DAY_PROFILE_TABLE);
    public const string ST_AC_ACTIVE_SEASON_PROFILE = nameof(ST_AC_ACTIVE_SEASON_PROFILE);
    public const string ST_AC_ACTIVE_WEEK_PROFILE_TABLE = nameof(ST_AC_ACTIVE_WEEK_PROFILE_TABLE);
    public const string ST_AC_PASSIVE_DAY_PROFILE_TABLE = nameof(ST_AC_PASSIVE_DAY_PROFILE_TABLE);
    public const string ST_AC_PASSIVE_SEASON_PROFILE = nameof(ST_AC_PASSIVE_SEASON_PROFILE);
    public const string ST_AC_PASSIVE_WEEK_PROFILE_TABLE = nameof(ST_AC_PASSIVE_WEEK_PROFILE_TABLE);
    public const string ST_AC_TIME = nameof(ST_AC_TIME);
    public const string ST_AGREED_VOLTAGE_POWER_SUPPLY = nameof(ST_AGREED_VOLTAGE_POWER_SUPPLY);
    public const string ST_BILLING_PERIOD_END_TIME = nameof(ST_BILLING_PERIOD_END_TIME);
    public const string ST_CURRENT_TRANSFORMATION_RATIO = nameof(ST_CURRENT_TRANSFORMATION_RATIO);
    public const string ST_DEVICE_POINT_DATA = nameof(ST_DEVICE_POINT_DATA);
    public const string ST_DIO_HW_SWITCH_POSITION_RELAY = nameof(ST_DIO_HW_SWITCH_POSITION_RELAY);
    public const string ST_DIO_LOADRELAY1_CONTROL_MODE = nameof(ST_DIO_LOADRELAY1_CONTROL_MODE);
    public const string ST_DP_AI_30_15_60 = nameof(ST_DP_AI_30_15_60);
    /// <summary>
    /// These two values equal the matching States constants, so a name from either class matches
    /// the other.
    /// </summary>
    public const string ST_ENERGY_ACCOUNTING_SETTINGS_DIRECTIONS_NUMBER = nameof(ST_ENERGY_ACCOUNTING_SETTINGS_DIRECTIONS_NUMBER);
    public const string ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS = nameof(ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS);
    public const string ST_SMPM_SPECIFICATION_VERSION = nameof(ST_SMPM_SPECIFICATION_VERSION);
    public const string ST_SPECIAL_DAYS_TABLE = nameof(ST_SPECIAL_DAYS_TABLE);
    /// <summary>
    /// The THR_ and LIMITER_ symbols have no ST_ prefix and no States counterpart. Keep spellings
    /// such as ACTIV and UNBALANS as written, since the string is the identifier.
    /// </summary>
    public const string THR_LIMITER_ACTIV_POWER_VALUE = nameof(THR_LIMITER_ACTIV_POWER_VALUE);
    public const string THR_LIMITER_MAX_CURRENT_VALUE = nameof(THR_LIMITER_MAX_CURRENT_VALUE);
    public const string THR_LIMITER_MAX_VOLTAGE_VALUE = nameof(THR_LIMITER_MAX_VOLTAGE_VALUE);
    public const string THR_LIMITER_TEMPERATURE = nameof(THR_LIMITER_TEMPERATURE);
    public const string THR_OVER_DIFF_CURRENT_VALUE = nameof(THR_OVER_DIFF_CURRENT_VALUE);
    public const string LIMITER_MIN_UNDER_TIME_ACTIV_POWER = nameof(LIMITER_MIN_UNDER_TIME_ACTIV_POWER);
    public const string LIMITER_MIN_UNDER_TIME_CURRENT = nameof(LIMITER_MIN_UNDER_TIME_CURRENT);
    public const string LIMITER_MIN_UNDER_TIME_MAGNETIC = nameof(LIMITER_MIN_UNDER_TIME_MAGNETIC);
    public const string LIMITER_MIN_UNDER_TIME_TEMPERATURE = nameof(LIMITER_MIN_UNDER_TIME_TEMPERATURE);
    public const string LIMITER_MIN_UNDER_TIME_UNBALANS = nameof(LIMITER_MIN_UNDER_TIME_UNBALANS);
    public const string LIMITER_MIN_UNDER_TIME_VOLTAGE = nameof(LIMITER_MIN_UNDER_TIME_VOLTAGE);
}
