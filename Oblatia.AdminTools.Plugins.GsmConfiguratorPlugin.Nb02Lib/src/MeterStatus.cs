namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Meter status codes: Ok is 0, and the other four members sit at 0xA to 0xD.
/// </summary>
public enum MeterStatus
    {
        Ok = 0,
        UnknownMeterOrFail = 0xA,
        ReadDateTime1 = 0xB,
        ReadDateTime2 = 0xC,
        ReadDateTime3 = 0xD
    }
}
