namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    /// <summary>
    /// Fn of the AFN 10H route queries.
    /// </summary>
    public enum FnCommandQuery : ushort
    {
        QueryNumberOfSlaveNodes = 1,
        QueryRouteRunningInformation = 4
    }
}
