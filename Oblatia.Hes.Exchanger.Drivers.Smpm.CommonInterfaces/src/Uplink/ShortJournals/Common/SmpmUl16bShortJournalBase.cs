/*
 * Defines the shared layout of the 16-byte short-journal uplink packets: a header holding the
 * packet id, then RtcState, a Day/Mon/Year date and exactly four SmpmEvent entries.
 * CommonSerialise range-checks the fields and packs them into a 127-bit sequence.
 * CommonDeserialise checks the size and packet id, extracts the same fields from fixed masks,
 * counting up from the low bits of buf[0], and then applies the same range checks. Derived classes
 * supply only their packet id, so the packing order and the masks must always change together.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common
{
    public abstract class SmpmUl16bShortJournalBase
    {
        public bool RtcState { get; set; }

        public byte Day { get; set; }

        public byte Mon { get; set; }

        public byte Year { get; set; }

        /// <summary>
        /// Number of events per packet. Both routines index events 0..3 directly, so this has to
        /// stay 4.
        /// </summary>
        private const int SmpmEventsCount = 4;

        public SmpmEvent[] SmpmEvents { get; set; } = new SmpmEvent[]
        { new SmpmEvent(), new SmpmEvent(), new SmpmEvent(), new SmpmEvent() };

        /// <summary>
        /// Replaces the initializer's array with four new events, so every slot is non-null before
        /// any encode.
        /// </summary>
        public SmpmUl16bShortJournalBase()
        {
            SmpmEvents = new SmpmEvent[SmpmEventsCount];
            for (var ind = 0; ind < SmpmEvents.Length; ind++)
            {
                SmpmEvents[ind] = new SmpmEvent();
            }
        }

        /// <summary>
        /// Stores the passed array as given. CommonSerialise reads SmpmEvents[0] through [3], so
        /// the array needs at least four non-null entries.
        /// </summary>
        public SmpmUl16bShortJournalBase(bool rtcState,
            byte day,
            byte mon, byte year, SmpmEvent[] smpmEvents)
        {
            RtcState = rtcState;
            Day = day;
            Mon = mon;
            Year = year;
            SmpmEvents = smpmEvents;
        }

        private static bool SmpmValidateDay(byte day) => day is >= 1 and <= 31;

        private static bool SmpmValidateMonth(uint month) => month is >= 1 and <= 12;

        /// <summary>
        /// Accepts 12..63. 63 is the largest value a 6-bit Year field can hold.
        /// </summary>
        private static bool SmpmValidateShortJournalYear(byte year) => year is >= 12 and <= 63;

        /// <summary>
        /// 131071 equals 2^17 - 1, the largest value of the 17-bit TimeFix field.
        /// </summary>
        private static bool SmpmValidateTimeFix(uint timeFix) => timeFix is >= 0 and <= 131071;

        /// <summary>
        /// When any field is out of range, returns false before packing anything, so an oversized
        /// value never overflows into a neighbouring field.
        /// </summary>
        public bool CommonSerialise(ref byte[] buf, SmpmPacketsUlId cmdNum)
        {
            var isSuccess = false;
            if (!SmpmValidateDay(Day) || !SmpmValidateMonth(Mon) ||
                !SmpmValidateShortJournalYear(Year) ||
                !SmpmValidateTimeFix(SmpmEvents[0].TimeFix) ||
                !SmpmValidateTimeFix(SmpmEvents[1].TimeFix) ||
                !SmpmValidateTimeFix(SmpmEvents[2].TimeFix) ||
                !SmpmValidateTimeFix(SmpmEvents[3].TimeFix))
            {
                return isSuccess;
            }

            // offset counts bits. Each call places its field at the running offset and adds what
            // it returns.
            uint offset = 0;
            // The packet id is split around a constant 1 bit: its low 7 bits come first, then the
            // flag, then the id's next 2 bits. That makes bits 0..9, followed by a 0 bit at 10 and
            // RtcState at 11.
            offset += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 0x7f, 7, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(1, 1, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, 2, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(0, 1, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RtcState), 1, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Day), 5, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Mon), 4, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Year), 6, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[0].TimeFix), 17, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[0].EventId), 8, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[1].TimeFix), 17, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[1].EventId), 8, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[2].TimeFix), 17, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[2].EventId), 8, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[3].TimeFix), 17, ref buf, offset);
            offset += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[3].EventId), 8, ref buf, offset);

            // The requested widths sum to 12 header bits, plus 15 date bits, plus 4 × 25 event
            // bits, for 127. Any other total means some field did not advance by its full width.
            isSuccess = offset == 127;
            return isSuccess;
        }

        /// <summary>
        /// smpmEvents is filled in place and must have four slots. Callers read the decoded events
        /// through the array they passed in.
        /// </summary>
        protected static bool CommonDeserialise(in byte[] buf, int size, SmpmPacketsUlId cmdNum,
            ref bool rtcState, ref byte day, ref byte mon, ref byte year, SmpmEvent[] smpmEvents)
        {
            // Null slots receive a new SmpmEvent before decoding, so callers may pass new
            // SmpmEvent[4] as is.
            for (var ind = 0; ind < smpmEvents.Length; ind++)
            {
                if (smpmEvents[ind] == null)
                {
                    smpmEvents[ind] = new SmpmEvent();
                }
            }

            // The reads below reach buf[15], so a shorter size is refused before any indexing.
            if (size < 16)
                return false;
            // Matches the packet id against cmdNum using the SmpmDff83 format before any field is
            // read.
            var isSuccess = SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, cmdNum,
                SmpmDffType.SmpmDff83);
            if (!isSuccess)
                return false;

            // RtcState is bit 3 of buf[1], which is overall bit 11, right after the 0 bit that
            // follows the id.
            rtcState = Convert.ToBoolean((buf[1] & 0x08) >> 3);

            // Day spans overall bits 12..16: the high nibble of buf[1] plus bit 0 of buf[2]. For
            // example, buf[1] = 0x50 and buf[2] = 0x19 give (1 << 4) | 5 = 21, and that same
            // buf[2] gives Mon = 0x18 >> 1 = 12.
            day = (byte)(((buf[2] & 0x01) << 4) | ((buf[1] & 0xf0) >> 4));

            mon = (byte)((buf[2] & 0x1e) >> 1);
            year = (byte)(((buf[3] & 0x07) << 3) | ((buf[2] & 0xe0) >> 5));

            // Each event takes 25 bits, 17 for TimeFix and then 8 for EventId. The four events
            // therefore start at bits 27, 52, 77 and 102, so every later event's masks sit one bit
            // higher within its bytes.
            smpmEvents[0].TimeFix = (uint)((buf[5] & 0x0f) << 13) | ((uint)buf[4] << 5) | (uint)((buf[3] & 0xf8) >> 3);
            smpmEvents[0].EventId = (byte)(((buf[6] & 0x0f) << 4) | ((buf[5] & 0xf0) >> 4));

            smpmEvents[1].TimeFix = (uint)((buf[8] & 0x1f) << 12) | ((uint)buf[7] << 4) | (uint)((buf[6] & 0xf0) >> 4);
            smpmEvents[1].EventId = (byte)(((buf[9] & 0x1f) << 3) | ((buf[8] & 0xe0) >> 5));

            smpmEvents[2].TimeFix = (uint)((buf[11] & 0x3f) << 11) | ((uint)buf[10] << 3) | (uint)((buf[9] & 0xe0) >> 5);
            smpmEvents[2].EventId = (byte)(((buf[12] & 0x3f) << 2) | ((buf[11] & 0xc0) >> 6));

            smpmEvents[3].TimeFix = (uint)((buf[14] & 0x7f) << 10) | ((uint)buf[13] << 2) | (uint)((buf[12] & 0xc0) >> 6);
            // The last EventId ends at bit 126, in the low 7 bits of buf[15]. The top bit of
            // buf[15] is never read.
            smpmEvents[3].EventId = (byte)(((buf[15] & 0x7f) << 1) | ((buf[14] & 0x80) >> 7));

            // The range checks run only after extraction. On failure, the ref outputs and the
            // smpmEvents entries still hold the decoded values even though false is returned.
            if (!SmpmValidateDay(day) || !SmpmValidateMonth(mon) ||
                !SmpmValidateShortJournalYear(year) ||
                !SmpmValidateTimeFix(smpmEvents[0].TimeFix) ||
                !SmpmValidateTimeFix(smpmEvents[1].TimeFix) ||
                !SmpmValidateTimeFix(smpmEvents[2].TimeFix) ||
                !SmpmValidateTimeFix(smpmEvents[3].TimeFix))
            {
               return false;
            }
            return true;
        }
    }
}
