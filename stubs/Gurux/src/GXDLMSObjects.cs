// Stand-in for the Gurux DLMS library (not served here): the COSEM interface classes the callers use, attribute by attribute.
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;

namespace Gurux.DLMS.Objects
{
    public class GXDLMSData : GXDLMSObject
    {
        public GXDLMSData() : this(null) { }
        public GXDLMSData(string ln) : base(ObjectType.Data, ln) { }
        public object Value { get; set; }
        internal override int GetAttributeCount() => 2;
        internal override object GetValue(int index) => index == 2 ? Value : base.GetValue(index);
        /// <summary>An octet string read with no UI type stays raw, in a GXByteBuffer.</summary>
        internal override object SetValue(int index, object value)
        {
            if (index != 2) return base.SetValue(index, value);
            return Value = value is byte[] b && GetUIDataType(2) == DataType.None ? new GXByteBuffer(b) : UI(index, value);
        }
    }

    /// <summary>Value (attribute 2) is scaled by 10^Scaler when read and unscaled when written.</summary>
    public class GXDLMSRegister : GXDLMSObject
    {
        public GXDLMSRegister() : this(null) { }
        public GXDLMSRegister(string ln) : this(ObjectType.Register, ln) { }
        protected GXDLMSRegister(ObjectType type, string ln) : base(type, ln) { }

        public object Value { get; set; }

        /// <summary>The decimal exponent of scaler_unit.</summary>
        public double Scaler { get; set; }

        public Unit Unit { get; set; }

        internal override int GetAttributeCount() => 3;

        private static bool IsNumber(object v) => v is sbyte or byte or short or ushort or int or uint or long or ulong or float or double;

