/*
 * Makes independent copies of packet lists by serializing them to JSON with Newtonsoft and reading
 * the text back. The copy comes back either as the same list type or as the parameter type of a
 * method exported by a Protocol, so it can be handed to that export. Both GetMethodDeepCopy
 * overloads throw UnsupportedDataException if reading back yields null.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;

public static class DeepCopyExtensionHelpers
{
    public static List<T> DeepCopy<T>(this List<T> source)
    {
        string json = JsonConvert.SerializeObject(source);
        return JsonConvert.DeserializeObject<List<T>>(json);
    }

    public static object GetMethodDeepCopy(string nameOfMethod, List<RequestedPacket> packs, Protocol protocol)
    {
        // The target type is the type of the export's first parameter.
        Type tProc = protocol.Exports[nameOfMethod].GetMethodInfo().GetParameters()[0].ParameterType;

        string json = JsonConvert.SerializeObject(packs);
        object? packs2 = JsonConvert.DeserializeObject(json, tProc);

        if (packs2 == null)
        {
            throw new UnsupportedDataException("Не удалось десериализовать packs2", true);
        }

        return packs2;
    }

    public static object GetMethodDeepCopy(string nameOfMethod, List<SmpmPacketInfo> packs, Protocol protocol)
    {
        // Unlike the other overload, this reads the type of the second parameter.
        Type tProc = protocol.Exports[nameOfMethod].GetMethodInfo().GetParameters()[1].ParameterType;

        string json = JsonConvert.SerializeObject(packs);
        object? packsDeepCopy = JsonConvert.DeserializeObject(json, tProc);

        if (packsDeepCopy == null)
        {
            throw new UnsupportedDataException("Не удалось десериализовать packsDeepCopy", true);
        }

        return packsDeepCopy;
    }
}
