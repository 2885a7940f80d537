/*
 * Holds the states of two relay signals as one immutable record that compares by value.
 */
namespace Oblatia.Cloud.Primitives.Exchange.DioControl
{
    public record RelaySignalContactStateDTO(bool RelaySignal1, bool RelaySignal2);
}
