using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Events
{
    /// <summary>
    /// Represents an event that occurs when a CMD command is requested to be executed.
    /// </summary>
    public class RunCMDRequestEvent : IAtEvent
    {
        /// <summary>
        /// Command to execute.
        /// </summary>
        public required AtCommand Command { get; init; }
    }
}
