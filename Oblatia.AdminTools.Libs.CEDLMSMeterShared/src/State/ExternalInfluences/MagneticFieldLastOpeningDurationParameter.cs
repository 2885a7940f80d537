/*
 * Magnetic field last-opening-duration parameter, adding library, state and caption keys to
 * LastOpeningDurationParameterCommon and nothing else.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_MAGNETIC_FIELD_OPENING_LAST_DURATION")]
[AtMeta<string>("HES_STATE_KEY", "ST_MAGNETIC_FIELD_LAST_OPENING_DURATION")]
[AtCaptionLocalizationKey("AT_MAGNETIC_FIELD_OPENING_LAST_DURATION_CAPTION")]
public class MagneticFieldLastOpeningDurationParameter() : LastOpeningDurationParameterCommon()
{
}
