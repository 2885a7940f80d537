/*
 * Assembles a configuration of parameters, pages, tree nodes and localization-change handlers
 * through a deferred builder. CreateBuilder returns a Builder whose methods only queue actions.
 * Build then creates a new instance and replays the queue in the order the actions were added. As
 * a result, page and node factories see whatever earlier actions have already stored.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
    public class DlmsDeviceConfiguration
    {
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Dictionary<string, Page> _pages = new Dictionary<string, Page>();
        private readonly Dictionary<string, TreeNode> _nodes = new Dictionary<string, TreeNode>();
        private readonly List<Action<DlmsDeviceConfiguration>> _onLocalizationChangedHandlers = new List<Action<DlmsDeviceConfiguration>>();

        /// <summary>
        /// The constructor is private, so instances come only through the factory handed to
        /// Builder; the lambda in CreateBuilder can call it because it sits inside this class.
        /// </summary>
        private DlmsDeviceConfiguration()
        {
        }

        public IReadOnlyDictionary<string, Parameter> Parameters => _parameters;
        public IReadOnlyDictionary<string, Page> Pages => _pages;
        public IReadOnlyDictionary<string, TreeNode> Nodes => _nodes;
        /// <summary>
        /// The handlers are only exposed here; nothing in this class invokes them.
        /// </summary>
        public IEnumerable<Action<DlmsDeviceConfiguration>> OnLocalizationChanged => _onLocalizationChangedHandlers;

        public static Builder CreateBuilder() => new Builder(() => new DlmsDeviceConfiguration());

        public class Builder
        {
            private readonly Func<DlmsDeviceConfiguration> _storageFactory;
            /// <summary>
            /// Each action writes to a dictionary through its indexer, so a later action on the
            /// same key overwrites an earlier one, while handlers are appended, duplicates
            /// included.
            /// </summary>
            private readonly List<Action<DlmsDeviceConfiguration>> _storageConfig = new List<Action<DlmsDeviceConfiguration>>();

            public Builder(Func<DlmsDeviceConfiguration> storageFactory)
            {
                _storageFactory = storageFactory;
            }

            public Builder SetParameter(string key, Parameter parameter)
            {
                Action<DlmsDeviceConfiguration> setAction = (DlmsDeviceConfiguration storage) =>
                {
                    storage._parameters[key] = parameter;
                };
                _storageConfig.Add(setAction);
                return this;
            }

            public Builder SetOnLocalizationChangedHandler(Action<DlmsDeviceConfiguration> onLocalizationChanged)
            {
                Action<DlmsDeviceConfiguration> setAction = (DlmsDeviceConfiguration storage) =>
                {
                    storage._onLocalizationChangedHandlers.Add(onLocalizationChanged);
                };
                _storageConfig.Add(setAction);
                return this;
            }

            /// <summary>
            /// The page factory runs at Build time and receives the instance under construction.
            /// For example, a page configured after SetParameter("a", p) can read Parameters["a"],
            /// while one configured before it cannot.
            /// </summary>
            public Builder ConfigPage(string key, Func<DlmsDeviceConfiguration, Page> config)
            {
                Action<DlmsDeviceConfiguration> setAction = (DlmsDeviceConfiguration storage) =>
                {
                    storage._pages[key] = config(storage);
                };
                _storageConfig.Add(setAction);
                return this;
            }

            public Builder ConfigTreeNode(string key, Func<DlmsDeviceConfiguration, TreeNode> config)
            {
                Action<DlmsDeviceConfiguration> setAction = (DlmsDeviceConfiguration storage) =>
                {
                    storage._nodes[key] = config(storage);
                };
                _storageConfig.Add(setAction);
                return this;
            }

            /// <summary>
            /// Every call creates a fresh instance and reruns all queued actions, so page and node
            /// factories execute again for each build. The Parameter objects and handlers passed in
            /// are shared by every built instance.
            /// </summary>
            public DlmsDeviceConfiguration Build()
            {
                var data = _storageFactory();
                foreach (var config in _storageConfig)
                {
                    config(data);
                }
                return data;
            }
        }

    }
}
