/*
 * Models register 0x52 for direct interface access. Reading sends only the register id, and
 * writing adds the DirectInterfaceAccess value cast to one byte, so its numeric value is sent as
 * it is.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.DirectAccess;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр REG_DIRECT_ACCESS
/// </summary>
public class REG_DIRECT_ACCESS : RegisterAbstract
{
    public REG_DIRECT_ACCESS()
    {
        RegisterId = 0x52;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId }.ToArray();
    }
}

/// <summary>
/// Регистр REG_DIRECT_ACCESS_WRITE
/// </summary>
public class REG_DIRECT_ACCESS_WRITE : RegisterAbstract
{
    private DirectInterfaceAccess RequestParameter { get; }

    public REG_DIRECT_ACCESS_WRITE(DirectInterfaceAccess parameter)
    {
        RegisterId = 0x52;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        // The cast keeps only the low 8 bits if the enum's underlying type is wider than a byte.
        return new List<byte> { RegisterId, (byte)RequestParameter }.ToArray();
    }
}
