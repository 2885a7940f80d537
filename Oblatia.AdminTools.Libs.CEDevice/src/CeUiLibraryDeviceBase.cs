/*
 * Provides the common base for a device library. It builds a device configuration from the library
 * assembly through a dependency-injection container, fills DeviceData's tree with the
 * configuration's root nodes in a fixed type order, and forwards session, exchange and
 * data-injection calls. Each session call first records the session in SessionProvider, which is
 * registered in the container so that resolved components can reach the active session.
 * ReloadConfiguration rebuilds the configuration and the tree, and callers then run OnStoreSet so
 * each page reloads its stored values. The injection strategies read Configuration through
 * delegates, so they follow each reload.
 */
namespace Oblatia.AdminTools.Libs.CEDevice
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Threading;
	using System.Threading.Tasks;
	using global::Oblatia.AdminTools.DataModel;
	using global::Oblatia.AdminTools.DataModel.Common.UILib;
	using global::Oblatia.AdminTools.DataModel.Contracts;
	using global::Oblatia.AdminTools.Libs.CEDevice.Internal;
	using global::Oblatia.AdminTools.SharedResources.Properties;
	using global::Oblatia.Cloud.Primitives.Common.Models;
	using global::Oblatia.Hes.Exchanger.Core;
	using global::Oblatia.Hes.Exchanger.Core.Abstractions;
	using global::Oblatia.Hes.Exchanger.Core.Model;
	using Microsoft.Extensions.DependencyInjection;

	public abstract class CeUiLibraryDeviceBase : AtUILibraryDevice
	{
		private readonly ICEStringLocalizer _localizer;
		private CultureInfo _prevCulture;

		private readonly Runtime _runtime;
		private readonly LibraryResolver _libraryResolver;

		private readonly CEDeviceSettings _settings;
		private Assembly _assembly;
		private DeviceSessionProvider SessionProvider { get; }

		public CeUiLibraryDeviceBase(
			CEDeviceSettings settings)
		{
			// Created before ResolveConfiguration runs below, because that method registers this
			// instance in the container.
			SessionProvider = new DeviceSessionProvider();

			_settings = settings;
			// Must be set before ResolveConfiguration, which scans this assembly.
			_assembly = settings.Assembly;

			_localizer = settings.StringLocalizer;
			// Starting point for SetCulture, which reloads the configuration only when a new
			// culture differs from this value.
			_prevCulture = settings.StringLocalizer.CurrentCulture;
			_runtime = settings.Runtime;

			_libraryResolver = new LibraryResolver(settings.Version.DeviceLibrary, _localizer, settings.Runtime);

			Version = settings.Version;
			// Runs the virtual members OnConfigureServices, OnConfigurationResolved and
			// AdditionalAssemblies inside the base constructor, before any derived constructor
			// body has run, so overrides must not rely on state set there.
			Configuration = ResolveConfiguration();

			DeviceData = new DeviceData(Version);
			ResetDeviceDataTreeNodesFromConfiguration();

			InjectMeasurementStrategy = new InjectMeasurementStrategy() { ConfigurationProvider = () => Configuration };
			InjectEventsStrategy = new InjectEventsStrategy() { ConfigurationProvider = () => Configuration };
			// Handlers from GetStateHandlers are listed ahead of the default handler, which is
			// built on the current configuration.
			InjectStateStrategy = new Injection.InjectStateStrategy()
			{
				StateHandlers = [.. GetStateHandlers(),
					.. new List<Injection.StateInjectHandler>() {
						{ Injection.StateInjectHandler.CreateDefaultHandler(() => Configuration) },
					}
				]
			};
		}

		/// <summary>
		/// Field initializers run before the constructor body, so this lock already exists when the
		/// constructor calls ResetDeviceDataTreeNodesFromConfiguration.
		/// </summary>
		private Lock _lock = new Lock();

		protected virtual IEnumerable<Injection.StateInjectHandler> GetStateHandlers()
		{
			yield break;
		}

		public override async Task<ActionResult> OpenSession(IDeviceSession session, CancellationToken cancellation = default)
		{
			// Recorded before Open, so components resolved from the container see this session
			// through IDeviceSessionProvider while it opens.
			SessionProvider.SetCurrentSession(session);
			session.SetConfigHandler(OnSessionOpeningCallback);
			await session.Open(cancellation);

			// A session that is still Closed after Open is reported as a failure, and the
			// completion callback is skipped.
			if (session.Status == DeviceSessionStatus.Closed)
			{
				return new ActionResult
				{
					ResultCode = ResultCode.Failure,
					ErrorDescription = Resources.ERROR_MSG_OPEN_SESSION_FAULT,
				};
			}

			await OnSessionOpenCompleteCallback(session);
			return new ActionResult
			{
				ResultCode = ResultCode.Success,
				ErrorDescription = ""
			};
		}

		public override async Task<ActionResult> Exchange(IDeviceSession session, DeviceActionType deviceActionType, IEnumerable<Parameter> parameters, UpdateProgressDelegate progressUpdate, CancellationToken cancellationToken = default)
		{
			SessionProvider.SetCurrentSession(session);

			// A new handler is built for each call and captures the configuration that is current
			// at this moment.
			return await new ParametersExchangeHandler(session, Configuration, deviceActionType, parameters)
				.Exchange(cancellationToken);
		}

		protected virtual Task OnSessionOpenCompleteCallback(IDeviceSession session)
		{
			return Task.CompletedTask;
		}

		protected virtual void OnSessionOpeningCallback(Oblatia.Hes.Exchanger.Core.Model.DeviceConfiguration config)
		{

		}

		public override async Task<ActionResult> CloseSessionSoft(IDeviceSession session, CancellationToken cancellation = default)
		{
			SessionProvider.SetCurrentSession(session);
			await session.CloseSoft(cancellation);
			// Reports success whatever CloseSoft did; a failure reaches the caller only as an
			// exception thrown by CloseSoft.
			return new ActionResult { ResultCode = ResultCode.Success, ErrorDescription = "" };
		}

		public string? GetStoredValue(string key)
		{
			// Returns null when no store is attached; SaveValue likewise does nothing in that
			// case.
			return Store?.Load(key);
		}
		public void SaveValue(string key, string value)
		{
			Store?.Save(key, value);
		}

		public CEDeviceConfiguration Configuration { get; private set; }

		public DeviceVersion Version { get; private set; }

		public override void Reload()
		{
			ReloadConfiguration();
			// The pages of the rebuilt tree start without stored values, so they are reloaded from
			// the store.
			OnStoreSet();
		}

		protected IInjectMeasurementStrategy InjectMeasurementStrategy { get; set; }
		protected IInjectEventsStrategy InjectEventsStrategy { get; set; }
		protected Injection.IInjectStateStrategy InjectStateStrategy { get; set; }

		public override void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence)
		{
			this.InjectMeasurementStrategy.Inject(measurementDescriptor, dataSequence);
		}

		public override void Inject(Event e)
		{
			this.InjectEventsStrategy.Inject(e);
		}

		public override void Inject(StateDescriptor state, string value)
		{
			InjectStateStrategy.Inject(state, value);
		}

		public void ReloadConfiguration()
		{
			if (DeviceData is null)
			{
				throw new Exception("Device data is null");
			}
			// The version is taken from DeviceData, so a version chosen there is applied on
			// reload; the DeviceData object is kept and only its tree nodes are replaced.
			Version = DeviceData.DeviceVersion;
			Configuration = ResolveConfiguration();
			ResetDeviceDataTreeNodesFromConfiguration();
		}

		private void ResetDeviceDataTreeNodesFromConfiguration()
		{
			lock (_lock)
			{
				// Returns silently here, unlike ReloadConfiguration, which throws when DeviceData
				// is null.
				if (DeviceData is null)
				{
					return;
				}

				// Clears and refills the existing collection instead of replacing it, so code
				// holding TreeNodes sees the change.
				DeviceData.TreeNodes.Clear();
				var nodesCollection = new ObservableCollection<TreeNode>(Configuration.Nodes.Values.ToList());
				SortRootNodes(nodesCollection);
				foreach (var node in nodesCollection)
				{
					DeviceData.TreeNodes.Add(node);
				}
			}
		}

		/// <summary>
		/// Types missing from this array get index -1 from Array.IndexOf and sort before every
		/// listed type. Example: root nodes of types Registers, DIN and an unlisted type compare as
		/// 5, 0 and -1, which gives the order unlisted, DIN, Registers.
		/// </summary>
		private static readonly TreeNodesType[] NodeOrder =
		{
			TreeNodesType.DIN,
			TreeNodesType.Journal,
			TreeNodesType.Letograf,
			TreeNodesType.ActDemand,
			TreeNodesType.React,
			TreeNodesType.Registers,
			TreeNodesType.Readouts,
			TreeNodesType.Restrictions,
			TreeNodesType.EnergyNode,
			TreeNodesType.FreebieCustomer,
			TreeNodesType.TariffPlan,
			TreeNodesType.LocalSettings,
			TreeNodesType.SpecOper,
		};

		protected virtual void SortRootNodes(ObservableCollection<TreeNode> nodes)
		{
			var list = nodes.ToList();
			list.Sort((a, b) =>
			{
				int ia = Array.IndexOf(NodeOrder, a.TreeNodesType);
				int ib = Array.IndexOf(NodeOrder, b.TreeNodesType);
				return ia.CompareTo(ib);
			});

			// Applies the sorted order with Move on the same collection; after step i, positions 0
			// to i hold the first i+1 sorted nodes.
			for (int i = 0; i < list.Count; i++)
				nodes.Move(nodes.IndexOf(list[i]), i);
		}

		public override void SetCulture(CultureInfo culture)
		{
			// The localizer is only changed when its culture differs.
			if (!EqualityComparer<CultureInfo>.Default.Equals(_localizer.CurrentCulture, culture))
			{
				_localizer.SetCulture(culture);
			}

			// Compares against the culture of the last call, or the localizer's culture at
			// construction, so repeated calls with the same culture skip the reload.
			if (!EqualityComparer<CultureInfo>.Default.Equals(_prevCulture, culture))
			{
				ReloadConfiguration();
				OnStoreSet();
			}

			_prevCulture = culture;
		}

		protected override void OnStoreSet()
		{
			if (Store is null)
				return;

			// Walks every node at every depth; null child collections count as empty, and a null
			// DeviceData yields no pages.
			foreach (var page in (DeviceData
				?.TreeNodes
				.LinearizeTree(x => x.TreeNodes ?? new ObservableCollection<TreeNode>())
				.Where(x => x.PageObj is not null)
				.Select(x => x.PageObj)) ?? [])
			{
				if (page is not null)
				{
					// A failing page is logged and skipped so that the remaining pages still load.
					try
					{
						page.Load(Store);
					}
					catch (Exception ex)
					{
						_runtime.LogError($"Error during loading node! : {ex.Message}");
					}
				}
			}

			// Base handling runs only after all pages have loaded.
			base.OnStoreSet();
		}

		protected CEDeviceConfiguration ResolveConfiguration()
		{
			var configuration = _libraryResolver.ConfigureServices(o =>
			{
				// Registers this device, a CEDeviceContext and the shared SessionProvider before
				// the derived hook runs, so OnConfigureServices can add services or depend on
				// them.
				o.AddSingleton(this);
				o.AddSingleton<CEDeviceContext>();
				o.AddSingleton<IDeviceSessionProvider>(SessionProvider);
				OnConfigureServices(o);
			}).ResolveDeviceConfigurationFromAssembly(_assembly, Version, AdditionalAssemblies);
			// Called on every resolve, both from the constructor and from each reload.
			OnConfigurationResolved(configuration);
			return configuration;
		}

		/// <summary>
		/// Assemblies scanned besides the library's own for parameters, pages and tree nodes (e.g. a
		/// shared pages set); read while the base constructor resolves the configuration.
		/// </summary>
		protected virtual Assembly[] AdditionalAssemblies => _settings.AdditionalAssemblies;

		protected virtual void OnConfigurationResolved(CEDeviceConfiguration config)
		{

		}

		protected virtual void OnConfigureServices(IServiceCollection serviceCollection)
		{

		}
	}
}
