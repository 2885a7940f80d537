using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

/// <summary>
/// Identifies the script host and reaches the script as the fourth argument of ExecuteAsync,
/// between the action instances and the cancellation token. As a record, it compares by value, so
/// two instances with the same Id are equal and can share a dictionary key.
/// </summary>
public record ScriptHostInfo(Guid Id);

/// <summary>
/// Описание исполняемого скрипта.
/// </summary>
/// <param name="Name">Имя скрипта.</param>
/// <param name="Parameters">Описание входных параметров скрипта.</param>
/// <param name="ActionSlot">Описание слотов действий скрипта.</param>
/// <param name="ExecuteAsync">Функция, выполняющая скрипт.
/// Параметры справа налево:
/// <list type="bullet">
/// <item><term>CancellationToken</term><description>Управляет отменой выполнения скрипта.</description></item>
/// <item><term>ScriptHostInfo</term><description>Информация о хосте скрипта.</description></item>
/// <item><term>IReadOnlyDictionary&lt;string, ActionBase></term><description>Экземпляры действий, переданные в скрипт.</description></item>
/// <item><term>IReadOnlyDictionary&lt;string, object></term><description>Коллекция параметров скрипта.</description></item>
/// <item><term>ScenarioContext</term><description>Контекст выполнения сценария.</description></item>
/// </list>
/// </param>
public record ScriptDescriptor(
	string Name,
	IReadOnlyDictionary<string, ParameterDefinition> Parameters,
	IReadOnlyDictionary<string, ActionSlot> ActionSlot,
	Func<ScenarioContext, IReadOnlyDictionary<string, object>, IReadOnlyDictionary<string, ActionBase>, ScriptHostInfo, CancellationToken, Task<ActionResult>> ExecuteAsync);
