
/*
 * Holds one library name string and a set of Guid identifiers, grouped by region into library
 * nodes, commands, a request, a logger and statistics. Every member is static readonly, so a value
 * can only be set while the type initializes, and callers only read it afterwards. No member
 * refers to another, so reads need no particular order.
 */
using System;

namespace Oblatia.AdminTools.Libs.CE841
{
    public static class CEN84100Constants
    {
        #region Libs

        public static readonly string LibName;

        #endregion 

        #region Nodes

        public static readonly Guid LibNodeID;

        /// <summary>
        /// The node identifiers are independent fields, and this type records no parent-child link
        /// between them, so any tree built from them is arranged by the code that reads them.
        /// </summary>
        public static readonly Guid LibNodeParamGroupsID;
        public static readonly Guid LibNodeCommandsID;

        public static readonly Guid LibNodeVersionID;
        public static readonly Guid LibNodeCountID;
        public static readonly Guid LibNodeTopologyID;
        public static readonly Guid LibNodeNetworkID;
        public static readonly Guid LibNodeWhitelistID;

        public static readonly Guid NetworkNodeID;

        public static readonly Guid ChildNetworkNodeID;

        #endregion

        #region Commands

        public static readonly Guid CommandActionSend;
        public static readonly Guid CommandActionRebuild;
        public static readonly Guid CommandActionClearFault;
        public static readonly Guid CommandActionPingTest;
        #endregion

        #region Requests

        public static readonly Guid RequestGetVersion;
        #endregion

        #region Loggers

        public static readonly Guid LoggerID;
        #endregion

        #region Stat

        /// <summary>
        /// The statistic identifiers are plain Guids like the rest; the category, subcategory and
        /// packet fields are related only by sharing this region.
        /// </summary>
        public static readonly Guid CategoryLibID;
        public static readonly Guid SubCategoryLibActionID;
        public static readonly Guid PacketSendID;
        public static readonly Guid PacketReadID;
        public static readonly Guid PacketDifID;
        #endregion
    }
}
