using System.Runtime.InteropServices;

using Hardware.Info;

namespace Oblatia.AdminTools.SystemInfo;

/// <summary>
/// Класс системной информации о информационной системе
/// </summary>
public class SystemInfo
{
    /// <summary>
    /// Holds one complete reading. The arrays are stored as given and are not copied.
    /// </summary>
    public SystemInfo(EnvinromentInfo Env, OSInforation OS, CPUInfo[] CpuInfo, DiskInfo[] DisksInfo, RAMInfo RAMInfo)
    {
        this.Env = Env;
        this.OS = OS;
        this.CpuInfo = CpuInfo;
        this.DisksInfo = DisksInfo;
        this.RAMInfo = RAMInfo;
    }

    /// <summary>
    /// Информация о ПК, на котором запущен сервис
    /// </summary>
    public EnvinromentInfo Env { get; init; }
    /// <summary>
    /// Информация о операционной системе ПК, на котором запущен сервис
    /// </summary>
    public OSInforation OS { get; init; }
    /// <summary>
    /// Информация о CPU ПК, на котором запущен сервис
    /// </summary>
    public CPUInfo[] CpuInfo { get; init; }
    /// <summary>
    /// Информация о подключённых дисках ПК, на котором запущен сервис
    /// </summary>
    public DiskInfo[] DisksInfo { get; init; }
    /// <summary>
    /// Информация об установленной оперативной памяти ПК, на котором запущен сервис
    /// </summary>
    public RAMInfo RAMInfo { get; init; }

    public void Deconstruct(out EnvinromentInfo Env, out OSInforation OS, out CPUInfo[] CpuInfo, out DiskInfo[] DisksInfo, out RAMInfo RamInfo)
    {
        Env = this.Env;
        OS = this.OS;
        CpuInfo = this.CpuInfo;
        DisksInfo = this.DisksInfo;
        RamInfo = this.RAMInfo;
    }
}

/// <summary>
/// Информация об окружении информационной системе
/// </summary>
public class EnvinromentInfo
{
    public EnvinromentInfo(string MachineName, string ApplicationInstallFolder)
    {
        this.MachineName = MachineName;
        this.ApplicationInstallFolder = ApplicationInstallFolder;
    }

    /// <summary>
    /// Машинное имя ПК, на котором запущен сервис
    /// </summary>
    public string MachineName { get; init; }
    /// <summary>
    /// Каталог, в котором установлено веб-приложение
    /// </summary>
    public string ApplicationInstallFolder { get; init; }

    public void Deconstruct(out string MachineName, out string ApplicationInstallFolder)
    {
        MachineName = this.MachineName;
        ApplicationInstallFolder = this.ApplicationInstallFolder;
    }
}
/// <summary>
/// Информация об операционной системе, на которой запущен сервис
/// </summary>
public class OSInforation
{
    public OSInforation(string Family, string Name, string Version, string Architecture)
    {
        this.Family = Family;
        this.Version = Version;
        this.Architecture = Architecture;
        this.Name = Name;
    }

    /// <summary>
    /// Тип ОС, на которой запущен сервис
    /// </summary>
    public string Family { get; init; }
    /// <summary>
    /// Версия ОС, на которой работает сервис
    /// </summary>
    public string Version { get; init; }
    /// <summary>
    /// Архитектура ОС, на которой работает сервис
    /// </summary>
    public string Architecture { get; init; }
    /// <summary>
    /// Отображаемое название ОС, на которой работает сервис
    /// </summary>
    public string Name { get; init; }

    public void Deconstruct(out string Family, out string Name, out string Version, out string Architecture)
    {
        Family = this.Family;
        Name = this.Name;
        Version = this.Version;
        Architecture = this.Architecture;
    }
}

/// <summary>
/// Информация о CPU
/// </summary>
public class CPUInfo
{
    public CPUInfo(string ModelName, int? NumberOfCores, int? ClockSpeedMHz)
    {
        this.ModelName = ModelName;
        this.NumberOfCores = NumberOfCores;
        this.ClockSpeedMHz = ClockSpeedMHz;
    }

    /// <summary>
    /// Модель CPU, работающая сервис
    /// </summary>
    public string ModelName { get; init; }
    /// <summary>
    /// Количество ядер CPU
    /// </summary>
    public int? NumberOfCores { get; init; }
    /// <summary>
    /// Тактовая частота CPU [МГц]
    /// </summary>
    public int? ClockSpeedMHz { get; init; }

