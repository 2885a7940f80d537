using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.SelfDiagnosticLog;

/// <summary>
/// Self-diagnostic log settings, read and written by state key.
/// </summary>
public class SelfDiagnosticParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
    SelfDiagnosticLogFixationParameter selfDiagnosticLogFixationParameter)
    : OtherGroupCommon(runtime, version, localizer, localizer["AT_SELF_DIAGNOSTIC_LOG"], selfDiagnosticLogFixationParameter)
{
}
