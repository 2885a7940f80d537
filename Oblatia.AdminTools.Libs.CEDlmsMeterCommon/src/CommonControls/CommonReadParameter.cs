/*
 * Operation parameter that only takes in a value. Each subclass implements SetValue to accept a
 * string, and setState defaults to true.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    public abstract class CommonReadParameter : CommonOperationParameter
    {
        public abstract void SetValue(string val, bool setState = true);

        protected CommonReadParameter(string relaytionKey = null, Tag[] tags = null) : base(relaytionKey, tags)
        {
        }
    }
}
