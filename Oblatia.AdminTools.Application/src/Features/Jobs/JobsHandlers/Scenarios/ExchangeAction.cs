/*
 * Wraps one device exchange as a scenario step. ExecuteAsync sends the single Parameter with the
 * chosen DeviceActionType to the context's device and turns a non-success code into an error
 * result. On success it records the Parameter in the shared context under this action's Id.
 * GetChildren exposes the optional OnErrorAction alongside the base children for tree walks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios.Abstractions;
using Oblatia.AdminTools.DataModel;

using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	public class ExchangeAction : ActionBase<ExchangeAction>, IContinueOnErrorHandler
	{
		public ExchangeAction(Guid id, Parameter parameter, DeviceActionType typeExchange) : base(id)
		{
			Parameter = parameter;
			Type = typeExchange;
		}

		/// <summary>
		/// Gives the action a fresh random Id, and Clone goes through this constructor, so a copy
		/// never shares its original's Id.
		/// </summary>
		public ExchangeAction(Parameter parameter, DeviceActionType type) : this(Guid.NewGuid(), parameter, type)
		{
		}

		public Parameter Parameter { get; init; }
		public DeviceActionType Type { get; init; }
		/// <summary> action will execute even if error </summary>
		public bool ContinueOnError { get; set; }
		public ActionBase? OnErrorAction { get; set; }

		public override async Task<ActionResult> ExecuteAsync(ScenarioContext context,
			CancellationToken cancellationToken = default)
		{
			ArgumentNullException.ThrowIfNull(context, nameof(context));
			cancellationToken.ThrowIfCancellationRequested();

			context.Logger?.LogInformation("Выполнение действия обмена типа '{Type}' с параметром '{Caption}' начато",
				Type, Parameter.Caption);

			// The device call takes a list, so the single Parameter is wrapped in a one-element
			// list.
			ActionResult result = await context.Device
				.ExchangeExecute(Type, new List<Parameter> { Parameter }, cancellationToken)
				.ConfigureAwait(false);

			if (result.ErrorCode != ResultCode.Succsses)
			{
				string message = $"Ошибка действия обмена: '{Type}' с параметром '{Parameter.Caption}' code: '{result.ErrorCode}'";

				context.Logger?.LogWarning(message);
				return ActionResult.FromError(message);
			}

			// TryAddResult keeps the first value stored for an Id, so a repeated successful run of
			// the same instance leaves the earlier entry in place.
			context.TryAddResult(Id, Parameter);
			context.Logger?.LogInformation("Выполнено действия обмена '{Type}' с параметром '{Caption}' успешно",
				Type, Parameter.Caption);

			return ActionResult.None;
		}

		public override ExchangeAction Clone()
		{
			// Parameter is copied through CreateCopy, but OnErrorAction is the same instance, so
			// the original and the clone share their error handler.
			return new ExchangeAction(Parameter.CreateCopy(), Type)
			{
				ContinueOnError = ContinueOnError,
				OnErrorAction = OnErrorAction
			};
		}

		public override IEnumerable<ActionBase> GetChildren()
		{
			foreach (ActionBase action in base.GetChildren())
				yield return action;

			// Base children come first and the error handler last, so a walker visits it after the
			// regular chain.
			if (OnErrorAction != null)
				yield return OnErrorAction;
		}
	}
}
