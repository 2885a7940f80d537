/*
 * Terminal cover seal opening-date parameter, adding only attribute keys to
 * SealOpeningDateParameterCommon.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINAL_COVER_SEAL_OPENING_DATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_TERMINAL_COVER_SEAL_OPENING_DATE")]
[AtCaptionLocalizationKey("AT_TERMINAL_COVER_SEAL_OPENING_DATE_CAPTION")]
public class TerminalCoverSealOpeningDateParameter() : SealOpeningDateParameterCommon()
{
}
