using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The text under the key "TypeName_Member" (e.g. ErrorStatus_CCOBusy); the key itself when the resources lack it.
    /// </summary>
    public static string ToLocalizedString(this Enum value) => LocalizationHelper.Get($"{value.GetType().Name}_{value}");
}
