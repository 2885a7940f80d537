namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// GPRS mode codes with explicit values; 4, 5 and 6 are skipped, so a raw value of 4 to 6 matches
/// no member.
/// </summary>
public enum GprsDisc
    {
        Off = 0,
        DynamicIp = 1,
        TcpClientDynIp = 2,
        RegDalnovo = 3,
        NiidConfig = 7,
        NiddWork = 8,
        StaticIp = 9,
        TcpStaticIpOpenPort = 0xA,
        TcpStaticIpClientConnect = 0xB
    }
}
