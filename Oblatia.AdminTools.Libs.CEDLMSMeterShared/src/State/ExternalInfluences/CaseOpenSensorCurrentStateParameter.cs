/*
 * Shows the case-open sensor state through the shared sensor base, given two localized items: raw
 * value "0" for not opened and "1" for opened. The localizer is used only to build these captions
 * at construction.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_OPEN_SENSOR_CURRENT_STATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_CASE_OPENING_SENSOR_CURRENT_STATE")]
[AtCaptionLocalizationKey("AT_CASE_OPEN_SENSOR_CURRENT_STATE_CAPTION")]
public class CaseOpenSensorCurrentStateParameter(ICEStringLocalizer localizer
    ) : OpenSensorCurrentStateParameterCommon([new ParameterItem("", "0", localizer["CASE_OPEN_SENSOR_STATE_NotOpened"]),
                                               new ParameterItem("", "1", localizer["CASE_OPEN_SENSOR_STATE_Opened"])])
{
}
