using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Abstractions = Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary>
/// Voltage asymmetry coefficient threshold and its time. The page shows it only for symbols
/// containing CE307, CE308 or CE310.
/// </summary>
public class VoltageAsymmetryCoefficientThresholdParameterGroup : PowerQualityParametersCommonGroup
{
    public VoltageAsymmetryCoefficientThresholdParameterGroup(
        ICEStringLocalizer localizer,
        Abstractions.Runtime runtime,
        DeviceVersion version,
        AsymmetryCoefficientThresholdVoltageParameter voltageParameter,
        AsymmetryCoefficientThresholdTimeParameter timeParameter) :
        base(localizer, runtime, version,
            "AT_POWER_QUALITY_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD",
            new string[] { "AT_POWER_QUALITY_CONTROL_Value" },
            new Parameter[] { voltageParameter, timeParameter })
    {
    }
}
