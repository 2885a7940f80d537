/*
 * Builds the write request for register 48: the register id followed by the given string, encoded
 * as CP1251.
 */
using System;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_OBJECT_ID_WRITE : RegisterAbstract
    {
        private string RequestParameter { get; }
        public REG_OBJECT_ID_WRITE(string parameter)
        {
            this.RegisterId = 48;
            RequestParameter = parameter;
        }
        public override Memory<byte> ToBytes()
        {
            // No length prefix or terminator is added, so the frame length is one plus the encoded
            // length; an empty string yields only the id byte.
            var bytes = RequestParameter.GetBytesCP1251();
            return new List<byte>
                {
                    RegisterId
                }
                .Concat(bytes)
                .ToArray();
        }
    }
}
