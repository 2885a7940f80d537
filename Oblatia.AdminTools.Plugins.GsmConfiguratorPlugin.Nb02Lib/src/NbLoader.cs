namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Loader codes: Off is 0, and the other states run from 0xA to 0xC.
/// </summary>
public enum NbLoader
    {
        Off = 0,
        On = 0xA,
        Download = 0xB,
        Apply = 0xC
    }
}
