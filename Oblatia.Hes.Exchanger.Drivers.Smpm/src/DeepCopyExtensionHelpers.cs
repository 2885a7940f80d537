/*
 * Makes deep copies by turning packet lists into JSON text and reading that text back. The second
 * method reads it back as the type of the first parameter of the method behind a named protocol
 * export, so the packets reach that method as its own type.
 */
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm;

public static class DeepCopyExtensionHelpers
{
    public static List<T> DeepCopy<T>(this List<T> source)
    {
        string serialized = JsonConvert.SerializeObject(source);
        // Only what Json.NET serializes survives the round trip; a null list comes back as null.
        return JsonConvert.DeserializeObject<List<T>>(serialized);
    }
    
    public static object GetMethodDeepCopy(string nameOfMethod, List<SmpmProtocol.RequestedPacket> packs, Oblatia.Hes.Exchanger.Core.Abstractions.Protocol protocol)
    {
        // Indexing parameter zero fails if the exported method takes no parameters.
        var type = protocol.Exports[nameOfMethod]
            .GetMethodInfo()
            .GetParameters()[0]
            .ParameterType;
                
        string serialized = JsonConvert.SerializeObject(packs);
        var parameter = JsonConvert.DeserializeObject(serialized, type);
        // A null result becomes an UnsupportedDataException instead of a null argument.
        if (parameter==null) throw new Core.Exceptions.UnsupportedDataException("Не удалось десериализовать packs2", true);
        return parameter;
    } 
}
