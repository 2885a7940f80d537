/*
 * Defines the end-of-month page in the integral data group. It is built like the end-of-day page
 * but uses the monthly data and the monthly decorator.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CE310.Configs;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CE310.Consts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.ThreePhasesMetersFactories;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.ReadingStrategies;


namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{

    [AtLibraryKey( "AT_LIB_NODE_END_OF_MONTH_PAGE" )]
    [AtNode( "AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_MONTH", TreeNodesType.Data )]

    public class EndOfMonth : DataPageBase
    {
        /// <summary>
        /// The base key "END_OF_MONTH" differs from the AtNode key AT_LIB_NODE_END_OF_MONTH.
        /// Decorated_EndOfMonthShift wraps the default physical-type tag strategy for this page.
        /// </summary>
        public EndOfMonth() : 
            base( "END_OF_MONTH", 
                  PageData.EndOfMonth,
                  Decorated_EndOfMonthShift( PhysTypeTagsMetaStrategy.Default ) )
        {
        }
    }
}
