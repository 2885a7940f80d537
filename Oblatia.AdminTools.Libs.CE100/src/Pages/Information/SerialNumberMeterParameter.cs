/*
 * Tags a read-only text field with the serial number key and localized caption so the information
 * page receives it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE100.Common;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Information;

[AtLibraryKey("CE100_SERIAL_NUMBER_METER_PARAMETER")]
[AtCaptionLocalizationKey(nameof(Properties.Resources.CE100_SERIAL_NUMBER_METER_PARAMETER_CAPTION))]
public class SerialNumberMeterParameter : ReadOnlyTextParameter
{
}
