/*
 * Declares the CE401 electronic-seal crimping command: the library key registers it, and the
 * HES_FUNC_NAME metadata names the exchanger function that runs it.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;


namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{
    /// <summary>
    /// Takes no options and is invoked without an argument.
    /// </summary>
    [AtLibraryKey("AT_COMMAND_CRIMP_ELECTRONIC_SEALS")]
    [AtMeta<string>("HES_FUNC_NAME", "FUNC_CRIMP_ELECTRONIC_SEALS")]
    public class CommandCrimpElectronicSealsParameter : CommandsOtherParameter
    {
        /// <summary>
        /// The base gets the library key without its AT_ prefix.
        /// </summary>
        public CommandCrimpElectronicSealsParameter(ICEStringLocalizer localizer) : base(localizer, "COMMAND_CRIMP_ELECTRONIC_SEALS")
        {
        }
    }
}
