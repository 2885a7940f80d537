namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil
{
    /// <summary>
    /// Only the first six values have factory methods in MessagingResult.
    /// </summary>
    public enum Results
    {
        Success,
        Falture,
        TimeOutWaiteSms,
        UserStop,
        ThisIsNotEnd,
        WrongModule,
        Repeat,
        NullRepeat,
        ChangeProtocol,
        OkButRepeat,
    }
}
