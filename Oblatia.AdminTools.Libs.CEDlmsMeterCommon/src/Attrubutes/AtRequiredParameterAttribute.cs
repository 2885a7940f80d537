/*
 * Names a parameter key that a class requires; any number may be applied, and a null, empty or
 * whitespace-only key throws ArgumentException when the attribute is instantiated through
 * reflection.
 */
using System;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class AtRequiredParameterAttribute : Attribute
	{
		public AtRequiredParameterAttribute(string parameterKey)
		{
			if (string.IsNullOrWhiteSpace(parameterKey))
			{
				throw new ArgumentException($"\"{nameof(parameterKey)}\" не может быть пустым или содержать только пробел.", nameof(parameterKey));
			}
			Value = parameterKey;
		}
		public string Value { get; }
	}
}
