/*
 * Read-only text parameter that stores a read opening date as a DateTime, or as an empty string
 * when the meter reports none.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class LastOpeningDateParameterCommon: TextBoxEditorReadOnlyCommonParameter
    {
        public override void SetValue(string val, bool setState = true)
        {
            // Null input sets Error. Any non-null input sets Success, even text that does not
            // parse as a date; such text leaves the shown value as it was.
            if (val != null)
            {
                if (val == string.Empty)
                {
                    base.Values[0].Value = val;
                }
                if (DateTime.TryParse(val, out DateTime dt))
                {
                    base.Values[0].Value = dt;
                }
                base.ExecState = ParameterExecutionState.Success;
            }
            else
            {
                base.ExecState = ParameterExecutionState.Error;
            }
        }
    }
}
