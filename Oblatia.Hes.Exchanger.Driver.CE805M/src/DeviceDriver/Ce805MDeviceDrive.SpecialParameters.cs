using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

public partial class Ce805MDeviceDrive
{
#if CE805M_REPEATS // repeat of the Protocol field that Ce805MDeviceDrive.cs declares and assigns
    /// <summary>
    /// Shared by every register accessor in this class. Each call builds its frame through it and
    /// then parses the reply through it, so both steps must use the same instance.
    /// </summary>
    public readonly UspdProtocol Protocol;
#endif


    /// <summary>
    /// Every accessor here follows one sequence: register model, then CMD_R_REG or CMD_W_REG
    /// wrapper, then build, send and parse. Changing one step means changing it in every method.
    /// </summary>
    public async Task<byte> ReadLoadProfInterCtrl(CancellationToken token = default)
    {
        var model = new CEAR_LOAD_PROF_INTER_CTRL();
        // The register model is wrapped in a read command. The same wrapper is passed to
        // GetRegisterData below, so it has to stay alive until parsing is done.
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        // Cancellation is passed straight through. A cancelled token ends the exchange before any
        // parsing happens.
        var result = await SendAndReceiveAsync(cmd, token);

        // The reply is parsed against the command model that was sent, not only the raw bytes.
        // Passing a different command model would decode the reply with the wrong register's
        // layout.
        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        // The answer type must match the register that was requested. Each register has its own
        // ANSWER class that converts the parsed data to the returned type.
        return new CEAR_LOAD_PROF_INTER_CTRL_ANSWER(parsedModel).Answer;
    }

