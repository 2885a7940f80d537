/*
 * Shows the magnetic field sensor state through the shared sensor base, built with two localized
 * items that map raw "0" to not fixed and raw "1" to fixed; no other members are added.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_MAGNETIC_FIELD_OPEN_SENSOR_CURRENT_STATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_MAGNETIC_FIELD_OPENING_SENSOR_CURRENT_STATE")]
[AtCaptionLocalizationKey("AT_MAGNETIC_FIELD_OPEN_SENSOR_CURRENT_STATE_CAPTION")]
public class MagneticFieldOpenSensorCurrentStateParameter(ICEStringLocalizer localizer
    ) : OpenSensorCurrentStateParameterCommon([new ParameterItem("", "0", localizer["MAGNETIC_FIELD_OPEN_SENSOR_STATE_NotFixed"]),
                                               new ParameterItem("", "1", localizer["MAGNETIC_FIELD_OPEN_SENSOR_STATE_Fixed"])])
{
}
