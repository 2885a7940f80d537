/*
 * Terminal cover seal state parameter handing its localizer to SealCurrentStateParameterCommon;
 * its HES state key is shared with the case seal parameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINL_COVER_OPEN_SEAL_CURRENT_STATE")]
[AtMeta<string>("HES_STATE_KEY", "ST_SEALS_CURRENT_STATE")]
[AtCaptionLocalizationKey("AT_TERMINL_COVER_OPEN_SEAL_CURRENT_STATE_CAPTION")]
public class TerminalCoverSealCurrentStateParameter(ICEStringLocalizer localizer
    ) : SealCurrentStateParameterCommon(localizer)
{
}
