/*
 * Read-only text parameter that stores a seal's opening date as a DateTime, or as an empty string
 * when no opening is reported.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class SealOpeningDateParameterCommon: TextBoxEditorReadOnlyCommonParameter
    {
        public override void SetValue(string val, bool setState = true)
        {
            // Only null sets Error. Empty text is stored as is, a parsable date replaces the
            // value, and other text changes nothing but still sets Success.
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
