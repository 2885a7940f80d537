/*
 * Terminal cover seal last-crimping-date parameter; attributes set its keys and
 * SealLastCrimpingDateParameterCommon does the rest.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE")]
[AtCaptionLocalizationKey("AT_TERMINAL_COVER_SEAL_LAST_CRIMPING_DATE_CAPTION")]
public class TerminalCoverSealLastCrimpingDateParameter() : SealLastCrimpingDateParameterCommon()
{
}
