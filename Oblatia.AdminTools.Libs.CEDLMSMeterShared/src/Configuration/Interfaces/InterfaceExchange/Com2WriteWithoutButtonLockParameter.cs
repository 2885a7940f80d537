/*
 * Binds the shared write-without-button-lock parameter to COM2 under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM2_WRITE_WITHOUT_BUTTON_LOCK")]
    public class Com2WriteWithoutButtonLockParameter : WriteWithoutButtonLockParameter
    {
        /// <summary>
        /// Parameterless. The COM2 literal is the only thing distinguishing this from the other
        /// channels' variants.
        /// </summary>
        public Com2WriteWithoutButtonLockParameter() : base(@"COM2")
        {
        }
    }
}
