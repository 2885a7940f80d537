/*
 * Event type with no data of its own, implementing IAtEvent and offering one shared instance
 * through Default.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Events;

public class SelectedDeviceStatusChangedEvent : IAtEvent {
    public static SelectedDeviceStatusChangedEvent Default => _defaultValue;
    /// <summary>
    /// Created once at type initialization, so every Default read returns this same object.
    /// </summary>
    private static readonly SelectedDeviceStatusChangedEvent  _defaultValue = new SelectedDeviceStatusChangedEvent();
}
