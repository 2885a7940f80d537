/*
 * Builds the autoscroll display group; its parameter list is chosen from the version symbol inside
 * the base constructor call.
 */
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
  public class DisplayConditionAutoModeParametersGroup : OtherGroupCommon
  {
    /// <summary>
    /// A match in Constants.MetersCEx10 takes precedence and gives the inactivity-mode and
    /// autoscroll-time parameters. Otherwise, a symbol containing "CE401" gets only the autoscroll
    /// enable flag, and any other version gets all three.
    /// </summary>
    public DisplayConditionAutoModeParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, IndicationOperationModeWhenButtonInactivityParameter indicationOperationModeWhenButtonInactivityParameter, IndicationTimeInAutoscrollModeParameter indicationTimeInAutoscrollModeParameter, SpodesIndicationAutoscrollEnableParameter spodesIndicationAutoscrollEnableParameter) :
      base(runtime, version, localizer, localizer["DisplayInAutoscrollMode"],
        Constants.MetersCEx10.Any(a => version.Symbol.Contains(a))
          ? new CommonOperationParameter[] { indicationOperationModeWhenButtonInactivityParameter, indicationTimeInAutoscrollModeParameter }
          : version.Symbol.Contains("CE401")
            ? new CommonOperationParameter[] { spodesIndicationAutoscrollEnableParameter } 
            : new CommonOperationParameter[] { indicationOperationModeWhenButtonInactivityParameter, indicationTimeInAutoscrollModeParameter, spodesIndicationAutoscrollEnableParameter })
    {
    }
  }
}
