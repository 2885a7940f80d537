/*
 * Builds a request for register 4: the register id followed by any extra bytes given to the
 * constructor.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_BUILD : RegisterAbstract
    {
        /// <summary>
        /// Defaults to an empty array, so the parameterless constructor produces a one-byte frame.
        /// Passing null explicitly to the params constructor makes Concat throw.
        /// </summary>
        public byte[] Additional { get; } = [];
        public REG_BUILD()
        {
            this.RegisterId = 4;
        }

        public REG_BUILD(params byte[] additional)
        {
            this.RegisterId = 4;
            Additional = additional;
        }

        public override Memory<byte> ToBytes()
        {
            return new List<byte>
                {
                    RegisterId,
                }
                .Concat(Additional)
                .ToArray();
        }
    }
}
