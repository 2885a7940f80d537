/*
 * Binds the shared speed parameter to COM1 under its own library key. The behaviour lives in the
 * base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM1_SPEED")]
    public class Com1SpeedParameter : SpeedParameter
    {
        /// <summary>
        /// Passes the localizer and the COM1 literal to the base, which uses them to build this
        /// channel's speed parameter.
        /// </summary>
        public Com1SpeedParameter(ICEStringLocalizer local) : base(local, @"COM1")
        {
        }
    }
}
