/*
 * Keeps the saved state of device parameters in a map keyed by each parameter's Symbol. Save and
 * SaveRange copy a parameter's execution state, time and serialized values into the map, and Load
 * writes them back onto matching parameters. ToJson and FromJson turn the whole map into JSON and
 * back.
 */
using System.Collections.Generic;
using System.Text.Json;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Shared;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Информация о состоянии и ручных значениях параметров
/// устройства, <see cref="AdminToolsDevice"/>
/// </summary>
public class DeviceParametersSavedInfo : Dictionary<string, DeviceParameterInfo>
{
    public void SaveRange(IEnumerable<Parameter> parameters)
    {
        parameters.Iter(Save);
    }

    public void Save(Parameter p)
    {
        if (string.IsNullOrWhiteSpace(p.Symbol))
        {
            return;
        }

        // An existing entry is reused, so saving the same symbol twice overwrites the earlier
        // record instead of failing in Add.
        if (!TryGetValue(p.Symbol, out var value))
        {
            value = new DeviceParameterInfo();
            Add(p.Symbol, value);
        }

        value.ParameterExecutionState = p.ExecState;
        value.ParameterExecDateTime = p.ExecStateDateTime;
        value.Values = p.SerializeValues();
    }

    public void Load(IEnumerable<Parameter> parameters, bool statusOnly)
    {
        foreach (var item in parameters)
        {
            if (string.IsNullOrWhiteSpace(item.Symbol))
            {
                continue;
            }

            if (!TryGetValue(item.Symbol, out var data)) continue;
            item.ExecState = data.ParameterExecutionState;
            item.ExecStateDateTime = data.ParameterExecDateTime;
            // With statusOnly set, only the state and time come back; values are deserialized only
            // when a non-null string was stored.
            if (!statusOnly && data.Values != null)
            {
                item.DeserializeValues(data.Values);
            }
        }
    }


    public string ToJson()
    {
        return JsonSerializer.Serialize(this);
    }

    public static DeviceParametersSavedInfo FromJson(string? json)
    {
        try
        {
            // A null argument is read as "{}", giving an empty map; a JSON null literal or any
            // exception while parsing also gives an empty map.
            return JsonSerializer.Deserialize<DeviceParametersSavedInfo>(json ?? "{}") ?? new();
        }
        catch
        {
            return new();
        }
    }
}
