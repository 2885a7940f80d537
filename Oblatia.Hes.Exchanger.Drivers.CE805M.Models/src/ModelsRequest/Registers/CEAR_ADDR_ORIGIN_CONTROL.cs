/*
 * Builds the two request bodies for register 0x47. The read request is the register id alone, and
 * the write request adds the flag as one byte, 1 for true and 0 for false.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр CEAR_ADDR_ORIGIN_CONTROL
/// </summary>
public class CEAR_ADDR_ORIGIN_CONTROL : RegisterAbstract
{
    public CEAR_ADDR_ORIGIN_CONTROL()
    {
        RegisterId = 0x47;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId }.ToArray();
    }
}


/// <summary>
/// Регистр CEAR_ADDR_ORIGIN_CONTROL_WRITE
/// </summary>
public class CEAR_ADDR_ORIGIN_CONTROL_WRITE : RegisterAbstract
{
    /// <summary>
    /// Set once in the constructor, so the byte that is sent cannot change afterwards.
    /// </summary>
    private bool RequestParameter { get; }

    public CEAR_ADDR_ORIGIN_CONTROL_WRITE(bool parameter)
    {
        RegisterId = 0x47;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId, (byte)(RequestParameter == true ? 1 : 0) }.ToArray();
    }
}
