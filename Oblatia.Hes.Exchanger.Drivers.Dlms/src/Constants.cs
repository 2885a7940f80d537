/*
 * Holds fixed values that are shared across the driver: a client address byte, a system title
 * string, and a set of conformance services built from Gurux DLMS enum members.
 */
using Gurux.DLMS.Enums;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
	internal static class Constants
	{
		internal const byte PublicClientAddress = 0x10;
		internal const string SystemTitle = "EMR00001";

		/// <summary>
		/// The members are OR-ed into one combined bit set, so their order does not change the
		/// value, and removing a member clears only that service's bit.
		/// </summary>
		internal const Conformance SupportedServicesUsed = Conformance.GeneralProtection |
				Conformance.GeneralBlockTransfer |
				Conformance.DeltaValueEncoding |
				Conformance.Attribute0SupportedWithSet |
				Conformance.PriorityMgmtSupported |
				Conformance.Attribute0SupportedWithGet |
				Conformance.BlockTransferWithGetOrRead |
				Conformance.BlockTransferWithSetOrWrite |
				Conformance.BlockTransferWithAction |
				Conformance.MultipleReferences |
				Conformance.DataNotification |
				Conformance.Access |
				Conformance.Get |
				Conformance.Set |
				Conformance.SelectiveAccess |
				Conformance.EventNotification |
				Conformance.Action;
	}
}
