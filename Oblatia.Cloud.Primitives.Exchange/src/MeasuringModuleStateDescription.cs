/*
 * Pairs a list of state names with one shared text description.
 */
namespace Oblatia.Cloud.Primitives.Exchange;

public record MeasuringModuleStateDescription(string[] States, string Description);
