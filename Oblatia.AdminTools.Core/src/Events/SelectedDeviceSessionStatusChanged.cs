using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Events
{
    /// <summary>
    /// Represents a device session status update argument.
    /// </summary>
    public class SelectedDeviceSessionStatusChanged : IAtEvent
    {
        /// <summary>
        /// The event carries no data, so one shared instance can serve every publication.
        /// </summary>
        public static SelectedDeviceSessionStatusChanged Default { get; } = new SelectedDeviceSessionStatusChanged();
    }
}
