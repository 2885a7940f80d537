/*
 * Record pairing the JournalObis string with a ushort event code.
 */
namespace Oblatia.Cloud.Primitives.Exchange.BillingPeriod
{
    public record LastLogEntryDetailsDTO(
        string JournalObis,
        ushort EventCode);
}
