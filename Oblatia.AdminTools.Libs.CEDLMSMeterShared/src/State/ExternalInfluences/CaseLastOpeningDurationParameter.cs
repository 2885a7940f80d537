/*
 * Ties the case's last-opening-duration state key and captions to the shared
 * LastOpeningDurationParameterCommon behaviour, with no members of its own.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_OPENING_LAST_DURATION")]
[AtMeta<string>("HES_STATE_KEY", "ST_CASE_LAST_OPENING_DURATION")]
[AtCaptionLocalizationKey("AT_CASE_OPENING_LAST_DURATION_CAPTION")]
public class CaseLastOpeningDurationParameter() : LastOpeningDurationParameterCommon()
{
}
