/*
 * CSD codes: Off and On are 0 and 1, Off2 and On2 are 0xA and 0xB.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
public enum CsdDisc
    {
        Off = 0,
        On = 1,
        Off2 = 0xA,
        On2 = 0xB
    }
}
