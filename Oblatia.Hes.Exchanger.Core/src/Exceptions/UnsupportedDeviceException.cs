namespace Oblatia.Hes.Exchanger.Core.Exceptions
{
    /// <summary>
    /// The connected device (type or firmware version) is not served by the driver.
    /// </summary>
    public class UnsupportedDeviceException : Exception
    {
        public UnsupportedDeviceException(string message) : base(message) { }
    }
}
