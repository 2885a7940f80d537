namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Five states, implicitly numbered 0 (NoConnect) to 4 (Err).
/// </summary>
public enum DalnovoState
    {
        NoConnect,
        SendRequest,
        GainAns,
        NoReg,
        Err
    }
}
