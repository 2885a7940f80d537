/*
 * Attaches any number of key/value pairs of a chosen type to classes, structs, methods, properties
 * or fields, keeping each value as passed.
 */
using System;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct |
  AttributeTargets.Method | AttributeTargets.Property |
  AttributeTargets.Field, AllowMultiple = true)]
	public class AtMetaAttribute<T> : Attribute
	{
		public AtMetaAttribute(string key, T value)
		{
			Value = value;
			Key = key;
		}

		public string Key { get; }

		public T Value { get; }
	}
}
