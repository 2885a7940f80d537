/*
 * Builds the two-byte request for register 0x50: the register id followed by the physical
 * interface type as one byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр REG_INTERFACE
/// </summary>
public class REG_INTERFACE : RegisterAbstract
{
    PhysInterfaceType RequestParameter { get; }

    public REG_INTERFACE(PhysInterfaceType parameter)
    {
        RegisterId = 0x50;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId, (byte)RequestParameter }.ToArray();
    }
}
