/*
 * Two-byte write request for register 243: the id, then the OperatingMode enum cast to byte. The
 * device therefore receives the enum's numeric value, not its name.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;

/// <summary>
/// Запись режима работы GSM-модуля.
/// </summary>
public class REG_GSMMODULE_WORKMODE_WRITE : RegisterAbstract
{
    private OperatingMode operatingMode;

    public REG_GSMMODULE_WORKMODE_WRITE(OperatingMode mode)
    {
        RegisterId = 243;
        operatingMode = mode;
    }
    
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId, ((byte)operatingMode) };
    }
}
