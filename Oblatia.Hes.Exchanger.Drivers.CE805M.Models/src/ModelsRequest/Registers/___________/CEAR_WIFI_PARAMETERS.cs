/*
 * Read request for register 87, the same id as the WiFi parameters write request, sending only
 * that id byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.Новая_папка;

/// <summary>
/// Параметры WiFi
/// </summary>
public class CEAR_WIFI_PARAMETERS : RegisterAbstract
{
    public CEAR_WIFI_PARAMETERS()
    {
        RegisterId = 87;
    }
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
