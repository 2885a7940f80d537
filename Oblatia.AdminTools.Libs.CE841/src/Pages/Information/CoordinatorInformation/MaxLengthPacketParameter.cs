/*
 * A read-only text parameter for the maximum packet length, tagged with library and caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

[AtLibraryKey("CE841_MAX_LENGTH_PACKET_PARAMETER")]
[AtCaptionLocalizationKey("CE841_MAX_LENGTH_PACKET_PARAMETER_CAPTION")]
public class MaxLengthPacketParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty because all state comes from the base constructor.
    /// </summary>
    public MaxLengthPacketParameter() : base()
    {
    }
}
