/*
 * Shows the members of an enum as a list of checkboxes, one parameter per member, and exchanges
 * the whole selection with the device session as one JSON array stored under a single state
 * symbol. Handle does nothing unless some item is checked, and then reads or writes depending on
 * the action type. Reading sets each item true when its member appears in the stored array, and
 * writing collects the items whose value is true and stores them. Errors from the session or the
 * JSON step mark every parameter as failed and are rethrown, except cancellation during a read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common.ListCheckBoxCommon
{
    public class ListCheckBoxParametersGroup<T> : GroupEx
        where T : struct, Enum
    {
        private readonly string _state;
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        public ListCheckBoxParametersGroup(Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            string hesSymbol,
            string listSymbol,
            string prefixForItemLocale,
            string columnCaption,
            string groupCaption,
            string[] supportedParaneters = null)
        {
            // This one symbol serves as the state key for ReadState and WriteState and also as the
            // source of the group's tag.
            _state = hesSymbol;
            Tags = [
                CommonMethods.GetTagObis(_state)
            ];
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            ParValueCaptions = [
                columnCaption
            ];
            Caption = groupCaption;
            Visible = true;
            CheckBoxShow = true;
            Editable = true;

            // Cleared first so that the list holds only the items built below.
            Parameters.Clear();

            var index = 1;
            IEnumerable<T> bitValues;
            // Names are matched against each member's ToString. Entries that name no member are
            // ignored, the order follows the enum rather than the array, and an empty array yields
            // no items.
            if (supportedParaneters is not null)
            {
                bitValues = Enum.GetValues<T>()
                    .Where(w => supportedParaneters.Contains(w.ToString()));
            }
            else
            {
                bitValues = Enum.GetValues<T>();
            }

            foreach (var symbol in bitValues)
            {
                // index != 1 makes the first item's checkbox read-only while every later item
                // stays editable. The caption comes from the localizer key prefix_member, so
                // prefix X and member Foo give X_Foo.
                var parameter = new ListItemParameter<T>(symbol, listSymbol, symbol.ToString(),
                        localizer[$"{prefixForItemLocale}_{symbol}"],
                        index != 1
                    )
                {
                    GroupObj = this
                };
                Parameters.Add(parameter);
                index++;
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The checked state only gates the exchange, because Read and Write below act on every
            // item, checked or not.
            var checkedParameters = Parameters.Where(w => w.State == ParameterState.Checked);
            
            if (!checkedParameters.Any())
            {
                return;
            }

            // Action types other than Read and Write do nothing.
            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    await Read(context, cancellationToken);
                    break;
                case DeviceActionType.Write:
                    await Write(context, cancellationToken);
                    break;
            }
        }

        /// <summary>
        /// Public, so it can be called outside Handle, and it does not check whether any item is
        /// checked.
        /// </summary>
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                var state = await context.Session.ReadState(_state, cancellationToken);

                // With default JsonSerializer options enum members are numbers, so a state of
                // "[0,2]" selects the members whose values are 0 and 2. A JSON null yields null
                // and leaves every item unchanged.
                var selectedValues = JsonSerializer.Deserialize<T[]>(state);

                if (selectedValues is not null)
                {
                    foreach (var parameter in Parameters.OfType<ListItemParameter<T>>())
                    {
                        if (parameter is not null)
                        {
                            var meta = parameter.ItemSymbol;
                            // Items absent from the array become false, so a read replaces the
                            // whole previous selection.
                            parameter.Values[0].Value = selectedValues.Any(f => EqualityComparer<T>.Default.Equals(meta, f));
                            parameter.ExecState = ParameterExecutionState.ReadSuccessfully;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown without touching execution states.
                throw;
            }
            catch (Exception ex)
            {
                // Any other error, including unparsable JSON, marks every parameter as failed
                // before rethrowing.
                ParametersEx.SetExecutionResultState(Parameters, false);
                throw;
            }
        }
        
        private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                // Example: items A, B and C holding true, false and true produce [A, C], which is
                // serialized as their numeric values under default options.
                List<T> selectedValues = new List<T>();
                foreach (var parameter in Parameters.OfType<ListItemParameter<T>>())
                {
                    if (parameter is not null)
                    {
                        T itemSymbol = parameter.ItemSymbol;
                        object parameterValue = parameter.Values[0].Value;

                        // The value's text must parse as a boolean, as true does through "True". A
                        // null or other value flags only that item and returns without writing
                        // anything, leaving the states of earlier items as they were.
                        if (parameterValue == null || !bool.TryParse(parameterValue.ToString(), out bool isChecked))
                        {
                            parameter.ExecState = ParameterExecutionState.ParameterValueError;
                            return;
                        }

                        if (isChecked)
                        {
                            selectedValues.Add(itemSymbol);
                        }
                    }
                }
                // The whole list replaces the stored state in one call, and an empty list is still
                // written when every item is false.
                var seccess = await context.Session.WriteState(_state, JsonSerializer.Serialize<List<T>>(selectedValues), cancellationToken);

                // The session's success flag is applied to every parameter at once.
                ParametersEx.SetExecutionResultState(Parameters, seccess);
            }
            catch (Exception ex)
            {
                // Unlike in Read, this catch also takes cancellation, so a cancelled write marks
                // the parameters failed too.
                ParametersEx.SetExecutionResultState(Parameters, false);
                throw;
            }
        }
    }
}
