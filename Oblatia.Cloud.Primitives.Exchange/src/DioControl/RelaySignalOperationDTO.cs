/*
 * Carries a relay signal operation mode together with its telemetry type.
 */
#pragma warning disable CS1591
namespace Oblatia.Cloud.Primitives.Exchange.DioControl;


public record RelaySignalOperationDTO(RelaySignalOperation_Mode Mode, RelaySignalOperation_TelemetryType TelemetryType);
