/*
 * Attaches caption, store and device state keys to the 30 to 1800 duration base, which makes it
 * the device-operation duration that GeneralPage loads, saves and exchanges.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General.GroupCommon
{
    [AtCaptionLocalizationKey("CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER_CAPTION")]
    [AtLibraryKey("CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DURATION_OF_DEVICE_OPERATION")]
    public class DurationOfDeviceOperationParameter : DurationDeviceParameter
    {
        public DurationOfDeviceOperationParameter()
            : base()
        {
        }
    }
}
