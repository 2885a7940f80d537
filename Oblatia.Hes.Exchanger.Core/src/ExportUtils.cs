using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Helpers for functions that devices and protocols publish by name (their Exports) and for
/// parsing setting values.
/// </summary>
public static class ExportUtils
{
    /// <summary>
    /// A delegate of the method's own signature bound to target, for an Exports table.
    /// </summary>
    public static Delegate CreateDelegate(MethodInfo method, object target)
    {
        var types = method.GetParameters().Select(x => x.ParameterType).Append(method.ReturnType).ToArray();
        return method.CreateDelegate(Expression.GetDelegateType(types), target);
    }

    /// <summary>
    /// Calls the function the protocol exports under name. An unknown name throws
    /// <see cref="KeyNotFoundException"/>; an exception inside the function comes wrapped in a
    /// <see cref="TargetInvocationException"/>.
    /// </summary>
    public static object? Call(Protocol protocol, string name, object?[]? args = null) =>
        protocol.Exports[name].DynamicInvoke(args);

    /// <summary>
    /// Reads value as a member of TEnum: the member itself, its name (case ignored) or its number,
    /// as a number or text. Anything else, including a number that names no member, fails with the
    /// text from errorMessage.
    /// </summary>
    public static bool ParseEnumValue<TEnum>(object? value, [NotNullWhen(false)] out string? error, out TEnum result,
        Func<string> errorMessage) where TEnum : struct, Enum
    {
        error = null;
        switch (value)
        {
            case TEnum e:
                result = e;
                return true;
            case string s when Enum.TryParse(s.Trim(), true, out result) && Enum.IsDefined(result):
                return true;
            case IConvertible c when value is not string and not bool:
                try
                {
                    result = (TEnum)Enum.ToObject(typeof(TEnum), c.ToInt64(CultureInfo.InvariantCulture));
                    if (Enum.IsDefined(result)) return true;
                }
                catch (Exception) { }
                break;
        }
        result = default;
        error = errorMessage();
        return false;
    }
}
