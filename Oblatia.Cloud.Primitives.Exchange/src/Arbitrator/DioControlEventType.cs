namespace Oblatia.Cloud.Primitives.Exchange.Arbitrator;

/// <summary>
/// Источник запроса арбитратора. Values are the requestor positions 0..7 in the arbitrator tables;
/// the names are the ARBITR_* parameter names without the prefix.
/// </summary>
public enum DioControlEventType
{
    Manual,
    Local_Limit1_ActivePower,
    Local_Limit2_I,
    Local_Limit3_U,
    Local_Limit4_MagneticField,
    Local_Limit5_I_Balances,
    Local_Limit6_Temperature,
    Local_RegisterMonitor,
}
