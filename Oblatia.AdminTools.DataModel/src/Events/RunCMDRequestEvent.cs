/*
 * Event that carries one AtCommand, which must be given at creation and cannot change afterwards.
 */
namespace Oblatia.AdminTools.DataModel.Events
{
    public class RunCMDRequestEvent : IAtEvent
    {
        public required AtCommand Command { get; init; }
    }
}
