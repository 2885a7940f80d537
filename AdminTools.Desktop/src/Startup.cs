/*
 * Provides the static hooks Program gives the Bootstrap: NLog file setup, logging providers,
 * logger variables and service registrations. A static constructor loads the application
 * directories and the embedded JSON Config before any member is used, and every hook relies on
 * those two values. The services include core services on a file-based SQLite database whose path
 * comes from the data directory and Config, plus plugins, shell, top menu types and a SQLite
 * backuper configured from Config. Design mode registers a stub library store and skips the
 * logging setup.
 */
using AdminTools.Common;
using AdminTools.Common.Core;
using Avalonia.Controls;
using Oblatia.AdminTools.Core;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Infrastructure;
using Oblatia.AdminTools.Infrastructure.Storage;
using Oblatia.AdminTools.PluginManager;
using Oblatia.AdminTools.PluginShell;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Extensions.Logging;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace AdminTools.Desktop
{
    internal class Startup
    {
        public static readonly IApplicationDirectories AppDirs;
        public static Config Config { get; }

        /// <summary>
        /// A missing resource or a null deserialization result throws here, which surfaces as a
        /// TypeInitializationException on first use of Startup, the PrepareNLog call at the start
        /// of Main.
        /// </summary>
        static Startup()
        {
            AppDirs = new AppDirs();

            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("AdminTools.Desktop.Defaults.config.json")
                ?? throw new Exception("Not found json config file"))
            {
                // Default serializer options are used, so JSON keys must match the snake_case
                // property names exactly, and a missing required property makes Deserialize throw.
                Config = JsonSerializer.Deserialize<Config>(stream)
                    ?? throw new Exception("Not found json config file");
            }
        }

        public static string NLogConfigTargetPath => Path.Combine(AppDirs.Data, "nlog.config");
        public static string NLogDefaultFilePath => Path.Combine(AppDirs.Static, "Defaults", "nlog.config");

        public static void PrepareNLog()
        {
            // The default is copied only when no copy exists, so edits to the data-directory copy
            // survive restarts.
            if (!File.Exists(NLogConfigTargetPath))
            {
                File.Copy(NLogDefaultFilePath, NLogConfigTargetPath);
            }

            SetLoggerVariables();
        }

        public static void ConfigureLogging(HostBuilderContext hostBuilderContext, ILoggingBuilder loggingBuilder)
        {
            if (Design.IsDesignMode)
                return;

            // Clearing first removes the host's default providers, leaving only console in
            // Development and NLog.
            loggingBuilder.ClearProviders();

            if (hostBuilderContext.HostingEnvironment.IsDevelopment())
            {
                loggingBuilder.AddConsole();
            }

            // Trace lets every level reach the providers, so filtering is left to the NLog rules.
            loggingBuilder.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace);

            loggingBuilder.AddNLog(NLogConfigTargetPath);

            // Runs after AddNLog so the variable is set on the configuration it just loaded.
            SetLoggerVariables();
        }

        internal static void SetLoggerVariables()
        {
            // Only a non-installed run redirects logDir to AppDirs.Logs; installed runs keep the
            // value from the NLog config.
            if (!AppDirs.IsInstalled)
            {
                LogManager.Configuration.Variables["logDir"] = AppDirs.Logs;
            }
        }

        internal static void ConfigureServices(IServiceCollection services)
        {
            ConfigureCore(services);

            services.UsePlugins();

            services.AddDefaultShell("AdminTools", "1.3.0.0");
            Common.Shell.DesktopServices.AddDesktopServices(services);

            services.AddSingleton<AdminToolsScopedRuntimeFactory, AtAvaloniaRuntimeFactory>();

            services.AddSingleton<AppSettings>();

            // Registers the same directories instance used for the NLog and database paths.
            services.AddSingleton(AppDirs);

            // modules

            services.AddSingleton<AdminTools.ViewModels.TopMenuViewModel>();
            services.AddSingleton<AdminTools.Panels.TopMenu.TopMenuManager>();
            services.AddSingleton<AdminTools.Panels.TopMenu.TopMenuManagerConfig>();

            // The init block replaces the constructor's directory and file names with the values
            // from Config, so the JSON settings decide both.
            services.AddSingleton<SqliteBackuperConfig>(new SqliteBackuperConfig("databaseBackup", "app.db", countKeepFiles: 5, maxFileSizeKilobytes: -1)
            {
                BackupDirectoryName = Config.database_backup_dirrectory,
                SourceDatabaseFileName = Config.database_name,
            });

            services.AddSingleton<SqliteBackuper>();
        }

        private static void ConfigureCore(IServiceCollection services)
        {
            // In the designer a stub library store is registered and no Runtime is added.
            if (Design.IsDesignMode)
            {
                services.AddSingleton<IAdminToolsLibraryStore>(new Oblatia.AdminTools.Core.Shared.StubLibraryStore());
            }
            else
            {
                // The factory runs on first resolve, so it can use the
                // AdminToolsScopedRuntimeFactory registered later in ConfigureServices; the
                // runtime is created with a null scope.
                services.AddSingleton<Oblatia.Hes.Exchanger.Core.Abstractions.Runtime>(sp => sp.GetRequiredService<AdminToolsScopedRuntimeFactory>()
                .CreateRuntime(scope: null));
            }

            // Core services receive the file-based SQLite options in both modes.
            services.AddAdminToolsCoreServices(AppDirs, GetFileDbOptions());
        }

        /// <summary>
        /// An in-memory SQLite database lasts only while its connection stays open.
        /// </summary>
        static DbContextOptions<AdminToolsDbContext> GetInMemoryDbContextOptions()
        {
            return new DbContextOptionsBuilder<AdminToolsDbContext>()
                .UseSqlite("Data Source=:memory:")
                .Options;
        }

        /// <summary>
        /// With data directory D and database_name app.db, Path.Combine yields D/app.db.
        /// </summary>
        public static string SqliteDbFilePath => Path.Combine(AppDirs.Data, Config.database_name);
        /// <summary>
        /// Pooling=false means closed connections do not keep the database file open.
        /// </summary>
        public static string SqliteConnectionString => "Data Source=" + SqliteDbFilePath + ";Pooling=false;";

        static DbContextOptions<AdminToolsDbContext> GetFileDbOptions()
        {
            return new DbContextOptionsBuilder<AdminToolsDbContext>()
                .UseSqlite(SqliteConnectionString)
                .Options;
        }
    }
}
