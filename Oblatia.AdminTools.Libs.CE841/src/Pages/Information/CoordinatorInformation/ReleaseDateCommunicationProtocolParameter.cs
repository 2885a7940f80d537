/*
 * A read-only text subclass set apart only by its library and caption keys; its value entry starts
 * as an empty string.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;


using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;

/// <summary>
/// Дата выпуска протокола связи
/// </summary>
[AtLibraryKey("CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER")]
[AtCaptionLocalizationKey("CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER_CAPTION")]

public class ReleaseDateCommunicationProtocolParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// Leaves all setup to the base constructor.
    /// </summary>
    public ReleaseDateCommunicationProtocolParameter()
    {
            
    }
}
