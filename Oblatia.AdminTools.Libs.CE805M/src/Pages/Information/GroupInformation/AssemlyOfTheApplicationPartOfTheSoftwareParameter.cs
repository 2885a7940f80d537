/*
 * Read-only text row tagged with HES state key ST_APPLICATION_BUILD; its empty body leaves all
 * behaviour to its attributes and ReadOnlyTextParameter, under its own keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using static Oblatia.AdminTools.DataModel.Parameter;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupInformation
{
    [AtLibraryKey("AT_ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_APPLICATION_BUILD")]
    public class AssemlyOfTheApplicationPartOfTheSoftwareParameter : ReadOnlyTextParameter { }
}
