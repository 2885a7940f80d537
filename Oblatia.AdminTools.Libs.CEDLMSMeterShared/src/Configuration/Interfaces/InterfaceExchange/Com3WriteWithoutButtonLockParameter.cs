/*
 * Binds the shared write-without-button-lock parameter to COM3 under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM3_WRITE_WITHOUT_BUTTON_LOCK")]
    public class Com3WriteWithoutButtonLockParameter : WriteWithoutButtonLockParameter
    {
        /// <summary>
        /// Parameterless. The COM3 literal is the only thing distinguishing this from the other
        /// channels' variants.
        /// </summary>
        public Com3WriteWithoutButtonLockParameter() : base(@"COM3")
        {
        }
    }
}
