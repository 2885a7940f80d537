using Oblatia.AdminTools.DataModel;
using System;

namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Мета атрибут, сопоставляющий тип со идентификатором библиотеки в конфигурации устройства (CEDeviceConfiguration)
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter, AllowMultiple = true)]
public class AtLibraryKeyAttribute : Attribute
{
    /// <summary>
    /// Значение идентификатора библиотеки
    /// </summary>
    public string Value { get; }
    /// <summary>
    /// The key is used as an index into the configuration's Pages when a page is attached to a tree
    /// node.
    /// </summary>
    public AtLibraryKeyAttribute(string libraryKey)
    {
        Value = libraryKey;
    }
}
