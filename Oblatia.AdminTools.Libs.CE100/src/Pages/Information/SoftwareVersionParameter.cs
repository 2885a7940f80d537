/*
 * Tags a read-only text field with the software version key and caption so the information page
 * receives it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE100.Common;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Information;

[AtLibraryKey("CE100_SOFTWARE_VERSION_PARAMETER")]
[AtCaptionLocalizationKey(nameof(Properties.Resources.CE100_SOFTWARE_VERSION_PARAMETER_CAPTION))]
public class SoftwareVersionParameter : ReadOnlyTextParameter
{
}
