namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums
{
    /// <summary>
    /// Application function codes (AFN) the read commands use.
    /// </summary>
    public enum CcoAfnCommands : byte
    {
        ReadCommands = 0x03,     // query data
        Query = 0x10,            // route query
        DeviceManagement = 0xF0  // vendor device management
    }
}
