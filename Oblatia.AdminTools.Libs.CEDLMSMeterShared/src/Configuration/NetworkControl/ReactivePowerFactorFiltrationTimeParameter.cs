/*
 * Declares the editable reactive-power-factor filtration time setting. Its attributes and base
 * constructor link it to the THR_OVER_REACTIVE_POWER_FACTOR_TIME state key and OBIS tag.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    [AtLibraryKey("AT_REACTIVE_POWER_FACTOR_FILTRATION_TIME")]
    [AtCaptionLocalizationKey("AT_REACTIVE_POWER_FACTOR_FILTRATION_TIME_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "THR_OVER_REACTIVE_POWER_FACTOR_TIME")]
    public class ReactivePowerFactorFiltrationTimeParameter : NumberEditorCommonParameter
    {
        /// <summary>
        /// Passes the int value type with bounds 0 and 255 and a single OBIS address resolved from
        /// the tag name.
        /// </summary>
        public ReactivePowerFactorFiltrationTimeParameter() : base(typeof(int), 0, 255,
            [CommonMethods.GetTagObis("THR_OVER_REACTIVE_POWER_FACTOR_TIME")])
        { }
    }
}
