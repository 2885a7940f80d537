/*
 * Groups two password parameters and writes them to the device session when the page action is
 * Write. Only parameters in the Checked state are handled. Each must resolve to a key and hold a
 * string of the exact required length: 8 characters for the reader password and 16 for the
 * configurator password. A parameter that fails these checks is marked failed without any write.
 * An exception marks the current parameter failed and then stops the whole loop.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords;

public class PasswordsParametersGroup : GroupEx
{
    /// <summary>
    /// These are exact required lengths, not maximums.
    /// </summary>
    private const int PasswordReaderLenght = 8;
    private const int PasswordConfiguratorLenght = 16;
    
    private readonly PasswordParameter _passwordReaderParameter;
    private readonly ConfiguratorPasswordParameter _passwordConfiguratorParameter;

    public PasswordsParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
        PasswordParameter passwordReaderParameter, ConfiguratorPasswordParameter passwordConfiguratorParameter)
    {
        Caption = localizer["AT_PASSWORDS_PAGE_GROUP_PASSWORDS"];
        ShowTable = true;
        Visible = true;
        Editable = true;
        Parameters = new ObservableCollection<Parameter>()
        {
            passwordReaderParameter,
            passwordConfiguratorParameter,
        };

        _passwordReaderParameter = passwordReaderParameter;
        _passwordConfiguratorParameter = passwordConfiguratorParameter;
        // Each parameter gets a back-reference to this group after the collection is built.
        foreach (var p in Parameters)
        {
            p.GroupObj = this;
        }
    }

    public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Only Actions.Write has a case, so a read or any other action leaves the parameters
        // untouched.
        switch (context.Action)
        {
            case Actions.Write:
            {
                foreach (var para in Parameters)
                {
                    if (para.State != ParStates.Checked)
                        continue;
                    try
                    {
                        // A missing key means there is nowhere to write, so the parameter is
                        // marked failed and the loop moves to the next one.
                        var key = CommonMethods.GetParameterKey(para);
                        if (key == null)
                        {
                            para.SetExecutionResultState(false);
                            continue;
                        }

                        // If the value is not a string, the cast gives null, which the whitespace
                        // check below then rejects.
                        string pwd = para.Values[0].Value as string;
                        // For example, a 7-character reader password fails because 7 is not 8,
                        // while a 16-character configurator password passes on to the write.
                        if (string.IsNullOrWhiteSpace(pwd) ||
                            (para is PasswordParameter && pwd.Length != PasswordReaderLenght) ||
                            (para is ConfiguratorPasswordParameter && pwd.Length != PasswordConfiguratorLenght))
                        {
                            para.SetExecutionResultState(false);
                            continue;
                        }

                        // Cancellation is checked before each write, so parameters that are
                        // already written keep their results.
                        cancellationToken.ThrowIfCancellationRequested();
                        bool res = await context.Session.WriteState(key, pwd, cancellationToken);
                        para.SetExecutionResultState(res);
                    }
                    catch
                    {
                        // The failed state is set before rethrowing so the parameter that was
                        // running shows the error. Checked parameters after it are never written.
                        para.SetExecutionResultState(false);
                        throw;
                    }
                }
            }
                break;
        }
    }
}
