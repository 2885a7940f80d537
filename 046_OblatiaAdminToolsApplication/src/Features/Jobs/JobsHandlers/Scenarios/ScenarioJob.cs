using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	/// <summary>
	/// Pairs a device with the first action of the chain. The job name comes from nameProvider.
	/// </summary>
	public class ScenarioJob : AtJob
	{
		public ScenarioJob(
			AtNetDevice atNetDevice,
			ActionBase startAction,
			Func<string> nameProvider) : base(nameProvider)
		{
			Device = atNetDevice;
			StartAction = startAction;
		}

		public AtNetDevice Device { get; }
		public ActionBase StartAction { get; }
	}
}
