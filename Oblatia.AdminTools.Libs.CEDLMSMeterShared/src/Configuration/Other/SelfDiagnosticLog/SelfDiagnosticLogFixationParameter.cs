using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.SelfDiagnosticLog;

/// <summary>
/// When the self-diagnostic log records its data: every day (AlwaysFix, 0) or only when there are
/// problems (1).
/// </summary>
[AtLibraryKey("AT_SELF_DIAGNOSTIC_LOG_FIXATION")]
[AtCaptionLocalizationKey("AT_SELF_DIAGNOSTIC_LOG_FIXATION")]
[AtMeta<string>("HES_STATE_KEY", "ST_SELF_DIAGNOSTIC_LOG")]
public class SelfDiagnosticLogFixationParameter : ComboBoxCommonParameter<SelfDiagnosticsLogDataFixationConditions>
{
    /// <summary>
    /// The items are ordered by their values "0" then "1". The captions come from the localizer and
    /// can change without touching these values.
    /// </summary>
    public SelfDiagnosticLogFixationParameter(ICEStringLocalizer localizer)
        : base([new ParameterItem(nameof(SelfDiagnosticsLogDataFixationConditions.AlwaysFix), "0", localizer["SELF_DIAGNOSTIC_LOG_FIXATION_EveryDay"]),
                new ParameterItem("1", "1", localizer["SELF_DIAGNOSTIC_LOG_FIXATION_IfProblemsExists"])])
    {
    }
}
