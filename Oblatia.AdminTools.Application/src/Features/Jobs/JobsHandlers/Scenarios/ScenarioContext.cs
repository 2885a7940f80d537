/*
 * Holds the state that one scenario run shares across its actions: the target device, an optional
 * logger, and a thread-safe map of step results keyed by step Id. It also holds a way to cancel
 * the run through the token source it was given.
 */
using System.Collections.Concurrent;

using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	public class ScenarioContext
	{
		private readonly CancellationTokenSource _cts;
		private readonly ConcurrentDictionary<Guid, object?> _results = new();

		public ScenarioContext(
			DataModel.AtNetDevice device,
			CancellationTokenSource cts)
		{
			Device = device;
			_cts = cts;
		}

		public DataModel.AtNetDevice Device { get; set; }
		public ILogger? Logger { get; set; }

		public IReadOnlyDictionary<Guid, object?> Results => _results.AsReadOnly();

		public bool TryAddResult(Guid id, object? result)
		{
			return _results.TryAdd(id, result);
		}

		public bool TryGetResult<T>(Guid stepId, out T value)
		{
			// A stored null or a value of another type returns false just like a missing Id, with
			// value left at default.
			if (_results.TryGetValue(stepId, out object? obj) && obj is T t)
			{
				value = t;
				return true;
			}

			value = default!;
			return false;
		}

		public void Cancel()
		{
			_cts.Cancel();
		}
	}
}
