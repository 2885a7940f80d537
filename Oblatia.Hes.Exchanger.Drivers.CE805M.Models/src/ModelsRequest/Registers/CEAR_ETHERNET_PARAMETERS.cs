using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Регистр CEAR_ETHERNET_PARAMETERS
/// </summary>
public class CEAR_ETHERNET_PARAMETERS : RegisterAbstract
{
    public CEAR_ETHERNET_PARAMETERS()
    {
        RegisterId = 0x56;
    }

    public override Memory<byte> ToBytes()
    {
        return new List<byte> { RegisterId }.ToArray();
    }
}

/// <summary>
/// Регистр CEAR_ETHERNET_PARAMETERS_WRITE
/// </summary>
public class CEAR_ETHERNET_PARAMETERS_WRITE : RegisterAbstract
{
    private NetworkSettings RequestParameter { get; }

    public CEAR_ETHERNET_PARAMETERS_WRITE(NetworkSettings parameter)
    {
        RegisterId = 0x56;
        RequestParameter = parameter;
    }

    /// <summary>
    /// Length depends on address family: IPv4 addresses give 22 bytes, IPv6 would give 16 bytes
    /// each instead of 4.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        var raw = new List<byte>
        {
            RegisterId,
            // Параметры Ethernet
            (byte)RequestParameter.IpParameters
        };
        // IP адрес устройства
        raw.AddRange(RequestParameter.IpAddress.GetAddressBytes());
        // Маска подсети
        raw.AddRange(RequestParameter.SubnetMask.GetAddressBytes());
        // Шлюз
        raw.AddRange(RequestParameter.Gateway.GetAddressBytes());
        // Первая группа DNS
        raw.AddRange(RequestParameter.PrimaryDns.GetAddressBytes());
        // Вторая группа DNS
        raw.AddRange(RequestParameter.SecondaryDns.GetAddressBytes());
        
        return raw.ToArray();
    }
}

public class NetworkSettings
{
    /// <summary>
    /// Параметры Ethernet
    /// </summary>
    public IpParameters IpParameters { get; set; }

    /// <summary>
    /// IP адрес устройства
    /// </summary>
    public System.Net.IPAddress IpAddress { get; set; }   

    /// <summary>
    /// Маска подсети
    /// </summary>
    public System.Net.IPAddress SubnetMask { get; set; }

    /// <summary>
    /// Шлюз
    /// </summary>
    public System.Net.IPAddress Gateway { get; set; }

    /// <summary>
    /// Первая группа DNS
    /// </summary>
    public System.Net.IPAddress PrimaryDns { get; set; }

    /// <summary>
    /// Вторая группа DNS
    /// </summary>
    public System.Net.IPAddress SecondaryDns { get; set; }
}
