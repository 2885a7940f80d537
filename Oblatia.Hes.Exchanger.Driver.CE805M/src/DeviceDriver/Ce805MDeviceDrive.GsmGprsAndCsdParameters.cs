/*
 * Reads and writes the CE805M's modem settings: the GSM module work mode, entries of the GSM/GPRS
 * parameter group (signal quality request period, GPRS authentication type, CSD exchange speed,
 * preferred mode), the CSD SIM slot, and CSD restart settings. Every method runs the same
 * sequence. A register model is wrapped in a read or write register command, Protocol encodes it,
 * SendAndReceiveAsync exchanges it with the device, Protocol.GetRegisterData extracts the register
 * payload using that same command object, and a typed answer model decodes it. The methods keep no
 * state of their own, so each call is one independent request and reply. Writes return the value
 * decoded from the device's reply, not the argument passed in.
 */
using Oblatia.Hes.Exchanger.Drivers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using System;
using System.Threading;
using System.Threading.Tasks;
using Models = Oblatia.Hes.Exchanger.Drivers.CE805M.Models;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;
public partial class Ce805MDeviceDrive
{
    // GSM/GPRS modem settings
    public async Task<Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE.OperatingMode> WriteGsmModuleWorkMode(
Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE.OperatingMode mode, CancellationToken token = default)
    {
        // Writes the work mode and returns the mode decoded from the reply. Unlike the
        // parameter-group writes further down, the whole reply payload goes to the answer model
        // with no leading byte dropped.
        REG_GSMMODULE_WORKMODE_WRITE registerModel = new REG_GSMMODULE_WORKMODE_WRITE(mode);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        // Encoding turns the command model into the request frame. The same cmdModel object is
        // passed again to GetRegisterData, which takes it alongside the reply to extract the
        // register data.
        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        // The token is passed only to the exchange; building the frame and decoding the reply run
        // synchronously and take no token.
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.REG_GSMMODULE_WORKMODE_ANSWER result = new Models.ModelsAnswer.GSM_GPRS.REG_GSMMODULE_WORKMODE_ANSWER(regData);

        // The returned mode is the device's answer, so it can differ from the mode that was
        // requested.
        return result.Answer;
    }

    /// <summary>
    /// Reads one entry of the GSM/GPRS parameter group, selected by
    /// ParameterCode.SignalQualityRequestPeriod. The generic argument ushort is the type the answer
    /// model decodes into.
    /// </summary>
    public async Task<ushort> ReadGsmGprsParametersSignalQualityRequestPeriod(CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS registerModel = new CEAR_GSM_GPRS_PARAMETERS(ParameterCode.SignalQualityRequestPeriod);
        CMD_R_REG cmdModel = new CMD_R_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        // For reads, the register data reaches the answer model starting at its first byte, in
        // contrast to the matching write below.
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<ushort> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<ushort>(regData);

        return result.Answer;
    }

    /// <summary>
    /// The write register model is built from the value alone; no ParameterCode is passed here,
    /// unlike in the read.
    /// </summary>
    public async Task<ushort> WriteGsmGprsParametersSignalQualityRequestPeriod(ushort parameter, CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS_WRITE registerModel = new CEAR_GSM_GPRS_PARAMETERS_WRITE(parameter);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        // The write reply holds one byte ahead of the value, so that byte is dropped before
        // decoding. For example, a 3-byte payload leaves 2 bytes for the ushort. If the payload is
        // empty, this slice throws ArgumentOutOfRangeException.
        regData = regData[1..];
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<ushort> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<ushort>(regData);

        return result.Answer;
    }


    /// <summary>
    /// Uses the same read sequence with ParameterCode.GPRSAuthType, and the answer model decodes
    /// straight into GPRSAuthType.
    /// </summary>
    public async Task<GPRSAuthType> ReadGsmGprsParametersGPRSAuthType(CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS registerModel = new CEAR_GSM_GPRS_PARAMETERS(ParameterCode.GPRSAuthType);
        CMD_R_REG cmdModel = new CMD_R_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<GPRSAuthType> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<GPRSAuthType>(regData);

        return result.Answer;
    }

    public async Task<GPRSAuthType> WriteGsmGprsParametersGPRSAuthType(GPRSAuthType parameter, CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS_WRITE registerModel = new CEAR_GSM_GPRS_PARAMETERS_WRITE(parameter);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        // Skips one byte, as in every parameter-group write; removing the skip would shift
        // decoding by one byte.
        regData = regData[1..];
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<GPRSAuthType> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<GPRSAuthType>(regData);

        return result.Answer;
    }


    /// <summary>
    /// Reads the CSD exchange speed entry of the GSM/GPRS parameter group, selected by
    /// ParameterCode.CsdExchangeSpeed.
    /// </summary>
    public async Task<CsdExchangeSpeed> ReadGsmGprsParametersCsdExchangeSpeed(CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS registerModel = new CEAR_GSM_GPRS_PARAMETERS(ParameterCode.CsdExchangeSpeed);
        CMD_R_REG cmdModel = new CMD_R_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<CsdExchangeSpeed> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<CsdExchangeSpeed>(regData);

        return result.Answer;
    }

    public async Task<CsdExchangeSpeed> WriteGsmGprsParametersCsdExchangeSpeed(CsdExchangeSpeed parameter, CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS_WRITE registerModel = new CEAR_GSM_GPRS_PARAMETERS_WRITE(parameter);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        // Drops the leading reply byte before decoding into CsdExchangeSpeed; an empty payload
        // makes this slice throw.
        regData = regData[1..];
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<CsdExchangeSpeed> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<CsdExchangeSpeed>(regData);

        return result.Answer;
    }


