/*
 * Declares two read-only text parameters for network quality status, one for the current day and
 * one overall, each tied by its attributes to its own library, state and caption keys.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    /// <summary>
    /// Built with null base arguments, so no meter tag is bound here. The same applies to the
    /// parameter below.
    /// </summary>
    [AtLibraryKey("AT_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY")]
    [AtMeta<string>("HES_STATE_KEY", "ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY")]
    [AtCaptionLocalizationKey("AT_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY_CAPTION")]
    public class NetworkQualityStatusForDayParameter : TextBoxEditorReadOnlyCommonParameter
    {
        public NetworkQualityStatusForDayParameter() : base(null, null)
        {

        }
    }

    /// <summary>
    /// Differs from the day parameter only in its keys; its state key lacks the _FOR_CURRENT_DAY
    /// suffix.
    /// </summary>
    [AtLibraryKey("AT_NETWORK_QUALITY_STATUS")]
    [AtMeta<string>("HES_STATE_KEY", "ST_NETWORK_QUALITY_STATUS")]
    [AtCaptionLocalizationKey("AT_NETWORK_QUALITY_STATUS_CAPTION")]
    public class NetworkQualityStatusParameter : TextBoxEditorReadOnlyCommonParameter
    {
        public NetworkQualityStatusParameter() : base(null, null)
        {

        }
    }
}
