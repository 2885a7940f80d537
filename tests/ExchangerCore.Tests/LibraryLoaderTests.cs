using System.Runtime.Loader;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;

namespace ExchangerCore.Tests;

public class LibraryLoaderTests
{
    /// <summary>
    /// Compiled at test time: a plain library, one filled from services, an abstract one, and one
    /// no provider can construct.
    /// </summary>
    private const string Library = """
        using System;
        using System.Collections.Generic;
        using System.Globalization;
        using Oblatia.Hes.Exchanger.Core;
        using Oblatia.Hes.Exchanger.Core.Abstractions;

        namespace TestLib;

        public class TestChannelLibrary : IChannelLibrary
        {
            public virtual string Symbol => "CHAN_TEST";
            public string TagDesc => "TEST";
            public CeVersion Version => new(1, 0, 0);
            public string Name => "Test";
            public string Description => "";
            public byte[] LibraryIcon => null;
            public IReadOnlyDictionary<string, Setting> Settings { get; } = new Dictionary<string, Setting>();
            public SettingsForm Form => null;
            public Runtime Runtime { get; set; }
            public void SetCulture(CultureInfo cultureInfo) { }
            public IChannelFactory GetChannelFactory() => null;
        }

        // Gets the time provider from the service provider and the runtime by its parameter.
        public class ServicedChannelLibrary(TimeProvider time, Runtime created) : TestChannelLibrary
        {
            public override string Symbol => "CHAN_SERVICED";
            public TimeProvider Time => time;
            public Runtime CreatedWith => created;
        }

        public abstract class AbstractChannelLibrary : TestChannelLibrary { }

        // No service provider can fill this constructor.
        public class UnfillableChannelLibrary(Uri uri) : TestChannelLibrary
        {
            public override string Symbol => "CHAN_UNFILLABLE";
        }
        """;

    [Fact]
    public void Libraries_in_a_folder_are_created_keyed_by_symbol_and_handed_the_runtime()
    {
        var folder = BuildLibraryFolder();
        var runtime = new TestRuntime();
        var services = new TimeProviderServices();

        var libraries = LibraryLoader.LoadDrivers<IChannelLibrary>(folder, runtime, services);

        // The abstract and unfillable classes are skipped. Keys are sorted so the check doesn't
        // depend on load order.
        Assert.Equal(["CHAN_SERVICED", "CHAN_TEST"], libraries.Keys.Order());
        Assert.All(libraries.Values, x => Assert.Same(runtime, x.Runtime));
        // dynamic is needed because the type exists only in the compiled assembly.
        var serviced = (dynamic)libraries["CHAN_SERVICED"];
        // The TimeProvider comes from the service provider, the Runtime from the loader's own
        // argument.
        Assert.Same(TimeProvider.System, serviced.Time);
        Assert.Same(runtime, serviced.CreatedWith);
        // The library lives in the library context, but its Core is the host's copy, not the one
        // in the folder, so the host's interface type matches.
        var assembly = libraries["CHAN_TEST"].GetType().Assembly;
        Assert.NotSame(AssemblyLoadContext.Default, AssemblyLoadContext.GetLoadContext(assembly));
        Assert.Same(typeof(IChannelLibrary).Assembly, libraries["CHAN_TEST"].GetType().GetInterface(nameof(IChannelLibrary))!.Assembly);
    }

    [Fact]
    public void Unloadable_files_and_uncreatable_classes_are_skipped_and_the_rest_is_loaded()
    {
        var folder = BuildLibraryFolder();
        // A file that is not an assembly must be skipped without stopping the load.
        File.WriteAllBytes(Path.Combine(folder, "native.dll"), [1, 2, 3, 4]);
        var runtime = new TestRuntime();

        var libraries = LibraryLoader.LoadDrivers<IChannelLibrary>(folder, runtime);

        // Without a service provider the serviced library cannot be created either.
        Assert.Equal(["CHAN_TEST"], libraries.Keys);
        // Only the serviced and unfillable classes are reported, each as MissingMethodException.
        // The bad file and the abstract class add none.
        Assert.Equal(2, runtime.Exceptions.Count);
        Assert.All(runtime.Exceptions, x => Assert.IsType<MissingMethodException>(x));
        // A folder that doesn't exist yields an empty result, not an exception.
        Assert.Empty(LibraryLoader.LoadDrivers<IChannelLibrary>(Path.Combine(folder, "missing"), runtime));
    }

    private sealed class TimeProviderServices : IServiceProvider
    {
        /// <summary>
        /// Only TimeProvider is supplied. Anything else is null, so the Uri constructor stays
        /// unfillable.
        /// </summary>
        public object? GetService(Type serviceType) => serviceType == typeof(TimeProvider) ? TimeProvider.System : null;
    }

    /// <summary>
    /// Compiles the library into a new folder under a unique assembly name, with a copy of Core
    /// beside it as a deployed library folder holds.
    /// </summary>
    private static string BuildLibraryFolder()
    {
        var folder = Directory.CreateTempSubdirectory("atlibs").FullName;
        var core = typeof(Runtime).Assembly.Location;
        // The Core copy sits beside the library, so the loader must prefer the host's copy to pass
        // the interface check.
        File.Copy(core, Path.Combine(folder, Path.GetFileName(core)));
        // Platform assemblies plus the project's own, one file per name, so no assembly is
        // referenced twice.
        var references = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!).Split(Path.PathSeparator)
            .Concat(Directory.GetFiles(AppContext.BaseDirectory, "Oblatia.*.dll"))
            .DistinctBy(Path.GetFileName)
            .Select(x => MetadataReference.CreateFromFile(x));
        // A unique name makes each build a new assembly, not one already loaded under the same
        // name.
        var name = "TestLib" + Guid.NewGuid().ToString("N");
        var compilation = CSharpCompilation.Create(name, [CSharpSyntaxTree.ParseText(Library)], references,
            new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
        var result = compilation.Emit(Path.Combine(folder, name + ".dll"));
        // The diagnostics are the failure message, to show why compilation failed.
        Assert.True(result.Success, string.Join(Environment.NewLine, result.Diagnostics));
        return folder;
    }
}
