/*
 * Binds the shared write-without-button-lock parameter to COM1 under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM1_WRITE_WITHOUT_BUTTON_LOCK")]
    public class Com1WriteWithoutButtonLockParameter : WriteWithoutButtonLockParameter
    {
        /// <summary>
        /// Parameterless. The COM1 literal is the only thing distinguishing this from the other
        /// channels' variants.
        /// </summary>
        public Com1WriteWithoutButtonLockParameter() : base(@"COM1")
        {
        }
    }
}
