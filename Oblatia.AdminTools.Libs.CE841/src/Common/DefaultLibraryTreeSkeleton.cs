/*
 * Defines the CE841 library's navigation tree: AddNode begins a top-level node, WithChild nests
 * children under it with an optional icon, and Commit closes that node. SortRootNodes orders root
 * nodes by this skeleton. Page attributes such as "CE841_LIB_NODE_COMMANDS/CE841_NETWORK_COMMANDS"
 * address nodes by these key paths.
 */
using Oblatia.AdminTools.Libs.CE841.Properties;
using Oblatia.AdminTools.Libs.CEDevice;


namespace Oblatia.AdminTools.Libs.CE841.Common;

public static class DefaultLibraryTreeSkeleton
{
    public static TreeSkeleton Skeleton { get; } = TreeNodeSkeletonBuilder.Create()
        .AddNode("AT_LIB_NODE_INFORMATION")
        .Commit()
        .AddNode("CE841_LIB_NODE_COMMANDS")
        .WithChild("CE841_SENDING_COMMANDS")
        .WithChild("CE841_NETWORK_COMMANDS", ResourcesIcons.Ico_NetworkPage)
        .Commit()
        .AddNode("CE841_LIB_NODE_CONFIGURATION")
        .Commit()
        .AddNode("CE841_LIB_NODE_NETWORK", ResourcesIcons.Ico_NetworkPage)
        .WithChild("CE841_COUNT", ResourcesIcons.Ico_CountPage)
        .WithChild("CE841_WHITELIST", ResourcesIcons.Ico_WhitelistPage)
        .WithChild("CE841_TOPOLOGY_TABLE", ResourcesIcons.Ico_TopologyPage)
        .WithChild("CE841_VERSIONS_DEVICE", ResourcesIcons.Ico_VersionPage)
        .Commit()
        .Build();
}
