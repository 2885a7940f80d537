using System;

namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Meta attribute naming the HES device (driver) library that a UI library's entry class works with, as
/// AtLibraryKeyAttribute names the UI library itself.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class AtHesLibraryKeyAttribute(string libraryKey) : Attribute
{
    public string Value { get; } = libraryKey;
}
