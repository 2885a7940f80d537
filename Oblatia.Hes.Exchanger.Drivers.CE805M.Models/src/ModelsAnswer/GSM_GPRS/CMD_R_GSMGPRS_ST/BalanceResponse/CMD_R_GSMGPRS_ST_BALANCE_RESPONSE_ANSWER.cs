/*
 * Splits a reply into fixed 120-byte records and decodes each into a BalanceResponse, using the
 * record's index as its SIM slot number.
 */
using REG_CSD_SIMNUM_CFG = Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.BalanceResponse
{
    public class CMD_R_GSMGPRS_ST_BALANCE_RESPONSE_ANSWER
    {
        public List<BalanceResponse> Answer { get; protected set; }

        public CMD_R_GSMGPRS_ST_BALANCE_RESPONSE_ANSWER(Memory<byte> bytes)
        {
            byte size = 120;
            var result = new List<BalanceResponse>();

            // Integer division drops any trailing partial record: 250 bytes gives 2 records and
            // the last 10 bytes are ignored, and fewer than 120 bytes yields an empty list.
            int count = bytes.Length / size;

            for (int i = 0; i < count; i++)
            {
                // Record i starts at i * 120, so the second record (i = 1) covers bytes 120 to
                // 239.
                int offset = (i * size);
                var span = bytes.Slice(offset, size).Span;

                // Layout of each record: 70 bytes of UTF-16 balance text, a 4-byte DT32 time at
                // 70, 24 bytes of UTF-8 operator name at 74, a status byte at 98 and 21 bytes of
                // UTF-8 customer id at 99, ending exactly at 120.
                result.Add(new BalanceResponse
                {
                    SimCardSlot = (REG_CSD_SIMNUM_CFG.SimSlot)(byte)i,
                    Balance = UspdTypeConverter.GetStringUTF16(span.Slice(0, 70)),
                    Time = UspdTypeConverter.GetDT32Date(span.Slice(70, 4), TimeSpan.Zero),
                    Operator = UspdTypeConverter.GetStringUTF8(span.Slice(74, 24)),
                    SimStatus = (SimStatus)span[98],
                    CustomerId = UspdTypeConverter.GetStringUTF8(span.Slice(99, 21)),
                });
            }

            Answer = result;
        }
    }

    public class BalanceResponse
    {
        public REG_CSD_SIMNUM_CFG.SimSlot SimCardSlot { get; set; }
        public string Balance { get; set; }
        public DateTime Time { get; set; }
        public string Operator { get; set; }
        public SimStatus SimStatus { get; set; }
        public string CustomerId { get; set; }
    }
}
