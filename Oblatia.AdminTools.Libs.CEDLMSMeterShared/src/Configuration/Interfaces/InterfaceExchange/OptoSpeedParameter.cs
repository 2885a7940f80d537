/*
 * Binds the shared speed parameter to the optical port under its own library key. The behaviour
 * lives in the base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_OPTO_SPEED")]
    public class OptoSpeedParameter : SpeedParameter
    {
        /// <summary>
        /// Passes the localizer and the OPTO literal to the base, which uses them to build this
        /// channel's speed parameter.
        /// </summary>
        public OptoSpeedParameter(ICEStringLocalizer local) : base(local, @"OPTO")
        {
        }
    }
}
