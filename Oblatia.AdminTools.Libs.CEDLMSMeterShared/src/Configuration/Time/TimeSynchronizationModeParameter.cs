/*
 * Read-write parameter for the time-synchronization mode, edited through a combo box whose three
 * items carry SettingTimeSynchronizationMode member names as values. The HES_STATE_KEY meta
 * attribute names its device state. GetValue and SetValue convert between the selected combo item
 * and the member-name string exchanged with the device.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using SkiaSharp;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

[AtLibraryKey("AT_SETTING_UP_TIME_SYNCHRONIZATION_MODE")]
[AtMeta<string>("HES_STATE_KEY", "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE")]
[AtCaptionLocalizationKey("AT_SETTING_UP_TIME_SYNCHRONIZATION_MODE_CAPTION")]
public class TimeSynchronizationModeParameter : CommonReadWriteParameter
{
    public TimeSynchronizationModeParameter(ICEStringLocalizer localizer, DeviceVersion version)
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.GUEST_LEVEL;
        State = ParameterState.ENABLED;

        Values = new ObservableCollection<ParameterValue>
        {
            new ()
            {
                Editable = true,
                Editor = Editor.CreateCommonComboBoxObjectValue
                (
                    new ParameterItem("", SettingTimeSynchronizationMode.NoFreeze.ToString(), localizer["TIME_SYNCHRONIZATION_MODE_NoFreeze"]),
                    new ParameterItem("", SettingTimeSynchronizationMode.TariffFreeze.ToString(), localizer["TIME_SYNCHRONIZATION_MODE_TariffFreeze"]),
                    new ParameterItem("", SettingTimeSynchronizationMode.TimeStampFreeze.ToString(), localizer["TIME_SYNCHRONIZATION_MODE_TimeStampFreeze"])
                )
            }
        };
    }

    public override string? GetValue()
    {
        // Returns the member name of the selected item, or null when nothing is selected or the
        // item's value does not parse as the enum.
        return Values[0].Value is ParameterItem val && Enum.TryParse(val.Value.ToString(), out SettingTimeSynchronizationMode mode)
            ? mode.ToString()
            : null;
    }

    public override void SetValue(string? val, bool setState = true)
    {
        ParameterExecutionState state;
        if (val != null && Enum.TryParse<SettingTimeSynchronizationMode>(val.ToString(), out var res))
        {
            // The device value is normalized through the enum, so the matching combo item can be
            // found by member name.
            var dataValue = Values[0].Editor.GetComboBoxParameterItemByValue(res.ToString());
            Values[0].Value = dataValue;
            state = ParameterExecutionState.READING_TRUE;
        }
        else
        {
            // On a failed parse the displayed selection is left as it was and only the state
            // reports the failure; with setState false, not even the state changes.
            state = ParameterExecutionState.READING_FALSE;
        }

        if (setState)
        {
            ExecState = state;
        }
    }
}
