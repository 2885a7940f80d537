namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Источник данных NMEA 0183: the talker id of the GGA sentence.
/// </summary>
public enum Nmea0183Source
{
    GN,
}
