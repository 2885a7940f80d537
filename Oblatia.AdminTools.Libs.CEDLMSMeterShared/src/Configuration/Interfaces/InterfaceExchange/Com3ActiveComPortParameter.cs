/*
 * Ties the shared active COM port parameter to the COM3 channel under its own library key. The
 * class adds nothing beyond that binding.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using ActiveComPortParameter = Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common.ActiveComPortParameter;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Описание параметра работы канала COM3 для шлюза.
    /// </summary>
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM3_ACTIVE_COM_PORT")]
    public class Com3ActiveComPortParameter : ActiveComPortParameter
    {
        /// <summary>
        /// The localizer goes to the base unchanged, and the COM3 literal tells the base which
        /// channel this instance describes.
        /// </summary>
        public Com3ActiveComPortParameter(ICEStringLocalizer local) : base(local, @"COM3")
        {
        }
    }
}
