/*
 * Read-only numeric parameter fixed to uint, the base of the opening-counter parameters.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

public class OpeningCounterParameterCommon() : NumberEditorReadOnlyCommonParameter(typeof(uint))
{
}
