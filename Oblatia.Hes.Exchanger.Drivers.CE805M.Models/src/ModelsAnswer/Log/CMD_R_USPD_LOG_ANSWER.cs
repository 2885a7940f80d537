/*
 * Parses a log-page answer. The first three bytes hold the page, the offset and the count, and the
 * rest is cut into 8-byte records. The constructor sets LogPage first, and only then does
 * parseRecords run. This order matters because GetBuilderObject reads LogPage to pick the
 * LogRecord subclass that is built for every record. buildObject then creates each record by
 * reflection, using that subclass's Memory<byte> constructor.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.EraseData;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.OnOff;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Parameters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.WriteTime;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_USPD_LOG_;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.Settings;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class CMD_R_USPD_LOG_ANSWER
{
    /// <summary>
    /// Cast from byte 0 with no range check, so an unlisted value only fails later, in the default
    /// arm of GetBuilderObject.
    /// </summary>
    public LogPage LogPage { get; }
    public byte RecordsOffset { get; }
    /// <summary>
    /// Stored as received; the number of parsed records comes from the payload length instead.
    /// </summary>
    public byte RecordsCount { get; }
    public IEnumerable<LogRecord> LogRecords { get; }

    public CMD_R_USPD_LOG_ANSWER(Memory<byte> bytes)
    {
        var b = bytes.Span;
        LogPage = (LogPage)b[0];
        RecordsOffset = b[1];
        RecordsCount = b[2];
        // ToArray copies everything after the 3-byte header, so the records do not share the
        // caller's buffer.
        LogRecords = parseRecords(b[3..].ToArray());
    }

    private IEnumerable<LogRecord> parseRecords(Memory<byte> bytes)
    {
        var logRecordConstructor = GetBuilderObject();
        List<LogRecord> records = new();

        // Steps through the payload in 8-byte records: 24 bytes give records at 0, 8 and 16. If
        // the length is not a multiple of 8, Slice throws ArgumentOutOfRangeException on the last
        // partial chunk.
        for (int i = 0; i < bytes.Length; i += 8)
        {
            // The length expression always equals 8.
            var raw = bytes.Slice(i, (i + 8) - i);
            var logRecord = logRecordConstructor(raw);
            records.Add(logRecord);
        }

        return records;
    }

    /// <summary>
    /// Runs once per answer, before any record is read, so an unlisted page throws
    /// NotImplementedException even when the payload is empty.
    /// </summary>
    private Func<Memory<byte>, LogRecord> GetBuilderObject() => LogPage switch
    {
        LogPage.OLP_ACCESS => buildObject<OLP_ACCESS_ANSWER>,           //OLP_ACCESS
        LogPage.OLP_ON_OFF => buildObject<OLP_ON_OFF_ANSWER>,           //OLP_ON_OFF
        LogPage.OLP_ERASE_DATA => buildObject<OLP_ERASE_DATA_ANSWER>,   //OLP_ERASE_DATA
        LogPage.OLP_TIME_SETTINGS => buildObject<OLP_TIME_SETTINGS_ANSWER>, //OLP_TIME_SETTINGS
        LogPage.OLP_WRITE_TIME => buildObject<OLP_WRITE_TIME_ANSWER>,   //OLP_WRITE_TIME
        LogPage.OLP_TIME_CORR => buildObject<OLP_TIME_CORR_ANSWER>,     //OLP_TIME_CORR
        LogPage.OLP_USERS_SETTINGS => buildObject<OLP_USERS_SETTINGS_ANSWER>, //OLP_USERS_SETTINGS
        LogPage.OLP_GENERAL_SETTINGS => buildObject<OLP_GENERAL_SETTINGS_ANSWER>, //OLP_GENERAL_SETTINGS
        LogPage.OLP_IDCS_SETTINGS => buildObject<OLP_IDCS_SETTINGS_ANSWER>, //OLP_IDCS_SETTINGS
        LogPage.OLP_IDCS_STATE_CHANGE => buildObject<OLP_IDCS_STATE_CHANGE_ANSWER>, //OLP_IDCS_STATE_CHANGE
        LogPage.OLP_MWDI_SETTINGS => buildObject<OLP_MWDI_SETTINGS_ASNWER>, //OLP_MWDI_SETTINGS
        LogPage.OLP_CDS_PARAMETERS => buildObject<OLP_CDS_PARAMETERS_ANSWER>,//OLP_CDS_PARAMETERS
        LogPage.OLP_EWCDS_PARAMETERS => buildObject<OLP_EWCDS_PARAMETERS_ANSWER>, //OLP_EWCDS_PARAMETERS
        LogPage.OLP_ALARM_SETTINGS => buildObject<OLP_ALARM_SETTINGS_ANSWER>, //OLP_ALARM_SETTINGS
        LogPage.OLP_TASKS_SETTINGS => buildObject<OLP_TASKS_SETTINGS_ANSWER>, //OLP_TASKS_SETTINGS
        LogPage.OLP_PROFILES_SETTINGS => buildObject<OLP_PROFILES_SETTINGS_ANSWER>, //OLP_PROFILES_SETTINGS
        LogPage.OLP_TARIFFS_SETTINGS => buildObject<OLP_TARIFFS_SETTINGS_ANSWER>, //OLP_TARIFFS_SETTINGS
        LogPage.OLP_POWER => buildObject<OLP_POWER_ANSWER>, //OLP_POWER
        LogPage.OLP_GSMMODULE_SETTINGS => buildObject<OLP_GSMMODULE_SETTINGS_ANSWER>, //OLP_GSMMODULE_SETTINGS
        LogPage.OLP_AGS => buildObject<OLP_AGS_ANSWER>, //OLP_AGS
        LogPage.OLP_SELFTEST => buildObject<OLP_SELFTEST_ANSWER>, //OLP_SELFTEST

        _ => throw new NotImplementedException($"Отсустсвует  реализация парсинга для журнала{LogPage}")
    };

    private LogRecord buildObject<T>(Memory<byte> raw) where T : LogRecord
    {
        // Copies the 8-byte chunk again, so each record owns its own array.
        object[] parametersContructor = [new Memory<byte>(raw.ToArray())];
        // GetConstructor looks for a public instance constructor taking exactly one Memory<byte>,
        // which Activator needs; any record type added to the switch must keep one.
        if (typeof(T).GetConstructor([typeof(Memory<byte>)]) == null)
        {
            throw new NotImplementedException("Конструктор типа Type не содержит реализацию Memory<byte>()");
        }

        // An exception thrown inside the record constructor reaches the caller wrapped in
        // TargetInvocationException.
        var record = (T?)Activator.CreateInstance(typeof(T), parametersContructor);

        if (record == null)
        {
            throw new NullReferenceException("Не удалось создать объект типа Type");
        }

        return record;
    }
}
