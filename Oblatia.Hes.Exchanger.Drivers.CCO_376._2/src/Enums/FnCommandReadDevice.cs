namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    /// <summary>
    /// Fn of the AFN F0H device management reads; a read takes the Fn after its write (as the
    /// whitelist switch: write F4, read F5).
    /// </summary>
    public enum FnCommandReadDevice : ushort
    {
        GetPreferredPhysicalChannel = 38
    }
}
