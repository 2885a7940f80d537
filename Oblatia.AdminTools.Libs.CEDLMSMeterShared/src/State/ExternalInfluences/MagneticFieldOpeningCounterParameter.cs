/*
 * Magnetic field opening counter, a read-only uint number via OpeningCounterParameterCommon, set
 * apart only by its attribute keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_MAGNETIC_FIELD_OPENING_COUNTER")]
[AtMeta<string>("HES_STATE_KEY", "ST_MAGNETIC_FIELD_OPENING_COUNTER")]
[AtCaptionLocalizationKey("AT_MAGNETIC_FIELD_OPENING_COUNTER_CAPTION")]
public class MagneticFieldOpeningCounterParameter() : OpeningCounterParameterCommon()
{
}
