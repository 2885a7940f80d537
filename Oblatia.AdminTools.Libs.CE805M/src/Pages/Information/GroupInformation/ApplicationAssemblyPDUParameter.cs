/*
 * Read-only text row tagged with HES state key ST_FIRMWARE_BUILD; its empty body leaves all
 * behaviour to its attributes and ReadOnlyTextParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using static Oblatia.AdminTools.DataModel.Parameter;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupInformation
{
    [AtLibraryKey("AT_APPLICATION_ASSEMBLY_PDU_PARAMETER")]
    [AtCaptionLocalizationKey("AT_APPLICATION_ASSEMBLY_PDU_PARAMETER_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_FIRMWARE_BUILD")]
    public class ApplicationAssemblyPDUParameter : ReadOnlyTextParameter { }
}
