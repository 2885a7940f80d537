/*
 * Builds the button-scroll display group, which holds only the supplied button scroll enable
 * parameter for every version.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
  public class DisplayConditionButtonModeParametersGroup : OtherGroupCommon
  {
    /// <summary>
    /// The version is passed to the base but does not change the parameter list here.
    /// </summary>
    public DisplayConditionButtonModeParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, SpodesIndicationButtonScrollEnableParameter spodesIndicationButtonScrollEnableParameter)
      : base(runtime, version, localizer, localizer["DisplayInButtonScrollMode"], [spodesIndicationButtonScrollEnableParameter])
    {
    }
  }
}
