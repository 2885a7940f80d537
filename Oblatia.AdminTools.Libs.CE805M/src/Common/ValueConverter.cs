/*
 * Casts an untyped value to T, returning defaultValue when the value is null and an exact cast
 * when the value is already a T. Otherwise it converts with System.Convert for a fixed set of
 * primitive targets, or uses ToString for a string target.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common
{
    public static class ValueConverter
    {
        public static T? CustomCast<T>(object value, T? defaultValue = default)
        {
            if (value == null)
            {
                return defaultValue;
            }

            if (value is T converted)
            {
                return converted;
            }

            // Convert can still throw in this chain; for example, a byte target with the value 300
            // overflows.
            Type type = typeof(T);
            if (type == typeof(bool))
            {
                return (T?)(object?)Convert.ToBoolean(value);
            }

            if (type == typeof(byte))
            {
                return (T?)(object?)Convert.ToByte(value);
            }

            if (type == typeof(ushort))
            {
                return (T?)(object?)Convert.ToUInt16(value);
            }

            if (type == typeof(int))
            {
                return (T?)(object?)Convert.ToInt32(value);
            }

            if (type == typeof(long))
            {
                return (T?)(object?)Convert.ToInt64(value);
            }

            if (type == typeof(double))
            {
                return (T?)(object?)Convert.ToDouble(value);
            }

            if (type == typeof(float))
            {
                return (T?)(object?)Convert.ToSingle(value);
            }

            if (type == typeof(string))
            {
                return (T?)(object?)value.ToString();
            }

            // Any target type not listed above, such as decimal, silently gets defaultValue.
            return defaultValue;
        }
    }
}
