#nullable disable
namespace Oblatia.AdminTools.Infrastructure;

/// <summary>
/// Конфигурация <c>SqliteBackuperConfig</c>.
/// </summary>
/// <param name="BackupDirectoryName">Имя директории для резервных копий.</param>
/// <param name="SourceDatabaseFileName">Имя файла базы данных.</param>
/// <param name="CopyCount">Количество копий.</param>
/// <param name="BackupFileMaxSizeBytes">Максимальный размер файла резервной копии в байтах.</param>
public record SqliteBackuperConfig(string BackupDirectoryName = "databaseBackup", string SourceDatabaseFileName = "app.db", int CopyCount = 5, long BackupFileMaxSizeBytes = -1)
{
    /// <summary>
    /// The form the program's start uses: the number of copies kept and the size in kilobytes (-1: no limit).
    /// </summary>
    public SqliteBackuperConfig(string backupDirectoryName, string sourceDatabaseFileName, int countKeepFiles, int maxFileSizeKilobytes)
        : this(backupDirectoryName, sourceDatabaseFileName, countKeepFiles, maxFileSizeKilobytes < 0 ? -1 : maxFileSizeKilobytes * 1024L) { }
}
