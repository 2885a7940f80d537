/*
 * Carries the device version to page constructors that request it.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
	public class UILibraryLoadContext
	{
		public required DeviceVersion Version { get; set; }
	}
}
