/*
 * Returns the DescriptionAttribute text of an enum member, found by reflecting on the field named
 * by the value's ToString. When no such field exists, as for combined flags or undefined numbers,
 * or the field has no attribute, it returns defaultDescription.
 */
using System.ComponentModel;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;

    internal static class EnumExtensions
    {
        public static string GetDescription<T>(this T enumValue, string defaultDescription = "") where T : System.Enum
        {
            var enumStringValue = enumValue.ToString();
            var type = typeof(T);
            var fieldInfo = type.GetField(enumStringValue);
            if (fieldInfo == null)
            {
                return defaultDescription;
            }
            var description = fieldInfo.GetCustomAttributes(true)
                .OfType<DescriptionAttribute>()
                .FirstOrDefault();

            return description?.Description ?? defaultDescription;
        }
    }
