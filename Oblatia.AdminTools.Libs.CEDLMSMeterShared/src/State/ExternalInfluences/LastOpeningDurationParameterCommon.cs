/*
 * Read-only text parameter that shows a duration, received as whole seconds, as days, hours,
 * minutes and seconds.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class LastOpeningDurationParameterCommon: TextBoxEditorReadOnlyCommonParameter
    {
        public override void SetValue(string val, bool setState = true)
        {
            // Example: "90061" becomes 1 day 01:01:01 and is stored as the string "01 01:01:01".
            // Null, negative or non-numeric text sets Error and leaves the value unchanged.
            if (val != null && uint.TryParse(val, out uint uintVal))
            {
                base.Values[0].Value = TimeSpan.FromSeconds(uintVal).ToString(@"dd\ hh\:mm\:ss");
                base.ExecState = ParameterExecutionState.Success;
            }
            else
            {
                base.ExecState = ParameterExecutionState.Error;
            }
        }
    }
}
