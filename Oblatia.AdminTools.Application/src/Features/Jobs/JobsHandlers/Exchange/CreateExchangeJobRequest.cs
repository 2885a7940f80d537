using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;

/// <summary>
/// An exchange of one node of a device tree (a page or a branch): the action, the node, and the
/// factory of each device's progress callback (null: the job's own progress).
/// </summary>
public record CreateExchangeJobRequest(DeviceActionType Action, TreeNode RootNode, Func<AtNetDevice, UpdateProgressDelegate>? ProgressUpdateDelegateFactory);
