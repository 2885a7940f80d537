/*
 * Collects read output as measurement, state and event sequences, each keyed by string, together
 * with the AllDataReaded flag.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class ReadResult
{
    public TimestampSequenceStore<Measurement> Measuremet { get; set; } = new ();

    public TimestampSequenceStore<string> States { get; set; } = new ();

    public TimestampSequenceStore<Event> Events { get; set; } = new ();
    public bool AllDataReaded { get; set; }
}
