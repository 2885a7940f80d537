using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Dictionaries
{
    /// <summary>
    /// Dictionary of device commands, including session, read, and write commands.
    /// </summary>
    /// <remarks>
    /// This class initializes three dictionaries to hold commands for different operations
    /// related to device communications. It supports managing session commands, as well as specific
    /// read and write operations, converting the device command setup into a structured and easily accessible format.
    /// </remarks>
    public class DeviceCommandMap
    {
        /// <summary>
        /// Dictionary of configuration commands of the current session with the device.
        /// </summary>
        public Dictionary<string, string> SessionCommands { get; } = new();

        /// <summary>
        /// Dictionary of device state read commands.
        /// </summary>
        public Dictionary<string, string> ReadCommands { get; } = new();

        /// <summary>
        /// Dictionary of device state write commands.
        /// </summary>
        public Dictionary<string, string> WriteCommands { get; } = new();
    }
}
