/*
 * Ties the shared active COM port parameter to the optical port channel under its own library key.
 * The class adds nothing beyond that binding.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using ActiveComPortParameter = Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common.ActiveComPortParameter;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Описание параметра работы канала опто-порта для шлюза.
    /// </summary>
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_ACTIVE_COM_PORT")]
    public class OptoActiveComPortParameter : ActiveComPortParameter
    {
        /// <summary>
        /// The localizer goes to the base unchanged, and the OPTO literal tells the base which
        /// channel this instance describes.
        /// </summary>
        public OptoActiveComPortParameter(ICEStringLocalizer local) : base(local, @"OPTO")
        {
        }
    }
}
