using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// A device version's parameters, pages and root tree nodes, by library key. Made only through
/// <see cref="Builder"/>, which records the steps and replays them on every Build, in order.
/// </summary>
public class CEDeviceConfiguration
{
    private readonly Dictionary<string, Parameter> _parameters = new();
    private readonly Dictionary<string, Page> _pages = new();
    private readonly Dictionary<string, TreeNode> _nodes = new();

    private CEDeviceConfiguration()
    {
    }

    public IReadOnlyDictionary<string, Parameter> Parameters => _parameters;
    public IReadOnlyDictionary<string, Page> Pages => _pages;
    public IReadOnlyDictionary<string, TreeNode> Nodes => _nodes;

    public static class ConfigurationBuilder
    {
        public static Builder ForVersion(DeviceVersion version) => new(version);
    }

    public class Builder
    {
        private readonly List<Action<CEDeviceConfiguration>> _steps = new();
        private IServiceProvider? _serviceProvider;

        internal Builder(DeviceVersion version)
        {
            Version = version;
        }

        public DeviceVersion Version { get; }

        public Builder SetServiceProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            return this;
        }

        /// <summary>
        /// Each factory gets the configuration being built, so it sees what the earlier steps added.
        /// </summary>
        public Builder AddParameter(string key, Func<CEDeviceConfiguration, Parameter> factory)
        {
            _steps.Add(x => x._parameters[key] = factory(x));
            return this;
        }

        public Builder AddPage(string key, Func<CEDeviceConfiguration, Page> factory)
        {
            _steps.Add(x => x._pages[key] = factory(x));
            return this;
        }

        public Builder AddNode(string key, Func<CEDeviceConfiguration, TreeNode> factory)
        {
            _steps.Add(x => x._nodes[key] = factory(x));
            return this;
        }

        public CEDeviceConfiguration Build()
        {
            var configuration = new CEDeviceConfiguration();
            foreach (var step in _steps)
            {
                step(configuration);
            }
            return configuration;
        }
    }
}
