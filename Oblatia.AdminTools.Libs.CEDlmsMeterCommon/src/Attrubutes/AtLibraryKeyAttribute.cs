/*
 * Gives a class or constructor parameter its library key, which the resolver uses to register
 * parameters and pages and to look them up.
 */
using System;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter, AllowMultiple = true)]
	public class AtLibraryKeyAttribute : Attribute
	{
		public AtLibraryKeyAttribute(string libraryKey)
		{
			Value = libraryKey;
		}
		public string Value { get; }
	}
}
