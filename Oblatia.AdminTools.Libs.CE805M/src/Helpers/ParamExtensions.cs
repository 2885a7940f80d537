/*
 * Sets the execution state on a batch of UI parameters after a device operation: on every item,
 * only on items marked Changed, or on access-password items, where the typed passwords are also
 * cleared.
 */
using System.Runtime.CompilerServices;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CE805M.Pages.Meters.AccessPasswordsPage;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers;

public static class ParamExtensions
{
    public static void SetExecState(this IEnumerable<Parameter> collection, ParameterExecutionState state)
    {
        foreach (Parameter param in collection)
        {
            param.ExecState = state;
        }
    }

    public static void SetExecStateForWriting(this IEnumerable<Parameter> collection, ParameterExecutionState state)
    {
        foreach (Parameter param in collection)
        {
            if (param.State == ParameterState.Changed)
            {
                param.ExecState = state;
                // A Fault result drops the Changed mark back to Normal; any other state leaves the
                // parameter Changed.
                if (state == ParameterExecutionState.Fault)
                    param.State = ParameterState.Normal;
            }
        }
    }

    public static void SetExecStateForWritingWithClearPasswords(this IEnumerable<Parameter> collection, ParameterExecutionState state)
    {
        // Cast throws InvalidCastException on reaching any element that is not an
        // AccessPasswordsParameter.
        foreach (AccessPasswordsParameter param in collection.Cast<AccessPasswordsParameter>())
        {
            if (param.State == ParameterState.Changed)
            {
                param.ExecState = state;
                param.Password = "";
                param.PasswordConfirm = "";
                // Unlike SetExecStateForWriting, the state returns to Normal for any result, after
                // both password fields are emptied.
                param.State = ParameterState.Normal;
            }
        }
    }
}
