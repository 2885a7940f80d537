/*
 * Holds a checkbox group of indication-frame parameters and moves their checked state to and from
 * a single device state entry, stored as a JSON string array. The constructor picks the parameter
 * list by device version and links each parameter back to this group. HandleAction then dispatches
 * to Read or Write, but only once some parameter is in the Modified state. Read hands the stored
 * array to the parameters, and Write gathers the keys of the checked parameters into a new array
 * and stores it under the same State key that Read fetches.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core;
using System.Text.Json;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System;

using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames;

public class ParametersManualGroup : GroupEx
{
    /// <summary>
    /// Matched as a substring of the version symbol: "CE208 (SPODES v2)" contains it and gets the
    /// longer list, while "CE208 (SPODES v4)" does not.
    /// </summary>
    private const string Version2 = "v2";
    /// <summary>
    /// Key of the session state entry that Read fetches and Write replaces, so the two methods
    /// always address the same entry.
    /// </summary>
    private const string State = "ST_INDICATION_SETUP_SPODES_BUTTON";
    
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    public ParametersManualGroup(
        Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version,
        WaiT0ManualParameter WaiT0ManualParameter,
        WaiT1ManualParameter WaiT1ManualParameter,
        WaiT2ManualParameter WaiT2ManualParameter,
        WaiT3ManualParameter WaiT3ManualParameter,
        WaiT4ManualParameter WaiT4ManualParameter,

        WaeT0ManualParameter WaeT0ManualParameter,
        WaeT1ManualParameter WaeT1ManualParameter,
        WaeT2ManualParameter WaeT2ManualParameter,
        WaeT3ManualParameter WaeT3ManualParameter,
        WaeT4ManualParameter WaeT4ManualParameter,

        WriT0ManualParameter WriT0ManualParameter,
        WriT1ManualParameter WriT1ManualParameter,
        WriT2ManualParameter WriT2ManualParameter,
        WriT3ManualParameter WriT3ManualParameter,
        WriT4ManualParameter WriT4ManualParameter,

        WreT0ManualParameter WreT0ManualParameter,
        WreT1ManualParameter WreT1ManualParameter,
        WreT2ManualParameter WreT2ManualParameter,
        WreT3ManualParameter WreT3ManualParameter,
        WreT4ManualParameter WreT4ManualParameter,


        UManualParameter UManualParameter,
        UaManualParameter UaManualParameter,
        UbManualParameter UbManualParameter,
        UcManualParameter UcManualParameter,
        Uab1ManualParameter Uab1ManualParameter,
        Ubc1ManualParameter Ubc1ManualParameter,
        Uca1ManualParameter Uca1ManualParameter,

        IManualParameter IManualParameter,
        IaManualParameter IaManualParameter,
        IbManualParameter IbManualParameter,
        IcManualParameter IcManualParameter,
        I0ManualParameter I0ManualParameter,

        PManualParameter PManualParameter,
        PaManualParameter PaManualParameter,
        PbManualParameter PbManualParameter,
        PcManualParameter PcManualParameter,
        QManualParameter QManualParameter,
        QaManualParameter QaManualParameter,
        QbManualParameter QbManualParameter,
        QcManualParameter QcManualParameter,
        SManualParameter SManualParameter,
        SaManualParameter SaManualParameter,
        SbManualParameter SbManualParameter,
        ScManualParameter ScManualParameter,

        CosManualParameter CosManualParameter,
        CosaManualParameter CosaManualParameter,
        CosbManualParameter CosbManualParameter,
        CoscManualParameter CoscManualParameter,

        FManualParameter FManualParameter,
        DeviceTimeManualParameter DeviceTimeManualParameter,
        PortOptoSpeedManualParameter PortOptoSpeedManualParameter,
        PortCom1SpeedManualParameter PortCom1SpeedManualParameter,
        PortCom2SpeedManualParameter PortCom2SpeedManualParameter,
        PortCom3SpeedManualParameter PortCom3SpeedManualParameter,


        ComModuleStatePortCom1ManualParameter ComModuleStatePortCom1ManualParameter,
        ComModuleStatePortCom2ManualParameter ComModuleStatePortCom2ManualParameter,
        ComModuleStatePortCom3ManualParameter ComModuleStatePortCom3ManualParameter,
        ControlModeRelayLoadManualParameter ControlModeRelayLoadManualParameter,
        ControlModeRelaySignal1ManualParameter ControlModeRelaySignal1ManualParameter,
        ControlModeRelaySignalManualParameter ControlModeRelaySignal2ManualParameter,
        ControlModeRelaySignal3ManualParameter ControlModeRelaySignal3ManualParameter,
        TerminalCoverOpeningCounterManualParameter TerminalCoverOpeningCounterManualParameter,
        CaseOpeningCounterManualParameter CaseOpeningCounterManualParameter,
        MetrologicallySignPartVersionManualParameter MetrologicallySignPartVersionManualParameter,
        FirmwareManualParameter FirmwareManualParameter

    )
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        Caption = localizer["AT_INDICATION_ORDER_BY_FRAMES_Manual"];
        Visible = true;
        Editable = true;
        CheckBoxShow = true;

        ObservableCollection<Parameter> parameters;

        // Without the v2 marker the group gets 25 parameters: five each of WaiT, WaeT, WriT and
        // WreT, then F, device time and three port speeds. With the marker, eight more follow,
        // from ControlModeRelayLoad to Firmware, for 33 in all. This list order is also the order
        // of entries in the array Write stores.
        if (!version.Symbol.Contains(Version2))
        {
            parameters = new ObservableCollection<Parameter>
            {
                //WaiT
                WaiT0ManualParameter,
                WaiT1ManualParameter,
                WaiT2ManualParameter,
                WaiT3ManualParameter,
                WaiT4ManualParameter,

                //WaeT
                WaeT0ManualParameter,
                WaeT1ManualParameter,
                WaeT2ManualParameter,
                WaeT3ManualParameter,
                WaeT4ManualParameter,

                //WriT
                WriT0ManualParameter,
                WriT1ManualParameter,
                WriT2ManualParameter,
                WriT3ManualParameter,
                WriT4ManualParameter,

                //WreT
                WreT0ManualParameter,
                WreT1ManualParameter,
                WreT2ManualParameter,
                WreT3ManualParameter,
                WreT4ManualParameter,

                FManualParameter,
                DeviceTimeManualParameter,
                PortOptoSpeedManualParameter,
                PortCom1SpeedManualParameter,
                PortCom2SpeedManualParameter
            };
        }
        else
        {
            parameters = new ObservableCollection<Parameter>
            {
                //WaiT
                WaiT0ManualParameter,
                WaiT1ManualParameter,
                WaiT2ManualParameter,
                WaiT3ManualParameter,
                WaiT4ManualParameter,

                //WaeT
                WaeT0ManualParameter,
                WaeT1ManualParameter,
                WaeT2ManualParameter,
                WaeT3ManualParameter,
                WaeT4ManualParameter,

                //WriT
                WriT0ManualParameter,
                WriT1ManualParameter,
                WriT2ManualParameter,
                WriT3ManualParameter,
                WriT4ManualParameter,

                //WreT
                WreT0ManualParameter,
                WreT1ManualParameter,
                WreT2ManualParameter,
                WreT3ManualParameter,
                WreT4ManualParameter,

                FManualParameter,
                DeviceTimeManualParameter,
                PortOptoSpeedManualParameter,
                PortCom1SpeedManualParameter,
                PortCom2SpeedManualParameter,

                ControlModeRelayLoadManualParameter,
                ControlModeRelaySignal1ManualParameter,
                ControlModeRelaySignal2ManualParameter,
                ControlModeRelaySignal3ManualParameter,
                TerminalCoverOpeningCounterManualParameter,
                CaseOpeningCounterManualParameter,
                MetrologicallySignPartVersionManualParameter,
                FirmwareManualParameter

            };
        }

        // Each parameter in the chosen list gets a back reference to this group.
        Parameters = parameters;
        foreach (var p in Parameters)
        {
            p.GroupObj = this;
        }
    }

    public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // The query is deferred and evaluated by Any below. If no parameter is Modified, the
        // method returns without any session call, for reads as well as writes. Actions other than
        // Read and Write do nothing.
        var check = Parameters.Where(w => w.State == ParStates.Modified);

        if (!check.Any())
            return;

        switch (context.Action)
        {
            case Actions.Read:
                await Read(context, cancellationToken);
                break;
            case Actions.Write:
                await Write(context, cancellationToken);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fetches the stored JSON, deserializes it to a string array and gives every keyed
    /// ObjectsParameter the same comma-joined text. Entries of Parameters that are not
    /// ObjectsParameter are not touched.
    /// </summary>
    private async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var json = await context.Session.ReadState(State, cancellationToken);

        // A null reply and a JSON literal null both give a null result. Malformed JSON makes
        // Deserialize throw, and the exception leaves this method before any parameter state
        // changes.
        var result = json == null ? null : JsonSerializer.Deserialize<string[]>(json);

        // When no array is stored, every ObjectsParameter is marked with a false state and nothing
        // else changes.
        if (result == null)
        {
            foreach (var p in Parameters.OfType<ObjectsParameter>())
                p.SetState(false);

            return;
        }

        foreach (var para in Parameters.OfType<ObjectsParameter>())
        {
            if (para == null)
                continue;

            try
            {
                var meta = para.GetStateKey();

                if (meta == null)
                    continue;

                // The whole array is joined, not a single element: for a result of ["A","B"] each
                // keyed parameter receives "A,B", with true as the second argument.
                para.SetValue(string.Join(",", result), true);
            }
            catch (Exception)
            {
                // The failing parameter is marked false and the exception is rethrown. Parameters
                // after it keep their earlier values, and the caller sees the error.
                para.SetState(false);

                throw;
            }
        }
    }

    /// <summary>
    /// Collects the IndicationSetupSpodes values of parameters whose current value is true, in
    /// Parameters order. It stores their names as a JSON array under State, then gives every
    /// ObjectsParameter the outcome as its state.
    /// </summary>
    private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Set to true once any keyed, parseable parameter has a value, whether checked or not. If
        // it stays false nothing is sent. If every value is false, an empty array "[]" is still
        // written.
        bool ok = false;

        List<IndicationSetupSpodes> objs = new();

        // A parameter with no key or no value is skipped. The first parameter with an unparsable
        // key ends the collection, and only the entries before it are kept.
        foreach (var para in Parameters.OfType<ObjectsParameter>())
        {
            if (para == null)
                break;

            try
            {
                var meta = para.GetStateKey();

                if (meta == null)
                    continue;

                // The state key must name an IndicationSetupSpodes member. This overload of
                // Enum.TryParse is case-sensitive and also accepts numeric text.
                if (!Enum.TryParse(meta, out IndicationSetupSpodes obj))
                {
                    para.SetState(false);
                    break;
                }

                if (!para.GetCurrentValue().HasValue)
                {
                    continue;
                }
                // Example: three parameters with values true, false, true add two enum values, the
                // first and the third, in that order.
                if (para.GetCurrentValue().Value)
                    objs.Add(obj);

                ok = true;
            }
            catch (Exception)
            {
                // The parameter is marked false and the exception rethrown before any write, so
                // the device state stays unchanged.
                para.SetState(false);

                throw;
            }
        }

        if (!ok)
            return;

        bool res;

        try
        {
            // Enum values are written by name, so two checked entries give a two-element JSON
            // array of their member names.
            var write = objs.Select(s => s.ToString()).ToList();
            res = await context.Session.WriteState(State, JsonSerializer.Serialize(write), cancellationToken);
        }
        catch (Exception)
        {
            // An exception from WriteState counts as a failed write instead of escaping, unlike
            // exceptions raised in the loop above.
            res = false;
        }

        // Every ObjectsParameter gets the same result. This includes parameters skipped for a
        // missing key or value, and it overwrites the false state set by the parse check.
        foreach (var p in Parameters.OfType<ObjectsParameter>())
            p.SetState(res);
    }
}
