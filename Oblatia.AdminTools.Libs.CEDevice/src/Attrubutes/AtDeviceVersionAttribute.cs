using System;

namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Мета атрибут, сопоставляющий тип с версией устройства HES
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class AtDeviceVersionAttribute : Attribute
{
    /// <summary>
    /// Версия устройства в иерархической системе
    /// </summary>
    public string Value { get; }
    /// <summary>
    /// Empty or whitespace versions are rejected when the attribute is constructed, so Value is
    /// never blank. A type may carry several versions.
    /// </summary>
    public AtDeviceVersionAttribute(string version)
    {
        if (string.IsNullOrWhiteSpace(version))
            throw new ArgumentException($"\"{nameof(version)}\" не может быть пустым или содержать только пробел.", nameof(version));

        Value = version;
    }
}
