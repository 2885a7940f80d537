namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Флаги ST_SYNCHRONIZATION_BLOCK_STATUS: four bits per measuring module (MM1 bits 0-3, MM2 bits 4-7: on, error,
/// registered, failure; both modules on, bits 0 and 4, is what the registration needs), then the capacitor flags,
/// which form the synchronization regime (starting adds 2, charge adds 1).
/// </summary>
[Flags]
public enum MeasuringModuleStateFlags : ushort
{
    MM1_On = 0x01,
    MM1_Err = 0x02,
    MM1_Reg = 0x04,
    MM1_Fail = 0x08,
    MM2_On = 0x10,
    MM2_Err = 0x20,
    MM2_Reg = 0x40,
    MM2_Fail = 0x80,
    CapacitorModuleState_Charge = 0x100,
    CapacitorModuleState_ChargeStarting = 0x200,
}
