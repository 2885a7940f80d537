namespace Oblatia.Hes.Exchanger.Core.Exceptions
{
    /// <summary>
    /// The settings handed to a library (e.g. a protocol factory) are missing or do not validate;
    /// library names the library that rejected them.
    /// </summary>
    public class LibrarySettingsInvalid : Exception
    {
        public LibrarySettingsInvalid(string message, string library) : base(message)
        {
        }
    }
}