    public void Deconstruct(out string ModelName, out int? NumberOfCores, out int? ClockSpeedMHz)
    {
        ModelName = this.ModelName;
        NumberOfCores = this.NumberOfCores;
        ClockSpeedMHz = this.ClockSpeedMHz;
    }
}

/// <summary>
/// Информация об ОЗУ
/// </summary>
public class RAMInfo
{
    public RAMInfo (ulong TotalMemoryBytes,  ulong FreeMemoryBytes) 
    {
        this.TotalMemoryBytes = TotalMemoryBytes;
        this.FreeMemoryBytes = FreeMemoryBytes;
    }

    /// <summary>
    /// Общий объём оперативной памяти [байты]
    /// </summary>
    public ulong TotalMemoryBytes { get; init; }

    /// <summary>
    /// Свободный объём оперативной памяти [байты]
    /// </summary>
    public ulong FreeMemoryBytes { get; init; }

    /// <summary>
    /// Доля свободной памяти
    /// </summary>
    public double FreePercentage =>
        (double)FreeMemoryBytes / TotalMemoryBytes;

    /// <summary>
    /// Человекочитаемый общий объём памяти
    /// </summary>
    public string HumanizedTotalMemory =>
        GetHuminizedSize(TotalMemoryBytes) ?? "";

    /// <summary>
    /// The order of captions must match successive powers of 1024, starting from index 0 for bytes.
    /// </summary>
    private static readonly string[] _sizeCaption = { "bytes", "KB", "MB", "GB", "TB" };

    private string? GetHuminizedSize(ulong totalMemoryBytes)
    {
        double size = totalMemoryBytes;
        string lastCaption = _sizeCaption[0];

        // Divides by 1024 while the value is above 1024, stopping at TB. For example 17179869184
        // bytes gives 16.00 GB, and exactly 1024 bytes stays "1,024.00 bytes", because the test is
        // <= rather than <.
        for (int i = 1; i < _sizeCaption.Length; i++)
        {
            if (size <= 1024)
                break;

            size /= 1024;
            lastCaption = _sizeCaption[i];
        }

        // N2 formats with the current culture, so group and decimal separators differ between
        // locales.
        return $"{size:N2} {lastCaption}";
    }

    public void Deconstruct(out ulong TotalMemoryBytes, out ulong FreeMemoryBytes)
    {
        TotalMemoryBytes = this.TotalMemoryBytes;
        FreeMemoryBytes = this.FreeMemoryBytes;
    }
}

/// <summary>
/// Информация о диске
/// </summary>
public class DiskInfo
{
    public DiskInfo(uint index, string name, string caption, string description, ulong size)
    {
        this.index = index;
        this.name = name;
        this.caption = caption;
        this.description = description;
        this.size = size;
    }

    /// <summary>
    /// Индекс диска
    /// </summary>
    public uint index { get; init; }
    /// <summary>
    /// Название диска. В Linux - данное свойство может вернуть название /dev/sda, например, но при этом не являлся логическим,
    /// не содержащим файловую систему. Лучше использовать <c>name</c> 
    /// </summary>
    public string name { get; init; }
    /// <summary>
    /// Отображаемое имя диска
    /// </summary>
    public string caption { get; init; }
    /// <summary>
    /// Отображаемое описание диска
    /// </summary>
    public string description { get; init; }
    /// <summary>
    /// Информация об общем объёме диска [байты]
    /// </summary>
    public ulong size { get; init; }

    public void Deconstruct(out uint index, out string name, out string caption, out string description, out ulong size)
    {
        index = this.index;
        name = this.name;
        caption = this.caption;
        description = this.description;
        size = this.size;
    }
}

/// <summary>
/// Сборщик данных о системе
/// </summary>
public static class SystemInfoProvider
{
    private static HardwareInfo _hardwareInfo;
    private static Thread _updateThread;
    private static TaskCompletionSource _tcs;

