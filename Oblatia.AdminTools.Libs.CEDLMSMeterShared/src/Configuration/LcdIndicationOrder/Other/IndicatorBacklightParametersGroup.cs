/*
 * Builds the indicator backlight group, which holds only the supplied backlight parameter for
 * every device version; runtime and version are passed on to OtherGroupCommon unchanged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
  public class IndicatorBacklightParametersGroup : OtherGroupCommon
  {
    public IndicatorBacklightParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, IndicatorBacklightParameter indicatorBacklightParameter)
      : base(runtime, version, localizer, localizer["IndicatorBacklight"], [indicatorBacklightParameter])
    {
    }
  }
}
