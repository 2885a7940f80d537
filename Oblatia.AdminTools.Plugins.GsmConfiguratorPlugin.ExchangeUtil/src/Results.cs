namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil
{
    /// <summary>
    /// Only the first six values have factory methods in MessagingResult. The second names
    /// (OK, Error, CancVerify, WrongName, Timeout, TimeOut, NeedRepeat) are the callers' names for
    /// the same results.
    /// </summary>
    public enum Results
    {
        Success,
        OK = Success,
        Falture,
        Error = Falture,
        TimeOutWaiteSms,
        Timeout = TimeOutWaiteSms,
        TimeOut = TimeOutWaiteSms,
        UserStop,
        CancVerify = UserStop,
        ThisIsNotEnd,
        WrongModule,
        WrongName = WrongModule,
        Repeat,
        NeedRepeat = Repeat,
        NullRepeat,
        ChangeProtocol,
        OkButRepeat,
        NoResponce,
        InvalidRecivedData,
        DataError,
        SignalDoesNotMatch,
        COM_ERR,
        NotImplemented,
        ReqModulPacket,
    }
}
