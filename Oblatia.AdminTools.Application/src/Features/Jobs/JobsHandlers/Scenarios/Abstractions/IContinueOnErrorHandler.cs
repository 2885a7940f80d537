namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios.Abstractions;

/// <summary>
/// An action that decides what follows its own error: an action run on the error, and whether
/// the scenario goes on.
/// </summary>
public interface IContinueOnErrorHandler
{
    bool ContinueOnError { get; set; }
    ActionBase? OnErrorAction { get; set; }
}
