using System.ComponentModel;
using System.Reflection;

namespace Oblatia.Cloud.Functional;

public static class EnumExtensions
{
    /// <summary>
    /// Flag combinations and undefined values render as names or numbers that match no field, so
    /// they return defaultDescription.
    /// </summary>
    public static string GetDescription<T>(this T enumValue, string defaultDescription = "") where T : Enum
    {
        var valueStr = enumValue.ToString();
        // Получить тип перечисления   
        Type type = typeof(T);
        var field = type.GetField(valueStr);
        if (field is null)
            return defaultDescription;

        // Получить DescriptionAttribute нашего поля
        var attribute = field.GetCustomAttribute<DescriptionAttribute>();
        // Получить описание атрибута или defaultDescription в случае если оно не установлена
        return attribute != null ? attribute.Description : defaultDescription;
    }
}
