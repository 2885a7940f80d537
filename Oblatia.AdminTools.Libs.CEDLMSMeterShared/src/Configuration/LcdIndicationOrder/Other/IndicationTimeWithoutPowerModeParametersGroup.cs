/*
 * Builds the group for the indication time when the meter runs without power; it holds only the
 * supplied parameter under the "IndicationTimeWithoutPower" caption for every version.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
  public class IndicationTimeWithoutPowerModeParametersGroup : OtherGroupCommon
  {
    public IndicationTimeWithoutPowerModeParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, IndicationTimeWithoutPowerModeParameter indicationTimeWithoutPowerModeParameter)
      : base(runtime, version, localizer, localizer["IndicationTimeWithoutPower"], [indicationTimeWithoutPowerModeParameter])
    {
    }
  }
}
