/*
 * Runs user C# scripts as scenario actions. CSharpScriptLoader reads .csx files from a folder into
 * CSharpScriptAction instances without compiling them. The first call to ExecuteAsync or
 * GetDescriptorAsync compiles and runs the script with Roslyn scripting, expects an IScript as its
 * result, and caches a ScriptDescriptor built from it. Each execution then calls the script's own
 * ExecuteAsync delegate with the scenario context, the values and slots added through AddParameter
 * and AddSlot, and host info that carries this action's Id.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Reflection;

using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	public class CSharpScriptAction : ActionBase<CSharpScriptAction>
	{
		private readonly Dictionary<string, ActionBase> _actionSlots;
		private readonly Dictionary<string, object> _parameterValues;
		/// <summary>
		/// Stays null until a compile succeeds; a failed compile leaves it null, so the next call
		/// compiles again.
		/// </summary>
		private ScriptDescriptor? _descriptor;

		public CSharpScriptAction(string scriptSource)
			: this(Guid.NewGuid(), scriptSource)
		{
		}

		public CSharpScriptAction(Guid id, string scriptSource)
			: this(id, scriptSource, new Dictionary<string, object>(), new Dictionary<string, ActionBase>())
		{
		}

		public CSharpScriptAction(Guid id, string scriptSource, Dictionary<string, object> parameterValue, Dictionary<string, ActionBase> actionSlots) : base(id)
		{
			ScriptSource = scriptSource;
			_actionSlots = actionSlots;
			_parameterValues = parameterValue;
		}

		public IReadOnlyDictionary<string, ActionBase> ActionSlots => _actionSlots.AsReadOnly();
		public IReadOnlyDictionary<string, object> Parameters => _parameterValues.AsReadOnly();
		public string ScriptSource { get; }

		public override async Task<ActionResult> ExecuteAsync(ScenarioContext ctx, CancellationToken cancelationToken = default)
		{
			cancelationToken.ThrowIfCancellationRequested();

			ScriptDescriptor descriptor = await GetDescriptorAsync().ConfigureAwait(false);
			if (descriptor.ExecuteAsync == null)
				throw new InvalidOperationException("ScriptDescriptor.ExecuteAsync не задан");

			return await descriptor.ExecuteAsync(ctx, Parameters, ActionSlots, GetScriptHostInfo(), cancelationToken).ConfigureAwait(false);
		}

		public async Task<ScriptDescriptor> GetDescriptorAsync()
		{
			if (_descriptor != null)
				return _descriptor;

			// Scripts get the assemblies of IScript, ILogger and the device model, plus these
			// namespaces, without writing their own using directives.
			ScriptOptions options = ScriptOptions.Default
				.AddReferences(typeof(IScript).Assembly, typeof(ILogger).Assembly, typeof(DataModel.AtNetDevice).Assembly)
				.AddImports("System", "System.Threading.Tasks", "System.Collections.Generic", "Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios",
					"Microsoft.Extensions.Logging", "Oblatia.AdminTools.DataModel");

			Script<IScript> script = CSharpScript.Create<IScript>(ScriptSource, options);

			try
			{
				// Running the script evaluates its top-level code, and its last expression must be
				// an IScript instance, which is captured as ReturnValue.
				ScriptState<IScript> state = await script.RunAsync().ConfigureAwait(false);

				if (!(state.ReturnValue is IScript scriptInstance))
					throw new InvalidOperationException("Скрипт должен возвращать IScript.");

				// Parameter and slot definitions are re-keyed case-insensitively, so two names
				// that differ only in case make ToDictionary throw.
				_descriptor = new ScriptDescriptor(
					scriptInstance.Name,
					scriptInstance.Parameters.ToDictionary(k => k.Key, v => v.Value, StringComparer.OrdinalIgnoreCase),
					scriptInstance.ActionSlots.ToDictionary(k => k.Key, v => v.Value, StringComparer.OrdinalIgnoreCase),
					scriptInstance.ExecuteAsync);
				return _descriptor;
			}
			catch (CompilationErrorException ex)
			{
				// The compiler diagnostics are written to the console before the exception is
				// rethrown to the caller.
				Console.WriteLine(string.Join(Environment.NewLine, ex.Diagnostics));
				throw;
			}
		}

		/// <summary>
		/// Values are set through the indexer, so a repeated key overwrites the earlier value
		/// instead of throwing.
		/// </summary>
		public CSharpScriptAction AddParameter(params (string Key, object Value)[] parameters)
		{
			foreach ((string key, object? value) in parameters)
				_parameterValues[key] = value;

			return this;
		}

		public CSharpScriptAction AddParameter(string key, object value)
		{
			return AddParameter((key, value));
		}

		public CSharpScriptAction AddSlot(params (string Key, ActionBase Value)[] slots)
		{
			foreach ((string key, ActionBase? value) in slots)
				_actionSlots[key] = value;

			return this;
		}

		public CSharpScriptAction AddSlot(string key, ActionBase action)
		{
			return AddSlot((key, action));
		}

		public override CSharpScriptAction Clone()
		{
			// Copying the cached descriptor lets the clone run without compiling the script again;
			// the clone gets a new Id.
			return new CSharpScriptAction(Guid.NewGuid(), ScriptSource, _parameterValues, _actionSlots)
			{
				_descriptor = _descriptor,
			};
		}

		private ScriptHostInfo GetScriptHostInfo()
		{
			return new ScriptHostInfo(Id);
		}

		public override IEnumerable<ActionBase> GetChildren()
		{
			foreach (ActionBase action in base.GetChildren())
				yield return action;

			// Slot actions follow the base children, and null slot entries are skipped.
			foreach ((string key, ActionBase? value) in ActionSlots.Where(x => x.Value != null))
				yield return value!;
		}
	}

	public static class CSharpScriptLoader
	{
		/// <summary>
		/// A missing directory is created, so the result is then an empty list. Only top-level
		/// *.csx files are read, at most degree at a time, and the bag does not keep file order.
		/// </summary>
		public static async Task<IReadOnlyList<CSharpScriptAction>> LoadAllScriptsAsync(string directoryPath, int degree = 5)
		{
			if (string.IsNullOrWhiteSpace(directoryPath))
				throw new ArgumentException("Directory path cannot be null or empty");

			if (!Directory.Exists(directoryPath))
				Directory.CreateDirectory(directoryPath);

			string[] files = Directory.GetFiles(directoryPath, "*.csx", SearchOption.TopDirectoryOnly);
			ConcurrentBag<CSharpScriptAction> results = new();
			await Parallel.ForEachAsync(files,
				new ParallelOptions { MaxDegreeOfParallelism = degree },
				async (file, token) =>
				{
					CSharpScriptAction? s = await LoadScriptAsync(file, token).ConfigureAwait(false);
					results.Add(s!);
				});

			return results.ToList();
		}

		public static async Task<CSharpScriptAction?> LoadScriptAsync(string filePath, CancellationToken cancellationToken = default)
		{
			if (string.IsNullOrWhiteSpace(filePath))
				throw new ArgumentException("File path cannot be null or empty");

			if (!File.Exists(filePath))
				throw new ArgumentNullException("File not found");

			// Only the text is read here; compiling waits for the first GetDescriptorAsync or
			// ExecuteAsync.
			string scriptSource = await File.ReadAllTextAsync(filePath, cancellationToken);
			return new CSharpScriptAction(scriptSource);
		}
	}
}
