namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Флаги ST_SYNCHRONIZATION_BLOCK_STATUS. The capacitor flags form the synchronization regime
/// (starting adds 2, charge adds 1).
/// </summary>
[Flags]
public enum MeasuringModuleStateFlags : ushort
{
    CapacitorModuleState_Charge = 1,
    CapacitorModuleState_ChargeStarting = 2,
}
