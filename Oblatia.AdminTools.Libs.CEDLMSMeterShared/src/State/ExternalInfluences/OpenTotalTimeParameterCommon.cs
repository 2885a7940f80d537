/*
 * Shows a total open time received as whole seconds as day-and-time text; unparsable input only
 * marks failure.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

public class OpenTotalTimeParameterCommon : TextBoxEditorReadOnlyCommonParameter
{
    public override void SetValue(string val, bool setState = true)
    {
        if (val is not null && uint.TryParse(val, out var value))
        {
            // For example, "90061" seconds becomes "01 01:01:01"; on failure the old text stays.
            Values[0].Value = TimeSpan.FromSeconds(value).ToString(@"dd\ hh\:mm\:ss");
            ExecState = ParameterExecutionState.Executed;
            return;
        }
        ExecState = ParameterExecutionState.Failed;
    }
}