    /// <summary>
    /// A write returns the value decoded from the device's reply, not the parameter that was passed
    /// in. Callers can compare the two to see what the concentrator actually stored.
    /// </summary>
    public async Task<byte> WriteLoadProfInterCtrl(byte parameter, CancellationToken token = default)
    {
        var model = new CEAR_LOAD_PROF_INTER_CTRL_WRITE(parameter);
        // Only the wrapper changes between read and write. The write model carries the new value,
        // and the same ANSWER class decodes the reply.
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        // The reply to a write is decoded with the read-side answer type. This only works if read
        // and write replies share one layout.
        return new CEAR_LOAD_PROF_INTER_CTRL_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> ReadRelStRdArc(CancellationToken token = default)
    {
        var model = new CEAR_REL_ST_RD_ARC();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_REL_ST_RD_ARC_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> WriteRelStRdArc(bool parameter, CancellationToken token = default)
    {
        var model = new CEAR_REL_ST_RD_ARC_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_REL_ST_RD_ARC_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> ReadBattEventsFilt(CancellationToken token = default)
    {
        var model = new CEAR_BATT_EVENTS_FILT();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_BATT_EVENTS_FILT_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> WriteBattEventsFilt(bool parameter, CancellationToken token = default)
    {
        var model = new CEAR_BATT_EVENTS_FILT_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_BATT_EVENTS_FILT_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> ReadRdTotArc(CancellationToken token = default)
    {
        var model = new CEAR_RD_TOT_ARC();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_RD_TOT_ARC_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> WriteRdTotArc(bool parameter, CancellationToken token = default)
    {
        var model = new CEAR_RD_TOT_ARC_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_RD_TOT_ARC_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> ReadPowRdArc(CancellationToken token = default)
    {
        var model = new CEAR_POW_RD_ARC();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_POW_RD_ARC_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> WritePowRdArc(bool parameter, CancellationToken token = default)
    {
        var model = new CEAR_POW_RD_ARC_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_POW_RD_ARC_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> ReadMwdisSnsControl(CancellationToken token = default)
    {
        var model = new CEAR_MWDIS_SNS_CONTROL();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_MWDIS_SNS_CONTROL_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> WriteMwdisSnsControl(bool parameter, CancellationToken token = default)
    {
        var model = new CEAR_MWDIS_SNS_CONTROL_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_MWDIS_SNS_CONTROL_ANSWER(parsedModel).Answer;
    }

    /// <summary>
    /// This register is 16-bit, so the limit ranges over 0–65535. The bool and byte registers above
    /// are narrower.
    /// </summary>
    public async Task<ushort> ReadMaxMetersNumber(CancellationToken token = default)
    {
        var model = new CEAR_MAX_METERS_NUMBER();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_MAX_METERS_NUMBER_ANSWER(parsedModel).Answer;
    }

    /// <summary>
    /// The value is sent as given. Whether the device accepts it can be seen in the returned value,
    /// not from any check made here.
    /// </summary>
    public async Task<ushort> WriteMaxMetersNumber(ushort parameter, CancellationToken token = default)
    {
        var model = new CEAR_MAX_METERS_NUMBER_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_MAX_METERS_NUMBER_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> ReadChangeDatePerm(CancellationToken token = default)
    {
        var model = new CEAR_CHANGE_DATE_PERM();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_CHANGE_DATE_PERM_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> WriteChangeDatePerm(bool parameter, CancellationToken token = default)
    {
        var model = new CEAR_CHANGE_DATE_PERM_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_CHANGE_DATE_PERM_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> ReadRelConfControl(CancellationToken token = default)
    {
        var model = new CEAR_REL_CONF_CONTROL();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_REL_CONF_CONTROL_ANSWER(parsedModel).Answer;
    }

    public async Task<bool> WriteRelConfControl(bool parameter, CancellationToken token = default)
    {
        var model = new CEAR_REL_CONF_CONTROL_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_REL_CONF_CONTROL_ANSWER(parsedModel).Answer;
    }

    /// <summary>
    /// Sync parameters are returned as one structured model rather than a scalar. That model is
    /// built by CEAR_DIMS_RTC_SYNC_PARS_ANSWER from the parsed reply.
    /// </summary>
    public async Task<Drivers.CE805M.Models.ModelsRequest.Registers.MeterTimeSyncParameters>
        ReadDimsRtcSyncPars(CancellationToken token = default)
    {
        var model = new CEAR_DIMS_RTC_SYNC_PARS();
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_DIMS_RTC_SYNC_PARS_ANSWER(parsedModel).Answer;
    }

    public async Task<Drivers.CE805M.Models.ModelsRequest.Registers.MeterTimeSyncParameters>
        WriteDimsRtcSyncPars(MeterTimeSyncParameters parameter, CancellationToken token = default)
    {
        // The whole parameter set is written in one register operation. Every field of the passed
        // model goes to the device together.
        var model = new CEAR_DIMS_RTC_SYNC_PARS_WRITE(parameter);
        var cmdModel = new CMD_W_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        return new CEAR_DIMS_RTC_SYNC_PARS_ANSWER(parsedModel).Answer;
    }

    /// <summary>
    /// Unlike the other reads, this one takes an input. The meter types passed in are built into
    /// the request and decide which default passwords are asked for.
    /// </summary>
    public async Task<MdiDefaultPassword[]>
        ReadMwdiDfltPassword(Ce805mMeterType[] parameter, CancellationToken token = default)
    {
        // The meter-type array goes into the register model, so it forms part of the request frame
        // and not just a filter on the result.
        var model = new CEAR_MWDI_DFLT_PASSWORD(parameter);
        var cmdModel = new CMD_R_REG(model);

        var cmd = Protocol.buildCommand(cmdModel);
        var result = await SendAndReceiveAsync(cmd, token);

        var parsedModel = Protocol.GetRegisterData(result, cmdModel);
        // One entry is returned for each password the reply holds, as decoded by
        // CEAR_MWDI_DFLT_PASSWORD_ANSWER.
        return new CEAR_MWDI_DFLT_PASSWORD_ANSWER(parsedModel).Answer;
    }
}
