namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;

/// <summary>
/// Values of the reading-parameter fields that the converter compares against.
/// </summary>
internal static class SmpmRCommands
{
    internal static class SmpmDayIdType
    {
        /// <summary>
        /// Numbered day profiles start at 1, so id 0 marks the holiday profile.
        /// </summary>
        internal const byte HOLIDAY = 0;
    }
}
