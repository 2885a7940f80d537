/*
 * Read-only combo parameter for the location source. It offers one item, whose value is the
 * Nmea0183Source.GN member name "GN" with a localized caption; no other source has an item.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    [AtLibraryKey("AT_STATE_LOCATION_CONTROL_SOURCE")]
    [AtCaptionLocalizationKey("AT_STATE_LOCATION_CONTROL_SOURCE_CAPTION")]
    public class LocationControlSourceParameter:ComboBoxReadOnlyCommonParameter
    {
        public LocationControlSourceParameter(ICEStringLocalizer localizer) : base(new ParameterItem[]
        {
            new ParameterItem(string.Empty, Nmea0183Source.GN.ToString(), localizer["LOCATION_SOURCE_GN"])
        }) 
        { 
        }
    }
}
