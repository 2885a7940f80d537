/*
 * A record event that carries an AtNetDevice; being a record, it compares by value.
 */
namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;

public record DeviceExchangeComplete(AtNetDevice NetDevice) : IAtEvent;
