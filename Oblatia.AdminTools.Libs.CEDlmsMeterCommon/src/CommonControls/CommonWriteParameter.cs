/*
 * Operation parameter that only gives out a value. Subclasses implement GetValue to return it as a
 * string.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    public abstract class CommonWriteParameter : CommonOperationParameter
    {
        public abstract string GetValue();
        protected CommonWriteParameter(string relaytionKey = null, Tag[] tags = null) : base(relaytionKey, tags)
        {
        }        
    }
}
