namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Ten signal-level steps, numbered 0 (dBm113) to 9 (dBm61) in declaration order.
/// </summary>
public enum NetSignalLevel
    {
        dBm113,
        dBm109,
        dBm103,
        dBm97,
        dBm91,
        dBm85,
        dBm79,
        dBm73,
        dBm67,
        dBm61
    }
}
