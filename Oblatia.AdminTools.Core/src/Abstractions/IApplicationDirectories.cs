namespace Oblatia.AdminTools.Core.Abstractions
{
    /// <summary>
    /// Represents application structure directories.
    /// </summary>
    public interface IApplicationDirectories
    {
        /// <summary>
        /// If application installed in program files.
        /// </summary>
        bool IsInstalled { get; }
        /// <summary>
        /// Static storage directory.
        /// </summary>
        string Static { get; }

        /// <summary>
        /// Plugins storage directory.
        /// </summary>
        string Plugins { get; }

        /// <summary>
        /// Data storage directory.
        /// </summary>
        string Data { get; }

        /// <summary>
        /// Logs storage directory.
        /// </summary>
        string Logs => Path.Combine(Data, "logs");
    }
}
