/*
 * Read-only text row tagged with HES state key ST_SERIAL_NUMBER; behaviour comes from its
 * attributes and ReadOnlyTextParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using static Oblatia.AdminTools.DataModel.Parameter;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupInformation
{
    [AtLibraryKey("AT_SERIAL_NUMBER_PARAMETER")]
    [AtCaptionLocalizationKey("AT_SERIAL_NUMBER_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_SERIAL_NUMBER")]
    public class SerialNumberParameter : ReadOnlyTextParameter { }
}
