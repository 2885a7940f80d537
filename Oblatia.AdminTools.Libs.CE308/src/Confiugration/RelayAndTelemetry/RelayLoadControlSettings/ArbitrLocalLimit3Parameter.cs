/*
 * Subclass of ArbitratorParameter with no members; it is tagged with its own library key and
 * passes one fixed identifier to the base.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_3")]
    public class ArbitrLocalLimit3Parameter : ArbitratorParameter
    {
        /// <summary>
        /// The identifier is the only value this type supplies to the base class.
        /// </summary>
        public ArbitrLocalLimit3Parameter() : base("ARBITR_Local_Limit3_U")
        {
        }
    }
}
