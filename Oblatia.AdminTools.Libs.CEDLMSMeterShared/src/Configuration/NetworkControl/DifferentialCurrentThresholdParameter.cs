/*
 * Declares the editable differential-current threshold setting. Its attributes and base
 * constructor link it to the THR_OVER_DIFF_CURRENT_VALUE state key and OBIS tag.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    [AtLibraryKey("AT_DIFFERENTIAL_CURRENT_THRESHOLD")]
    [AtCaptionLocalizationKey("AT_DIFFERENTIAL_CURRENT_THRESHOLD_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "THR_OVER_DIFF_CURRENT_VALUE")]
    public class DifferentialCurrentThresholdParameter : NumberEditorCommonParameter
    {
        /// <summary>
        /// Unlike the filtration-time parameters, this value is edited as a double, with bounds 0
        /// and 4294967295.
        /// </summary>
        public DifferentialCurrentThresholdParameter() 
            : base(typeof(double), 0, 4294967295,
                [CommonMethods.GetTagObis("THR_OVER_DIFF_CURRENT_VALUE")])
        { }
    }
}
