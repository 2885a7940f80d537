/*
 * Attribute that can be repeated on a class, each instance carrying one parameter key; the
 * constructor rejects null, empty or whitespace-only keys with an ArgumentException.
 */
using Oblatia.AdminTools.DataModel;
using System;

namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class AtRequiredParameterAttribute: Attribute
{
    /// <summary>
    /// Значение идентификатора параметра
    /// </summary>
    public string Value { get;}
    public AtRequiredParameterAttribute(string parameterKey)
    {
        // This check runs whenever reflection creates the attribute, not at compile time.
        if (string.IsNullOrWhiteSpace(parameterKey))
            throw new ArgumentException($"\"{nameof(parameterKey)}\" не может быть пустым или содержать только пробел.", nameof(parameterKey));

        Value = parameterKey;
    }
}
