/*
 * Wraps an array of IndicationInGroupsCEx08 values in one positional record.
 */
namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup
{
    /// <summary>
    /// Record equality compares the settings array by reference, not by its elements.
    /// </summary>
    public record IndicationInGroupsCEx08_AutoModeDTO
    (
        IndicationInGroupsCEx08[] settings
    );
}
