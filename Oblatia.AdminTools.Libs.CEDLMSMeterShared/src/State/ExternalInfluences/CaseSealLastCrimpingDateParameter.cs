/*
 * Case seal last-crimping-date parameter; attributes set its keys,
 * SealLastCrimpingDateParameterCommon supplies all behaviour, and no members are added.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_SEAL_LAST_CRIMPING_DATE")]
[AtMeta<string>("HES_STATE_KEY", "CASE_SEAL_LAST_CRIMPING_DATE")]
[AtCaptionLocalizationKey("AT_CASE_SEAL_LAST_CRIMPING_DATE_CAPTION")]
public class CaseSealLastCrimpingDateParameter() : SealLastCrimpingDateParameterCommon()
{
}
