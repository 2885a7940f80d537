/*
 * Binds the shared write-without-button-lock parameter to the optical port under its own library
 * key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_WRITE_WITHOUT_BUTTON_LOCK")]
    public class OptoWriteWithoutButtonLockParameter : WriteWithoutButtonLockParameter
    {
        /// <summary>
        /// Parameterless. The OPTO literal is the only thing distinguishing this from the other
        /// channels' variants.
        /// </summary>
        public OptoWriteWithoutButtonLockParameter() : base(@"OPTO")
        {
        }
    }
}
