using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using System.Linq;
using System.Net;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVERIP;

/// <summary>
/// Запись IP-адреса сервера, с которым осуществляет выход на связь УСПД
/// </summary>
public class REG_GPRS_SERVERIP_WRITE : RegisterAbstract
{
    private byte[] RequestParameter { get; }
    
    public REG_GPRS_SERVERIP_WRITE(IPAddress parameter)
    {
        RegisterId = 246;
        RequestParameter = parameter.GetAddressBytes();
    }

    public override Memory<byte> ToBytes()
    {
        byte[] ipBytes = RequestParameter;
        // The packet is 5 bytes for IPv4 and 17 for IPv6.
        return new[] { RegisterId }.Concat(ipBytes).ToArray();
    }
}
