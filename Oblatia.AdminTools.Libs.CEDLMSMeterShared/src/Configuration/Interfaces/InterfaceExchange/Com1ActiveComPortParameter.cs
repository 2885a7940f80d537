/*
 * Ties the shared active COM port parameter to the COM1 channel under its own library key. The
 * class adds nothing beyond that binding.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using ActiveComPortParameter = Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common.ActiveComPortParameter;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    /// <summary>
    /// Описание параметра работы канала COM1 для шлюза.
    /// </summary>
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM1_ACTIVE_COM_PORT")]
    public class Com1ActiveComPortParameter : ActiveComPortParameter
    {
        /// <summary>
        /// The localizer goes to the base unchanged, and the COM1 literal tells the base which
        /// channel this instance describes.
        /// </summary>
        public Com1ActiveComPortParameter(ICEStringLocalizer local) : base(local, @"COM1")
        {
        }
    }
}
