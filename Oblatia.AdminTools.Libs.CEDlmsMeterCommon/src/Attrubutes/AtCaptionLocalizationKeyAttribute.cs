/*
 * Marks a class with a localization key, which the resolver looks up to set a parameter's caption;
 * only one is allowed per class.
 */
using System;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class AtCaptionLocalizationKeyAttribute : Attribute
	{
		public AtCaptionLocalizationKeyAttribute(string key)
		{
			Value = key;
		}

		public string Value { get; }
	}
}
