/*
 * Operation parameter that both accepts a string through SetValue and returns one through
 * GetValue. Subclasses supply the conversion both ways.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    public abstract class CommonReadWriteParameter : CommonOperationParameter
    {
        public abstract void SetValue(string val, bool setState = true);
        public abstract string GetValue();

        protected CommonReadWriteParameter(string relaytionKey = null, Tag[] tags = null) : base(relaytionKey, tags)
        {
        }
    }
}
