using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Информация о местоположении
/// </summary>
public record LocationControlDTO(Nmea0183Source Source, LocationDataStatus DataReliablityStatus,
                                 string Latitude, string Longitude, string Altitude, TimeSpan? TimeUtc);
