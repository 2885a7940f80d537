using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.InitiativeMessage
{
    /// <summary>
    /// Состав полей поля Anonymous Control byte слотов таблицы Master device (1_0_128_0_1_255) (class id 22)
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S4487:Unread \"private\" fields should be removed", Justification = "<Ожидание>")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ConnectionTypes
    {
        /// <summary>
        /// Values sit in the high nibble, 0x10 to 0x40. Zero has no name, so a default value is
        /// written to JSON as 0.
        /// </summary>
        PublicClient = 0x10,
        Reader = 0x20,
        Configurator = 0x30,
        Initiative = 0x40,
    }
}
