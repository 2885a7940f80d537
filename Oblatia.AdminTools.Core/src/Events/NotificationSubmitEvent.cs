/*
 * A data-free marker event that subscribers can distinguish only by its type.
 */
namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;

public class NotificationSubmitEvent : IAtEvent
{

}
