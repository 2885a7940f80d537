using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using System.Net;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SYSTEMADDR;

/// <summary>
/// Запись системного адреса УСПД
/// </summary>
public class REG_GPRS_SYSTEMADDR_WRITE : RegisterAbstract
{
    private byte[] RequestParameter { get; }

    public REG_GPRS_SYSTEMADDR_WRITE(IPAddress parameter)
    {
        RegisterId = 245;
        RequestParameter = parameter.GetAddressBytes().Reverse().ToArray();
    }

    public override Memory<byte> ToBytes()
    {
        byte[] ipBytes = RequestParameter;
        // The packet is the register byte plus 4 address bytes for IPv4, or 16 for IPv6.
        return new[] { RegisterId }.Concat(ipBytes).ToArray();
    }
}
