using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// Реализует инъекция событий в устройство по типу FR
/// </summary>
public interface IInjectEventsStrategy
{
    /// <summary>
    /// Adds a single event to the device.
    /// </summary>
    void Inject(Event e);
}
