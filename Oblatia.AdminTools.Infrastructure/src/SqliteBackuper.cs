/*
 * Makes timestamped copies of a SQLite database file under the application data folder and
 * restores the database from such a copy. Backup logs around DoBackup, which builds paths from the
 * config, prunes older copies through BackupFiles and then copies the live database with SQLite's
 * backup call. RestoreBackup works on its own: it releases pooled connections, renames the current
 * database aside and copies the chosen backup into its place.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.Core.Abstractions;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Infrastructure;

public class SqliteBackuper
{
    /// <summary>
    /// Names new copies and picks them out in BackupFiles; the filter checks only how a name ends,
    /// so any file in the folder ending with these letters counts.
    /// </summary>
    private const string _backupFileSuffix = "backup";
    private readonly IApplicationDirectories _applicationDirectories;
    private readonly SqliteBackuperConfig _config;
    private readonly ILogger<SqliteBackuper> _logger;

    public SqliteBackuper(
        ILogger<SqliteBackuper> logger,
        SqliteBackuperConfig config,
        IApplicationDirectories applicationDirectories)
    {
        _logger = logger;
        _config = config;
        _applicationDirectories = applicationDirectories;
    }

    /// <summary>
    /// Отсортированные коллекция <c>BackupFiles</c>  (от новых к старым).
    /// </summary>
    public FileInfo[] BackupFiles
    {
        // Reads the folder on each access and returns an empty array if it is missing, without
        // creating it; newest-first order puts the oldest copies at the highest indices.
        get
        {
            var backupDir = Path.Combine(_applicationDirectories.Data, _config.BackupDirectoryName);
            
            if (!Directory.Exists(backupDir))
            {
                return Array.Empty<FileInfo>();
            }

            return new DirectoryInfo(backupDir)
                .GetFiles()
                .Where(x => x.Name.EndsWith(_backupFileSuffix))
                .OrderByDescending(x => x.CreationTime)
                .ToArray();
        }
    }

    /// <summary>
    /// Создание резервной копии превращается в простой вызов метода.
    /// Метод выполняет все действия сам.
    /// Внутри него используются пути из конфигурации и вспомогательный метод DoBackup.
    /// </summary>
    public async Task Backup()
    {
        _logger.LogInformation("Backup started");

        await DoBackup();

        _logger.LogInformation("Backup complete");
    }

    private async Task DoBackup()
    {
        var dbFilePath = Path.Combine(_applicationDirectories.Data, _config.SourceDatabaseFileName);
        var backupDirectoryPath = Path.Combine(_applicationDirectories.Data, _config.BackupDirectoryName);

        if (!Directory.Exists(backupDirectoryPath))
        {
            _logger.LogWarning("Backup directory " + backupDirectoryPath + " does not exist");
            Directory.CreateDirectory(backupDirectoryPath);
            _logger.LogInformation("Create backup directory " + backupDirectoryPath);
        }

        // The name is the database file name plus Unix seconds, e.g. app.db_<seconds>.backup, so
        // two backups within the same second share one path.
        var backupFilePath = Path.Combine(
            _applicationDirectories.Data, 
            _config.BackupDirectoryName, 
            $"{_config.SourceDatabaseFileName}_{DateTimeOffset.Now.ToUnixTimeSeconds()}.{_backupFileSuffix}");
        
        // A missing source ends the run before any old copy is deleted, though the folder may
        // already have been created.
        if (!File.Exists(dbFilePath))
        {
            _logger.LogWarning("Source file not found: {SourceDbFile}", dbFilePath);
            return;
        }

        if (File.Exists(backupFilePath))
        {
            File.Delete(backupFilePath);
        }

        // Read before the new copy exists, so it counts only earlier copies.
        var backupFiles = BackupFiles;

        // -1 turns pruning off. With CopyCount 5 and six files, indices 4 and 5 are deleted,
        // leaving four copies plus the one made next, five in all.
        if (_config.CopyCount != -1 && backupFiles.Length >= _config.CopyCount)
        {
            for (var i = _config.CopyCount - 1; i < backupFiles.Length; i++)
            {
                backupFiles[i].Delete();
            }
        }

        await using var sourceConnection = new SqliteConnection("Data Source=" + dbFilePath);
        await sourceConnection.OpenAsync();

        await using var backupConnection = new SqliteConnection("Data Source=" + backupFilePath);

        await backupConnection.OpenAsync();

        // Copies the whole open source database into the new file; both connections are disposed
        // when the method returns.
        sourceConnection.BackupDatabase(backupConnection); 
    }

    public void RestoreBackup(string backupFileFullName, string oldDbFilePostfix = "error")
    {
        if (!File.Exists(backupFileFullName))
        {
            _logger.LogWarning("File \"{BackupFileFullName}\" not exists; Backup impossible", backupFileFullName);
            return;
        }

        _logger.LogInformation("Restore from backup");

        var dbFilePath = Path.Combine(_applicationDirectories.Data, _config.SourceDatabaseFileName);

        if (File.Exists(dbFilePath))
        {
            var operationSuccess = false;

            // Up to ten tries 500 ms apart, about five seconds in all, for the file to be
            // released.
            for (var i = 0; i < 10; i++)
            {
                try
                {
                    // Освободить все SQLite-подключения
                    SqliteConnection.ClearAllPools();
                    // Collecting and waiting for finalizers lets connection objects that were
                    // never disposed close their file handles before the move.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    if (File.Exists(dbFilePath))
                    {
                        _logger.LogInformation("Rename old database");
                        // Overwrite is on, so an earlier file with the same postfix, e.g.
                        // app.db.error, is replaced.
                        File.Move(dbFilePath, dbFilePath + "." + oldDbFilePostfix, true);
                        _logger.LogInformation("Renamed");
                        operationSuccess = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Failed to rename database {FilePath}", dbFilePath);
                }
                Thread.Sleep(500);
            }

            // Without the rename the database is left as it was and no copy is made.
            if (!operationSuccess)
            {
                _logger.LogWarning("Fail to rename database. Operation can't  be completed.");
                return;
            }
        }

        var backupDbFile = new FileInfo(backupFileFullName);
        _logger.LogInformation("Replacing existing database");
        // CopyTo does not overwrite; the path is free here because the old file was renamed or
        // never existed.
        backupDbFile.CopyTo(dbFilePath);
        _logger.LogInformation("Complete");
    }
}
