/*
 * Defines the end-of-day page in the integral data group. The constructor passes the key
 * "END_OF_DAY", the end-of-day data from PageData and a reading strategy.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CE310.Consts;
using Oblatia.AdminTools.Libs.CE310.Configs;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.ThreePhasesMetersFactories;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.ReadingStrategies;


namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{

    [AtLibraryKey( "AT_LIB_NODE_END_OF_DAY_PAGE" )]
    [AtNode( "AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", TreeNodesType.Data )]

    public class EndOfDay : DataPageBase
    {
        /// <summary>
        /// Decorated_EndOfDayShift wraps the default physical-type tag strategy, so this page gets
        /// the decorated strategy rather than the plain default that Current uses.
        /// </summary>
        public EndOfDay() : 
            base( "END_OF_DAY", 
                  PageData.EndOfDay,
                  Decorated_EndOfDayShift( PhysTypeTagsMetaStrategy.Default ) )
        {
        }
    }
}
