/*
 * Builds the request bodies for register 0x58. Reading sends only the register id, and writing
 * sends the id followed by one flag byte, 1 for true and 0 for false.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;


    /// <summary>
    /// Регистр REG_CONCURRENT_COLLECTION
    /// </summary>
public class REG_CONCURRENT_COLLECTION : RegisterAbstract
{
    public REG_CONCURRENT_COLLECTION()
    {
        RegisterId = 0x58;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId }.ToArray();
    }
}


/// <summary>
/// Регистр REG_CONCURRENT_COLLECTION_WRITE
/// </summary>
public class REG_CONCURRENT_COLLECTION_WRITE : RegisterAbstract
{
    /// <summary>
    /// Set once in the constructor, so the serialised byte is fixed for this instance.
    /// </summary>
    bool RequestParameter { get; }

    public REG_CONCURRENT_COLLECTION_WRITE(bool parameter)
    {
        RegisterId = 0x58;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId, (byte)(RequestParameter == true ? 1 : 0) }.ToArray();
    }
}
