/*
 * Serializes a MethodInfo as one JSON string of the form
 * AssemblyName|Namespace.Type|Method(ArgType1, ArgType2) and reads it back. Write takes the
 * declaring assembly's simple name, the declaring type's full name and each parameter type's full
 * name. Read parses the string with _regex, searches only the assemblies already loaded in the
 * current AppDomain, cuts the argument list with SplitArgs, and picks the method whose name and
 * exact parameter types match. Any part that cannot be resolved makes Read return null instead of
 * throwing; only a token that is not a string throws.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Shared.JSON
{
    public class SimpleMethodInfoConverter : JsonConverter<MethodInfo>
    {
        public override MethodInfo? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.String)
                throw new JsonException();

            var content = reader.GetString();

            // String representation for method fit to this regex
            // (AsmName)|(TypeName)|(MethodName)\((ArgTypeName, ...)\)

            if (content == null)
                return null;

            // A string that does not fit the pattern, including one whose method name has
            // characters outside \w, leaves every group without captures, so the names below come
            // out null and Read returns null.
            var match = _regex.Match(content);
            var assemblyName = match.Groups[1].Captures.FirstOrDefault()?.Value;
            var typeName = match.Groups[2].Captures.FirstOrDefault()?.Value;
            var methodName = match.Groups[3].Captures.FirstOrDefault()?.Value;
            // An empty argument list, as in "Run()", still gives an empty capture, and the
            // fallback keeps argsNames non-null in every case.
            var argsNames = match.Groups[4].Captures.FirstOrDefault()?.Value ?? "";

            if (assemblyName == null || typeName == null || methodName == null)
                return null;

            // Only assemblies already loaded are searched, and only by simple name; nothing is
            // loaded from disk.
            var asmName = new AssemblyName(assemblyName);
            var avaliableTypes = AppDomain.CurrentDomain.GetAssemblies()
                .Where(x => x.GetName().Name == asmName.Name)
                .SelectMany(x => x.GetTypes())
                .ToArray();

            var avaliableClasses = avaliableTypes
                .Where(x => x.FullName == typeName)
                .ToArray();

            // Zero matches, or the same full name found in two loaded assemblies that share the
            // simple name, make the result null.
            if (avaliableClasses.Length != 1)
                return null;

            var targetType = avaliableClasses[0];
            // Parameter names are looked up among the same assemblies' types first, then among all
            // loaded assemblies; any name that is not found makes the whole result null.
            var argsTypes = SplitArgs(argsNames)
                .Select(x => avaliableTypes.FirstOrDefault(t => t.FullName == x)
                    ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(x)).FirstOrDefault(t => t != null))
                .ToArray();

            if (argsTypes.Any(x => x == null))
                return null;

            // Public and non-public, instance and static methods are searched, and the first one
            // with the right name and the same parameter types in the same order wins; for
            // example, Run(System.String) does not match Run(System.Object).
            var method = targetType.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x =>
                {
                    var parameters = x.GetParameters();
                    var isEqual = false;

                    if (argsTypes.Length == parameters.Length)
                    {
                        isEqual = true;
                        for (int i = 0; i < parameters.Length; i++)
                        {
                            // A parameter fits when its type is exactly the named type.
                            if (parameters[i].ParameterType != argsTypes[i])
                            {
                                isEqual = false;
                                break;
                            }
                        }
                    }

                    return x.Name == methodName && isEqual;
                });

            return method;
        }

        public override void Write(Utf8JsonWriter writer, MethodInfo value, JsonSerializerOptions options)
        {
            // Generic methods are rejected because the format has no place for type arguments.
            if (value.IsGenericMethod)
                throw new JsonException("Can't serialze generic method");

            // Methods without a declaring type, such as module-level ones, cannot be written.
            var assemblyName = value.DeclaringType?.Assembly.GetName().Name ?? throw new Exception("Assembly required");
            var targetTypeName = value.DeclaringType?.FullName ?? throw new Exception("Type required");

            var argTypes = value.GetParameters().Select(x => x.ParameterType.FullName);
            var argsTypes = String.Join(", ", argTypes);
            var methodName = value.Name;

            // For example, a method Run(string, int) on type Jobs.Worker in assembly Jobs gives
            // "Jobs|Jobs.Worker|Run(System.String, System.Int32)".
            var res = $"{assemblyName}|{targetTypeName}|{methodName}({argsTypes})";
            writer.WriteStringValue(res);
        }

        /// <summary>
        /// The assembly name may contain only word characters and dots; type names may contain any
        /// character but '|'; the argument list may be empty, as in "Run()".
        /// </summary>
        private static readonly Regex _regex = new Regex(@"^([\w.]+)\|([^|]+)\|(\w+)\((.*)\)$");

        /// <summary>
        /// Splits on commas at bracket depth zero, so commas inside the square brackets of a closed
        /// generic type's full name stay part of that name: "A, B[[C, D]]" gives "A" and "B[[C,
        /// D]]". Empty pieces are dropped, so "" gives no names.
        /// </summary>
        private static IEnumerable<string> SplitArgs(string argsNames)
        {
            var result = new List<string>();
            var depth = 0;
            var start = 0;
            for (int i = 0; i < argsNames.Length; i++)
            {
                if (argsNames[i] == '[')
                    depth++;
                else if (argsNames[i] == ']')
                    depth--;
                else if (depth == 0 && argsNames[i] == ',')
                {
                    result.Add(argsNames[start..i].Trim());
                    start = i + 1;
                }
            }
            result.Add(argsNames[start..].Trim());
            return result.Where(x => x.Length > 0);
        }
    }
}
