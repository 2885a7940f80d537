/*
 * Binds the shared speed parameter to COM2 under its own library key. The behaviour lives in the
 * base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM2_SPEED")]
    public class Com2SpeedParameter : SpeedParameter
    {
        /// <summary>
        /// Passes the localizer and the COM2 literal to the base, which uses them to build this
        /// channel's speed parameter.
        /// </summary>
        public Com2SpeedParameter(ICEStringLocalizer local) : base(local, @"COM2")
        {
        }
    }
}
