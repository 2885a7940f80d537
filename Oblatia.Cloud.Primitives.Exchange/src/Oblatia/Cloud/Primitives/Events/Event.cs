/*
 * Base event assigning each new instance a fresh Guid and UTC creation time.
 */
namespace Oblatia.Cloud.Primitives.Events
{

    public abstract class Event<T> : IEvent where T : Event<T>, new()
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public DateTime Created { get; set; } = DateTime.UtcNow;
    }

}
