/*
 * Places the CE401 load-profile page in the interval data group. The library supplies the client,
 * version and localizer, and selects the configuration parameter by its AT_PROFILE_CONFIGURATION
 * key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.C401.Pages.Datas;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	/// <summary>
	/// The page of Configs.PageData.Profile, its averaging interval taken from the profile configuration parameter.
	/// </summary>
	[AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE")]
	[AtNodeAttribute("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", TreeNodesType.MeasurementNode)]
	public class LoadProfile : LoadProfileBase
	{
		/// <summary>
		/// Configs.PageData.Profile builds a new object on each read, so each page instance gets
		/// its own profile data.
		/// </summary>
		public LoadProfile(ICoreClient client, DeviceVersion version, ICEStringLocalizer localizer,
			[AtLibraryKey("AT_PROFILE_CONFIGURATION")] Parameter loadProfileConfigParameter)
			: base(client, version, localizer, Configs.PageData.Profile, loadProfileConfigParameter)
		{
		}
	}
}
