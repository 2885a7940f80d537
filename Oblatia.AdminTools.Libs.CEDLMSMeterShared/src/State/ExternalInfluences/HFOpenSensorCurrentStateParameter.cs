/*
 * Shows the HF field sensor state via the shared sensor base with two localized items, "0" meaning
 * not fixed and "1" meaning fixed. The localizer is read only while building these items.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_HF_OPEN_SENSOR_CURRENT_STATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_HF_OPENING_SENSOR_CURRENT_STATE")]
[AtCaptionLocalizationKey("ST_HF_OPENING_SENSOR_CURRENT_STATE")]
public class HFOpenSensorCurrentStateParameter(ICEStringLocalizer localizer
    ) : OpenSensorCurrentStateParameterCommon([new ParameterItem("", "0", localizer["HF_FIELD_OPEN_SENSOR_STATE_NotFixed"]),
                                               new ParameterItem("", "1", localizer["HF_FIELD_OPEN_SENSOR_STATE_Fixed"])])
{
}
