/*
 * Defines the load profile page in the interval data group. Unlike the other data pages, its
 * constructor receives a client, a device version, a localizer and a Parameter tagged with the
 * AT_PROFILE_CONFIGURATION library key. It forwards all of these to LoadProfileBase together with
 * PageData.Profile.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE310.Consts;
using Oblatia.AdminTools.Libs.CE310.Configs;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{
    [AtLibraryKey( "AT_LIB_NODE_PROFILE_PAGE" )]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", TreeNodesType.Data)]
    public class LoadProfile : LoadProfileBase
    {
        /// <summary>
        /// PageData.Profile is built with Main.StringLocalizer, not with the localizer argument, so
        /// the two localizers may differ.
        /// </summary>
        public LoadProfile( ICoreClient client, DeviceVersion version, ICEStringLocalizer localizer,
                            [AtLibraryKey("AT_PROFILE_CONFIGURATION")]
                            Parameter loadProfileConfigParameter )
            : base( client,
                    version,
                    localizer,
                    PageData.Profile,
                    loadProfileConfigParameter)
        {
        }
    }
}
