/*
 * Builds a read-only status group that shows one row per SIM slot, each with four label cells: SIM
 * status, operator, balance and customer id. The constructor builds the rows from the SimSlot enum
 * and the shared field table. Exchange then calls the session method "ReadBalanceResponse" through
 * ExecuteAsync. ExecuteAsync sets every row's ExecState to success or failure. Exchange writes
 * each returned item into the row whose symbol matches its slot.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.BalanceResponse;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using REG_CSD_SIMNUM_CFG = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.StatusGsmGprsInterface
{
    public class SimCardStatusGroup : GroupWrapperBase
    {
        /// <summary>
        /// This field table sets the column captions and the order of each row's values. Each
        /// entry's Symbol is also the suffix that Exchange uses to find a cell, so changing an
        /// entry here changes that lookup too.
        /// </summary>
        private static readonly (string Symbol, Editor Editor)[] _fields =
        [
            ("SimStatus",  Editor.CreateLabel()),
            ("Operator",   Editor.CreateLabel()),
            ("Balance",    Editor.CreateLabel()),
            ("CustomerId", Editor.CreateLabel()),
        ];

        public SimCardStatusGroup(Runtime runtime)
        {
            _runtime = runtime;

            // Creates one parameter per SimSlot enum value, in enum order, whether or not the
            // device reports that slot.
            ObservableCollection<Parameter> parameters = new(
                Enum.GetValues<REG_CSD_SIMNUM_CFG.SimSlot>()
                    .Select(CreateParameter));

            // Captions come from the same table as the cells, so caption i always sits over value
            // i of every row.
            List<string> parValueCaptions = _fields.Select(fields => Main.GetString(fields.Symbol)).ToList();

            group = new Group()
            {
                Caption = Main.GetString("SimCardStatusGroup"),
                Symbol = "GsmGprsInterfaceStatusPage_SimCardStatusGroup",
                ParValueCaptions = parValueCaptions,
                Parameters = parameters,
                Editable = false,
                CheckBoxShow = false
            };
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
        {
            var result = await ExecuteAsync<List<BalanceResponse>>(context, ct, "ReadBalanceResponse");
            foreach (var item in result)
            {
                // This uses the same symbol scheme as CreateParameter. A slot named X maps to row
                // "StatusX" and its balance cell "StatusXBalance", so both methods must build
                // symbols the same way.
                Parameter par = group.Parameters.FirstOrDefault(p => p.Symbol == $"Status{item.SimCardSlot}");
                ParameterValue simStatus = par.Values.FirstOrDefault(x => x.Symbol == par.Symbol + "SimStatus");
                ParameterValue @operator = par.Values.FirstOrDefault(x => x.Symbol == par.Symbol + "Operator");
                ParameterValue balance = par.Values.FirstOrDefault(x => x.Symbol == par.Symbol + "Balance");
                ParameterValue customerId = par.Values.FirstOrDefault(x => x.Symbol == par.Symbol + "CustomerId");

                // Only SimStatus is localized, with its enum name used as the resource key. The
                // other fields are shown as the device returned them.
                simStatus.Value = Main.GetString(item.SimStatus.ToString());
                @operator.Value = item.Operator;
                balance.Value = item.Balance;
                customerId.Value = item.CustomerId;
            }
        }

        private Parameter CreateParameter(REG_CSD_SIMNUM_CFG.SimSlot simSlot)
        {
            string baseSymbol = $"Status{simSlot}";
            ObservableCollection<ParameterValue> values =
            [
                .. _fields.Select(fields => CreateParValue($"{baseSymbol}{fields.Symbol}", fields.Editor))
            ];

            return new Parameter
            {
                Caption = Main.GetString(simSlot.ToString()),
                Symbol = baseSymbol,
                ParameterAccessLevel = ParameterAccessLevel.Read,
                Visible = true,
                Values = values
            };
        }

        private ParameterValue CreateParValue(string symbol, Editor editor)
        {
            // The cast picks the constructor that takes a validation list and passes none, because
            // these cells are read-only labels.
            return new((List<ParameterValue.ValidationDelegate>)null)
            {
                Symbol = symbol,
                Visible = true,
                Editor = editor
            };
        }

        private async Task<T> ExecuteAsync<T>(PageExchangeContext context, CancellationToken ct, string method)
        {
            try
            {
                // The method name is resolved by the session, and the awaited task's result is
                // returned as T.
                T result = await context.Session.Invoke<Task<T>>(method, ct);

                // On success, every row is marked, including slots that are absent from the
                // response.
                foreach (var par in group.Parameters)
                {
                    par.ExecState = ParameterExecutionState.Success;
                }

                return result;
            }
            catch (TimeoutException)
            {
                // A timeout is rethrown with a message that depends on the channel. Connected
                // gives "device not responding", while any other state, or a null channel, gives
                // "connection not established". This branch leaves ExecState as it was.
                throw new TimeoutException(context.Session.Channel?.ConnectionState == ConnectionStates.Connected
                    ? Main.GetString("Error_DeviceNotResponding")
                    : Main.GetString("Error_ConnectionNotEstablished"));
            }
            catch (Exception exception)
            {
                //Присвоение атрибута провала выполнения запрошенным параметрам
                foreach (var par in group.Parameters)
                {
                    par.ExecState = ParameterExecutionState.Fail;
                }

                // Rethrows the inner exception when there is one, so callers see the underlying
                // error rather than its wrapper.
                throw exception.InnerException ?? exception;
            }
        }
    }
}
