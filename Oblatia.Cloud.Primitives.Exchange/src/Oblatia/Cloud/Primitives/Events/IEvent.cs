namespace Oblatia.Cloud.Primitives.Events
{
    /// <summary>
    /// Marker of an event type (see Event&lt;T&gt;).
    /// </summary>
    public interface IEvent
    {
    }
}
