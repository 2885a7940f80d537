using System;

namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

/// <summary>
/// Добавить произвольный атрибут к типу
/// </summary>
/// <typeparam name="T"></typeparam>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
public class AtMetaAttribute<T>: Attribute
{
	/// <summary>
	/// Значение метаданных
	/// </summary>
	public T Value { get; }
	/// <summary>
	/// Ключ метаданных
	/// </summary>
	public string Key { get; }
	/// <summary>
	/// Several attributes may share a key. Readers such as the state handler match on both Key and
	/// Value.
	/// </summary>
	public AtMetaAttribute(string key, T value)
	{
		Value = value;
		Key = key;
	}
}
