using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;

namespace ExchangerCore.Tests;

public class DeviceTests
{
    [Fact]
    public async Task Batch_reads_and_writes_go_through_the_single_ones()
    {
        var device = new StateDevice();

        await device.WriteState([("A", "1"), ("B", "2")]);
        // "Missing" has no value and is left out of the result rather than returned as null. Order
        // follows the requested names.
        var states = await device.ReadStates(["A", "Missing", "B"]);

        Assert.Equal([new("A", "1"), new("B", "2")], states);
        // Each descriptor goes through the overridden single read, which yields one sample.
        var measurements = await device.ReadMeasurements([Descriptor("P"), Descriptor("Q")], DateTime.MinValue, DateTime.MaxValue);
        Assert.Equal(["P", "Q"], measurements.Select(x => x.Key.PhysType));
        Assert.All(measurements, x => Assert.Equal(1, x.Value.Count));
    }

    [Fact]
    public async Task Unsupported_reads_throw_and_a_restart_in_place_is_refused()
    {
        var device = new StateDevice();

        // The base class throws for reads the subclass doesn't override, with CanContinueExecute
        // set.
        var error = await Assert.ThrowsAsync<UnsupportedDataException>(() => device.ReadEvents("EV", DateTime.MinValue, DateTime.MaxValue));
        Assert.True(error.CanContinueExecute);
        // The overload without dates is not overridden, so it throws even though the dated single
        // read is.
        await Assert.ThrowsAsync<UnsupportedDataException>(() => device.ReadMeasurements([Descriptor("P")]));
        // RestartSession is not overridden, and the base returns false.
        Assert.False(await device.RestartSession());
    }

    private static MeasurementDescriptor Descriptor(string physType) => new("DT_INTERVAL", physType, new Dictionary<string, string>());

    /// <summary>
    /// Implements only the single-state members and one interval read.
    /// </summary>
    private sealed class StateDevice() : Device(new TestRuntime())
    {
        private readonly Dictionary<string, string> _states = [];

        public override Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols,
            LibraryStoreBase<IChannelLibrary> channels) => Task.CompletedTask;

        public override Task<string?> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols,
            LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default) => Task.FromResult<string?>(null);

        public override Task<bool> StartSession(CancellationToken cancellationToken = default) => Task.FromResult(true);

        public override Task CompleteSession() => Task.CompletedTask;

        public override Task<string?> ReadState(string stateName, CancellationToken cancellationToken = default) =>
            Task.FromResult(_states.GetValueOrDefault(stateName));

        public override Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
        {
            _states[name] = (string)value;
            return Task.FromResult(true);
        }

        public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
            DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            var sequence = new TimestampSequence<Measurement>();
            sequence.Add(new TimestampData<Measurement>(DateTimeOffset.UnixEpoch, Measurement.Zero));
            return Task.FromResult(sequence);
        }
    }
}
