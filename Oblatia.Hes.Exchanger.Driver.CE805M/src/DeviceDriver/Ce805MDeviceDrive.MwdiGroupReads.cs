using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PASS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using System.Buffers;
using System.Runtime.CompilerServices;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

public partial class Ce805MDeviceDrive
{
#if CE805M_REPEATS // repeat of GetMeterInfoAsync (GroupReads); the audit is the command CEAC_R_EXCH_RESULTS_AUDIT in the Models project, no register
    /// <summary>
    /// Answers are streamed batch by batch, so a caller that stops early never sends the remaining
    /// batches, and cancellation is checked at each send.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>> Pars_CEAC_R_EXCH_RESULTS_AUDIT(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken cancellationToken = default(CancellationToken))
    {
        // Indexes are sent in batches of at most ten, one command and one round trip per batch; a
        // list of 25 indexes gives three requests of 10, 10 and 5. An empty list sends nothing and
        // yields nothing.
        foreach (IEnumerable<ushort> indexBatch in HelpFunctions.SplitCollection(indexes, 10))
        {
            // The 10 here matches the batch size above; changing one without the other would let a
            // batch exceed the count given to the group packet.
            GroupReadRegister groupRegister = new GroupReadRegister(new CEAC_R_EXCH_RESULTS_AUDIT_GR(), indexBatch.ToArray(), 10);
            CMD_R_REG cmdGroup = new CMD_R_REG(groupRegister);
            Memory<byte> request = Protocol.buildCommand(cmdGroup);
            // The answer is parsed against the same command object that was built, so the reply is
            // checked against what was asked for.
            Memory<byte> payload = Protocol.ParseToUspdProtocolLayer(cmdGroup, await SendAndReceiveAsync(request, cancellationToken));
            // The first 5 bytes of the protocol-layer payload are skipped before decoding, so the
            // answer parser sees only the register data; the batch's own indexes are passed so
            // each answer can be matched to the index it was requested for.
            foreach (GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER> answer in Pars_CEAC_R_EXCH_RESULTS_AUDIT(payload.Slice(5, payload.Length - 5), indexBatch.ToArray()))
            {
                yield return answer;
            }
        }
    }
#endif

    /// <summary>
    /// Same batching and decoding as the audit read, for the PARS47 parameter group.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>> Pars_CEAR_MWDI_PARS47_GR(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken cancellationToken = default(CancellationToken))
    {
        foreach (IEnumerable<ushort> indexBatch in HelpFunctions.SplitCollection(indexes, 10))
        {
            GroupReadRegister groupRegister = new GroupReadRegister(new CEAR_MWDI_PARS47_GR(), indexBatch.ToArray(), 10);
            CMD_R_REG cmdGroup = new CMD_R_REG(groupRegister);
            Memory<byte> request = Protocol.buildCommand(cmdGroup);
            Memory<byte> payload = Protocol.ParseToUspdProtocolLayer(cmdGroup, await SendAndReceiveAsync(request, cancellationToken));
            foreach (GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER> answer in Pars_CEAR_MWDI_PARS47_GR(payload.Slice(5, payload.Length - 5), indexBatch.ToArray()))
            {
                yield return answer;
            }
        }
    }

    /// <summary>
    /// Same batching as the methods above, for the password group.
    /// </summary>
    public async IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>> Pars_CEAR_MWDI_PASS_GR(IEnumerable<ushort> indexes, [EnumeratorCancellation] CancellationToken cancellationToken = default(CancellationToken))
    {
        foreach (IEnumerable<ushort> indexBatch in HelpFunctions.SplitCollection(indexes, 10))
        {
            GroupReadRegister groupRegister = new GroupReadRegister(new CEAR_MWDI_PASS_GR(), indexBatch.ToArray(), 10);
            CMD_R_REG cmdGroup = new CMD_R_REG(groupRegister);
            Memory<byte> request = Protocol.buildCommand(cmdGroup);
            Memory<byte> payload = Protocol.ParseToUspdProtocolLayer(cmdGroup, await SendAndReceiveAsync(request, cancellationToken));
            // Unlike the two methods above, this one decodes through the generic ParsGroupAnswer,
            // building each answer from its bytes via the CEAR_MWDI_PASS_GR_ANSWER constructor;
            // the trailing 2 is passed through to that parser.
            foreach (GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER> answer in ParsGroupAnswer(payload.Slice(5, payload.Length - 5), indexBatch.ToArray(), (Memory<byte> bytes) => new CEAR_MWDI_PASS_GR_ANSWER(bytes), 2))
            {
                yield return answer;
            }
        }
    }
}
