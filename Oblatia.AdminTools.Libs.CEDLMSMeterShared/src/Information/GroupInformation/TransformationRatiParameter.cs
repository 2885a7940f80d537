/*
 * Declares the current and voltage transformation-ratio parameters on
 * TransformationRatioCommonParameter, each tagged with its own library, caption and state keys.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.KTR;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation
{
    [AtLibraryKey("AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_CURRENT_TRANSFORMATION_RATIO")]
    [AtCaptionLocalizationKey("AT_DEVICE_KTT_CAPTION")]
    public class CurrentTransformationRatioParameter : TransformationRatioCommonParameter
    {
        /// <summary>
        /// The first base argument is the only code difference between the two types: it is true
        /// here and false for the voltage ratio, while both pass true as the second argument.
        /// </summary>
        public CurrentTransformationRatioParameter() :
            base(true, true)
        {

        }
    }

    [AtLibraryKey("AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_VOLTAGE_TRANSFORMATION_RATIO")]
    [AtCaptionLocalizationKey("AT_DEVICE_KTN_CAPTION")]
    public class VoltageTransformationRatioParameter : TransformationRatioCommonParameter
    {
        public VoltageTransformationRatioParameter() :
            base(false, true)
        {

        }
    }
}
