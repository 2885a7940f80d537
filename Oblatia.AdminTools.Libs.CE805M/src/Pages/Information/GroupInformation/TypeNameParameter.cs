/*
 * Read-only text row tagged with HES state key ST_DEVICE_TYPE; behaviour comes from its attributes
 * and ReadOnlyTextParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using static Oblatia.AdminTools.DataModel.Parameter;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupInformation
{
    [AtLibraryKey("AT_TYPE_NAME_PARAMETER")]
    [AtCaptionLocalizationKey("AT_TYPE_NAME_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TYPE")]
    public class TypeNameParameter : ReadOnlyTextParameter { }
}
