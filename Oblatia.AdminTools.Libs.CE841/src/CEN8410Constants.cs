
/*
 * Declares the same library name string and the same Guid fields as CEN84100Constants, under the
 * same regions and all static readonly. Code can therefore read either type through identical
 * member names, though each type keeps its own separate static storage.
 */
using System;

namespace Oblatia.AdminTools.Libs.CE841
{
    public static class CEN8410Constants
    {

        #region Libs

        public static readonly string LibName;

        #endregion

        #region Nodes

        public static readonly Guid LibNodeID;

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

        /// <summary>
        /// Command and request identifiers are separate fields, and nothing here ties a command or
        /// the version request to a node.
        /// </summary>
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
        /// Like the node fields, these statistic identifiers carry no link to each other inside
        /// this type.
        /// </summary>
        public static readonly Guid CategoryLibID;
        public static readonly Guid SubCategoryLibActionID;
        public static readonly Guid PacketSendID;
        public static readonly Guid PacketReadID;
        public static readonly Guid PacketDifID;
        #endregion
    }
}
