/*
 * Magnetic field open total time: OpenTotalTimeParameterCommon turns seconds into day and time
 * text, and attributes set the keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_MAGNETIC_FIELD_OPEN_TOTAL_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_MAGNETIC_FIELD_OPEN_TOTAL_TIME")]
[AtCaptionLocalizationKey("AT_MAGNETIC_FIELD_OPEN_TOTAL_TIME_CAPTION")]
public class MagneticFieldOpenTotalTimeParameter() : OpenTotalTimeParameterCommon()
{
}
