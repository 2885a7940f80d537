/*
 * Defines the common layout of one 8-byte log record: a 4-byte timestamp followed by a 4-byte
 * Flags word. Each subclass only reinterprets Flags through computed properties. The
 * JsonDerivedType attributes let System.Text.Json write a subclass's own properties when the value
 * is typed as LogRecord.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.EraseData;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.OnOff;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Parameters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.WriteTime;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

//Answer
[JsonDerivedType(typeof(OLP_ON_OFF_ANSWER))]
[JsonDerivedType(typeof(OLP_ON_ANSWER))]
[JsonDerivedType(typeof(OLP_OFF_ANSWER))]
[JsonDerivedType(typeof(OLP_ACCESS_ANSWER))]
[JsonDerivedType(typeof(OLP_ERASE_DATA_ANSWER))]
[JsonDerivedType(typeof(OLP_TIME_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_WRITE_TIME_ANSWER))]
[JsonDerivedType(typeof(OLP_USERS_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_GENERAL_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_IDCS_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_IDCS_STATE_CHANGE_ANSWER))]
[JsonDerivedType(typeof(OLP_ICS_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_MWDI_SETTINGS_ASNWER))]
[JsonDerivedType(typeof(OLP_TIME_CORR_ANSWER))]
[JsonDerivedType(typeof(OLP_CDS_PARAMETERS_ANSWER))]
[JsonDerivedType(typeof(OLP_EWCDS_PARAMETERS_ANSWER))]
[JsonDerivedType(typeof(OLP_MWDI_SUBST_ANSWER))]
[JsonDerivedType(typeof(OLP_ALARM_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_ALARM_EVENT_ANSWER))]
[JsonDerivedType(typeof(OLP_CHANS_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_POINTS_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_TASKS_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_PROFILES_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_TARIFFS_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_POWER_ANSWER))]
[JsonDerivedType(typeof(OLP_GSMMODULE_SETTINGS_ANSWER))]
[JsonDerivedType(typeof(OLP_AGS_ANSWER))]
[JsonDerivedType(typeof(OLP_SELFTEST_ANSWER))]
public abstract class LogRecord
{
    /// <summary>
    /// Converted from bytes 0–3 by the helper with a zero offset.
    /// </summary>
    public DateTimeOffset FixDt { get; }
    public uint Flags { get; }

    /// <summary>
    /// Reads bytes 0 to 7, so a shorter buffer throws; CMD_R_USPD_LOG_ANSWER always passes exactly
    /// 8.
    /// </summary>
    public LogRecord(Memory<byte> bytes)
    {
        var span = bytes.Span;
        FixDt = UspdTypeConverter.GetDT32Date(span[..4], TimeSpan.Zero);
        // Uses the platform byte order. On a little-endian machine, bytes 04 03 02 01 give
        // 0x01020304, so the derived properties see byte 4 as the low byte.
        Flags = BitConverter.ToUInt32(span.Slice(4, 4).ToArray());
    }
}