        internal override object GetValue(int index)
        {
            switch (index)
            {
                case 2:
                    // Scaler here holds the decimal exponent, so 0 means no scaling. Gurux's
                    // Scaler holds the factor 10^scaler, so its unscaled value is 1. A raw 1234
                    // with exponent -2 is stored here as 12.34. A caller that assigns a
                    // Gurux-style factor such as 0.01 would get an exponent of 0.01 instead.
                    if (Scaler != 0 && IsNumber(Value))
                    {
                        double raw = Convert.ToDouble(Value) / Math.Pow(10, Scaler);
                        var t = WireType(2);
                        return t == DataType.Float32 || t == DataType.Float64 || t == DataType.None ? raw : Math.Round(raw);
                    }
                    return Value;
                case 3: return new GXStructure { (sbyte)Scaler, new GXEnum((byte)Unit) };
                default: return base.GetValue(index);
            }
        }

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2:
                    Value = Scaler != 0 && IsNumber(value) ? Convert.ToDouble(value) * Math.Pow(10, Scaler) : UI(index, value);
                    return Value;
                case 3:
                    if (value is GXStructure s && s.Count == 2)
                    {
                        Scaler = Convert.ToDouble(s[0]);
                        Unit = (Unit)EnumByte(s[1]);
                    }
                    return value;
                default: return base.SetValue(index, value);
            }
        }
    }

    public class GXDLMSExtendedRegister : GXDLMSRegister
    {
        public GXDLMSExtendedRegister() : this(null) { }
        public GXDLMSExtendedRegister(string ln) : base(ObjectType.ExtendedRegister, ln) { }
        public object Status { get; set; }
        internal GXDateTime CaptureTime { get; set; }
        internal override int GetAttributeCount() => 5;
        internal override object GetValue(int index) => index switch { 4 => Status, 5 => CaptureTime, _ => base.GetValue(index) };
        internal override DataType GetDefaultType(int index) => index == 5 ? DataType.OctetString : base.GetDefaultType(index);
        internal override object SetValue(int index, object value) => index switch
        {
            4 => Status = value,
            5 => CaptureTime = Date(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSDemandRegister : GXDLMSObject
    {
        public GXDLMSDemandRegister() : this(null) { }
        public GXDLMSDemandRegister(string ln) : base(ObjectType.DemandRegister, ln) { }
        internal object CurrentAverageValue { get; set; }
        internal object LastAverageValue { get; set; }
        /// <summary>
        /// Like the register's, this Scaler is the exponent, not the factor 10^scaler that Gurux
        /// exposes.
        /// </summary>
        public double Scaler { get; set; }
        public Unit Unit { get; set; }
        public object Status { get; set; }
        internal GXDateTime CaptureTime { get; set; }
        internal GXDateTime StartTimeCurrent { get; set; }
        public uint Period { get; set; }
        internal ushort NumberOfPeriods { get; set; }
        internal override int GetAttributeCount() => 9;

        internal override object GetValue(int index) => index switch
        {
            2 => CurrentAverageValue,
            3 => LastAverageValue,
            4 => new GXStructure { (sbyte)Scaler, new GXEnum((byte)Unit) },
            5 => Status,
            6 => CaptureTime,
            7 => StartTimeCurrent,
            8 => Period,
            9 => NumberOfPeriods,
            _ => base.GetValue(index)
        };

        internal override DataType GetDefaultType(int index) => index switch
        {
            6 or 7 => DataType.OctetString,
            8 => DataType.UInt32,
            9 => DataType.UInt16,
            _ => base.GetDefaultType(index)
        };

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2: return CurrentAverageValue = UI(index, value);
                case 3: return LastAverageValue = UI(index, value);
                case 4:
                    if (value is GXStructure s && s.Count == 2) { Scaler = Convert.ToDouble(s[0]); Unit = (Unit)EnumByte(s[1]); }
                    return value;
                case 5: return Status = value;
                case 6: return CaptureTime = Date(value);
                case 7: return StartTimeCurrent = Date(value);
                case 8: return Period = Convert.ToUInt32(value);
                case 9: return NumberOfPeriods = Convert.ToUInt16(value);
                default: return base.SetValue(index, value);
            }
        }
    }

    public class GXDLMSClock : GXDLMSObject
    {
        public GXDLMSClock() : this("0.0.1.0.0.255") { }
        public GXDLMSClock(string ln) : base(ObjectType.Clock, ln) { }
        public GXDateTime Time { get; set; }
        public int TimeZone { get; set; }
        public ClockStatus Status { get; set; }
        public GXDateTime Begin { get; set; }
        public GXDateTime End { get; set; }
        internal int Deviation { get; set; }
        public bool Enabled { get; set; }
        internal ClockBase ClockBase { get; set; }
        internal override int GetAttributeCount() => 9;

        internal override object GetValue(int index) => index switch
        {
            2 => Time,
            3 => (short)TimeZone,
            4 => (byte)Status,
            5 => Begin,
            6 => End,
            7 => (sbyte)Deviation,
            8 => Enabled,
            9 => new GXEnum((byte)ClockBase),
            _ => base.GetValue(index)
        };

        internal override DataType GetDefaultType(int index) => index switch
        {
            2 or 5 or 6 => DataType.OctetString,
            3 => DataType.Int16,
            4 => DataType.UInt8,
            7 => DataType.Int8,
            8 => DataType.Boolean,
            9 => DataType.Enum,
            _ => base.GetDefaultType(index)
        };

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2: return Time = Date(value);
                case 3: return TimeZone = Convert.ToInt32(value);
                case 4: return Status = (ClockStatus)Convert.ToInt32(value is GXEnum e ? e.Value : value);
                case 5: return Begin = Date(value);
                case 6: return End = Date(value);
                case 7: return Deviation = Convert.ToInt32(value);
                case 8: return Enabled = Convert.ToBoolean(value);
                case 9: return ClockBase = (ClockBase)EnumByte(value);
                default: return base.SetValue(index, value);
            }
        }
    }

    public class GXDLMSCaptureObject
    {
        public GXDLMSCaptureObject() { }
        public GXDLMSCaptureObject(int attributeIndex, int dataIndex) { AttributeIndex = attributeIndex; DataIndex = dataIndex; }
        public int AttributeIndex { get; set; }
        public int DataIndex { get; set; }
    }

    public class GXDLMSProfileGeneric : GXDLMSObject
    {
        public GXDLMSProfileGeneric() : this(null) { }
        public GXDLMSProfileGeneric(string ln) : base(ObjectType.ProfileGeneric, ln) { }

        public List<object[]> Buffer { get; set; } = new();

        public List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> CaptureObjects { get; set; } = new();

        internal uint CapturePeriod { get; set; }

        internal uint EntriesInUse { get; set; }

        internal uint ProfileEntries { get; set; }

        internal override int GetAttributeCount() => 8;

        /// <summary>
        /// Attributes 5 (sort_method) and 6 (sort_object) have no case here and fall to the base
        /// class, unlike Gurux's profile generic, which reads and writes both.
        /// </summary>
        internal override object GetValue(int index)
        {
            switch (index)
            {
                case 2:
                    {
                        var a = new GXArray();
                        foreach (var row in Buffer) { var s = new GXStructure(); s.AddRange(row); a.Add(s); }
                        return a;
                    }
                case 3:
                    {
                        var a = new GXArray();
                        foreach (var c in CaptureObjects) a.Add(Reference(c.Key, c.Value.AttributeIndex, c.Value.DataIndex));
                        return a;
                    }
                case 4: return CapturePeriod;
                case 7: return EntriesInUse;
                case 8: return ProfileEntries;
                default: return base.GetValue(index);
            }
        }

        internal override DataType GetDefaultType(int index) => index switch
        {
            2 or 3 => DataType.Array,
            4 or 7 or 8 => DataType.UInt32,
            _ => base.GetDefaultType(index)
        };

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2:
                    foreach (var row in Items(value))
                    {
                        var cells = Items(row).ToArray();
                        for (int i = 0; i < cells.Length && i < CaptureObjects.Count; ++i)
                        {
                            var target = CaptureObjects[i].Key;
                            int attr = CaptureObjects[i].Value.AttributeIndex;
                            if (target is GXDLMSClock && attr == 2) cells[i] = Date(cells[i]) ?? cells[i];
                            else if (target is GXDLMSRegister r && attr == 2 && r.Scaler != 0 && cells[i] is not null and not byte[])
                                cells[i] = Convert.ToDouble(cells[i]) * Math.Pow(10, r.Scaler);
                            else if (target != null && attr > 0) cells[i] = target.UI(attr, cells[i]);
                        }
                        Buffer.Add(cells);
                    }
                    return Buffer.ToArray();
                case 3:
                    CaptureObjects = new();
                    foreach (var it in Items(value))
                    {
                        if (it is GXStructure s)
                        {
                            var o = FromReference(s, out int attr, out int data);
                            CaptureObjects.Add(new GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>(o, new GXDLMSCaptureObject(attr, data)));
                        }
                    }
                    return CaptureObjects;
                case 4: return CapturePeriod = Convert.ToUInt32(value);
                case 7: return EntriesInUse = Convert.ToUInt32(value);
                case 8: return ProfileEntries = Convert.ToUInt32(value);
                default: return base.SetValue(index, value);
            }
        }
    }

    public class GXDLMSAssociationLogicalName : GXDLMSObject
    {
        public GXDLMSAssociationLogicalName() : this("0.0.40.0.0.255") { }
        public GXDLMSAssociationLogicalName(string ln) : base(ObjectType.AssociationLogicalName, ln) { }

        internal GXDLMSObjectCollection ObjectList { get; set; } = new();

        /// <summary>The LLS password or HLS secret (attribute 7).</summary>
        public byte[] Secret { get; set; }

        internal override int GetAttributeCount() => 9;

        internal override object GetValue(int index)
        {
            switch (index)
            {
                case 2:
                    {
                        var a = new GXArray();
                        // Each object_list entry gets empty attribute and method access lists in
                        // this stub. Gurux fills them from each object's access settings.
                        foreach (var o in ObjectList)
                            a.Add(new GXStructure { (ushort)o.ObjectType, (byte)o.Version, GXLn.ToBytes(o.LogicalName), new GXStructure { new GXArray(), new GXArray() } });
                        return a;
                    }
                case 7: return Secret;
                default: return base.GetValue(index);
            }
        }

        internal override DataType GetDefaultType(int index) => index == 7 ? DataType.OctetString : base.GetDefaultType(index);

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2:
                    ObjectList = GXDLMSObjectCollection.FromObjectList(value, false);
                    return ObjectList;
                case 7: return Secret = Bytes(value);
                default: return base.SetValue(index, value);
            }
        }
    }

    public enum ScriptActionType { None = 0, Write = 1, Execute = 2 }

    public class GXDLMSScriptAction
    {
        public ScriptActionType Type { get; set; } = ScriptActionType.Write;
        public GXDLMSObject Target { get; set; }
        public int Index { get; set; }
        public object Parameter { get; set; }
        public DataType ParameterDataType { get; set; }
    }

    public class GXDLMSScript
    {
        public int Id { get; set; }
        public List<GXDLMSScriptAction> Actions { get; set; } = new();
    }

    public class GXDLMSScriptTable : GXDLMSObject
    {
        public GXDLMSScriptTable() : this(null) { }
        public GXDLMSScriptTable(string ln) : base(ObjectType.ScriptTable, ln) { }
        public List<GXDLMSScript> Scripts { get; set; } = new();
        internal override int GetAttributeCount() => 2;

        internal override object GetValue(int index)
        {
            if (index != 2) return base.GetValue(index);
            var a = new GXArray();
            foreach (var s in Scripts)
            {
                var actions = new GXArray();
                foreach (var act in s.Actions)
                {
                    var p = new GXByteBuffer();
                    actions.Add(new GXStructure { new GXEnum((byte)act.Type), (ushort)(act.Target?.ObjectType ?? ObjectType.None), GXLn.ToBytes(act.Target?.LogicalName), (sbyte)act.Index, act.Parameter });
                }
                a.Add(new GXStructure { (ushort)s.Id, actions });
            }
            return a;
        }

        internal override DataType GetDefaultType(int index) => index == 2 ? DataType.Array : base.GetDefaultType(index);

        internal override object SetValue(int index, object value)
        {
            if (index != 2) return base.SetValue(index, value);
            Scripts = new();
            foreach (var it in Items(value))
            {
                var s = Items(it);
                if (s.Count < 2) continue;
                var script = new GXDLMSScript { Id = Convert.ToInt32(s[0]) };
                foreach (var a in Items(s[1]))
                {
                    var f = Items(a);
                    if (f.Count < 5) continue;
                    script.Actions.Add(new GXDLMSScriptAction
                    {
                        Type = (ScriptActionType)EnumByte(f[0]),
                        Target = Create((ObjectType)Convert.ToInt32(f[1]), GXLn.ToString(f[2])),
                        Index = Convert.ToInt32(f[3]),
                        Parameter = f[4],
                        ParameterDataType = f[4] == null ? DataType.None : GXDataCodec.TypeOf(f[4])
                    });
                }
                Scripts.Add(script);
            }
            return Scripts;
        }
    }

    public class GXDLMSSeasonProfile
    {
        public GXDLMSSeasonProfile() { }
        public GXDLMSSeasonProfile(byte[] name, GXDateTime start, byte[] weekName) { Name = name; Start = start; WeekName = weekName; }
        public byte[] Name { get; set; }
        public GXDateTime Start { get; set; }
        public byte[] WeekName { get; set; }
    }

    public class GXDLMSWeekProfile
    {
        public GXDLMSWeekProfile() { }
        public GXDLMSWeekProfile(byte[] name, int monday, int tuesday, int wednesday, int thursday, int friday, int saturday, int sunday)
        {
            Name = name; Monday = monday; Tuesday = tuesday; Wednesday = wednesday; Thursday = thursday; Friday = friday; Saturday = saturday; Sunday = sunday;
        }
        public byte[] Name { get; set; }
        public int Monday { get; set; }
        public int Tuesday { get; set; }
        public int Wednesday { get; set; }
        public int Thursday { get; set; }
        public int Friday { get; set; }
        public int Saturday { get; set; }
        public int Sunday { get; set; }
    }

    public class GXDLMSDayProfileAction
    {
        public GXDLMSDayProfileAction() { }
        public GXDLMSDayProfileAction(GXTime startTime, string scriptLogicalName, ushort scriptSelector)
        {
            StartTime = startTime; ScriptLogicalName = scriptLogicalName; ScriptSelector = scriptSelector;
        }
        public GXTime StartTime { get; set; }
        public string ScriptLogicalName { get; set; }
        public ushort ScriptSelector { get; set; }
    }

    public class GXDLMSDayProfile
    {
        public GXDLMSDayProfile() { }
        public GXDLMSDayProfile(int dayId, GXDLMSDayProfileAction[] schedules) { DayId = dayId; DaySchedules = schedules; }
        public int DayId { get; set; }
        public GXDLMSDayProfileAction[] DaySchedules { get; set; } = System.Array.Empty<GXDLMSDayProfileAction>();
    }

    public class GXDLMSActivityCalendar : GXDLMSObject
    {
        public GXDLMSActivityCalendar() : this("0.0.13.0.0.255") { }
        public GXDLMSActivityCalendar(string ln) : base(ObjectType.ActivityCalendar, ln) { }
        public string CalendarNameActive { get; set; }
        public GXDLMSSeasonProfile[] SeasonProfileActive { get; set; }
        public GXDLMSWeekProfile[] WeekProfileTableActive { get; set; }
        public GXDLMSDayProfile[] DayProfileTableActive { get; set; }
        public string CalendarNamePassive { get; set; }
        public GXDLMSSeasonProfile[] SeasonProfilePassive { get; set; }
        public GXDLMSWeekProfile[] WeekProfileTablePassive { get; set; }
        public GXDLMSDayProfile[] DayProfileTablePassive { get; set; }
        /// <summary>activate_passive_calendar_time.</summary>
        public GXDateTime Time { get; set; }
        internal override int GetAttributeCount() => 10;

        private static GXArray Seasons(GXDLMSSeasonProfile[] v)
        {
            var a = new GXArray();
            foreach (var s in v ?? System.Array.Empty<GXDLMSSeasonProfile>()) a.Add(new GXStructure { s.Name ?? System.Array.Empty<byte>(), DateBytes(s.Start), s.WeekName ?? System.Array.Empty<byte>() });
            return a;
        }

        private static GXArray Weeks(GXDLMSWeekProfile[] v)
        {
            var a = new GXArray();
            foreach (var w in v ?? System.Array.Empty<GXDLMSWeekProfile>())
                a.Add(new GXStructure { w.Name ?? System.Array.Empty<byte>(), (byte)w.Monday, (byte)w.Tuesday, (byte)w.Wednesday, (byte)w.Thursday, (byte)w.Friday, (byte)w.Saturday, (byte)w.Sunday });
            return a;
        }

        private static GXArray Days(GXDLMSDayProfile[] v)
        {
            var a = new GXArray();
            foreach (var d in v ?? System.Array.Empty<GXDLMSDayProfile>())
            {
                var actions = new GXArray();
                foreach (var s in d.DaySchedules ?? System.Array.Empty<GXDLMSDayProfileAction>())
                    actions.Add(new GXStructure { DateBytes(s.StartTime), GXLn.ToBytes(s.ScriptLogicalName), s.ScriptSelector });
                a.Add(new GXStructure { (byte)d.DayId, actions });
            }
            return a;
        }

        private static GXDLMSSeasonProfile[] ToSeasons(object v) => Items(v).Select(Items).Where(s => s.Count >= 3)
            .Select(s => new GXDLMSSeasonProfile(Bytes(s[0]), Date(s[1]), Bytes(s[2]))).ToArray();

        private static GXDLMSWeekProfile[] ToWeeks(object v) => Items(v).Select(Items).Where(s => s.Count >= 8)
            .Select(s => new GXDLMSWeekProfile(Bytes(s[0]), Convert.ToInt32(s[1]), Convert.ToInt32(s[2]), Convert.ToInt32(s[3]), Convert.ToInt32(s[4]), Convert.ToInt32(s[5]), Convert.ToInt32(s[6]), Convert.ToInt32(s[7]))).ToArray();

        private static GXDLMSDayProfile[] ToDays(object v) => Items(v).Select(Items).Where(s => s.Count >= 2)
            .Select(s => new GXDLMSDayProfile(Convert.ToInt32(s[0]), Items(s[1]).Select(Items).Where(x => x.Count >= 3)
                .Select(x => new GXDLMSDayProfileAction(Date(x[0]) is GXTime t ? t : ToTime(Date(x[0])), GXLn.ToString(x[1]), Convert.ToUInt16(x[2]))).ToArray())).ToArray();

        private static GXTime ToTime(GXDateTime d) => d == null ? null : new GXTime(d.Value.Hour, d.Value.Minute, d.Value.Second, d.Value.Millisecond);

        internal override object GetValue(int index) => index switch
        {
            2 => Bytes(CalendarNameActive),
            3 => Seasons(SeasonProfileActive),
            4 => Weeks(WeekProfileTableActive),
            5 => Days(DayProfileTableActive),
            6 => Bytes(CalendarNamePassive),
            7 => Seasons(SeasonProfilePassive),
            8 => Weeks(WeekProfileTablePassive),
            9 => Days(DayProfileTablePassive),
            10 => Time,
            _ => base.GetValue(index)
        };

        internal override DataType GetDefaultType(int index) => index switch
        {
            2 or 6 or 10 => DataType.OctetString,
            3 or 4 or 5 or 7 or 8 or 9 => DataType.Array,
            _ => base.GetDefaultType(index)
        };

        internal override object SetValue(int index, object value) => index switch
        {
            2 => CalendarNameActive = Text(value),
            3 => SeasonProfileActive = ToSeasons(value),
            4 => WeekProfileTableActive = ToWeeks(value),
            5 => DayProfileTableActive = ToDays(value),
            6 => CalendarNamePassive = Text(value),
            7 => SeasonProfilePassive = ToSeasons(value),
            8 => WeekProfileTablePassive = ToWeeks(value),
            9 => DayProfileTablePassive = ToDays(value),
            10 => Time = Date(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSSpecialDay
    {
        public ushort Index { get; set; }
        public GXDate Date { get; set; }
        public byte DayId { get; set; }
    }

    public class GXDLMSSpecialDaysTable : GXDLMSObject
    {
        public GXDLMSSpecialDaysTable() : this("0.0.11.0.0.255") { }
        public GXDLMSSpecialDaysTable(string ln) : base(ObjectType.SpecialDaysTable, ln) { }
        public GXDLMSSpecialDay[] Entries { get; set; } = System.Array.Empty<GXDLMSSpecialDay>();
        internal override int GetAttributeCount() => 2;

        internal override object GetValue(int index)
        {
            if (index != 2) return base.GetValue(index);
            var a = new GXArray();
            foreach (var e in Entries ?? System.Array.Empty<GXDLMSSpecialDay>()) a.Add(new GXStructure { e.Index, DateBytes(e.Date), e.DayId });
            return a;
        }

        internal override DataType GetDefaultType(int index) => index == 2 ? DataType.Array : base.GetDefaultType(index);

        internal override object SetValue(int index, object value)
        {
            if (index != 2) return base.SetValue(index, value);
            Entries = Items(value).Select(Items).Where(s => s.Count >= 3).Select(s => new GXDLMSSpecialDay
            {
                Index = Convert.ToUInt16(s[0]),
                Date = Date(s[1]) is GXDate d ? d : new GXDate(Date(s[1])?.Value.DateTime ?? DateTime.MinValue),
                DayId = Convert.ToByte(s[2])
            }).ToArray();
            return Entries;
        }
    }

    public class GXDLMSActionSchedule : GXDLMSObject
    {
        public GXDLMSActionSchedule() : this(null) { }
        public GXDLMSActionSchedule(string ln) : base(ObjectType.ActionSchedule, ln) { }
        internal string ExecutedScriptLogicalName { get; set; }
        internal ushort ExecutedScriptSelector { get; set; }
        public byte Type { get; set; }
        /// <summary>execution_time: each entry is written as time (4 bytes) and date (5 bytes).</summary>
        public GXDateTime[] ExecutionTime { get; set; } = System.Array.Empty<GXDateTime>();
        internal override int GetAttributeCount() => 4;

        internal override object GetValue(int index)
        {
            switch (index)
            {
                case 2: return new GXStructure { GXLn.ToBytes(ExecutedScriptLogicalName), ExecutedScriptSelector };
                case 3: return new GXEnum(Type);
                case 4:
                    {
                        var a = new GXArray();
                        foreach (var t in ExecutionTime ?? System.Array.Empty<GXDateTime>())
                        {
                            var tb = new GXByteBuffer(); GXDateTimeCodec.WriteTime(tb, t);
                            var db = new GXByteBuffer(); GXDateTimeCodec.WriteDate(db, t);
                            a.Add(new GXStructure { tb.Data, db.Data });
                        }
                        return a;
                    }
                default: return base.GetValue(index);
            }
        }

        internal override DataType GetDefaultType(int index) => index == 4 ? DataType.Array : base.GetDefaultType(index);

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2:
                    {
                        var s = Items(value);
                        if (s.Count >= 2) { ExecutedScriptLogicalName = GXLn.ToString(s[0]); ExecutedScriptSelector = Convert.ToUInt16(s[1]); }
                        return value;
                    }
                case 3: return Type = EnumByte(value);
                case 4:
                    {
                        var list = new List<GXDateTime>();
                        foreach (var s in Items(value).Select(Items).Where(x => x.Count >= 2))
                        {
                            var time = Date(s[0]);
                            var date = Date(s[1]);
                            if (time == null || date == null) continue;
                            var v = date.Value;
                            var t = time.Value;
                            list.Add(new GXDateTime(GXDateTimeCodec.Make(v.Year, v.Month, v.Day, t.Hour, t.Minute, t.Second, t.Millisecond, TimeSpan.Zero))
                            {
                                Skip = (date.Skip & (DateTimeSkips.Year | DateTimeSkips.Month | DateTimeSkips.Day | DateTimeSkips.DayOfWeek))
                                    | (time.Skip & (DateTimeSkips.Hour | DateTimeSkips.Minute | DateTimeSkips.Second | DateTimeSkips.Ms))
                                    | DateTimeSkips.Deviation | DateTimeSkips.Status,
                                Extra = date.Extra,
                                DayOfWeek = date.DayOfWeek
                            });
                        }
                        return ExecutionTime = list.ToArray();
                    }
                default: return base.SetValue(index, value);
            }
        }
    }
}
