/*
 * Extension helpers that set state on Parameter objects. The SetExecutionResultState overloads
 * either map a success flag to Success or Fail, or apply a given state, to one parameter or to
 * each item of a sequence. MakeRelation gives several parameters the same relation key.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Libs.CEDevice.Helpers;

public static class ParametersEx
{
    /// <summary>
    /// Установить статус выполнения операции
    /// </summary>
    public static void SetExecutionResultState(this Parameter parameter, bool isSuccess)
    {
        var newState = isSuccess
            ? ParameterExecutionState.Success
            : ParameterExecutionState.Fail;

        parameter.ExecState = newState;
    }

    /// <summary>
    /// Установить статус выполнения операций
    /// </summary>
    public static void SetExecutionResultState(this IEnumerable<Parameter> parameters, bool isSuccess)
    {
        var newState = isSuccess
            ? ParameterExecutionState.Success
            : ParameterExecutionState.Fail;

        // A null sequence or a null item in it throws while the loop runs.
        foreach (var parameter in parameters)
        {
            parameter.ExecState = newState;
        }
    }

    /// <summary>
    /// Установить статус выполнения операций
    /// </summary>
    public static void SetExecutionResultState(this IEnumerable<Parameter> parameters, ParameterExecutionState state)
    {
        foreach (var parameter in parameters)
        {
            parameter.ExecState = state;
        }
    }

    public static void MakeRelation(string relation, params Parameter[] parameters)
    {
        // A null params array is ignored. A null element inside the array would still throw.
        if (parameters is null)
            return;
        foreach (var param in parameters)
        {
            param.RelationKey = relation;
        }
    }
}
