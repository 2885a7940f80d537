/*
 * Specialises the shared protocol parameter, imported through an alias to the Common namespace,
 * for COM3 under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using ProtocolParameter = Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common.ProtocolParameter;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM3_PROTOCOL")]
    public class Com3ProtocolParameter : ProtocolParameter
    {
        /// <summary>
        /// Forwards the localizer to the base together with the COM3 channel literal.
        /// </summary>
        public Com3ProtocolParameter(ICEStringLocalizer local) : base(local, @"COM3")
        {
        }
    }
}
