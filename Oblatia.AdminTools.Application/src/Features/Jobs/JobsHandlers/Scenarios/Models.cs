namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

/// <summary>
/// Место в схеме, куда можно вставить действие или другой сценарий.
/// </summary>
public record ActionSlot(string Name, string? Description = null);

/// <summary>
/// Описание параметра сценария (заголовок, тип, обязательность и т.п.).
/// </summary>
public record ParameterDefinition(
    string Name,
    string Caption,
    Type Type,
    object? DefaultValue = null,
    bool IsRequired = false);
