namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Undiscover is 0 and Discover is 1; Off is Undiscover.
/// </summary>
public enum SimDisc
    {
        Undiscover,
        Discover,
        Off = Undiscover
    }
}
