/*
 * Gives operation parameters setters for the inherited execution state, so that a parameter can be
 * marked valid, invalid or absent after it has run.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    public abstract class CommonOperationParameter : CommonParameter
    {
        protected CommonOperationParameter(string relaytionKey = null, Tag[] tags = null) : base(relaytionKey, tags)
        {
        }

        public void SetState(bool state)
        {
            // True becomes Valid and false becomes Invalid, so this overload never sets
            // ValueAbsent. SetStateAbsent or the enum overload sets that.
            ExecState = state == true ? ParameterExecutionState.Valid : ParameterExecutionState.Invalid;
        }        
        
        public void SetStateAbsent()
        {
            ExecState = ParameterExecutionState.ValueAbsent;
        }

        public void SetState(ParameterExecutionState state)
        {
            ExecState = state;
        }
    }
}
