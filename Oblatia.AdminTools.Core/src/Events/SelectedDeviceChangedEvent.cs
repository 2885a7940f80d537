using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Events
{
    /// <summary>
    /// Selected device changed event. Represents an event that occurs when selected network device changed.
    /// </summary>
    public record SelectedDeviceChangedEvent(AtNetDevice? OldValue, AtNetDevice? NewValue) : IAtEvent;
}