    static SystemInfoProvider()
    {
        // Continuations of LoadTask run asynchronously, so awaiting code never runs inline on the
        // polling thread and cannot stall the loop.
        _tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        // Hardware.Info is built without a timeout argument on Windows and with a 5 second one
        // elsewhere.
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            _hardwareInfo = new HardwareInfo(null);
        else
            _hardwareInfo = new HardwareInfo(TimeSpan.FromSeconds(5));

        _updateThread = new Thread(() =>
        {
            while (true)
            {
                try
                {
                    // The CPU refresh samples processor load, waiting 500 ms, so each pass takes
                    // at least that long before the fixed 5 second sleep.
                    _hardwareInfo.RefreshCPUList(includePercentProcessorTime: true, cpuPercentWait: 500, refresh: true);
                    _hardwareInfo.RefreshMemoryList();
                    _hardwareInfo.RefreshMemoryStatus();
                    _hardwareInfo.RefreshDriveList();
                    _hardwareInfo.RefreshOperatingSystem();

                    // The task is completed at most once: later passes skip this check, so
                    // SetResult is never called twice on the same source.
                    if (!_tcs.Task.IsCompleted) 
                    {
                        // Completion needs at least one CPU, a non-blank OS name and at least one
                        // memory module. If a host never reports all three, LoadTask never
                        // completes.
                        if (_hardwareInfo.CpuList.Count > 0 && !string.IsNullOrWhiteSpace(_hardwareInfo.OperatingSystem.Name) && _hardwareInfo.MemoryList.Count > 0)
                            _tcs.SetResult();
                    }
                }
                catch (Exception){}

                // A 5 second pause between passes, so readings may be up to that old plus the time
                // of one pass.
                Thread.Sleep(5000);
            }
        }) { 
            // A background thread does not keep the process alive, so the endless loop never
            // blocks shutdown.
            IsBackground = true, 
            Name="System Information Provider" 
        };

        // The thread starts from the static constructor, so the first touch of any member of this
        // class begins polling.
        _updateThread.Start();
    }

    /// <summary>
    /// Таск, в котором задача загрузки провайдера системной информации. Пока выполнение данной задачи не будет выполнено, 
    /// получить информацию с сервера, скорее всего, не получится.
    /// </summary>
    public static Task LoadTask => _tcs.Task;

    /// <summary>
    /// Получить текущую информацию о системе
    /// </summary>
    public static SystemInfo GetSystemInfo()
    {
        // These values come from the last background pass. Before LoadTask completes they may be
        // empty or incomplete.
        var osName = _hardwareInfo.OperatingSystem.Name;
        var osVersion = _hardwareInfo.OperatingSystem.Version.ToString();
        var osFamily = GetOSPlatform().ToString();
        var osArchitecture = RuntimeInformation.OSArchitecture.ToString();

        var computerName = Environment.MachineName;
        // With no entry assembly, or an empty location, the folder becomes an empty string.
        var installFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly()?.Location) ?? "";

        // Memory status is refreshed again here, so free memory is current at call time while CPU,
        // disk and OS data may lag by one polling cycle.
        _hardwareInfo.RefreshMemoryStatus();

        return new SystemInfo
        (
            new EnvinromentInfo(
                MachineName: computerName,
                ApplicationInstallFolder: installFolder
            ),
            new OSInforation(
                Family: osFamily,
                Name: osName,
                Version: osVersion,
                Architecture: osArchitecture
            ),
            CpuInfo: _hardwareInfo.CpuList.Select(x => new CPUInfo(
                    ModelName: x.Name,
                    NumberOfCores: (int)x.NumberOfCores,
                    ClockSpeedMHz: (int)x.MaxClockSpeed
                )
            ).ToArray(),

            DisksInfo: _hardwareInfo.DriveList.Select(x => new DiskInfo(
                    index: x.Index,
                    name: x.Name,
                    caption: x.Caption,
                    description: x.Description,
                    size: x.Size
                )
            ).ToArray(),
            RAMInfo: new RAMInfo(
                TotalMemoryBytes: _hardwareInfo.MemoryStatus.TotalPhysical,
                FreeMemoryBytes: _hardwareInfo.MemoryStatus.AvailablePhysical
            )
        );
    }

    /// <summary>
    /// Получить платформу операционной системы
    /// </summary>
    public static OSPlatform GetOSPlatform()
    {
        // Checked in the order Windows, Linux, OSX; any other platform is reported under the
        // placeholder name "UNKNOWN", never as null.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return OSPlatform.Windows;
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            return OSPlatform.Linux;
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            return OSPlatform.OSX;

        return OSPlatform.Create("UNKNOWN");
    }
}
