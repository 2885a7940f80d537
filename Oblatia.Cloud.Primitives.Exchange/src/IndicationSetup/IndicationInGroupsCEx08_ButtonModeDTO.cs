namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup
{
    /// <summary>
    /// Each group key maps to one value. Record equality compares this dictionary by reference, not
    /// by contents.
    /// </summary>
    public record IndicationInGroupsCEx08_ButtonModeDTO
    (
        /// <remarks>
        /// Пример: INDICATION_IN_GROUPS[1]
        /// </remarks>
        /// <remarks>
        /// Пример: INDICATION_DISPLAY_GROUP
        /// </remarks>
        System.Collections.Generic.Dictionary<IndicationInGroupsCEx08, IndicationInGroupsCEx08ButtonModeValue> Settings
    );
}
