/*
 * Declares a numeric editor parameter. Its library key, caption key and state key come from
 * attributes, and its range and tag are set in the constructor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    /// <summary>
    /// Editor for a double value limited to 0..10000. It is bound to the
    /// THR_OVER_REACTIVE_POWER_FACTOR_VALUE tag.
    /// </summary>
    [AtLibraryKey("AT_REACTIVE_POWER_FACTOR_THRESHOLD")]
    [AtCaptionLocalizationKey("AT_REACTIVE_POWER_FACTOR_THRESHOLD_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "THR_OVER_REACTIVE_POWER_FACTOR_VALUE")]
    public class ReactivePowerFactorThresholdParameter : NumberEditorCommonParameter
    {
        /// <summary>
        /// The bounds 0 and 10000 are passed as the minimum and maximum. With them goes a
        /// one-element array holding CommonMethods.GetTagObis for the same tag name that the
        /// state-key attribute uses.
        /// </summary>
        public ReactivePowerFactorThresholdParameter() : base(
            typeof(double), 0, 10000,
            [CommonMethods.GetTagObis("THR_OVER_REACTIVE_POWER_FACTOR_VALUE")])
        { }
    }
}
