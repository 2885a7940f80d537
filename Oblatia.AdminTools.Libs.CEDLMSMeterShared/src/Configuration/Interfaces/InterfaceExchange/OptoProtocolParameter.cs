/*
 * Specialises the shared protocol parameter, imported through an alias to the Common namespace,
 * for the optical port under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using ProtocolParameter = Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common.ProtocolParameter;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_PROTOCOL")]
    public class OptoProtocolParameter : ProtocolParameter
    {
        /// <summary>
        /// Forwards the localizer to the base together with the OPTO channel literal.
        /// </summary>
        public OptoProtocolParameter(ICEStringLocalizer local) : base(local, @"OPTO")
        {
        }
    }
}
