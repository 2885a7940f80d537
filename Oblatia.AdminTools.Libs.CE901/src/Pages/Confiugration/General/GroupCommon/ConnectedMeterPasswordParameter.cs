/*
 * Binds the meter password editor to a caption key, to the store key used by GeneralPage's Load
 * and Save, and to the device state key used by Exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General.GroupCommon
{
    [AtCaptionLocalizationKey("CE901_CONNECTED_METER_PASSWORD_PARAMETER_CAPTION")]
    [AtLibraryKey("CE901_CONNECTED_METER_PASSWORD_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_CONNECTED_METER_PASSWORD")]
    public class ConnectedMeterPasswordParameter : MeterPasswordParameter
    {
        public ConnectedMeterPasswordParameter()
            : base()
        {
        }
    }
}
