/*
 * Writes the reader and configurator passwords to the device. Reading is never done, so these
 * passwords are write-only from this page. Before each write, it checks the value's length against
 * the same 8 and 16 that the parameter patterns require.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    public class PasswordsDeviceParametersGroup : GroupEx
    {
        /// <summary>
        /// These lengths must stay in step with the {8,8} and {16,16} patterns in PasswordParameter
        /// and ConfiguratorPasswordParameter.
        /// </summary>
        private const int PasswordReaderLenght = 8;
        private const int PasswordConfiguratorLenght = 16;

        private readonly PasswordParameter _passwordReaderParameter;
        private readonly ConfiguratorPasswordParameter _passwordConfiguratorParameter ;

        public PasswordsDeviceParametersGroup(Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            PasswordParameter passwordReaderParameter,
            ConfiguratorPasswordParameter passwordConfiguratorParameter)
        {
            Caption = localizer["AT_PASSWORDS_PAGE_GROUP_PASSWORDS"];

            ShowTable = true;
            Visible = true;
            Editable = true;

            Parameters = new ObservableCollection<Parameter>
            {
                passwordReaderParameter,
                passwordConfiguratorParameter
            };

            _passwordReaderParameter = passwordReaderParameter;
            _passwordConfiguratorParameter = passwordConfiguratorParameter;

            foreach (var para in Parameters)
            {
                para.GroupObj = this;
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (context.DeviceActionType != DeviceActionType.Write)
                return;

            foreach (var para in Parameters)
            {
                if (para.State != ParameterState.Active)
                    continue;

                try
                {
                    var meta = CommonMethods.GetParameterKey(para);
                    // Every early return below ends the whole Handle, not just this parameter. For
                    // example, a blank reader password also leaves the configurator password
                    // unwritten in this pass.
                    if (meta == null)
                    {
                        para.SetExecutionResultState(false);
                        return;
                    }

                    var value = para.Values[0].Value as string;
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        para.SetExecutionResultState(false);
                        return;
                    }

                    // Length is checked by parameter type. An 8-character value passes for the
                    // reader password but fails for the configurator password, which needs 16.
                    if ((para is PasswordParameter && value.Length != PasswordReaderLenght) ||
                        (para is ConfiguratorPasswordParameter && value.Length != PasswordConfiguratorLenght))
                    {
                        para.SetExecutionResultState(false);
                        return;
                    }

                    cancellationToken.ThrowIfCancellationRequested();
                    var isSuccess = await context.Session.WriteState(meta, value, cancellationToken);
                    para.SetExecutionResultState(isSuccess);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    para.SetExecutionResultState(false);
                    throw;
                }
            }
        }
    }
}
