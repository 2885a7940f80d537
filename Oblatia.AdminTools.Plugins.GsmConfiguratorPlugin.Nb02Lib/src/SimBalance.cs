namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Fail (0xF) is declared before Empty (0xE), but the explicit values decide the codes, not the
/// order.
/// </summary>
public enum SimBalance
    {
        Disable,
        EnableOrOk,
        Fail = 0xF,
        Empty = 0xE
    }
}
