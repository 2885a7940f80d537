/*
 * Declares the CE401 magnetic-field clearing command: the library key registers it, and the
 * HES_FUNC_NAME metadata names the exchanger function that runs it.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;


namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{
    /// <summary>
    /// Takes no options and is invoked without an argument.
    /// </summary>
    [AtLibraryKey("AT_COMMAND_CLEARING_MAGNETIC_FIELD")]
    [AtMeta<string>("HES_FUNC_NAME", "FUNC_CLEARING_MAGNETIC_FIELD")]
    public class CommandClearMagneticFieldParameter : CommandsOtherParameter
    {
        /// <summary>
        /// The base gets the library key without its AT_ prefix.
        /// </summary>
        public CommandClearMagneticFieldParameter(ICEStringLocalizer localizer) : base(localizer, "COMMAND_CLEARING_MAGNETIC_FIELD")
        {
        }
    }
}
