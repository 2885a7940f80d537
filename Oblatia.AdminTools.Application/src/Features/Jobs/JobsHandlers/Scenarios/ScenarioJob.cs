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

		/// <summary>
		/// The context of the last run, with the results its actions recorded; null before a run.
		/// </summary>
		public ScenarioContext? Context { get; internal set; }
	}
}
