namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Frequency band codes: NotDetermine is 0, and the other members count from 1 to 8 in declaration
/// order.
/// </summary>
public enum CurrentFrequerency
    {
        NotDetermine,
        MHz900,
        MHz1800,
        B1,
        B3,
        B5,
        B7,
        B8,
        B20
    }
}
