/*
 * Builds a CEDeviceConfiguration for one device version by reflecting over a main assembly and any
 * extra assemblies. The constructor fills a dependency-injection container with fixed singletons,
 * with Parameter and Page definitions taken from AtLibraryKey attributes, and with classes marked
 * InjectableService. Resolve then reads that container. For versions listed in DevVersions it
 * registers parameter and page factories on the builder and groups node-annotated pages into root
 * trees. TreeBuilder turns one root name and its page paths into a sorted TreeNode hierarchy,
 * linking each leaf to its page in the finished configuration.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Reflection;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Page = Oblatia.AdminTools.DataModel.Page;
using TreeNode = Oblatia.AdminTools.DataModel.TreeNode;
using System.Runtime;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.Libs.CEDevice.Internal
{
    public class LibraryVersionResolver
    {
        private readonly DeviceLibraryFs _libraryFs;
        private readonly ICEStringLocalizer _stringLocalizer;
        private readonly Runtime _runtime;
        private readonly Assembly _assembly;
        private readonly DeviceVersion _version;
        private readonly Assembly[] _additionalScanAssemblies;
        public IEnumerable<Assembly> ScanAssemblies { get; }

        private IServiceProvider _serviceProvider;
        private UILibraryLoadContext _loadContext;
        public LibraryVersionResolver(DeviceLibraryFs libraryFs, ICEStringLocalizer stringLocalizer, Runtime runtime, Assembly assembly, DeviceVersion version, Action<IServiceCollection> configureServices, Assembly[] additionalScanAssemblies)
        {
            _libraryFs = libraryFs;
            _stringLocalizer = stringLocalizer;
            _runtime = runtime;
            _assembly = assembly;
            _version = version;
            _additionalScanAssemblies = additionalScanAssemblies;
            _loadContext = new UILibraryLoadContext { Version = _version };
            // The main assembly comes first, and every later scan follows this order, so on
            // duplicate page keys in Resolve the main assembly wins.
            ScanAssemblies = [_assembly, .. additionalScanAssemblies];
            // This runs last because CreateServiceProvider reads _version, _runtime,
            // _stringLocalizer and ScanAssemblies, which must already be assigned.
            _serviceProvider = CreateServiceProvider(configureServices);
        }
        private IServiceProvider CreateServiceProvider(Action<IServiceCollection> configureServices = null)
        {
            ServiceCollection serviceCollection = new ServiceCollection();
            // Caller registrations are added before the fixed singletons below, so the same
            // service type also gets those later registrations.
            configureServices?.Invoke(serviceCollection);
            CEDeviceConfiguration.Builder builder = CEDeviceConfiguration.ConfigurationBuilder.ForVersion(_version);
            serviceCollection.AddSingleton(builder);
            serviceCollection.AddSingleton(_version);
            serviceCollection.AddSingleton(_runtime);
            serviceCollection.AddSingleton(_stringLocalizer);
            //Collection для Parameters и Pages
            var parametersAndPageTypes = ScanAssemblies.SelectMany(x => x.GetTypes()).Select(x => new { Valid = !x.IsAbstract && x.GetCustomAttribute<AtLibraryKeyAttribute>() != null, Type = x, Symbol = x.GetCustomAttribute<AtLibraryKeyAttribute>()?.Value }).Where(x => x.Valid && x.Symbol != null).Select(x =>
              {
                  object result = null;
                  if (x.Type.IsAssignableTo(typeof(Parameter)))
                  {
                      result = new Definition<Parameter> { EntityType = x.Type, Symbol = x.Symbol };
                  }
                  else if (x.Type.IsAssignableTo(typeof(Page)))
                  {
                      result = new Definition<Page> { EntityType = x.Type, Symbol = x.Symbol };
                  }
                  return result;
              });
            foreach (var parameterOrPageType in parametersAndPageTypes)
            {
                if (parameterOrPageType != null)
                {
                    // Each definition is registered as an instance under its concrete
                    // Definition<Parameter> or Definition<Page> type, so many descriptors share
                    // one service type. Keyed types that are neither a Parameter nor a Page come
                    // through as null and are skipped.
                    ServiceDescriptor service = new ServiceDescriptor(parameterOrPageType.GetType(), parameterOrPageType);
                    serviceCollection.Add(service);
                }
            }
            serviceCollection.AddSingleton(typeof(DefinitionsCollection<Parameter>));
            serviceCollection.AddSingleton(typeof(DefinitionsCollection<Page>));
            var services = ScanAssemblies.SelectMany(x => x.GetTypes()).Select(x => new { Type = x, ServiceAttribute = x.GetCustomAttribute<InjectableServiceAttribute>() }).Where(x => x.ServiceAttribute != null);
            foreach (var service in services)
            {
                InjectableServiceAttribute attribute = service.ServiceAttribute;
                ServiceLifetime lifetime = attribute.Lifetime;
                // The class is registered under the attribute's ServiceType when one is set,
                // otherwise under itself, with the lifetime the attribute declares.
                ServiceDescriptor serviceDescriptor = new ServiceDescriptor(attribute.ServiceType ?? service.Type, service.Type, lifetime);
                serviceCollection.Add(serviceDescriptor);
            }
            return serviceCollection.BuildServiceProvider();
        }
        public CEDeviceConfiguration Resolve()
        {
            // The builder was registered as a singleton, so every Resolve call on this instance
            // works on the same builder object.
            var builder = _serviceProvider.GetRequiredService<CEDeviceConfiguration.Builder>();
            builder.SetServiceProvider(_serviceProvider);
            // Versions missing from DevVersions get a configuration with a service provider but
            // without any parameters, pages or tree nodes.
            if (!_libraryFs.DevVersions.Contains(_version))
            {
                return builder.Build();
            }
            var parameters = ScanAssemblies.SelectMany(x => x.GetTypes()).Where(x => !x.IsAbstract && x.IsAssignableTo(typeof(Parameter)));
            var definitionsCollection = _serviceProvider.GetRequiredService<DefinitionsCollection<Parameter>>();
            foreach (Type parameter in parameters)
            {
                AtLibraryKeyAttribute key = parameter.GetCustomAttribute<AtLibraryKeyAttribute>();
                if (key != null)
                {
                    // Parameters are matched to their definition by key symbol, while pages below
                    // are matched by their exact type.
                    var definition = definitionsCollection.Definitions.FirstOrDefault(x => x.Symbol == key.Value);
                    if (definition != null)
                    {
                        // The factory runs only when the configuration creates the parameter. It
                        // sets the symbol and, if an AtCaptionLocalizationKey attribute exists, a
                        // localized caption on each new instance.
                        builder.AddParameter(key.Value, (CEDeviceConfiguration config) =>
                        {
                            Parameter instance = definition.GetInstance(_serviceProvider, config);
                            instance.Symbol = definition.Symbol;
                            string captionKey = definition.EntityType.GetCustomAttribute<AtCaptionLocalizationKeyAttribute>()?.Value;
                            if (captionKey != null)
                            {
                                instance.Caption = _stringLocalizer[captionKey];
                            }
                            IEnumerable<string> versionSymbols = parameter.GetCustomAttributes<AtDeviceVersionAttribute>()?.Select((AtDeviceVersionAttribute x) => x.Value) ?? [];
                            // A parameter that names versions is hidden, not removed, when the
                            // current version is absent. For example, with attributes "A" and "B"
                            // and version symbol "C", Visible becomes false. With no attributes it
                            // stays visible.
                            if (versionSymbols.Any() && !versionSymbols.Contains(_version.Symbol))
                            {
                                instance.Visible = false;
                            }
                            foreach (var item in instance.Values.Select((ParameterValue x, int idx) => new { Value = x, Idx = idx }))
                            {
                                ParameterValue parameterValue = item.Value;
                                int index = item.Idx;
                                if (string.IsNullOrWhiteSpace(parameterValue.Symbol))
                                {
                                    // Values without a symbol take their position under the
                                    // parameter symbol. For example, for parameter "Volt" an empty
                                    // second value becomes "Volt[1]".
                                    parameterValue.Symbol = $"{instance.Symbol}[{index}]";
                                }
                            }
                            return instance;
                        });
                    }
                }
            }
            var currentAssemblyPages = _serviceProvider.GetRequiredService<DefinitionsCollection<Page>>();
            // Pages come from all scanned assemblies (the additional ones hold shared pages that
            // name their device versions), the main assembly first: a key it holds for this version
            // is not taken again from another assembly.
            HashSet<string> pageKeys = [];
            List<Type> pageTypes = [];
            foreach (Type page in ScanAssemblies.SelectMany(x => x.GetTypes()).Where(x => !x.IsAbstract && x.IsAssignableTo(typeof(Page))))
            {
                IEnumerable<AtDeviceVersionAttribute> customAttributes = page.GetCustomAttributes<AtDeviceVersionAttribute>();
                // A page qualifies when it names no versions or names the current version symbol.
                if ((customAttributes == null || !customAttributes.Any() || customAttributes.Any((AtDeviceVersionAttribute x) => x.Value == _version.Symbol)))
                {
                    AtLibraryKeyAttribute key = page.GetCustomAttribute<AtLibraryKeyAttribute>();
                    // HashSet.Add returns false on a repeat, so a later page with the same key is
                    // skipped. Pages without a key still go into pageTypes but get no factory.
                    if (key != null && !pageKeys.Add(key.Value))
                        continue;
                    pageTypes.Add(page);
                    if (key != null)
                    {
                        var definition = currentAssemblyPages.Definitions.FirstOrDefault(x => x.EntityType == page);
                        if (definition != null)
                        {
                            // The page factory overwrites the instance symbol with the library key
                            // each time it creates a page.
                            builder.AddPage(key.Value, (config) =>
                            {
                                var instance = definition.GetInstance(_serviceProvider, config);
                                instance.Symbol = key.Value;
                                return instance;
                            });
                        }
                    }
                }
            }
            // Runs after all page factories are added, because tree leaves later look pages up by
            // key in the configuration.
            GetTreeFromAssembly(builder, pageTypes, _version);
            return builder.Build();
        }
        private void GetTreeFromAssembly(CEDeviceConfiguration.Builder builder, IEnumerable<Type> pageTypes, DeviceVersion version)
        {
            // Only pages with at least one AtNode attribute are kept, and the version filter from
            // Resolve is applied again to them.
            var pagesFromCurrentAssembly = pageTypes
                .Where(x => x.IsAssignableTo(typeof(Page)) && x.GetCustomAttributes<AtNodeAttribute>().Any())
                .Where(x =>
                {
                    var deviceVersionAttributes = x.GetCustomAttributes<AtDeviceVersionAttribute>();
                    if (deviceVersionAttributes != null && deviceVersionAttributes.Any())
                    {
                        if (!deviceVersionAttributes.Any(b => b.Value == version.Symbol))
                        {
                            return false;
                        }
                    }
                    return true;
                })
                .Select(x => x);
            Dictionary<string, TreeNodeBuilder> treeNodeBuilders = [];
            Dictionary<AtNodeAttribute, Type> pagesPaths = [];
            foreach (var o in pagesFromCurrentAssembly)
            {
                foreach (var c in o.GetCustomAttributes<AtNodeAttribute>())
                {
                    // A page with several AtNode attributes appears under several paths. An entry
                    // whose key equals an earlier one replaces it.
                    pagesPaths[c] = o;
                }
            }
            // Empty segments are dropped, so "/Meters/Power/" gives the root "Meters", and a path
            // made only of slashes yields no root.
            var pathsStartsWithNames = pagesPaths.Select(x => x.Key.Value.Split("/", StringSplitOptions.RemoveEmptyEntries)).Where(x => x.Any()).Select(x => x[0]);
            HashSet<string> uniqueKeys = new HashSet<string>();
            foreach (var key in pathsStartsWithNames)
            {
                uniqueKeys.Add(key);//Только уникальные пути, например не будет 2 корневых элемента в дереве
            }
            foreach (var rootNodeNameKey in uniqueKeys)
            {
                // Pages are grouped by the first non-empty segment of their path, so every page whose
                // root name equals this one goes to this root's builder.
                var pagesWithCurrentPath = pagesPaths.Where(x => x.Key.Value.Split("/", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() == rootNodeNameKey).ToDictionary(x => x.Key, x => x.Value);
                TreeNodeBuilder treeNodeBuilder = new TreeNodeBuilder(rootNodeNameKey, pagesWithCurrentPath, _stringLocalizer);
                treeNodeBuilders[rootNodeNameKey] = treeNodeBuilder;

            }
            foreach (var item in treeNodeBuilders)
            {
                // Build is passed as a delegate, so each root tree is built later from the
                // configuration the builder produces.
                builder.AddNode(item.Key, item.Value.Build);
            }

        }
    }
    /// <summary>
    /// Builds one root TreeNode from the page paths that share that root name. Captions of the root
    /// and of new intermediate nodes come from the localizer, keyed by segment name.
    /// </summary>
    public class TreeBuilder
    {
        private string _rootNodeKey;
        private Dictionary<AtNodeAttribute, Type> _pagesPaths;
        private ICEStringLocalizer _stringLocalizer;
        public TreeBuilder(string rootNodeKey, Dictionary<AtNodeAttribute, Type> pagesPaths, ICEStringLocalizer stringLocalizer)
        {
            _rootNodeKey = rootNodeKey;
            _pagesPaths = pagesPaths;
            _stringLocalizer = stringLocalizer;
        }
        public TreeNode Build(CEDeviceConfiguration configuration)
        {
            // The root symbol is the root name, so the first segment of each path matches it and
            // is skipped in BuildSubtree.
            TreeNode result = new TreeNode { Caption = _stringLocalizer[_rootNodeKey], Symbol = _rootNodeKey, };
            foreach (var item in _pagesPaths)
            {
                BuildSubtree(item.Key.Value, result, configuration);
            }
            Sort(result);
            return result;
        }
        /// <summary>
        /// Walks the path segments from the given node, reusing a child with the same symbol or
        /// creating it, so paths with a shared prefix merge into one branch. For example,
        /// "Meters/Power" and "Meters/Energy" under root "Meters" add two children to the root.
        /// </summary>
        private void BuildSubtree(string path, TreeNode node, CEDeviceConfiguration configuration)
        {
            string[] structNames = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            TreeNode treeNode = node;
            // The entry is found by its path text. With two entries of equal path, the first one
            // decides the node type and the page for both calls.
            var pagesPath = _pagesPaths.FirstOrDefault(x => x.Key.Value == path);
            TreeNodesType treeNodesType = pagesPath.Key.TreeNodeType;
            foreach (var component in structNames)
            {
                string localizedCaption = _stringLocalizer[component];
                // Any segment equal to the current node's symbol is skipped, so "A/A/B" under root
                // "A" places B directly under the root.
                if (component == treeNode.Symbol)
                {
                    continue;
                }
                treeNode.TreeNodes ??= [];
                TreeNode child = treeNode.TreeNodes.FirstOrDefault(x => x.Symbol == component);
                if (child == null)
                {
                    child = new TreeNode
                    {
                        Caption = localizedCaption,
                        TreeNodesType = treeNodesType,
                        Symbol = component
                    };
                    treeNode.TreeNodes.Add(child);
                }
                treeNode = child;
            }
            if (pagesPath.Value != null)
            {
                AtLibraryKeyAttribute key = pagesPath.Value.GetCustomAttribute<AtLibraryKeyAttribute>();
                if (key != null)
                {
                    // The configuration's Pages must hold this key. Resolve adds page factories
                    // for keyed pages before it adds the tree nodes.
                    treeNode.PageObj = configuration.Pages[key.Value];
                    treeNode.TreeNodesType = pagesPath.Key.TreeNodeType;
                    // The starting node, which is the root when called from Build, also takes this
                    // type, so the last path handled decides the root's type.
                    node.TreeNodesType = pagesPath.Key.TreeNodeType;
                }
            }
        }
        /// <summary>
        /// Recursively orders every level's children, passing Symbol as the sort key, after all
        /// paths are merged. Leaves with null or empty TreeNodes are left alone.
        /// </summary>
        private void Sort(TreeNode node)
        {
            if (node.TreeNodes != null && node.TreeNodes.Count > 0)
            {
                node.TreeNodes.SortObservable(x => x.Symbol);
                foreach (var item in node.TreeNodes)
                {
                    Sort(item);
                }
            }
        }
    }
}
