/*
 * Builds a group of nine numeric timeout parameters and moves their values to and from the device
 * as one MdiWaitingTime record. On a write, Exchange packs the current editor values into the
 * record, fixes four more fields at a default and sends it under "WriteModemsTimeouts". On any
 * other action it reads the record under "ReadModemsTimeouts". Both paths then copy the returned
 * record back into the same nine parameters, so the editors show what the device reported.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

public class AdditionalTimeoutsGroup : GroupWrapperBase
{
    /// <summary>
    /// Each assignment inside the collection initializer also yields the parameter, so one object
    /// is both listed in group.Parameters and kept in a property that Exchange reads and writes.
    /// All editors allow 0–600 except the CE831C1_03 one, whose lower bound is 20.
    /// </summary>
    public AdditionalTimeoutsGroup(Runtime runtime)
    {
        this._runtime = runtime;

        this.group = new()
        {
            Caption     = Main.GetString("AdditionalTimeoutsGroup"),
            Symbol      = "SpecialParametersPage_AdditionalTimeoutsGroup",
            Parameters  =
            [
                this._missingModemParameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MISSING_MODEM",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null),
                this._modemCe832c5Parameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MODEM_CE832C5",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null),
                this._modemCe836c1Parameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MODEM_CE836C1",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null),
                this._modemCe831c1_03Parameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MODEM_CE831C1_03",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(20, 600),  // min by documentation is 20 seconds
                    null),
                this._modemNero3Parameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_ROUTER_NERO_3",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null),
                this._modemCe838Parameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MODEM_CE838",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null),
                this._modemCe850Parameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MODEM_CE850",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null),
                this._modemWiSunParameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MODEM_WISUN",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null),
                this._modemCe860Parameter = new ReadWriteRelationParameter(
                    "CEAR_MODEMS_TIMEOUTS_MODEM_CE860",
                    "AdditionalTimeoutsGroup",
                    Editor.CreateCommonNumberEditorIntValue(0, 600),
                    null)
            ]
        };
    }

    /// <summary>
    /// Fills the four record fields that have no editor in this group, so every write sends 10 for
    /// them, whatever the device held before.
    /// </summary>
    private const ushort DEFAULT_TIMEOUT = 10;

    /// <summary>
    /// These nine properties are set only by the constructor and hold the same objects the group
    /// displays. Exchange relies on that link to reach the user's values.
    /// </summary>
    private Parameter _missingModemParameter       { get; set; }
    private Parameter _modemCe832c5Parameter       { get; set; }
    private Parameter _modemCe836c1Parameter       { get; set; }
    private Parameter _modemCe831c1_03Parameter    { get; set; }
    private Parameter _modemNero3Parameter         { get; set; }
    private Parameter _modemCe838Parameter         { get; set; }
    private Parameter _modemCe850Parameter         { get; set; }
    private Parameter _modemWiSunParameter         { get; set; }
    private Parameter _modemCe860Parameter         { get; set; }

    /// <summary>
    /// The record's fields are matched to parameters by name on both the write and the refresh
    /// side. A new timeout needs an editor, a line in the model and a line in the copy-back.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        MdiWaitingTime modelResult;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Each value goes through Convert.ToUInt16. A null value converts to 0, and an editor
            // value such as 45 becomes 45. Values in the 0–600 editor range fit a ushort. Only
            // Values[0] of each parameter is used.
            var model = new MdiWaitingTime()
            {
                DirectConnection    = Convert.ToUInt16(this._missingModemParameter?.Values[0].Value),
                Ce831               = DEFAULT_TIMEOUT,
                Ce832C4             = DEFAULT_TIMEOUT,
                Ce833               = DEFAULT_TIMEOUT,
                Ce834               = DEFAULT_TIMEOUT,
                Ce832C5             = Convert.ToUInt16(this._modemCe832c5Parameter?.Values[0].Value),
                Ce831C1_03          = Convert.ToUInt16(this._modemCe831c1_03Parameter?.Values[0].Value),
                Ce836C1             = Convert.ToUInt16(this._modemCe836c1Parameter?.Values[0].Value),
                Nero3               = Convert.ToUInt16(this._modemNero3Parameter?.Values[0].Value),
                Ce838               = Convert.ToUInt16(this._modemCe838Parameter?.Values[0].Value),
                Ce850               = Convert.ToUInt16(this._modemCe850Parameter?.Values[0].Value),
                Wisun               = Convert.ToUInt16(this._modemWiSunParameter?.Values[0].Value),
                Ce860               = Convert.ToUInt16(this._modemCe860Parameter?.Values[0].Value)
            };

            // The helper returns a record that replaces the sent model for the refresh below. The
            // editors therefore end up with the returned values, not necessarily with what was
            // entered.
            modelResult = await ExchangeHelpers.ExecuteAsync<MdiWaitingTime>(context, group, "WriteModemsTimeouts", model, ct);
        }
        else
        {
            // Any action type other than Write is treated as a read.
            modelResult = await ExchangeHelpers.ExecuteAsync<MdiWaitingTime>(context, group, "ReadModemsTimeouts", ct);
        }

        // This copy-back runs after both branches. The four fields set to DEFAULT_TIMEOUT have no
        // parameter and are not copied.
        this._missingModemParameter?.Values[0].Value    = modelResult.DirectConnection;
        this._modemCe832c5Parameter?.Values[0].Value    = modelResult.Ce832C5;
        this._modemCe836c1Parameter?.Values[0].Value    = modelResult.Ce836C1;
        this._modemCe831c1_03Parameter?.Values[0].Value = modelResult.Ce831C1_03;
        this._modemNero3Parameter?.Values[0].Value      = modelResult.Nero3;
        this._modemCe838Parameter?.Values[0].Value      = modelResult.Ce838;
        this._modemCe850Parameter?.Values[0].Value      = modelResult.Ce850;
        this._modemWiSunParameter?.Values[0].Value      = modelResult.Wisun;
        this._modemCe860Parameter?.Values[0].Value      = modelResult.Ce860;
    }
}
