/*
 * A no-op scenario step that only counts how often it runs and returns ActionResult.None without
 * touching the context.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	public class StubAction : ActionBase<StubAction>
	{
		public StubAction(Guid id) : base(id)
		{
		}

		public StubAction() : this(Guid.NewGuid())
		{
		}

		public int ExecutionCount { get; private set; }

		public override Task<ActionResult> ExecuteAsync(ScenarioContext context, CancellationToken cancellationToken = default)
		{
			ExecutionCount++;
			return Task.FromResult(ActionResult.None);
		}

		public override StubAction Clone()
		{
			// The copy keeps this Id and NextAction, and its count starts again at zero.
			return new StubAction(Id)
			{
				NextAction = NextAction,
			};
		}
	}
}
