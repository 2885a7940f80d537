/*
 * Read request for register 245 consisting of the id byte alone. The write request for the same
 * register sends the address bytes after it.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SYSTEMADDR;

/// <summary>
/// Системный адрес УСПД
/// </summary>
public class REG_GPRS_SYSTEMADDR : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_SYSTEMADDR()
    {
        RegisterId = 245;
    }

    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
