/*
 * A read-only text parameter whose only content of its own is its pair of key attributes; its data
 * and behavior come from the base class.
 */
namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Дата согласования протокола
/// </summary>

[AtLibraryKey("CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER")]
[AtCaptionLocalizationKey("CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER_CAPTION")]

public class DateCommunicationAgreementParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// Runs only the base setup.
    /// </summary>
    public DateCommunicationAgreementParameter()
    {
            
    }
}
