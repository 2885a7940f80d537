/*
 * Handles one parameter, the indicator device password. On Read it loads the password from the
 * device and on Write it stores it. The parameter's caption is set here from the localizer. Handle
 * does nothing when the parameter is not Active, and marks it failed when no state key resolves.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    public class PasswordIndicatorParametersGroup : GroupEx
    {
        private readonly IndicatorDevicePasswordParameter _indicatorDevicePasswordParameter;

        public PasswordIndicatorParametersGroup(Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            IndicatorDevicePasswordParameter indicatorDevicePasswordParameter)
        {
            Caption = localizer["AT_PASSWORDS_PAGE_GROUP_INDICATOR_PASSWORDS"];

            ShowTable = true;
            Visible = true;
            Editable = true;

            // This overwrites any caption the parameter had before with the localized indicator
            // caption.
            indicatorDevicePasswordParameter.Caption = localizer["AT_INDICATOR_DEVICE_PASSWORD_CAPTION"];

            Parameters = new ObservableCollection<Parameter>
            {
                indicatorDevicePasswordParameter
            };

            _indicatorDevicePasswordParameter = indicatorDevicePasswordParameter;

            foreach (var para in Parameters)
            {
                para.GroupObj = this;
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var para = _indicatorDevicePasswordParameter;

            if (para.State != ParameterState.Active)
                return;

            var meta = CommonMethods.GetParameterKey(para);

            if (meta == null)
            {
                para.SetExecutionResultState(false);
                return;
            }

            try
            {
                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:
                        var state = await context.Session.ReadState(meta, cancellationToken);
                        // Shorter values are padded on the left with zeros to six characters, so
                        // "123" is shown as "000123". Longer strings stay unchanged. A null state
                        // stays null but is still reported as success.
                        para.Values[0].Value = state?.PadLeft(6, '0');
                        para.SetExecutionResultState(true);
                        break;
                    case DeviceActionType.Write:
                        var value = para.Values[0].Value as string;
                        cancellationToken.ThrowIfCancellationRequested();
                        // Only a blank check is done here, with no length check. A blank value
                        // fails without a device write.
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            var isSuccess = await context.Session.WriteState(meta, value, cancellationToken);
                            para.SetExecutionResultState(isSuccess);
                        }
                        else
                        {
                            para.SetExecutionResultState(false);
                        }
                        break;
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (System.Exception)
            {
                para.SetExecutionResultState(false);
                throw;
            }
        }
    }
}
