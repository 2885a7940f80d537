// Stand-in for the Gurux DLMS library (not served here): COSEM date-time, date and time values with skipped fields.
using Gurux.DLMS.Enums;

namespace Gurux.DLMS
{
    public class GXDateTime
    {
        public GXDateTime() : this(DateTime.Now) { }

        public GXDateTime(DateTime value)
        {
            Value = value.Kind == DateTimeKind.Utc ? new DateTimeOffset(value) : new DateTimeOffset(value, TimeZoneInfo.Local.GetUtcOffset(value));
        }

        public GXDateTime(DateTime value, TimeZoneInfo timeZone)
        {
            Value = new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), timeZone.GetUtcOffset(value));
        }

        public GXDateTime(DateTimeOffset value) { Value = value; }

        public DateTimeOffset Value { get; set; }

        public DateTimeSkips Skip { get; set; }

        public DateTimeExtraInfo Extra { get; set; }

        /// <summary>1 = Monday .. 7 = Sunday; 0 takes it from Value.</summary>
        public int DayOfWeek { get; set; }

        public ClockStatus Status { get; set; }

        /// <summary>The 12-byte COSEM date-time as hex.</summary>
        public string ToHex(bool addSpace, bool useMeterTimeZone)
        {
            var bb = new GXByteBuffer();
            GXDateTimeCodec.WriteDateTime(bb, this);
            return GXCommonCore.ToHex(bb.Data, addSpace);
        }

        public override string ToString() => Value.DateTime.ToString();
    }

    public class GXDate : GXDateTime
    {
        public GXDate() { Skip = DateOnlySkips; }

        public GXDate(DateTime value) : base(value.Date) { Skip = DateOnlySkips; }

        public GXDate(int year, int month, int day) : base(DateTimeOffset.MinValue)
        {
            var skip = DateOnlySkips;
            if (year < 1 || year >= 0xFFFF) { year = 1; skip |= DateTimeSkips.Year; }
            Value = GXDateTimeCodec.Make(year, month, day, 0, 0, 0, 0, TimeSpan.Zero);
            Skip = skip;
        }

        internal const DateTimeSkips DateOnlySkips = DateTimeSkips.Hour | DateTimeSkips.Minute | DateTimeSkips.Second | DateTimeSkips.Ms | DateTimeSkips.Deviation | DateTimeSkips.Status;

        public override string ToString() => Value.DateTime.ToShortDateString();
    }

    public class GXTime : GXDateTime
    {
        public GXTime() { Skip = TimeOnlySkips; }

        public GXTime(int hour, int minute, int second, int millisecond) : base(DateTimeOffset.MinValue)
        {
            Value = GXDateTimeCodec.Make(1, 1, 1, hour, minute, second, millisecond, TimeSpan.Zero);
            Skip = TimeOnlySkips;
        }

        internal const DateTimeSkips TimeOnlySkips = DateTimeSkips.Year | DateTimeSkips.Month | DateTimeSkips.Day | DateTimeSkips.DayOfWeek | DateTimeSkips.Deviation | DateTimeSkips.Status;

        public override string ToString() => Value.DateTime.ToLongTimeString();
    }

    /// <summary>Encodes and decodes the COSEM date (5 bytes), time (4 bytes) and date-time (12 bytes) forms.</summary>
    internal static class GXDateTimeCodec
    {
        internal static DateTimeOffset Make(int year, int month, int day, int hour, int minute, int second, int ms, TimeSpan offset)
        {
            year = Math.Clamp(year, 1, 9999);
            month = Math.Clamp(month, 1, 12);
            day = Math.Clamp(day, 1, DateTime.DaysInMonth(year, month));
            var dt = new DateTime(year, month, day, Math.Clamp(hour, 0, 23), Math.Clamp(minute, 0, 59), Math.Clamp(second, 0, 59), Math.Clamp(ms, 0, 999));
            try { return new DateTimeOffset(dt, offset); }
            catch (ArgumentOutOfRangeException) { return new DateTimeOffset(dt, TimeSpan.Zero); }
        }

        private static int Dow(GXDateTime v) => v.DayOfWeek != 0 ? v.DayOfWeek : v.Value.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int)v.Value.DayOfWeek;

        internal static void WriteDate(GXByteBuffer bb, GXDateTime v)
        {
            var s = v.Skip;
            bb.SetUInt16(s.HasFlag(DateTimeSkips.Year) ? (ushort)0xFFFF : (ushort)v.Value.Year);
            if (v.Extra.HasFlag(DateTimeExtraInfo.DstBegin)) bb.SetUInt8(0xFE);
            else if (v.Extra.HasFlag(DateTimeExtraInfo.DstEnd)) bb.SetUInt8(0xFD);
            else bb.SetUInt8(s.HasFlag(DateTimeSkips.Month) ? (byte)0xFF : (byte)v.Value.Month);
            if (v.Extra.HasFlag(DateTimeExtraInfo.LastDay)) bb.SetUInt8(0xFE);
            else if (v.Extra.HasFlag(DateTimeExtraInfo.LastDay2)) bb.SetUInt8(0xFD);
            else bb.SetUInt8(s.HasFlag(DateTimeSkips.Day) ? (byte)0xFF : (byte)v.Value.Day);
            bb.SetUInt8(s.HasFlag(DateTimeSkips.DayOfWeek) ? (byte)0xFF : (byte)Dow(v));
        }

        internal static void WriteTime(GXByteBuffer bb, GXDateTime v)
        {
            var s = v.Skip;
            bb.SetUInt8(s.HasFlag(DateTimeSkips.Hour) ? (byte)0xFF : (byte)v.Value.Hour);
            bb.SetUInt8(s.HasFlag(DateTimeSkips.Minute) ? (byte)0xFF : (byte)v.Value.Minute);
            bb.SetUInt8(s.HasFlag(DateTimeSkips.Second) ? (byte)0xFF : (byte)v.Value.Second);
            bb.SetUInt8(s.HasFlag(DateTimeSkips.Ms) ? (byte)0xFF : (byte)(v.Value.Millisecond / 10));
        }

        internal static void WriteDateTime(GXByteBuffer bb, GXDateTime v)
        {
            WriteDate(bb, v);
            WriteTime(bb, v);
            // Deviation: minutes from local time to UTC, 0x8000 when not given.
            bb.SetUInt16(v.Skip.HasFlag(DateTimeSkips.Deviation) ? (ushort)0x8000 : (ushort)(short)-v.Value.Offset.TotalMinutes);
            bb.SetUInt8(v.Skip.HasFlag(DateTimeSkips.Status) ? (byte)0xFF : (byte)v.Status);
        }

        private static (int year, int month, int day, int dow, DateTimeSkips skip, DateTimeExtraInfo extra) ReadDateParts(GXByteBuffer bb)
        {
            var skip = DateTimeSkips.None;
            var extra = DateTimeExtraInfo.None;
            int year = bb.GetUInt16();
            if (year == 0xFFFF || year == 0) { year = 1; skip |= DateTimeSkips.Year; }
            int month = bb.GetUInt8();
            if (month == 0xFE) { month = 1; extra |= DateTimeExtraInfo.DstBegin; }
            else if (month == 0xFD) { month = 1; extra |= DateTimeExtraInfo.DstEnd; }
            else if (month == 0xFF || month == 0 || month > 12) { month = 1; skip |= DateTimeSkips.Month; }
            int day = bb.GetUInt8();
            if (day == 0xFE) { day = 1; extra |= DateTimeExtraInfo.LastDay; }
            else if (day == 0xFD) { day = 1; extra |= DateTimeExtraInfo.LastDay2; }
            else if (day == 0xFF || day == 0 || day > 31) { day = 1; skip |= DateTimeSkips.Day; }
            int dow = bb.GetUInt8();
            if (dow == 0xFF) { dow = 0; skip |= DateTimeSkips.DayOfWeek; }
            return (year, month, day, dow, skip, extra);
        }

        private static (int h, int m, int s, int ms, DateTimeSkips skip) ReadTimeParts(GXByteBuffer bb)
        {
            var skip = DateTimeSkips.None;
            int h = bb.GetUInt8(), m = bb.GetUInt8(), s = bb.GetUInt8(), hs = bb.GetUInt8();
            if (h == 0xFF) { h = 0; skip |= DateTimeSkips.Hour; }
            if (m == 0xFF) { m = 0; skip |= DateTimeSkips.Minute; }
            if (s == 0xFF) { s = 0; skip |= DateTimeSkips.Second; }
            if (hs == 0xFF) { hs = 0; skip |= DateTimeSkips.Ms; }
            return (h, m, s, hs * 10, skip);
        }

        internal static GXDateTime ReadDateTime(GXByteBuffer bb)
        {
            var d = ReadDateParts(bb);
            var t = ReadTimeParts(bb);
            int dev = bb.GetInt16();
            int status = bb.GetUInt8();
            var skip = d.skip | t.skip;
            TimeSpan offset;
            if (dev == -32768) { skip |= DateTimeSkips.Deviation; offset = TimeZoneInfo.Local.BaseUtcOffset; }
            else offset = TimeSpan.FromMinutes(-dev);
            if (status == 0xFF) { skip |= DateTimeSkips.Status; status = 0; }
            return new GXDateTime(Make(d.year, d.month, d.day, t.h, t.m, t.s, t.ms, offset))
            { Skip = skip, Extra = d.extra, DayOfWeek = d.dow, Status = (ClockStatus)status };
        }

        internal static GXDate ReadDate(GXByteBuffer bb)
        {
            var d = ReadDateParts(bb);
            return new GXDate { Value = Make(d.year, d.month, d.day, 0, 0, 0, 0, TimeSpan.Zero), Skip = GXDate.DateOnlySkips | d.skip, Extra = d.extra, DayOfWeek = d.dow };
        }

        internal static GXTime ReadTime(GXByteBuffer bb)
        {
            var t = ReadTimeParts(bb);
            return new GXTime { Value = Make(1, 1, 1, t.h, t.m, t.s, t.ms, TimeSpan.Zero), Skip = GXTime.TimeOnlySkips | t.skip };
        }
    }
}
