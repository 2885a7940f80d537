namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Marker of a message that travels through the event bus.
/// </summary>
public interface IAtEvent;
