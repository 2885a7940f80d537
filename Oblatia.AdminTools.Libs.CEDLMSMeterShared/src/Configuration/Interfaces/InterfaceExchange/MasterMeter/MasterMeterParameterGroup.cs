/*
 * Wraps the single master meter parameter in a table group with three column captions and performs
 * its read or write against the session. Only Read and Write actions reach Action, which exchanges
 * nothing unless the parameter is selected and yields a state key. A read passes the raw state
 * text to SetValue, which records success or failure. A write sends GetValue's JSON and records
 * whether the session accepted it. Cancellation is rethrown untouched, while any other exception
 * marks the parameter failed before rethrowing.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.MasterMeter
{
    public class MasterMeterParameterGroup : GroupEx
    {
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;
        private MasterMeterParameter _masterMeterParameter;

        public MasterMeterParameterGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, MasterMeterParameter masterMeterParameter)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            #region Заголовок таблицы

            Tags = new ObservableCollection<Tag>
            {
                CommonMethods.GetTagObis("ST_MASTER_METER"),
            };
            Caption = localizer["AT_MASTER_METER_CAPTION"];
            // The three captions line up with the parameter's mode, master port and slave port
            // values.
            ParValueCaptions = [localizer["MASTER_METER_Mode"],localizer["MASTER_METER_MasterPort"], localizer["MASTER_METER_SlavePort"]];
            ShowTable = true;
            Visible = true;
            Editable = true;

            #endregion Заголовок таблицы

            Parameters = new ObservableCollection<Parameter>
            {
                 masterMeterParameter,
            };

            _masterMeterParameter = masterMeterParameter;
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Any other action type returns without touching the session or the parameter state.
            if (context.DeviceActionType != DeviceActionType.Write && context.DeviceActionType != DeviceActionType.Read)
            {
                return;
            }

            await Action(context, cancellationToken);
        }

        public async Task Action(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                // The cast yields null only when the field holds null, since MasterMeterParameter
                // derives from CommonReadWriteParameter.
                var para = _masterMeterParameter as CommonReadWriteParameter;
                if (para == null)
                {
                    return;
                }

                if (para.State != ParameterState.Selected)
                {
                    return;
                }

                // A null key stops the exchange silently and leaves the parameter state as it was.
                var stateKey = para.GetStateKey();
                if (stateKey == null)
                {
                    return;
                }

                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:
                        var readRes = await context.Session.ReadState(stateKey, cancellationToken);
                        para.SetValue(readRes);
                        break;

                    case DeviceActionType.Write:
                        var str = para.GetValue();
                        // A null from GetValue has already set the failed state, so nothing is
                        // written.
                        if (str != null)
                        {
                            var isWrite = await context.Session.WriteState(stateKey, str, cancellationToken);
                            para.SetState(isWrite);
                        }
                        break;

                    default:
                        break;
                }

            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown before the general handler, so the parameter is not
                // marked failed.
                throw;
            }
            catch (Exception)
            {
                _masterMeterParameter.SetState(false);
                throw;
            }
        }
    }
}
