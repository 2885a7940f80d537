/*
 * Builds a DLMS device configuration for one device version by scanning an assembly with
 * reflection. Parameter types are created at once and registered under their library keys. Page
 * types are registered as factories that later inject those parameters, a shared load context, the
 * version or the runtime into their constructors. Page types with node attributes are grouped by
 * the first segment of their paths, and one TreeBuilder per group builds a navigation tree when
 * the configuration requests it. Device-version attributes filter all three: unmatched parameters
 * are kept but hidden, while unmatched pages and tree nodes are left out.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
	public class LibraryResolver
	{
		private readonly DeviceLibraryFs _atLibraryFs;
		private StringLocalizerComposite _stringLocalizer;
		public LibraryResolver(DeviceLibraryFs atLibraryFs, StringLocalizerComposite stringLocalizer)
		{
			_atLibraryFs = atLibraryFs;
			_stringLocalizer = stringLocalizer;
		}

		public DlmsDeviceConfiguration ResolveDeviceConfigurationFromAssembly(Assembly assembly, DeviceVersion version, Runtime runtime)
		{
			// A version that the library file system does not list gets an empty configuration
			// with no parameters, pages or tree.
			if (!_atLibraryFs.DevVersions.Contains(version))
			{
				return DlmsDeviceConfiguration.CreateBuilder().Build();
			}
			// A single context object is shared by every page this configuration creates.
			var uiLibLoadContext = new UILibraryLoadContext { Version = version };
			var builder = DlmsDeviceConfiguration.CreateBuilder();

			// Each concrete Parameter subtype is created through its parameterless constructor; a
			// type without a library key is dropped after it has been created.
			var paramTypes = assembly.GetTypes().Where(x => !x.IsAbstract && x.IsAssignableTo(typeof(Parameter)));
			foreach (var paramType in paramTypes)
			{
				Parameter? parameter = Activator.CreateInstance(paramType) as Parameter;
				if (parameter == null)
				{
					continue;
				}

				// GetCustomAttribute throws when more than one AtLibraryKey is present, so each
				// parameter type must carry at most one.
				AtLibraryKeyAttribute? attr = paramType.GetCustomAttribute<AtLibraryKeyAttribute>();
				if (attr == null)
				{
					continue;
				}

				parameter.TagSymbol = attr.Value;

				AtCaptionLocalizationKeyAttribute? caption = paramType.GetCustomAttribute<AtCaptionLocalizationKeyAttribute>();
				if (caption != null)
				{
					parameter.Caption = _stringLocalizer[caption.Value];
				}
				// Version attributes hide a parameter rather than remove it: with symbols "A" and
				// "B" and a version whose Symbol is "C", the parameter is still registered but
				// with Visible set to false; with no version attributes it stays visible for every
				// version.
				IEnumerable<AtDeviceVersionAttribute>? devVersions = paramType.GetCustomAttributes<AtDeviceVersionAttribute>();
				if (devVersions != null && devVersions.Any())
				{
					if (!devVersions.Any(x => x.Value == version.Symbol))
					{
						parameter.Visible = false;
					}
				}
				// The parameter is registered under the same key that became its TagSymbol, and
				// page constructors use that key to find it.
				builder.SetParameter(attr.Value, parameter);
			}

			var pageTypes = assembly.GetTypes().Where(x => !x.IsAbstract && x.IsAssignableTo(typeof(Page)));
			foreach (var pageType in pageTypes)
			{
				{
					// Unlike parameters, pages whose version attributes don't match are not
					// registered at all.
					var devVersions = pageType.GetCustomAttributes<AtDeviceVersionAttribute>();
					if (devVersions != null && devVersions.Any())
					{
						if (!devVersions.Any(x => x.Value == version.Symbol))
						{
							continue;
						}
					}
				}

				AtLibraryKeyAttribute? attr = pageType.GetCustomAttribute<AtLibraryKeyAttribute>();
				if (attr == null)
				{
					continue;
				}

				// Only the first public constructor that reflection returns is used.
				var ctor = pageType.GetConstructors().FirstOrDefault();
				if (ctor == null)
				{
					continue;
				}

				// The factory runs later, when the built configuration asks for the page, so
				// config.Parameters already holds the parameters registered above.
				builder.ConfigPage(attr.Value, (config) =>
				{
					Page? page = null;
					var ctorParams = ctor.GetParameters();
					if (ctorParams.Length == 0)
					{
						page = ctor.Invoke(null) as Page;
					}
					else
					{
						List<object> paramList = new();
						foreach (var param in ctorParams)
						{
							object? paramValue = null;
							// A Parameter argument must itself carry AtLibraryKey, naming which
							// registered parameter to inject; if it is missing, the exception is
							// thrown only when the page is created.
							if (param.ParameterType.IsAssignableTo(typeof(Parameter)))
							{
								AtLibraryKeyAttribute? paramAttribute = param.GetCustomAttribute<AtLibraryKeyAttribute>();
								if (paramAttribute == null)
								{
									throw new Exception($"{typeof(AtLibraryKeyAttribute)} required for parameter");
								}
								paramValue = config.Parameters[paramAttribute.Value];
							}
							else if
							(param.ParameterType == typeof(UILibraryLoadContext) ||
							param.ParameterType == typeof(DeviceVersion) ||
							param.ParameterType.IsAssignableTo(typeof(Runtime))
							)
							{
								// Any Runtime subtype receives the runtime passed to this method.
								paramValue = param.ParameterType == typeof(UILibraryLoadContext) ? uiLibLoadContext :
									param.ParameterType == typeof(DeviceVersion) ? version :
									runtime;
							}
							else
							{
								throw new InvalidOperationException($"Page can apply only {typeof(Parameter).FullName} " +
									$"or {typeof(UILibraryLoadContext)} " +
									$"or {typeof(DeviceVersion)} " +
									$"in constructor for now");
							}

							paramList.Add(paramValue);
						}
						page = ctor.Invoke(paramList.ToArray()) as Page;
					}
					if (page == null)
					{
						throw new Exception($"Fail  to create instance");
					}
					return page;
				});
			}

			// Tree factories go into the same builder before Build, so the result carries
			// parameters, pages and trees together.
			GetTreeFromAssembly(builder, assembly, version);
			var res = builder.Build();
			return res;
		}
		private void GetTreeFromAssembly(DlmsDeviceConfiguration.Builder builder, Assembly assembly, DeviceVersion version)
		{
			var pagesTypes = from type in assembly.GetTypes()
							 where type.IsAssignableTo(typeof(Page)) &&
							 type.GetCustomAttributes<AtNodeAttribute>().Any()
							 where VersionFilter(type)
							 select type;
			Dictionary<string, TreeBuilder> treeBuilders = new Dictionary<string, TreeBuilder>();


			// Ищем все вершины
			Dictionary<AtNodeAttribute, Type> allNodes = new();
			// Attribute equality compares field values, so two types that declare the same path
			// and node type share one key, and the type read last replaces the earlier one.
			foreach (var sType in pagesTypes)
			{
				var customAttributes = sType.GetCustomAttributes<AtNodeAttribute>();
				foreach (var customAttribute in customAttributes)
				{
					allNodes[customAttribute] = sType;
				}
			}

			// Перечень вершинд
			var rootTreesKeys = allNodes
				.Select(x => x.Key.Value.Split("/", StringSplitOptions.RemoveEmptyEntries))
				.Where(x => x.Any())
				.Select(x => x[0]);


			// Paths are split on "/" with empty entries removed, so "/Settings/Net" and
			// "Settings/Net/" both give root "Settings", and a path made only of slashes gives no
			// root; the set keeps each root once.
			HashSet<string> uniqueTreesKeys = new HashSet<string>();
			foreach (var key in rootTreesKeys)
			{
				uniqueTreesKeys.Add(key);
			}

			//Разделяем на чистые ветви.

			foreach (var it in uniqueTreesKeys)
			{
				// Paths are matched by their whole first segment, so root "Set" does not pick up
				// paths starting with "Settings".
				var filteredNodes = allNodes
					.Where(x => x.Key.Value.Split("/", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() == it)
					.ToDictionary(x => x.Key, x => x.Value);
				// Example: paths "Settings/Net", "Settings/Time" and "Info" give two builders, one
				// for "Settings" with two entries and one for "Info" with one.
				TreeBuilder treeBuilder = new TreeBuilder(it, filteredNodes, _stringLocalizer);
				treeBuilders[it] = treeBuilder;
			}

			foreach (var rootNode in treeBuilders)
			{
				// Build is passed as a delegate, so each tree is built only when the
				// configuration, already holding its pages, invokes it.
				builder.ConfigTreeNode(rootNode.Key, rootNode.Value.Build);
			}


			// Same rule as in the page loop: a type with no version attributes matches every
			// version.
			bool VersionFilter(Type type)
			{
				var devVersions = type.GetCustomAttributes<AtDeviceVersionAttribute>();
				if (devVersions != null && devVersions.Any())
				{
					if (!devVersions.Any(i => i.Value == version.Symbol))
					{
						return false;
					}
				}
				return true;
			}
		}

		private delegate TreeNode ConfigureTreeNodeDelegate(DlmsDeviceConfiguration configuration, TreeNode node);
		/// <summary>
		/// A pipeline step receives the node being built and the next step, and decides whether to
		/// continue and with which node.
		/// </summary>
		private delegate TreeNode ConfigureTreeNodePipeline(DlmsDeviceConfiguration configuration, TreeNode node, ConfigureTreeNodeDelegate next);
		/// <summary>
		/// Сортировка observableCollection на основе свойства
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="TKey"></typeparam>
		/// <param name="orderThoseGroups"></param>
		/// <param name="propertySelector"></param>
		public static void SortObservable<T, TKey>(System.Collections.ObjectModel.ObservableCollection<T> orderThoseGroups, Func<T, TKey> propertySelector)
		{
			// The items are sorted into a copy first, then the collection is cleared and refilled,
			// so it stays the same instance and anyone holding it sees the new order; OrderBy is
			// stable, so items with equal keys keep their earlier order.
			var sortedCollection = new System.Collections.ObjectModel.ObservableCollection<T>(orderThoseGroups.OrderBy(propertySelector));
			orderThoseGroups.Clear();
			foreach (var item in sortedCollection)
			{
				orderThoseGroups.Add(item);
			}
		}
		/// <summary>
		/// Builds per-root step lists: the first time a root segment is seen it gets a step that
		/// creates a node captioned with the localized root; each further segment appends a
		/// find-or-create step, and the page step comes last.
		/// </summary>
		private void ConfigureTreeNodes(Dictionary<string, List<ConfigureTreeNodePipeline>> rootNodeConfig, Type pageType, AtNodeAttribute nodeAttribute)
		{
			var path = nodeAttribute.Value;
			if (path == null)
				return;

			var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 1)
				return;

			string root = parts[0];
			if (!rootNodeConfig.TryGetValue(root, out var node))
			{
				node = [new((config, _, next) =>
				{
					TreeNode newNode = new TreeNode()
					{
						Caption = _stringLocalizer[root],
						NodesType = nodeAttribute.NodeType
					};
					return next(config, newNode);
				})];
				rootNodeConfig[root] = node;
			}
			if (parts.Length > 1)
			{
				for (int i = 1; i < parts.Length; i++)
				{
					node.Add(CreateNodeFactory(nodeAttribute, parts, i));
				}
			}
			node.Add(AddPageToNode(pageType));
		}

		/// <summary>
		/// A null page type yields a step that only ensures a node exists; otherwise the library
		/// key is read when the step runs, and a type without one throws ArgumentNullException.
		/// </summary>
		static ConfigureTreeNodePipeline AddPageToNode(Type? pageType)
		{
			if (pageType == null)
			{
				return new((_, node, _) =>
				{
					node ??= new TreeNode();
					return node;
				});
			}
			return new((configuration, treeNode, _) =>
			{
				string key = pageType?.GetCustomAttribute<AtLibraryKeyAttribute>()?.Value ?? throw new ArgumentNullException(nameof(key));
				treeNode ??= new TreeNode();
				treeNode.PageObj = (Page)configuration.Pages[key];
				return treeNode;
			});
		}

		/// <summary>
		/// The step finds the child of the incoming node whose caption equals the localized
		/// segment, adding one if none exists, then passes that child to the next step and returns
		/// the incoming node so the caller keeps the parent.
		/// </summary>
		private ConfigureTreeNodePipeline CreateNodeFactory(AtNodeAttribute nodeAttribute, string[] parts, int i)
		{
			return new((configuration, treeNode, next) =>
			{
				var nodeName = _stringLocalizer[parts[i]];
				var newNode = new TreeNode()
				{
					Caption = _stringLocalizer[parts[i]],
					NodesType = nodeAttribute.NodeType
				};

				treeNode ??= new TreeNode();
				var parentNodes = treeNode.TreeNodes;
				if (parentNodes == null)
				{
					parentNodes = new ObservableCollection<TreeNode>();
					treeNode.TreeNodes = parentNodes;
				}

				var foundNode = parentNodes.FirstOrDefault(x => x.Caption == nodeName);
				if (foundNode == null)
				{
					foundNode = newNode;
					parentNodes.Add(foundNode);
				}

				next(configuration, foundNode);
				return treeNode;
			});
		}

		/// <summary>
		/// Holds the node entries of one root segment and builds a fresh tree from them on each
		/// Build call.
		/// </summary>
		private class TreeBuilder
		{
			private string _rootNodeKey;
			private Dictionary<AtNodeAttribute, Type> _pagesPaths;
			private StringLocalizerComposite _stringLocalizer;

			public TreeBuilder(string rootNodeKey, Dictionary<AtNodeAttribute, Type> pagesPaths, StringLocalizerComposite stringLocalizer)
			{
				_rootNodeKey = rootNodeKey;
				_pagesPaths = pagesPaths;
				_stringLocalizer = stringLocalizer;
			}

			public TreeNode Build(DlmsDeviceConfiguration configuration)
			{
				// The root caption is the localized root segment, and BuildSubtree relies on this
				// to skip that segment when walking each path.
				var rootNode = new TreeNode
				{
					Caption = _stringLocalizer[_rootNodeKey]
				};
				foreach (var item in _pagesPaths)
				{
					BuildSubtree(item.Key.Value, rootNode, configuration);
				}
				Sort(rootNode);
				return rootNode;
			}

			private void BuildSubtree(string path, TreeNode node, DlmsDeviceConfiguration configuration)
			{
				var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
				TreeNode currentNode = node;
				// The path came from this dictionary, so an entry is always found; when several
				// entries share the same path text, the first one supplies the node type and page
				// for all of them.
				var entry = _pagesPaths.FirstOrDefault(x => x.Key.Value == path);
				NodesTypes nodeT = entry.Key.NodeType;
				foreach (var part in parts)
				{
					var name = _stringLocalizer[part];
					// A segment whose localized name equals the current node's caption is not
					// nested, which is how the leading root segment merges into the root node; for
					// example, "Settings/Net" under root "Settings" skips "Settings" and creates
					// or reuses a child "Net".
					if (name == currentNode.Caption)
					{
						continue;
					}
					currentNode.TreeNodes ??= new System.Collections.ObjectModel.ObservableCollection<TreeNode>();
					// Children are matched by localized caption, so two segments that localize to
					// the same text share one node.
					var pageNode = currentNode.TreeNodes.FirstOrDefault(x => x.Caption == name);
					if (pageNode == null)
					{
						pageNode = new TreeNode() { Caption = name, NodesType = nodeT };
						currentNode.TreeNodes.Add(pageNode);
					}
					currentNode = pageNode;
				}

				// Установка Page для конечного узла
				if (entry.Value != null)
				{
					var pageType = entry.Value;
					var libraryKeyAttribute = pageType.GetCustomAttribute<AtLibraryKeyAttribute>();
					// The page is taken from the finished configuration by its type's library key;
					// a type without that key leaves the node in the tree without a page object.
					if (libraryKeyAttribute != null)
					{
						currentNode.PageObj = (Page)configuration.Pages[libraryKeyAttribute.Value];
						currentNode.NodesType = entry.Key.NodeType;
						// The root takes the node type of each page as it is placed, so after
						// Build it holds the type of the entry processed last.
						node.NodesType = currentNode.NodesType;
					}
				}
			}

			private void Sort(TreeNode node)
			{
				if (node.TreeNodes != null && node.TreeNodes.Count > 0)
				{
					// At every level, children are ordered by the numeric value of their node
					// type, and ties keep their insertion order.
					SortObservable(node.TreeNodes, x => x.NodesType);
					foreach (var subNode in node.TreeNodes)
					{
						Sort(subNode);
					}
				}
			}
		}


	}
}
