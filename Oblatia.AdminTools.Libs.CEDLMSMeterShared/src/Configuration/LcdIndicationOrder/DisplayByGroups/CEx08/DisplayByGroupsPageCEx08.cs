/*
 * Builds a configuration page with two groups that set how indication items are shown in groups on
 * the LCD: one for automatic mode, built on a generic checkbox list group, and one for button
 * mode, where each item carries three values. Exchange passes the context to each group in turn
 * through HandleAction. The button-mode group reads or writes a single device state, named by the
 * HES symbol it is given, as a JSON DTO keyed by item. Read spreads the dictionary over the items'
 * three values. Write gathers every item into one dictionary and sends it in one call, so one
 * invalid item stops the whole write.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common.ListCheckBoxCommon;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByGroups.CEx08.InButtonMode;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Linq;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByGroups.CEx08
{
    [AtLibraryKey("AT_INDICATION_DIPLAY_BY_GROUPS_PAGE_CEx08")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INDICATION_ORDER/AT_LIB_NODE_DISPLAY_BY_GROUPS",
            TreeNodesType.Tables)]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    public class DisplayByGroupsPageCEx08 : Page
    {
        private readonly Runtime _runtime;
        public DisplayByGroupsPageCEx08(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer)
        {
            _runtime = runtime;

            Editable = true;

            // Only enum values whose names appear in IndicationInGroupInAutoModeParameters are
            // offered; the names are passed as strings and matched by name.
            ListCheckBoxParametersGroup<IndicationInGroupsCEx08> groupInAutoMode = 
                new (runtime, localizer, version,
                "ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08",
                "INDICATION_IN_GROUP_AUTO", "INDICATION_IN_GROUP",
              localizer["INDICATION_CAPTION_LcdDisplay"],
              localizer["AT_LIB_NODE_DISPLAY_BY_GROUPS_IN_AUTO_MODE"],
              IndicationInGroupsCEx08Settings.IndicationInGroupInAutoModeParameters.Select(s => s.ToString()).ToArray());
            // The button-mode group is built the same way from its own list of supported names,
            // but it takes a single caption.
            DisplayByGroupsInButtonModeParametersGroup<IndicationInGroupsCEx08> groupInButtonMode =
              new (runtime, localizer, version,
              "ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08",
              "INDICATION_IN_GROUP_BUTTON", "INDICATION_IN_GROUP",
              localizer["AT_LIB_NODE_DISPLAY_BY_GROUPS_IN_BUTTON_MODE"],
              IndicationInGroupsCEx08Settings.IndicationInGroupInButtonModeParameters.Select(s => s.ToString()).ToArray());

            // The order in which groups are added is the order Exchange handles them, so auto mode
            // comes before button mode.
            Groups.Add(groupInAutoMode);
            Groups.Add(groupInButtonMode);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Groups run one after another, each awaited, and an exception from one group prevents
            // the later groups from running.
            foreach (GroupEx @group in Groups.OfType<GroupEx>())
            {
                await @group.HandleAction(context, cancellationToken);
            }
        }
    }
    /// <summary>
    /// All items of this group map to one device state, so they are always read and written
    /// together.
    /// </summary>
    public class DisplayByGroupsInButtonModeParametersGroup<T> : GroupEx where T : struct, Enum
    {
        /// <summary>
        /// The HES symbol serves both for the OBIS tag and as the state key for ReadState and
        /// WriteState.
        /// </summary>
        private readonly string _state;

        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        public DisplayByGroupsInButtonModeParametersGroup(Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            string hesSymbol, string listSymbol, string prefixForItemLocal, string groupCaption, string[]? supportedParaneters = null)
        {
            _state = hesSymbol;
            Tags = [CommonMethods.GetTagObis(_state)];

            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            // These captions line up with Values[0], Values[1] and Values[2] as used in Read and
            // Write: the Group1 flag, the GroupN flag and the group number.
            ParValueCaptions = [
                 localizer["INDICATION_IN_GROUP_IN_BUTTON_MODE_Group1"],
                 localizer["INDICATION_IN_GROUP_IN_BUTTON_MODE_GroupN"],
                 localizer["INDICATION_IN_GROUP_IN_BUTTON_MODE_GroupNNumber"],
                ];

            Caption = groupCaption;
            Visible = true;
            CheckBoxShow = true;
            Editable = true;

            Parameters.Clear();
            // A null list keeps every enum value, and an empty list keeps none, which leaves
            // Handle with nothing to do.
            var parameters = supportedParaneters is not null
                ? Enum.GetValues<IndicationInGroupsCEx08>().Where(w => supportedParaneters.Contains(w.ToString()))
                : Enum.GetValues<IndicationInGroupsCEx08>();
            foreach (var p in parameters)
            {
                // The caption key is built as prefix, underscore and enum name, for example
                // "INDICATION_IN_GROUP_" followed by the value's name.
                InButtonMode.InButtonModeItemParameter item = new(p, listSymbol, localizer[$"{prefixForItemLocal}_{p}"], true) 
                { GroupObj = this };
                Parameters.Add(item);
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Nothing is exchanged unless at least one item is active. Read and Write do not check
            // state per item, so once any item is active, every item takes part.
            if (!Parameters.Where(w => w.State == ParameterState.Active).Any())
                return;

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
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                // A null response leaves all values and execution states as they were.
                string? resStr = await context.Session.ReadState(_state, cancellationToken);

                if (resStr is not null)
                {
                    IndicationInGroupsCEx08_ButtonModeDTO? resData = JsonSerializer.Deserialize<IndicationInGroupsCEx08_ButtonModeDTO>(resStr);
                    if (resData is not null)
                    {
                        foreach (InButtonModeItemParameter? p in Parameters.OfType<InButtonModeItemParameter>())
                        {
                            if (p is null)
                                continue;
                            IndicationInGroupsCEx08 meta = p.ItemSymbol;
                            // An item missing from the returned dictionary is marked Error and
                            // keeps its old values.
                            if (resData.Settings.ContainsKey(meta))
                            {
                                p.Values[0].Value = resData.Settings[meta].Group1;//Var1
                                p.Values[1].Value = resData.Settings[meta].GroupN;//Var2
                                // The group number is matched by its decimal string against the
                                // editor's valid ParameterItem values. For example, GroupNumber 3
                                // selects the item whose Value is "3". If there is no match or no
                                // editor, the result is null.
                                p.Values[2].Value = p.Values[2].Editor?.ValidValues?.OfType<ParameterItem>().FirstOrDefault(w => string.Compare(w.Value, resData.Settings[meta].GroupNumber.ToString()) == 0);//Var3

                                p.ExecState = ParameterExecutionState.OK;
                            }
                            else
                                p.ExecState = ParameterExecutionState.Error;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes through without marking any parameter.
                throw;
            }
            catch
            {
                // Any other failure marks every parameter as failed before the exception is
                // rethrown.
                Parameters.SetExecutionResultState(false);
                throw;
            }
        }
        private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                // One entry per item is collected, and the whole set is serialized as a single
                // DTO.
                Dictionary<IndicationInGroupsCEx08, IndicationInGroupsCEx08ButtonModeValue> d = [];
                foreach (InButtonModeItemParameter? para in Parameters.OfType<InButtonModeItemParameter>())
                {
                    if (para is null)
                        continue;
                    IndicationInGroupsCEx08 t = para.ItemSymbol;
                    // Each item needs two values that parse as bools from their string form and a
                    // ParameterItem whose Value parses as a byte from 0 to 255. For example, "300"
                    // fails the check.
                    if (bool.TryParse(para.Values[0].Value?.ToString(), out bool group1)
                        && bool.TryParse(para.Values[1].Value?.ToString(), out bool groupN)
                        && para.Values[2].Value is ParameterItem and not null
                        && byte.TryParse(((ParameterItem)para.Values[2].Value).Value, out byte groupNumber))
                        d.Add(t, new IndicationInGroupsCEx08ButtonModeValue(group1, groupN, groupNumber));
                    else
                    {
                        // The first invalid item is logged and marked Error, and the method
                        // returns before any write. No other item's state is touched.
                        _runtime.LogError(string.Format(_localizer["Log_WriteErrorIncorrectType"], para.Caption, ""));
                        para.ExecState = ParameterExecutionState.Error;
                        return;
                    }
                }
                // The device's single boolean result is applied to every parameter in the group.
                var res = await context.Session.WriteState(_state,
                    JsonSerializer.Serialize(new IndicationInGroupsCEx08_ButtonModeDTO(d)), cancellationToken);
                Parameters.SetExecutionResultState(res);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch
            {
                Parameters.SetExecutionResultState(false);
                throw;
            }
        }
    }
}
