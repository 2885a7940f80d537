/*
 * Magnetic field last-opening-date parameter; all behaviour comes from
 * LastOpeningDateParameterCommon, and the attributes supply its keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_MAGNETIC_FIELD_OPENING_LAST_DATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_MAGNETIC_FIELD_LAST_OPENING_DATE")]
[AtCaptionLocalizationKey("AT_MAGNETIC_FIELD_OPENING_LAST_DATE_CAPTION")]
public class MagneticFieldLastOpeningDateParameter() : LastOpeningDateParameterCommon()
{
}
