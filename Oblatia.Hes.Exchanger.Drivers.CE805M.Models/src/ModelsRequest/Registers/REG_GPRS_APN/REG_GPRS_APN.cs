/*
 * Builds a three-byte read request for register 253 that selects a SIM slot and carries a firmware
 * version. Both the slot and the version are sent as numeric enum values cast to byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;

/// <summary>
/// Параметры соединения с GSM-оператором
/// </summary>
public class REG_GPRS_APN : RegisterAbstract
{
    private SimSlot _simSlot { get; set; }
    private UspdFirmwareVersion _version {  get; set; }
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_APN(SimSlot simSlot, UspdFirmwareVersion version)
    {
        RegisterId = 253;
        _simSlot = simSlot;
        _version = version;
    }

    public override Memory<byte> ToBytes()
    {
        // The order is fixed: register id, slot, then version. For example, slot value 1 and
        // version value 2 give {253, 1, 2}.
        return new byte[]
        {
            RegisterId,
            (byte)_simSlot,
            (byte)_version,
        };
    }
}
