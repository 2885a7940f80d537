/*
 * Base for the module parsers: on construction it reads the embedded JSON resource named by
 * FileFullName and deserializes it into ModuleRef.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;

public abstract class ModuleParserCommon<T>
{
    public T? ModuleRef
    {
        get; init;
    }

    public abstract string FileFullName
    {
        get;
    }

    public ModuleParserCommon()
    {
        // FileFullName is read here, before any derived constructor body runs, so overrides must
        // not depend on derived instance fields; both shown overrides return literals.
        using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(FileFullName);
        if (stream is null)
            throw new Exception("При загрузке информации о модуле gsm возникла ошибка");
        using var reader = new StreamReader(stream);

        var json = reader.ReadToEnd();
        // A JSON null leaves ModuleRef null, and both parsers then return null from
        // GetModuleStates.
        ModuleRef = JsonSerializer.Deserialize<T>(json);
    }

    public abstract Dictionary<string, string>? GetModuleStates(uint state, ushort platformNumber);

    public abstract string StateExt { get; }

    public abstract string PlatformNumberExt { get; }

    public abstract string PlatformExt { get; }

    public abstract string PlatformDescr { get; }
}
