/*
 * Declares the editable differential-current filtration time setting. Its attributes and base
 * constructor link it to the THR_OVER_DIFF_CURRENT_TIME state key and OBIS tag.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    [AtLibraryKey("AT_DIFFERENTIAL_CURRENT_FILTRATION_TIME")]
    [AtCaptionLocalizationKey("AT_DIFFERENTIAL_CURRENT_FILTRATION_TIME_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "THR_OVER_DIFF_CURRENT_TIME")]
    public class DifferentialCurrentFiltrationTimedParameter : NumberEditorCommonParameter
    {
        /// <summary>
        /// Passes the int value type, the bounds 0 and 255, and a one-element OBIS array looked up
        /// by tag name.
        /// </summary>
        public DifferentialCurrentFiltrationTimedParameter()
            : base(typeof(int), 0, 255, 
                [CommonMethods.GetTagObis("THR_OVER_DIFF_CURRENT_TIME")])
        { }
    }
}
