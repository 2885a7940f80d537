using System.Reflection;
using System.Runtime.ExceptionServices;
using Gurux.DLMS.Enums;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace DlmsUi.Tests;

/// <summary>
/// Every page of each DLMS device UI library, in each SPODES version the library offers, read, written
/// and executed as the window does it (all parameters ticked) on a meter stand-in of that type reporting
/// that SPODES version. The driver refuses a state or function whose map unit (or a unit its reader
/// needs) is missing for the meter's type and version with Log_UnsupportedObject, thrown or logged,
/// before anything is sent; each symbol a page hands the session that meets that refusal is listed.
/// </summary>
public class MapCoverageTests
{
    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task Every_symbol_a_page_exchanges_has_a_map_unit_for_the_meters_type_and_version(string device)
    {
        var missing = new List<string>();
        var offered = new[] { $"{device} (SPODES v4)" };
        foreach (var spodes in new[] { "4", "2" })
        {
            var version = $"{device} (SPODES v{spodes})";
            if (!offered.Contains(version))
                continue;
            // The driver narrows its map to the SPODES version the meter reports.
            var stand = VersionHost.DlmsStand(VersionHost.Folders[device].MeterType, "v" + spodes);
            await using var host = VersionHost.Dlms(device, stand, "v" + spodes);
            offered = host.Library.DeviceLibraryFs.DevVersions.Select(x => x.Symbol).ToArray();
            var meter = host.CreateDevice().Device;
            var session = DispatchProxy.Create<IDeviceSession, Recorder>();
            var recorder = (Recorder)(object)session;
            (recorder.Inner, recorder.Runtime) = (host.Session, host.Runtime);
            Assert.Equal(ResultCode.Ok, (await meter.OpenSession(session)).ResultCode);

            var pages = meter.DeviceData.TreeNodes.SelectMany(x => x.Flatten).Where(x => x.PageObj != null).ToArray();
            foreach (var action in new[] { DeviceActionType.Read, DeviceActionType.Write, DeviceActionType.Execute })
                foreach (var node in pages)
                {
                    foreach (var parameter in node.AllParameters)
                        parameter.State = ParameterState.Checked;
                    recorder.Page = node.Symbol;
                    await meter.Exchange(session, action, [node], _ => { }, null!);
                }
            missing.AddRange(recorder.Refused.Distinct().Select(x => $"{device}\t{version}\t{x.Page}\t{x.Symbol}"));
        }
        Assert.True(missing.Count == 0, $"{missing.Count} symbols the pages exchange have no map unit:\n" + string.Join("\n", missing));
    }

    /// <summary>The session the pages talk to: the test host's, noting each symbol the driver refused as not in its map.</summary>
    public class Recorder : DispatchProxy
    {
        internal Session Inner = null!;
        internal TestRuntime Runtime = null!;
        internal string Page = "";
        internal List<(string Page, string Symbol)> Refused { get; } = [];

        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            var symbol = args is [string text, ..] ? text : null;
            var logged = Runtime.Log.Count;
            object? result;
            try
            {
                result = method!.Invoke(Inner, args);
            }
            catch (TargetInvocationException e)
            {
                Note(symbol, logged, e.InnerException);
                ExceptionDispatchInfo.Throw(e.InnerException!);
                throw;
            }
            if (symbol == null || result is not Task task)
                return result;
            return method!.ReturnType.IsGenericType
                ? typeof(Recorder).GetMethod(nameof(WatchOf), BindingFlags.NonPublic | BindingFlags.Instance)!
                    .MakeGenericMethod(method.ReturnType.GetGenericArguments()).Invoke(this, [task, symbol, logged])
                : Watch(task, symbol, logged);
        }

        private async Task Watch(Task task, string symbol, int logged)
        {
            try { await task; }
            catch (Exception e) { Note(symbol, logged, e); throw; }
            Note(symbol, logged, null);
        }

        private async Task<T> WatchOf<T>(Task<T> task, string symbol, int logged)
        {
            try
            {
                var value = await task;
                Note(symbol, logged, null);
                return value;
            }
            catch (Exception e) { Note(symbol, logged, e); throw; }
        }

        private void Note(string? symbol, int logged, Exception? error)
        {
            // A soft refusal is the driver's own word that this meter's firmware or model lacks the object, not a map gap.
            if (error is UnsupportedDataException { ExeptionType: ExeptionType.Soft })
                return;
            bool refused;
            lock (Runtime.Log)
                refused = Runtime.Log.Skip(logged).Any(x => x.Message.Contains("Log_UnsupportedObject"))
                    || error?.ToString().Contains("Log_UnsupportedObject") == true;
            if (symbol != null && refused)
                lock (Refused) Refused.Add((Page, symbol));
        }
    }
}
