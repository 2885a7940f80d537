namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Seven error codes, E00 to E06, implicitly numbered 0 to 6.
/// </summary>
public enum CtrlErrors
    {
        E00,
        E01,
        E02,
        E03,
        E04,
        E05,
        E06
    }
}
