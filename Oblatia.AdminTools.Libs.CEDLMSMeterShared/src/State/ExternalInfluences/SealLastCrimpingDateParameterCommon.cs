/*
 * Read-only text parameter that stores a seal's last crimping date as a DateTime, or as an empty
 * string when the meter reports none.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class SealLastCrimpingDateParameterCommon: TextBoxEditorReadOnlyCommonParameter
    {
        public override void SetValue(string val, bool setState = true)
        {
            // Null sets Error. Any other string sets Success; text that is neither empty nor a
            // date leaves the previous value in place.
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
