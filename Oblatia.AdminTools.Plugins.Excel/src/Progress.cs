using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// Progress (0..100) of a long operation reported to the shell; each call tells whether the user
/// asked to stop. StepSet splits what is left into the given number of steps.
/// </summary>
public class Progress(UpdateProgressDelegate update, string name, CancellationToken cancellationToken)
{
  private const double Max = 100;
  private double Step;

  public double ValCur { get; private set; }

  public void StepSet(double stepsN) => Step = stepsN > 0 ? (Max - ValCur) / stepsN : 0;

  public bool IncreseStep() => Increase(Step);

  public bool Increase(double step, string? currentAction = null, string? operationName = null)
  {
    ValCur = Math.Min(Max, ValCur + step);
    update(new RunningOperationData((byte)ValCur) { Name = operationName ?? name, CurrentAction = currentAction });
    return cancellationToken.IsCancellationRequested;
  }

  public void SetMax() => Increase(Max);
}
