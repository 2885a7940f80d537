/*
 * Reads and writes the set of enabled initiative output messages as one JSON state, showing one
 * checkbox per distinct value of InitiativeOutputCurrentState. Handle acts only when at least one
 * checkbox is in the Execute state, then calls Read or Write depending on the action type. Read
 * ticks each checkbox whose symbol appears in the stored InitiativeOutputMessagesDTO. Write
 * collects the ticked symbols into a new DTO and stores it under the same key. On an exception,
 * both paths mark the parameters as failed and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages
{
    public class MessagesParametersGroup : GroupEx
    {
        private readonly string _state;
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        public MessagesParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version)
        {
            // The same state key is used for reading, for writing and for the group's tag, so all
            // three refer to one stored value.
            _state = "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER";
            Tags = new ObservableCollection<Tag> { CommonMethods.GetTagObis(_state) };
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            Caption = localizer["AT_INITIATIVE_OUTPUT_MESSAGES"];
            Visible = true;
            CheckBoxShow = true;
            Editable = true;

            Parameters.Clear();
            // Distinct drops repeated values, so enum names that share a number produce only one
            // checkbox; the caption key is INITIATIVE_MESSAGE_ followed by the value's name.
            foreach (InitiativeOutputCurrentState at in Enum.GetValues<InitiativeOutputCurrentState>().Distinct())
            {
                OutputMessageParameter parameter = new(at) { Caption = localizer[$"INITIATIVE_MESSAGE_{at}"], GroupObj = this };
                Parameters.Add(parameter);
            }

            foreach (Parameter parameter in Parameters)
            {
                parameter.GroupObj = this;
            }
        }


        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // If no parameter has been set to Execute, neither the device nor the parameters are
            // touched.
            if (!Parameters.Where(w => w.State == ParameterState.Execute).Any())
            {
                return;
            }
            switch (context.DeviceActionType)
            {
                case DeviceActionType.ReadFromDevice:
                    {
                        await Read(context, cancellationToken);
                        break;
                    }
                case DeviceActionType.WriteToDevice:
                    {
                        await Write(context, cancellationToken);
                        break;
                    }
            }
        }
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                // A null state string is treated as a failed read for every parameter.
                string? fromString = await context.Session.ReadState(_state, cancellationToken);
                if (fromString is not null)
                {
                    InitiativeOutputMessagesDTO? at = JsonSerializer.Deserialize<InitiativeOutputMessagesDTO>(fromString);
                    if (at != null)
                    {
                        foreach (OutputMessageParameter controlOutputMessage in Parameters.OfType<OutputMessageParameter>())
                        {
                            if (controlOutputMessage != null)
                            {
                                InitiativeOutputCurrentState parameterName = controlOutputMessage.MessageSymbol;
                                // Each checkbox becomes true exactly when its symbol appears in
                                // the stored list; for example, a stored list [A, C] with
                                // checkboxes A, B, C gives true, false, true.
                                controlOutputMessage.Values[0].Value = at.Messages.ToList().Contains(parameterName);
                                controlOutputMessage.ExecState = ParameterExecutionState.Success;
                            }
                        }
                    }
                    else ParametersEx.SetExecutionResultState(Parameters, false);
                }
                else ParametersEx.SetExecutionResultState(Parameters, false);
            }
            catch
            {
                // Malformed JSON makes Deserialize throw and lands here, so all parameters are
                // marked failed before the exception continues upward.
                ParametersEx.SetExecutionResultState(Parameters, false);
                throw;
            }
        }

        private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                List<InitiativeOutputCurrentState> messages = [];
                foreach (OutputMessageParameter controlOutputMessage in Parameters.OfType<OutputMessageParameter>())
                {
                    if (controlOutputMessage != null)
                    {
                        InitiativeOutputCurrentState parameterName = controlOutputMessage.MessageSymbol;
                        object? val = controlOutputMessage.Values[0].Value;
                        // The value must be non-null, and its text must parse as a bool, such as
                        // "True" or "false".
                        if (val != null && bool.TryParse(val.ToString(), out bool check))
                        {
                            if (check)
                            {
                                messages.Add(parameterName);
                            }
                        }
                        else
                        {
                            // One unreadable checkbox stops the whole write: only that checkbox is
                            // marked Failed and nothing is sent. For example, with A ticked, B
                            // cleared and C null, no state is written.
                            controlOutputMessage.ExecState = ParameterExecutionState.Failed;
                            return;
                        }
                    }
                }

                // Only ticked symbols are serialized, so a group with every box cleared writes an
                // empty message list; the single boolean result is applied to every parameter.
                bool result = await context.Session.WriteState(_state, JsonSerializer.Serialize(new InitiativeOutputMessagesDTO(messages.ToArray())), cancellationToken);
                ParametersEx.SetExecutionResultState(Parameters, result);
            }
            catch
            {
                ParametersEx.SetExecutionResultState(Parameters, false);
                throw;
            }
        }
    }

    public class OutputMessageParameter : CommonParameter
    {
        /// <summary>
        /// Links the checkbox to the enum value it represents: Read compares it against the stored
        /// list, and Write adds it when the box is ticked.
        /// </summary>
        public readonly InitiativeOutputCurrentState MessageSymbol;
        public OutputMessageParameter(InitiativeOutputCurrentState messageSymbol)
        {
            MessageSymbol = messageSymbol;

            Visible = true;
            State = ParameterState.Inactive;
            ParameterAccessLevel = ParameterAccessLevel.NoAccess | ParameterAccessLevel.Read | ParameterAccessLevel.Write;
            Editable = true;
            RelationKey = @"AT_PUSH_MESSAGES";
            Symbol = $"AT_PUSH_MESS_{messageSymbol}";
            // Read and Write use only Values[0], so this single checkbox value carries the
            // parameter's state.
            Values = new ObservableCollection<ParameterValue> {
                new ParameterValue {
                    Editable = true,
                    Editor = Editor.CreateCheckbox (),
                    Value = null
                }
            };
        }
    }
}
