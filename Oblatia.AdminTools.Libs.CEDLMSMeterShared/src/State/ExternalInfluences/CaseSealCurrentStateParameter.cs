/*
 * Case seal state parameter passing its localizer to SealCurrentStateParameterCommon; it reads the
 * same HES state key as the terminal-cover seal parameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_OPEN_SEAL_CURRENT_STATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_SEALS_CURRENT_STATE")]
[AtCaptionLocalizationKey("AT_CASE_OPEN_SEAL_CURRENT_STATE_CAPTION")]
public class CaseSealCurrentStateParameter(ICEStringLocalizer localizer
    ) : SealCurrentStateParameterCommon(localizer)
{
}
