/*
 * Declares the fixed order of the library's three root tree nodes (information, configuration,
 * current), which SortRootNodes in CeUiLibraryMeterIec applies.
 */
using Oblatia.AdminTools.Libs.CEDevice;

namespace Oblatia.AdminTools.Libs.CE100.Common
{
    public static class DefaultLibraryTreeSkeleton
    {
        public static TreeSkeleton Skeleton { get; } = TreeNodeSkeletonBuilder.Create()
            .AddNode("AT_LIB_NODE_INFORMATION")
            .Commit()
            .AddNode("CE100_LIB_NODE_CONFIGURATION")
            .Commit()
            .AddNode("AT_LIB_NODE_CURRENT_CE100")
            .Commit()
            .Build();
    }
}
