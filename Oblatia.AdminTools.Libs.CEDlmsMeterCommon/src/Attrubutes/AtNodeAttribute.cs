/*
 * Places a page class at a slash-separated tree path, with several allowed per class; the node
 * type defaults to the combination of Session, Operative and Configuration.
 */
using Oblatia.AdminTools.DataModel;
using System;
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class AtNodeAttribute : Attribute
	{
		public AtNodeAttribute(string path, NodesTypes nodeType = NodesTypes.Session | NodesTypes.Operative | NodesTypes.Configuration)
		{
			Value = path;
			NodeType = nodeType;
		}
		public string Value { get; }

		public NodesTypes NodeType { get; }
	}
}
