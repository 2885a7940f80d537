/*
 * Defines the editable output-port setting of one push channel. The constructor binds it to a
 * push-numbered state tag and offers a port combo box whose items depend on the device version.
 * GetValue and SetValue convert between the stored integer and the Port enum name that is
 * exchanged with the device.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using System;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;

[AtCaptionLocalizationKey("AT_PUSH_OUTPUT_MESSAGE_PORT_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_{PUSH}_MESSAGE_OUTPUT_PORT")]
public class InitiativeMessagesSettingParameter : CommonReadWriteParameter
{
    public InitiativeMessagesSettingParameter(ICEStringLocalizer localizer, DeviceVersion version, string pushNumber) :
        base(relaytionKey: null,
        tags: [CommonMethods.GetTagObis("ST_{PUSH}_MESSAGE_OUTPUT_PORT", null, "PUSH", pushNumber)])
    {
        // Devices whose version symbol contains "CE401" get a three-item port list; every other
        // version gets the four-item list.
        var ports = version.Symbol.Contains("CE401")
            ? Editor.CreateCommonComboBox([
                    localizer["PORT_P1_USB"],
                    localizer["PORT_P2_GSM"],
                    localizer["PORT_P3_Bluetooth"]])
            : Editor.CreateCommonComboBox([
                    localizer["PORT_OPTO"],
                    localizer["PORT_COM1"],
                    localizer["PORT_COM2"],
                    localizer["PORT_COM3"]]);

        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.NotApplied;

        Values =
        [
            new ParameterValue
            {
                Editable = true,
                Editor = ports,
                Value = null
            }
        ];
    }

    public override string? GetValue()
    {
        // The stored value is an integer, so a value of 1 becomes the Port name for 1. A null or
        // non-numeric value marks the parameter failed and yields null, which the group's write
        // treats as nothing to write.
        if (Values[0].Value is object val
            && int.TryParse(val.ToString(), out var iPort)
            && Enum.TryParse(iPort.ToString(), out Port port))
        {
            return port.ToString();
        }
        else
        {
            SetState(false);
            return null;
        }
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // Only a defined Port name is accepted, and it is stored as its integer. Anything else,
        // including null, leaves the value unchanged and sets an error state.
        if (val is not null && Enum.IsDefined(typeof(Port), val) && Enum.TryParse(val, out Port port))
        {
            Values[0].Value = (int)port;
            ExecState = ParameterExecutionState.Success;
        }
        else
        {
            ExecState = ParameterExecutionState.Error;
        }
    }
}
