/*
 * Case seal opening-date parameter, adding only library, state and caption keys to
 * SealOpeningDateParameterCommon.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_SEAL_OPENING_DATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_CASE_SEAL_OPENING_DATE")]
[AtCaptionLocalizationKey("AT_CASE_SEAL_OPENING_DATE_CAPTION")]
public class CaseSealOpeningDateParameter() : SealOpeningDateParameterCommon()
{
}
