/*
 * Builds the CE307 load profile page. The constructor receives the core client, the device
 * version, a localizer and the profile-configuration parameter injected under the
 * AT_PROFILE_CONFIGURATION key. It forwards all of them to LoadProfileBase together with a
 * measurement layout chosen by version.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// Both SPODES versions share ProfileCommonFactory.Create, and SMPM v1 uses CreateSMPM1, with
    /// an empty MeasurementPageData as the Match default. The factories take Main.StringLocalizer,
    /// while the injected localizer is passed to the base as a separate argument.
    /// </summary>
    [AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", TreeNodesType.Measurements)]
    public class LoadProfile : LoadProfileBase
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="client">Клиент для доступа к серверным информационным функциям.</param>
        /// <param name="version">Версия устройства.</param>
        /// <param name="localizer">Локализатор строк.</param>
        /// <param name="loadProfileConfigParameter">Общий параметр конфигурации для получения данных.</param>
        public LoadProfile(
                ICoreClient client,
                DeviceVersion version,
                ICEStringLocalizer localizer,
                [AtLibraryKey("AT_PROFILE_CONFIGURATION")] Parameter loadProfileConfigParameter)
            : base(client, version, localizer, version.Match(
                                new()
                                {
                    { Consts.Symbols.Versions.SPODESv2, () => ProfileCommonFactory.Create(Main.StringLocalizer) },
                    { Consts.Symbols.Versions.SPODESv4, () => ProfileCommonFactory.Create(Main.StringLocalizer) },
                    { Consts.Symbols.Versions.SMPMv1, () => ProfileCommonFactory.CreateSMPM1(Main.StringLocalizer) },
                                },
                                () => new MeasurementPageData()),
                loadProfileConfigParameter)
        {
        }
    }
}
