/*
 * Wraps an indication group array; record equality compares that array by reference.
 */
#pragma warning disable CA1819
namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;


public record IndicationInGroupsCEx08_BatteryModeDTO(IndicationInGroupsCEx08[] settings);
