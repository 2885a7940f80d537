/*
 * Reads the selected event journals of a device session with one reading strategy chosen from the
 * page settings, and stores each result on its journal as records. Read walks the selected
 * journals in order and resets each one's state. It reads a journal only while the token is not
 * cancelled, the session is not off, the channel is online and no earlier journal has stopped the
 * run. ReadJournal sets the per-journal state and rethrows failures, and ExecuteJournalReading
 * turns each outcome into whether to go on. Read events become records captioned through parameter
 * converters and sorted newest first.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading
{
    
    public class JournalsReader
    {
        private readonly JournalPageData _data;

        public JournalsReader(JournalPageData data)
        {
            _data = data;
        }

        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The strategy is resolved once per call and shared by every journal in the loop.
            var journalStrategy = GetReadingStrategy();
            var session = context.Session;
            var canContinue = true;

            foreach (var journal in _data.Journals.Where(x => x.IsSelected))
            {
                // Each selected journal is reset, including those skipped after a stop, so skipped
                // journals end as NotExecuted.
                journal.ExecState = ParameterExecutionState.NotExecuted;
                var isAvailable = !cancellationToken.IsCancellationRequested && session.Status != DeviceSessionStatus.Off && session.Channel?.ConnectionState == ConnectionStates.Online;

                // canContinue is only ever ANDed, so once one journal returns false, no later
                // journal is read in this call.
                if (isAvailable & canContinue)
                    canContinue &= await ExecuteJournalReading(journal, journalStrategy, session, cancellationToken);
            }
        }

        private async Task<bool> ExecuteJournalReading(JournalDescription journal, IIJournalReadingStrategy strategy, IDeviceSession session, CancellationToken cancellationToken)
        {
            try
            {
                await ReadJournal(strategy, journal, session, cancellationToken).ConfigureAwait(false);
                return true;
            }
            catch (OperationCanceledException)
            {
                // Cancellation stops the run without rethrowing, so Read completes normally.
                return false;
            }
            catch (UnsupportedDataException ex)
            {
                // The exception itself decides whether the remaining journals are still read.
                return ex.CanContinueExecute;
            }
            catch(Exception)
            {
                return false;
            }            
        }

        private async Task ReadJournal(IIJournalReadingStrategy strategy, JournalDescription journal, IDeviceSession session, CancellationToken cancellationToken)
        {
            try
            {
                var events = await strategy.Read(session, journal, cancellationToken);
                journal.ExecState = ParameterExecutionState.Executed;
                UpdateJournalData(journal, events);
            }
            catch(Exception)
            {
                journal.ExecState = ParameterExecutionState.ExecutionError;
                // Rethrown after marking the state, so ExecuteJournalReading can choose whether to
                // continue.
                throw;
            }
                       
        }
        
        private string ResolveParameterValueCaption(string journalSymbol, string parameterSymbol, string parameterValue)
        {
            // The first journal and parameter with a matching symbol are used; if either is
            // missing or has no converter, the raw value is returned unchanged.
            var journal = _data.Journals.FirstOrDefault(x => x.Symbol == journalSymbol);
            var parameter = journal?.Parameters.FirstOrDefault(x => x.Symbol == parameterSymbol);
            var converter = parameter?.ValueConverter;  

            return converter != null ? converter(parameterValue) : parameterValue;
        }

        private IIJournalReadingStrategy GetReadingStrategy()
        {
            // The currently selected strategy key picks its settings object, and the runtime type
            // of that object picks the strategy.
            var strategySettings = _data.ReadSettings[_data.ReadDataStrategy];
            
            switch (strategySettings)
            {
                case ReadDataStrategySettingAll:
                    return JournalReadingAllStrategy.Instance;
                
                case ReadDataStrategySettingDepth depth:
                    // Depth and interval settings both yield the interval strategy, through
                    // different Create overloads.
                    return JournalReadingIntervalStrategy.Create(depth);
                
                case ReadDataStrategySettingInterval interval:
                    return JournalReadingIntervalStrategy.Create(interval);
                
                default:
                    // A null settings value matches no type pattern and also lands here.
                    return JournalReadingNoneStrategy.Instance;
            }
        }

        private void UpdateJournalData(JournalDescription journal, TimestampSequence<Event> events)
        {
            // Records are built before this method returns, so journal.Data is set before Read
            // returns. A failure here marks the journal ExecutionError after it
            // was marked Executed, and never stops the remaining journals.
            new Action(() =>
            {
                try
                {
                    // A missing parameter set becomes an empty dictionary. A duplicate parameter
                    // key makes ToDictionary throw, which the catch reports as ExecutionError.
                    // ToArray forces all of this to run inside the try.
                    var records = events.AsIEnumerable()
                        .Select(record => new JournalRecord()
                        {
                            Fixed = record.Value.FixDt.DateTime,
                            Parameters = record.Value.EventParameters?.ToDictionary(x => x.Key, x => new RecordValue()
                            {
                                Value = x.Value,
                                Caption = ResolveParameterValueCaption(journal.Symbol, x.Key, x.Value)
                            }) ?? new System.Collections.Generic.Dictionary<string, RecordValue>()
                        })
                        .OrderByDescending(x => x.Fixed)
                        .ToArray();

                    // The journal's previous records are replaced as a whole, not merged.
                    journal.Data = new ObservableCollection<JournalRecord>(records);
                }
                catch
                {
                    journal.ExecState = ParameterExecutionState.ExecutionError;
                }
            }).Invoke();
        }
        

    }
}
