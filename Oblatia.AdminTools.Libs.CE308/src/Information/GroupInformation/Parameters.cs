/*
 * Declares seven read-only text parameter types for device identity data. Each has no members and
 * differs from the others only by its two attributes. The library key attribute gives the store
 * key under which the information page loads and saves a parameter of that type, and the page
 * reads it by reflection from the parameter's runtime type. The caption key names the localized
 * label.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;

/// <summary>
/// Renaming a library key here changes the store key, so values saved under the old key are no
/// longer found by Load.
/// </summary>
[AtLibraryKey("AT_SERIAL_NUMBER_PARAMETER")]
[AtCaptionLocalizationKey("AT_SERIAL_NUMBER_PARAMETER_CAPTION")]
public class SerialNumberParameter : ReadOnlyTextParameter
{
}

[AtLibraryKey("AT_DEVICE_MODEL_PARAMETER")]
[AtCaptionLocalizationKey("AT_DEVICE_MODEL_PARAMETER_CAPTION")]
public class DeviceModelParameter : ReadOnlyTextParameter
{
}

[AtLibraryKey("AT_DEVICE_TYPE_PARAMETER")]
[AtCaptionLocalizationKey("AT_DEVICE_TYPE_PARAMETER_CAPTION")]
public class DeviceTypeParameter : ReadOnlyTextParameter
{
}

[AtLibraryKey("AT_SPODES_SPECIFICATION_VERSION_PARAMETER")]
[AtCaptionLocalizationKey("AT_SPODES_SPECIFICATION_VERSION_CAPTION")]
public class SpodesSpecificationVersionParameter : ReadOnlyTextParameter
{
}

[AtLibraryKey("AT_MANUFACTURER_NAME_PARAMETER")]
[AtCaptionLocalizationKey("AT_MANUFACTURER_NAME_PARAMETER_CAPTION")]
public class ManufacturerNameParameter : ReadOnlyTextParameter
{
}

[AtLibraryKey("AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER")]
[AtCaptionLocalizationKey("AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER_CAPTION")]
public class MetrologySignificantPartVersionParameter : ReadOnlyTextParameter
{
}

[AtLibraryKey("AT_DEVICE_MANUFACTURE_DATE_PARAMETER")]
[AtCaptionLocalizationKey("AT_DEVICE_MANUFACTURE_DATE_PARAMETER_CAPTION")]
public class ManufactureDateParameter : ReadOnlyTextParameter
{
}
