/*
 * Read-only text parameter for the last calibration date-time, with HES_STATE_KEY meta
 * ST_LAST_CALIBRATION_DATE_TIME. It has no SetValue of its own, unlike the opening-date
 * parameters, so the reading is not converted here.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    [AtLibraryKey("AT_LAST_CALIBRATION_DATE_TIME")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LAST_CALIBRATION_DATE_TIME")]
    [AtCaptionLocalizationKey("AT_LAST_CALIBRATION_DATE_TIME_CAPTION")]
    public class LastCalibrationDateTimeParameter: TextBoxEditorReadOnlyCommonParameter
    {
        public LastCalibrationDateTimeParameter() : base(null, null)
        {
        }
    }
}
