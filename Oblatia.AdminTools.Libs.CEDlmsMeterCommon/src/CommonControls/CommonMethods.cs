/*
 * Reads the string AtMeta attributes on the parameter's runtime type and returns the value of the
 * one keyed HES_STATE_KEY, or null if none exists.
 */
#region Usings

using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

#endregion

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    public static class CommonMethods
    {
        public static string GetParameterKey(Parameter parameter)
        {
            // FirstOrDefault means that when several attributes share the key, only the first one
            // returned by reflection counts.
            return parameter.GetType().GetCustomAttributes<AtMetaAttribute<string>>()
                .FirstOrDefault(x => x.Key == Constants.AtMetaKey.HES_STATE_KEY)?.Value;
        }
    }
}
