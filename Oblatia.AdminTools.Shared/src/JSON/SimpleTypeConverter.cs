/*
 * Serializes a Type as its assembly-qualified name and reads it back with Type.GetType.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.Shared.JSON
{
    public class SimpleTypeConverter : JsonConverter<Type>
    {
        public override Type? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.String)
                throw new JsonException();

            var content = reader.GetString();

            if (content == null)
                return null;

            try
            {
                // throwOnError turns every lookup failure into an exception, which the catch turns
                // into null, so an unknown name deserializes as null.
                return Type.GetType(content, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override void Write(Utf8JsonWriter writer, Type value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value?.AssemblyQualifiedName);
        }
    }
}
