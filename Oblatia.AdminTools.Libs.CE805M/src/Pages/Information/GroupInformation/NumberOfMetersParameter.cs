/*
 * Read-only text row tagged with HES state key ST_LAST_CONFIGURED_METER; behaviour comes from its
 * attributes and ReadOnlyTextParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using static Oblatia.AdminTools.DataModel.Parameter;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupInformation
{
    [AtLibraryKey("AT_LAST_CONFIGURED_METER_PARAMETER")]
    [AtCaptionLocalizationKey("AT_LAST_CONFIGURED_METER_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LAST_CONFIGURED_METER")]
    public class NumberOfMetersParameter : ReadOnlyTextParameter { }
}
