/*
 * Combines each node's Flatten and AllParameters into single sequences, removing duplicate
 * parameters; both are recomputed lazily on every enumeration.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility
{
    public sealed class NodesHelper
    {
        private IEnumerable<TreeNode> _nodes;

        public NodesHelper(IEnumerable<TreeNode> nodes)
        {
            _nodes = nodes;
        }

        public IEnumerable<Parameter> AllParameters => _nodes.SelectMany(x => x.AllParameters).Distinct();

        public IEnumerable<TreeNode> AllNodes => _nodes.SelectMany(x => x.Flatten);
    }
}
