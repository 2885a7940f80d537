/*
 * Defines two checkbox-list groups for what the LCD shows in battery mode, one per meter family.
 * Both build on ListCheckBoxParametersGroup with the same caption keys and the
 * "INDICATION_IN_GROUP" key. They differ in the enum behind the checkboxes, the device state key
 * and the list of item names passed last.
 */
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common.ListCheckBoxCommon;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
  // Параметры индикации в группах.
  public class IndicationDisplayInBatteryModeParameterGroupCEx08 : ListCheckBoxParametersGroup<IndicationInGroupsCEx08>
  {
    /// <summary>
    /// The item list is the names from
    /// IndicationInGroupsCEx08Settings.IndicationInGroupInBatteryModeParameters, converted to
    /// strings in their listed order.
    /// </summary>
    public IndicationDisplayInBatteryModeParameterGroupCEx08(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer) : base(runtime, localizer, version,
      "ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08", "INDICATION_IN_BATTERY_MODE_x08", "INDICATION_IN_GROUP",
      localizer["INDICATION_CAPTION_LcdDisplay"], localizer["AT_INDICATION_DISPLAY_IN_BATTERY_MODE_PARAMETER_CAPTION"],
      Oblatia.Cloud.Primitives.Exchange.IndicationSetup.IndicationInGroupsCEx08Settings.IndicationInGroupInBatteryModeParameters
        .Select(s => s.ToString())
        .ToArray())
    {
    }
  }

  // Параметры индикации в бат. режиме.
  public class IndicationDisplayInBatteryModeParameterGroupCEx07 : ListCheckBoxParametersGroup<IndicationInBatteryPoweredMode>
  {
    /// <summary>
    /// Passes null where the CEx08 variant passes its item list, and uses the
    /// "ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE" state.
    /// </summary>
    public IndicationDisplayInBatteryModeParameterGroupCEx07(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer) : base(runtime, localizer, version,
      "ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE", "INDICATION_IN_BATTERY_MODE_x07", "INDICATION_IN_GROUP",
      localizer["INDICATION_CAPTION_LcdDisplay"], localizer["AT_INDICATION_DISPLAY_IN_BATTERY_MODE_PARAMETER_CAPTION"], null)
    {
    }
  }
}
