/*
 * A callback that receives a progress data snapshot for a running operation.
 */
namespace Oblatia.AdminTools.DataModel.Contracts;

public delegate void UpdateProgressDelegate(RunningOperationData data);
