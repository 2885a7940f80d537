/*
 * Three interchangeable ways to read a journal from a device session: all events, events between
 * two moments, or none at all. The interval strategy can be built from an explicit range or from a
 * depth counted back from now. It converts both bounds to UTC just before the session call.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading
{
    public class JournalReadingAllStrategy : IIJournalReadingStrategy
    {
        /// <summary>
        /// Stateless, so one shared instance serves every caller.
        /// </summary>
        public static readonly IIJournalReadingStrategy Instance = new JournalReadingAllStrategy();
        public async Task<TimestampSequence<Event>> Read(IDeviceSession session, JournalDescription journal,
            CancellationToken cancellation)
        {
            return await session.ReadAllEvents(journal.Symbol, cancellation).ConfigureAwait(false);
        }
    }

    public class JournalReadingIntervalStrategy : IIJournalReadingStrategy
    {
        private DateTime _from;
        private DateTime _to;

        public JournalReadingIntervalStrategy(DateTime from, DateTime to)
        {
            _from = from;
            _to = to;
        }

        public async Task<TimestampSequence<Event>> Read(IDeviceSession session, JournalDescription journal,
            CancellationToken cancellation = default)
        {
            // ToUniversalTime treats Local and Unspecified values as local time, so bounds built
            // from DateTime.Now reach the session in UTC.
            return await session.ReadEvents(journal.Symbol, _from.ToUniversalTime(), _to.ToUniversalTime(), cancellation).ConfigureAwait(false);
        }

        public static IIJournalReadingStrategy Create(ReadDataStrategySettingInterval interval)
        {
            // A missing end defaults to the current moment and a missing start to a fixed early
            // date, so an empty setting reads practically the whole journal.
            var to = interval.To ?? DateTime.Now;
            var from = interval.From ?? new DateTime(2001, 1, 1);
            return new JournalReadingIntervalStrategy(from, to);
        }

        public static IIJournalReadingStrategy Create(ReadDataStrategySettingDepth depth)
        {
            var now = DateTime.Now;
            // Each period kind maps to a function that steps back n units; weeks and decades
            // become 7 days and 10 years. None, Inherited and unknown kinds throw.
            Func<DateTime, int, DateTime> fn = depth.SelectedPeriodType switch
            {
                MeasurementDateTimePeriodKind.None => throw new ArgumentOutOfRangeException(),
                MeasurementDateTimePeriodKind.Inherited => throw new ArgumentOutOfRangeException(),
                MeasurementDateTimePeriodKind.Minutes => (dt, n) => dt.AddMinutes(-n),
                MeasurementDateTimePeriodKind.Hours => (dt, n) => dt.AddHours(-n),
                MeasurementDateTimePeriodKind.Days => (dt, n) => dt.AddDays(-n),
                MeasurementDateTimePeriodKind.Weeks => (dt, n) => dt.AddDays(-n * 7),
                MeasurementDateTimePeriodKind.Months => (dt, n) => dt.AddMonths(-n),
                MeasurementDateTimePeriodKind.Years => (dt, n) => dt.AddYears(-n),
                MeasurementDateTimePeriodKind.Decades => (dt, n) => dt.AddYears(-n * 10),
                _ => throw new ArgumentOutOfRangeException()
            };
            // For example, Hours with depth 6 at 12:00 gives a range from 06:00 to 12:00, both
            // bounds taken from the same now.
            var from = fn(now, (int)depth.Depth);

            return new JournalReadingIntervalStrategy(from, now);
        }
    }

    public class JournalReadingNoneStrategy : IIJournalReadingStrategy
    {
        public static readonly IIJournalReadingStrategy Instance = new JournalReadingNoneStrategy();

        public Task<TimestampSequence<Event>> Read(IDeviceSession session, JournalDescription journal,
            CancellationToken cancellation = default)
        {
            // Returns an empty sequence at once without touching the session.
            return Task.FromResult(new TimestampSequence<Event>());
        }
    }
}
