/*
 * Ties a class to device versions: any number may be applied, each with a version symbol, and a
 * null, empty or whitespace-only symbol throws ArgumentException.
 */
using System;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class AtDeviceVersionAttribute : Attribute
	{
		public AtDeviceVersionAttribute(string version)
		{
			if (string.IsNullOrWhiteSpace(version))
			{
				throw new ArgumentException($"\"{nameof(version)}\" не может быть пустым или содержать только пробел.", nameof(version));
			}
			Value = version;
		}
		public string Value { get; }
	}
}
