namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Описывает описание типов событий вида воздействия на устройство.
/// </summary>
public enum DeviceActionType
{
    /// <summary>
    /// Событие чтения данных устройства.
    /// </summary>
    Read,

    /// <summary>
    /// Событие записи данных устройства.
    /// </summary>
    Write,

    /// <summary>
    /// Событие выполнения команды на устройстве.
    /// </summary>
    Execute,

    /// <summary>
    /// Событие отмены выполнения действия на устройстве.
    /// </summary>
    Cancel,

    /// <summary>
    /// Чтение всей доступной информации у единицы устройства.
    /// </summary>
    ReadAll,

    /// <summary>
    /// Exchange write: a page may leave it out (the special days page does).
    /// </summary>
    ExchangeWrite,
    // Names callers use for the members above.
    READ = Read, ReadData = Read, ReadDevice = Read, ReadFromDevice = Read, Reading = Read, Get = Read,
    GetValues = Read, GetSetting = Read, ReadTags = Read, Meas = Read, RequestProfile = Read,
    None = Read, READ_CNTR = Read, Exchange = Read,
    WRITE = Write, WriteData = Write, WriteToDevice = Write, WriteFromDevice = Write, Writing = Write,
    SetDeviceParameters = Write, SetProfile = Write, Set = Write, Add = Write,
    Clone = Write, WriteAllData = Write, ReadAllData = Read,
    Command = Execute, CommandExecution = Execute, Exec = Execute, ExecCommand = Execute,
    ExecuteCommand = Execute, CustomCommand = Execute, Run = Execute, RUN = Execute,
    ManualActiveSelection = Execute, Recalc = Execute, Exam = Execute,
    ReadAllDevices = ReadAll, UpdateState = ReadAll, Refresh = ReadAll
}
