namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    /// <summary>
    /// Fn of the AFN 03H reads (the topology read goes under AFN 10H). Where a write of the same value
    /// exists under AFN 05H, the vendor reads use the same Fn.
    /// </summary>
    public enum FnCommandReadParam : ushort
    {
        GetMasterNodeAddress = 4,
        GetMaxNodeMonitoringTimeout = 7,
        GetMasterNodeModeInfo = 10,
        GetHplcBand = 16,
        GetNetworkTopology = 21,
        GetReRegistrationTimeout = 21,
        GetRetryFlag = 23,
        GetPreferredPhysicalChannel = 24,
        GetNetPanId = 111,
        GetRfChannel = 142,
        GetPlcBand = 144
    }
}
