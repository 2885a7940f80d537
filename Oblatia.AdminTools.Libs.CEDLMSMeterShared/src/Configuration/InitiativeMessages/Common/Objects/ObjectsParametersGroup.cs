/*
 * Builds and drives the group that holds a push channel's object list as one checkbox per
 * InitiativeMessageObjects value, all backed by a single device state whose key is kept in _state.
 * The constructor creates the checkboxes. Handle dispatches to Read or Write by the context's
 * action type, but only when at least one child parameter is in the Checked state. Read parses the
 * state into the enum and sets each checkbox from its bit, while Write ORs the checked bits
 * together and sends the mask as an unsigned decimal string. On any non-cancellation exception,
 * both mark all parameters failed and rethrow.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Objects;

/// <summary>
/// Группа параметров: "Перечень объектов и сервисов для выполнения".
/// </summary>
public class ObjectsParametersGroup : GroupEx
{
  #region Fields

  /// <summary>
  /// State key derived from the push number: for example, pushNumber "1" gives
  /// "ST_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST". Read and Write both use it.
  /// </summary>
  private readonly string _state;
  private readonly Runtime _runtime;
  private readonly DeviceVersion _version;
  private readonly ICEStringLocalizer _localizer;

  #endregion

  public ObjectsParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
    string pushNumber)
  {
    _state = $"ST_{pushNumber}_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
    Tags = new ObservableCollection<Tag>
    {
      CommonMethods.GetTagObis(_state)
    };
    _runtime = runtime;
    _version = version;
    _localizer = localizer;
    Caption = localizer["AT_PUSH_OUTPUT_MESSAGES_CAPTION"];
    Visible = true;
    CheckBoxShow = true;
    Editable = true;
    // Cleared first so the group contains only the checkboxes added below.
    Parameters.Clear();

    // Distinct drops enum members that share an underlying value, so each distinct value gets one
    // checkbox.
    foreach (var initiativeMessageObjects in Enum.GetValues<InitiativeMessageObjects>().Distinct())
    {
      // The per-object tag prefix is the push number only for ObjectSecondJ and ObjectFourthJ, and
      // the literal "PUSH" otherwise. With pushNumber "1", ObjectSecondJ gives
      // "1_OBJECTS_ObjectSecondJ", while every other member gives "PUSH_OBJECTS_<member>".
      // GroupObj links each child back to this group.
      Parameters.Add(new ObjectsParameter(initiativeMessageObjects, pushNumber,
        $"{(initiativeMessageObjects == InitiativeMessageObjects.ObjectSecondJ || initiativeMessageObjects == InitiativeMessageObjects.ObjectFourthJ ? pushNumber : "PUSH")}_OBJECTS_{initiativeMessageObjects}")
      {
        Caption = localizer[$"PUSH_OBJECTS_{initiativeMessageObjects}"],
        GroupObj = this,
      });
    }
  }

  #region Overrides of EntityItem

  /// <summary>
  /// Override this method to handle synchronously.
  /// </summary>
  /// <param name="context">Контекст выполнения.</param>
  /// <param name="cancellationToken">The cancellation token.</param>
  /// <returns>Задача выполнения.</returns>
  public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
  {
    // Nothing is exchanged unless at least one child parameter is Checked; action types other than
    // Read and Write are also ignored.
    if (!Parameters.Where(w => w.State == ParameterState.Checked).Any())
      return;

    switch (context.DeviceActionType)
    {
      case DeviceActionType.Read:
      {
        await Read(context, cancellationToken);
        break;
      }
      case DeviceActionType.Write:
      {
        await Write(context, cancellationToken);
        break;
      }
    }
  }

  #endregion

  #region Read-Write

  /// <summary>
  /// Чтение.
  /// </summary>
  /// <param name="context">Текущий контекст выполнения.</param>
  /// <param name="cancellationToken">The cancellation token.</param>
  /// <returns>Задача выполнения.</returns>
  public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
  {
    try
    {
      // The whole object list comes back as one state string.
      var readState = await context.Session.ReadState(_state, cancellationToken);
      // Enum.TryParse accepts both member names and a decimal number such as "5", so a numeric
      // mask read from the device parses here. If the state is null or unparsable, the method
      // returns without changing any parameter.
      if (readState != null && Enum.TryParse(readState, out InitiativeMessageObjects objs))
      {
        foreach (var objectsParameter in Parameters.OfType<ObjectsParameter>())
        {
          if (objectsParameter is null)
            continue;

          var obj = objectsParameter.ObjectSymbol;

          // Each checkbox becomes true when its object's bit is set in the mask; for example, a
          // mask of 5 turns on the members with values 1 and 4 and turns off all others.
          objectsParameter.Values[0].Value = objs.HasFlag(obj);
          objectsParameter.ExecState = ParameterExecutionState.Successful;
        }

        return;
      }
    }
    catch (OperationCanceledException)
    {
      // Отмена задачи.
      throw;
    }
    catch
    {
      // Обработка ошибок.
      ParametersEx.SetExecutionResultState(Parameters, false);
      // All parameters are marked failed before the exception goes on to the caller; cancellation
      // skips this step and leaves their states as they were.
      throw;
    }
  }

  /// <summary>
  /// Запись.
  /// </summary>
  /// <param name="context">Текущий контекст выполнения.</param>
  /// <param name="cancellationToken">The cancellation token.</param>
  /// <returns>Задача выполнения.</returns>
  private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
  {
    try
    {
      // Starts from an empty mask, so unchecked objects contribute no bits.
      var objs = (InitiativeMessageObjects)0;
      foreach (var objectsParameter in Parameters.OfType<ObjectsParameter>())
      {
        if (objectsParameter is null)
          continue;

        var obj = objectsParameter.ObjectSymbol;
        var val = objectsParameter.Values[0].Value;
        // A value that is null or not a bool string stops the whole write: only that checkbox is
        // marked Failure and nothing is sent. This happens for any checkbox that was never read or
        // edited.
        if (val != null && bool.TryParse(val.ToString(), out var state))
        {
          if (state)
            objs |= obj;
        }
        else
        {
          objectsParameter.ExecState = ParameterExecutionState.Failure;
          return;
        }
      }

      // The mask is written in its unsigned decimal form, so checked bits 1 and 4 give "5"; the
      // returned flag sets the result of every parameter.
      var isWrite = await context.Session.WriteState(_state, ((uint)objs).ToString(), cancellationToken);
      ParametersEx.SetExecutionResultState(Parameters, isWrite);
    }
    catch (OperationCanceledException)
    {
      // Отмена задачи.
      throw;
    }
    catch
    {
      // Обработка ошибок.
      ParametersEx.SetExecutionResultState(Parameters, false);
      throw;
    }
  }

  #endregion
}