    /// <summary>
    /// Reads the preferred mode entry of the GSM/GPRS parameter group, selected by
    /// ParameterCode.PreferredMode.
    /// </summary>
    public async Task<PreferredMode> ReadGsmGprsParametersPreferredMode(CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS registerModel = new CEAR_GSM_GPRS_PARAMETERS(ParameterCode.PreferredMode);
        CMD_R_REG cmdModel = new CMD_R_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<PreferredMode> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<PreferredMode>(regData);

        return result.Answer;
    }

    public async Task<PreferredMode> WriteGsmGprsParametersPreferredMode(PreferredMode parameter, CancellationToken token = default)
    {
        CEAR_GSM_GPRS_PARAMETERS_WRITE registerModel = new CEAR_GSM_GPRS_PARAMETERS_WRITE(parameter);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        // Drops the leading byte exactly as in the other GSM/GPRS parameter writes.
        regData = regData[1..];
        Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<PreferredMode> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_GSM_GPRS_PARAMETERS_ANSWER<PreferredMode>(regData);

        return result.Answer;
    }

    /// <summary>
    /// Reads the CSD SIM slot register. Its register model is built with no argument, so no
    /// parameter code is selected here.
    /// </summary>
    public async Task<SimSlot> ReadCsdSimnumCfg(CancellationToken token = default)
    {
        REG_CSD_SIMNUM_CFG registerModel = new REG_CSD_SIMNUM_CFG();
        CMD_R_REG cmdModel = new CMD_R_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.REG_CSD_SIMNUM_CFG_ANSWER result = new Models.ModelsAnswer.GSM_GPRS.REG_CSD_SIMNUM_CFG_ANSWER(regData);

        return result.Answer;
    }

    /// <summary>
    /// Writes the SIM slot and decodes the reply with the same answer model the read uses.
    /// </summary>
    public async Task<SimSlot> WriteCsdSimnumCfg(SimSlot parameter, CancellationToken token = default)
    {
        REG_CSD_SIMNUM_CFG_WRITE registerModel = new REG_CSD_SIMNUM_CFG_WRITE(parameter);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        // No leading byte is dropped here, unlike in the CSD and GSM/GPRS parameter-group writes,
        // so the reply payload reaches the answer model whole.
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.REG_CSD_SIMNUM_CFG_ANSWER result = new Models.ModelsAnswer.GSM_GPRS.REG_CSD_SIMNUM_CFG_ANSWER(regData);

        return result.Answer;
    }



    /// <summary>
    /// Reads the CSD restart period from the CSD parameter group. It uses CsdParameterCode,
    /// qualified from that register's namespace, rather than the GSM/GPRS ParameterCode.
    /// </summary>
    public async Task<ushort> ReadCsdParsRestartPeriod(CancellationToken token = default)
    {
        CEAR_CSD_PARS registerModel = new CEAR_CSD_PARS(Models.ModelsRequest.Registers.CEAR_CSD_PARS.CsdParameterCode.RestartPeriod);
        CMD_R_REG cmdModel = new CMD_R_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<ushort> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<ushort>(regData);

        return result.Answer;
    }

    /// <summary>
    /// The fully qualified name selects CEAR_CSD_PARS_WRITE. Only the value is sent, and the ushort
    /// returned is the value the device reports back.
    /// </summary>
    public async Task<ushort> WriteCsdParsRestartPeriod(ushort parameter, CancellationToken token = default)
    {
        Models.ModelsRequest.Registers.CEAR_CSD_PARS.CEAR_CSD_PARS_WRITE registerModel = new Models.ModelsRequest.Registers.CEAR_CSD_PARS.CEAR_CSD_PARS_WRITE(parameter);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        // As with the GSM/GPRS parameter writes, the first byte of the reply payload is skipped
        // before decoding; with 3 payload bytes, 2 remain for the ushort.
        regData = regData[1..];
        Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<ushort> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<ushort>(regData);

        return result.Answer;
    }


    /// <summary>
    /// Reads the restart-on-disconnect setting of the CSD parameter group, and the answer model
    /// decodes it into bool.
    /// </summary>
    public async Task<bool> ReadCsdParsRestartOnDisconnect(CancellationToken token = default)
    {
        CEAR_CSD_PARS registerModel = new CEAR_CSD_PARS(Models.ModelsRequest.Registers.CEAR_CSD_PARS.CsdParameterCode.RestartOnDisconnect);
        CMD_R_REG cmdModel = new CMD_R_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<bool> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<bool>(regData);

        return result.Answer;
    }

    /// <summary>
    /// Writes the restart-on-disconnect flag and returns the flag decoded from the device's reply
    /// rather than echoing the argument.
    /// </summary>
    public async Task<bool> WriteCsdParsRestartOnDisconnect(bool parameter, CancellationToken token = default)
    {
        Models.ModelsRequest.Registers.CEAR_CSD_PARS.CEAR_CSD_PARS_WRITE registerModel = new Models.ModelsRequest.Registers.CEAR_CSD_PARS.CEAR_CSD_PARS_WRITE(parameter);
        CMD_W_REG cmdModel = new CMD_W_REG(registerModel);

        Memory<byte> reqBytes = Protocol.buildCommand(cmdModel);
        Memory<byte> answerByte = await SendAndReceiveAsync(reqBytes, token);
        Memory<byte> regData = Protocol.GetRegisterData(answerByte, cmdModel);
        // Skips the leading reply byte as in the other CSD writes; an empty payload makes this
        // slice throw ArgumentOutOfRangeException.
        regData = regData[1..];
        Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<bool> result = new Models.ModelsAnswer.GSM_GPRS.CEAR_CSD_PARS_ANSWER<bool>(regData);

        return result.Answer;
    }
}
