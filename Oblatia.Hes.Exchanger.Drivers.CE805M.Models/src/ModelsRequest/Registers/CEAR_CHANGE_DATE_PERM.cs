/*
 * Builds the request bodies for register 0x5F. Reading sends only the register id, and writing
 * sends the id followed by one flag byte, 1 for true and 0 for false.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр CEAR_CHANGE_DATE_PERM
/// </summary>
public class CEAR_CHANGE_DATE_PERM : RegisterAbstract
{
    public CEAR_CHANGE_DATE_PERM()
    {
        RegisterId = 0x5F;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId }.ToArray();
    }
}


/// <summary>
/// Регистр CEAR_CHANGE_DATE_PERM_WRITE
/// </summary>
public class CEAR_CHANGE_DATE_PERM_WRITE : RegisterAbstract
{
    /// <summary>
    /// Set once in the constructor, so the serialised byte is fixed for this instance.
    /// </summary>
    private bool RequestParameter { get; }

    public CEAR_CHANGE_DATE_PERM_WRITE(bool parameter)
    {
        RegisterId = 0x5F;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId, (byte)(RequestParameter == true ? 1 : 0) }.ToArray();
    }
}
