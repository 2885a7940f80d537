namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Достоверность данных местоположения; the page keys its items by the first names.
/// </summary>
public enum LocationDataStatus
{
    Reliable = 0,
    Unreliable = 1,
    Valid = Reliable,
    Invalid = Unreliable,
}
