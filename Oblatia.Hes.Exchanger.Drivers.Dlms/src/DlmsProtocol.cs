/*
 * Wraps a Gurux secure DLMS client so that a meter driver can build request frames and parse
 * replies, while sending and receiving bytes happens outside this class; the public operations are
 * published by name through the Exports dictionary. InitClient must run first, because every other
 * member except DisconnectRequest dereferences the client it creates. The exported calls follow
 * the usual DLMS order: SNRM and UA, AARQ and AARE, the application association step for higher
 * authentication, then reads, writes, method calls and finally a disconnect. Client.Objects is the
 * shared state here. It is filled from an embedded XML map, from a saved runtime file or from
 * objects read off the device, it resolves OBIS codes for reads, writes and methods, and it can be
 * saved back to disk. Under HighGMAC the invocation counter is read with lowered settings:
 * IsReadInvocationCounter, then GetFrameCounterLn, then UpdateInvocationCounter, then
 * RestoreProtocol.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Secure;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
	/// <summary>
	/// Represents configuration and provides methods for interacting with a DLMS client.
	/// </summary>
	public sealed class DlmsProtocol : Protocol
	{
		/// <summary>
		/// Connection and security settings read by InitClient, and later consulted for the master
		/// key and the invocation counter logical name.
		/// </summary>
		private readonly DlmsAuthInfo _dlmsAuth;
		/// <summary>
		/// Gurux DLMS client component.
		/// </summary>
		private GXDLMSSecureClient Client;

		/// <summary>
		/// Stays null until IsReadInvocationCounter lowers the settings under HighGMAC, so
		/// RestoreProtocol does nothing before that.
		/// </summary>
		private ClientSettingsBackup _clientSettingsBackup;

		/// <summary>
		/// The client is not created here, so the instance cannot be used until InitClient has run.
		/// </summary>
		public DlmsProtocol(Runtime runtime, DlmsAuthInfo dlmsAuth) : base(runtime)
		{
			_dlmsAuth = dlmsAuth;
			// Each key must match a public method name exactly, because GetMethod(string) finds
			// public methods by name alone and throws an ambiguity error if such a name ever gets
			// a public overload.
			Exports = new Dictionary<string, Delegate>
			{
				{ "InitClient", ExportUtils.CreateDelegate(GetType().GetMethod("InitClient"), this) },
				{ "SNRMRequest", ExportUtils.CreateDelegate(GetType().GetMethod("SNRMRequest"), this) },
				{ "ParseUAResponse", ExportUtils.CreateDelegate(GetType().GetMethod("ParseUAResponse"), this) },
				{ "AARQRequest", ExportUtils.CreateDelegate(GetType().GetMethod("AARQRequest"), this) },
				{ "CanReadObject", ExportUtils.CreateDelegate(GetType().GetMethod("CanReadObject"), this) },
				{ "GetData", ExportUtils.CreateDelegate(GetType().GetMethod("GetData"), this) },
				{ "GetFrameSize", ExportUtils.CreateDelegate(GetType().GetMethod("GetFrameSize"), this) },
				{ "ParseAAREResponse", ExportUtils.CreateDelegate(GetType().GetMethod("ParseAAREResponse"), this) },
				{ "GetApplicationAssociationRequest", ExportUtils.CreateDelegate(GetType().GetMethod("GetApplicationAssociationRequest"), this) },
				{ "ParseApplicationAssociationResponse", ExportUtils.CreateDelegate(GetType().GetMethod("ParseApplicationAssociationResponse"), this) },
				{ "Read", ExportUtils.CreateDelegate(GetType().GetMethod("Read"), this) },
				{ "ParseReadResult", ExportUtils.CreateDelegate(GetType().GetMethod("ParseReadResult"), this) },
				{ "GetObjectsRequest", ExportUtils.CreateDelegate(GetType().GetMethod("GetObjectsRequest"), this) },
				{ "ParseObjects", ExportUtils.CreateDelegate(GetType().GetMethod("ParseObjects"), this) },
				{ "ReceiverReady", ExportUtils.CreateDelegate(GetType().GetMethod("ReceiverReady"), this) },
				{ "Method", ExportUtils.CreateDelegate(GetType().GetMethod("Method"), this) },
				{ "ProfileGeneric", ExportUtils.CreateDelegate(GetType().GetMethod("ProfileGeneric"), this) },
				{ "ReadRowsByEntry", ExportUtils.CreateDelegate(GetType().GetMethod("ReadRowsByEntry"), this) },
				{ "ReadRowsByRange", ExportUtils.CreateDelegate(GetType().GetMethod("ReadRowsByRange"), this) },
				{ "UpdateValue", ExportUtils.CreateDelegate(GetType().GetMethod("UpdateValue"), this) },
				{ "Write", ExportUtils.CreateDelegate(GetType().GetMethod("Write"), this) },
				{ "DisconnectRequest", ExportUtils.CreateDelegate(GetType().GetMethod("DisconnectRequest"), this) },
				{ "GetDlmsObjectsByType", ExportUtils.CreateDelegate(GetType().GetMethod("GetDlmsObjectsByType"), this) },
				{ "GetDlmsObjectsByLnName", ExportUtils.CreateDelegate(GetType().GetMethod("GetDlmsObjectsByLnName"), this) },
				{ "SendDlmsObjects", ExportUtils.CreateDelegate(GetType().GetMethod("SendDlmsObjects"), this) },
				{ "LoadDlmsObjectsFromXml", ExportUtils.CreateDelegate(GetType().GetMethod("LoadDlmsObjectsFromXml"), this) },
				{ "LoadDlmsObjectsFromLastXml", ExportUtils.CreateDelegate(GetType().GetMethod("LoadDlmsObjectsFromLastXml"), this) },
				{ "UpdateInvocationCounter", ExportUtils.CreateDelegate(GetType().GetMethod("UpdateInvocationCounter"), this) },
				{ "IsReadInvocationCounter", ExportUtils.CreateDelegate(GetType().GetMethod("IsReadInvocationCounter"), this) },
				{ "GetFrameCounterLn", ExportUtils.CreateDelegate(GetType().GetMethod("GetFrameCounterLn"), this) },
				{ "RestoreProtocol", ExportUtils.CreateDelegate(GetType().GetMethod("RestoreProtocol"), this) },
				{ "AuthLevel", ExportUtils.CreateDelegate(GetType().GetMethod("AuthLevel"), this) },
				{ "GetInterfaceType", ExportUtils.CreateDelegate(GetType().GetMethod("GetInterfaceType"), this) }
			};
		}

		/// <summary>
		/// Инициализация системных настроек по-умолчанию
		/// </summary>
		public bool InitClient()
		{
			// A new client replaces any previous one, which drops its loaded objects and its
			// invocation counter.
			Client = new GXDLMSSecureClient();
			// Enum.Parse is case-sensitive here and throws on an unknown profile name, unlike the
			// case-insensitive TryParse used for Authentication below.
			Client.InterfaceType = (Gurux.DLMS.Enums.InterfaceType)Enum.Parse(typeof(Gurux.DLMS.Enums.InterfaceType), _dlmsAuth.CommunicationProfile);
			Client.UseLogicalNameReferencing = true;

			Client.ClientAddress = (int)_dlmsAuth.ClientAddress;

			// An unrecognised authentication name stops initialisation with false after logging,
			// and the settings are left partly applied.
			if (Enum.TryParse<Authentication>(_dlmsAuth.Authentication, true, out var authentication))
			{
				Client.Authentication = authentication;
			}
			else
			{
				_runtime.LogError("Некорректна настройка протокола \"Authentication\" = " + _dlmsAuth.Authentication);
				return false;
			}

			// Only HighGMAC configures ciphering; every other level forces Security.None.
			if (authentication == Authentication.HighGMAC)
			{
				if (Enum.TryParse<Security>(_dlmsAuth.Security, true, out var security))
				{
					Client.Ciphering.Security = security;
				}
				else
				{
					_runtime.LogError("Некорректна настройка протокола \"Ciphering\" = " + _dlmsAuth.Security);
					return false;
				}
				// All three keys must be non-empty for HighGMAC, even though only the
				// authentication and block cipher keys are copied to the client here; the master
				// key is used later for global key transfer.
				if (_dlmsAuth.AuthenticationKey.Length == 0 || _dlmsAuth.EncriptionKey.Length == 0 || _dlmsAuth.MasterKey.Length == 0)
				{
					_runtime.LogError("При заданном уровне аутентификации ключи не должны быть пустыми");
					return false;
				}

				Client.Ciphering.AuthenticationKey = _dlmsAuth.AuthenticationKey;
				Client.Ciphering.BlockCipherKey = _dlmsAuth.EncriptionKey;
				// The client system title is a fixed ASCII constant rather than a configured
				// value.
				Client.Ciphering.SystemTitle = Encoding.ASCII.GetBytes("EMR00001");

				// Starts from no conformance bits and then adds every enum value that shares a bit
				// with the default set below.
				Client.ProposedConformance = 0;
				var defaultConformance = Conformance.GeneralProtection | Conformance.GeneralBlockTransfer | Conformance.DeltaValueEncoding
					| Conformance.Attribute0SupportedWithSet | Conformance.PriorityMgmtSupported | Conformance.Attribute0SupportedWithGet
					| Conformance.BlockTransferWithGetOrRead | Conformance.BlockTransferWithSetOrWrite | Conformance.BlockTransferWithAction
					| Conformance.MultipleReferences | Conformance.DataNotification | Conformance.Access
					| Conformance.Get | Conformance.Set | Conformance.SelectiveAccess
					| Conformance.EventNotification | Conformance.Action;
				// Enum.GetValues lists every Conformance member, and any member overlapping
				// defaultConformance is OR-ed into the proposal.
				foreach (var proposedConformance in (Conformance[])Enum.GetValues(typeof(Conformance)))
				{
					if ((defaultConformance & proposedConformance) != 0)
					{
						Client.ProposedConformance |= proposedConformance;
					}
				}
				//Remove general protection.
				Client.ProposedConformance -= Conformance.GeneralProtection;
			}
			else
			{
				Client.Ciphering.Security = Security.None;
			}

			// A null or empty password becomes an empty array; passing true selects the ASCII
			// conversion rather than the hex-style byte string conversion.
			Client.Password = GetBytesFromStringUsingEncoding(_dlmsAuth.Password, true);
			// Only HDLC gets frame sizes and a combined server address; WRAPPER uses a fixed
			// server address of 1, and any other interface keeps the client defaults.
			if (Client.InterfaceType == Gurux.DLMS.Enums.InterfaceType.HDLC)
			{
				Client.HdlcSettings.MaxInfoTX = _dlmsAuth.MaxSendPduSize;
				Client.HdlcSettings.MaxInfoRX = _dlmsAuth.MaxReceivePduSize;
				Client.HdlcSettings.UseFrameSize = _dlmsAuth.UseFrameSize;

				Client.Settings.ServerAddressSize = _dlmsAuth.ServerAddressSize;
				Client.ClientAddress = (int)_dlmsAuth.ClientAddress;
				// Combines the configured logical and physical server numbers into one HDLC
				// address, using the configured address size.
				Client.ServerAddress = GXDLMSClient.GetServerAddress((int)_dlmsAuth.LogicalServer, (int)_dlmsAuth.PhysicalServer, Client.Settings.ServerAddressSize);
				Client.UseProtectedRelease = false;
			}
			else if (Client.InterfaceType == Gurux.DLMS.Enums.InterfaceType.WRAPPER)
			{
				Client.ServerAddress = 1;
				Client.UseProtectedRelease = true;
			}

			return true;
		}

		/// <summary>
		/// isAscii chooses between treating the text as ASCII characters and treating it as a
		/// textual byte string; both conversions are handled by Utils.
		/// </summary>
		private byte[] GetBytesFromStringUsingEncoding(string input, bool isAscii)
		{
			if (string.IsNullOrEmpty(input))
			{
				return Array.Empty<byte>();
			}

			if (!isAscii)
			{
				return Utils.ConvertBytesStringToBytes(input);
			}

			return Utils.ConvertStringAsciiToBytes(input);
		}

		/// <summary>
		/// Returns true only under HighGMAC, after saving the current settings and switching to
		/// client address 16 with no authentication, security or signing so that the counter can be
		/// read. A second call before RestoreProtocol finds Authentication already at None and
		/// returns false, so the saved backup is not overwritten.
		/// </summary>
		public bool IsReadInvocationCounter()
		{
			if (Client.Authentication == Authentication.HighGMAC)
			{
				//Store authentication level.
				_clientSettingsBackup = new ClientSettingsBackup(Client.ClientAddress, Client.Authentication, Client.Ciphering.Security, Client.Ciphering.Signing);

				//Only lowest security level is valid once.
				Client.ClientAddress = 16;
				Client.Authentication = Authentication.None;
				Client.Ciphering.Security = Security.None;
				Client.Ciphering.Signing = Signing.None;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stores the next value to use. If the meter reports 41, the next ciphered frame uses 42,
		/// so a counter the meter has already seen is never reused.
		/// </summary>
		public void UpdateInvocationCounter(uint invocationCounter)
		{
			Client.Ciphering.InvocationCounter = invocationCounter + 1;
		}

		/// <summary>
		/// Returns a successful Result&lt;string&gt; holding the configured counter logical name
		/// under HighGMAC, or an empty string when that name is unset or another authentication
		/// level is active.
		/// </summary>
		public object GetFrameCounterLn()
		{
			if (Client.Authentication == Authentication.HighGMAC)
			{
				return new Result<string>(true, string.Empty, _dlmsAuth.InvocationCounterLn ?? string.Empty);
			}

			return new Result<string>(true, string.Empty, string.Empty);
		}

		/// <summary>
		/// Reapplies the settings saved by IsReadInvocationCounter. The backup is never cleared, so
		/// repeated calls reapply the same values.
		/// </summary>
		public void RestoreProtocol()
		{
			if (_clientSettingsBackup != null)
			{
				Client.ClientAddress = _clientSettingsBackup.ClientAddress;
				Client.Authentication = _clientSettingsBackup.Authentication;
				Client.Ciphering.Security = _clientSettingsBackup.Security;
				Client.Ciphering.Signing = _clientSettingsBackup.Signing;
			}
		}

		public string AuthLevel()
		{
			return Client.Authentication.ToString();
		}

		public string? GetInterfaceType()
		{
			return Client.InterfaceType.ToString();
		}

		#region Commands

		/// <summary>
		/// Reading open dlms connection
		/// </summary>
		public byte[] SNRMRequest()
		{
			// Builds the HDLC connection request from the current client settings; its reply is
			// passed to ParseUAResponse.
			return Client.SNRMRequest();
		}

		public void ParseUAResponse(GXByteBuffer data)
		{
			Client.ParseUAResponse(data);
		}

		/// <summary>
		/// Reading association
		/// </summary>
		public byte[][] AARQRequest()
		{
			return Client.AARQRequest();
		}

		public bool CanReadObject(GXDLMSObject obj, int attributeIndex = 1)
		{
			return Client.CanRead(obj, attributeIndex);
		}

		/// <summary>
		/// Returns the client's verdict on whether rd holds a complete reply; reply and notify are
		/// filled by the client.
		/// </summary>
		public bool GetData(GXByteBuffer rd, GXReplyData reply, GXReplyData notify)
		{
			return Client.GetData(rd, reply, notify);
		}

		public int GetFrameSize(GXByteBuffer rd)
		{
			return Client.GetFrameSize(rd);
		}

		public void ParseAAREResponse(GXByteBuffer data)
		{
			Client.ParseAAREResponse(data);
		}

		/// <summary>
		/// GetApplicationAssociationRequest
		/// </summary>
		public byte[][] GetApplicationAssociationRequest()
		{
			// None and Low come before the high levels in the Authentication enum, so this covers
			// both; an empty array lets callers loop over nothing.
			if (Client.Authentication <= Authentication.Low)
			{
				// No need to send if security is None.
				return new byte[0][];
			}

			return Client.GetApplicationAssociationRequest();
		}

		public void ParseApplicationAssociationResponse(GXByteBuffer data)
		{
			Client.ParseApplicationAssociationResponse(data);
		}

		/// <summary>
		/// Генерация ответного пакета
		/// </summary>
		public byte[] ReceiverReady(GXReplyData reply)
		{
			return Client.ReceiverReady(reply);
		}

		public byte[][] GetObjectsRequest()
		{
			return Client.GetObjectsRequest();
		}

		public GXDLMSObjectCollection ParseObjects(GXByteBuffer data, bool onlyKnownObjects)
		{
			return Client.ParseObjects(data, onlyKnownObjects);
		}

		/// <summary>
		/// Looks first in the loaded object list by logical name with ObjectType.None, then falls
		/// back to GetDlmsObject with the given type. Returns null when no object can be resolved
		/// or the attribute cannot be read, so a Register that is absent from the list gives null.
		/// </summary>
		public byte[][] Read(string obis, int index, ObjectType objectType)
		{
			//Read current value
			GXDLMSObject? obj = Client.Objects.FindByLN(ObjectType.None, obis);
			if (obj == null)
			{
				obj = GetDlmsObject(objectType, obis);
			}
			return obj != null && Client.CanRead(obj, index) == true ? Client.Read(obj, index) : null;
		}

		/// <summary>
		/// Sets the requested attribute on the resolved object and then lets the client encode a
		/// write of that attribute. Null means that the object could not be resolved, that the
		/// attribute is not writable, or that a Clock index other than 2, 3, 5, 6 or 8 was given.
		/// For indices not listed under a type, nothing is assigned and the object's current value
		/// is written.
		/// </summary>
		public byte[][] Write(string obis, int index, ObjectType objectType, object value, DataType valueType)
		{
			//Write current value
			var obj = GetDlmsObject(objectType, obis);
			if (obj != null && Client.CanWrite(obj, index))
			{
				switch (objectType)
				{
					case ObjectType.Clock:
						switch (index)
						{
							// Time is assigned only when the caller marks the value as DateTime,
							// and it is then cast directly from the boxed value.
							case 2:
								if (valueType == DataType.DateTime)
								{
									(obj as GXDLMSClock).Time = new GXDateTime((DateTime)value);
								}
								break;
							case 3:
								{
									(obj as GXDLMSClock).TimeZone = Convert.ToInt32(value);
									break;
								}
							case 5:
								//DST begin
								if (value is GXDateTime begin)
								{
									(obj as GXDLMSClock).Begin = begin;
								}
								break;
							case 6:
								//DST end
								if (value is GXDateTime end)
								{
									(obj as GXDLMSClock).End = end;
								}
								break;
							case 8:
								(obj as GXDLMSClock).Enabled = Convert.ToBoolean(value);
								break;

							default:
								return null;
						}
						break;
					case ObjectType.Register:
						switch (index)
						{
							case 2:
								{
									(obj as GXDLMSRegister).Value = value;
									break;
								}
							default:
								{
									// For Register attributes other than 2, the passed value
									// itself must be a GXDLMSObject and is written in place of the
									// resolved object.
									return Client.Write((GXDLMSObject)value, index);
								}
						}
						break;
					case ObjectType.Data:
						(obj as GXDLMSData).Value = value;
						break;
					case ObjectType.AssociationLogicalName:
						switch (index)
						{
							case 7:
								(obj as GXDLMSAssociationLogicalName).Secret = (byte[])value;
								break;//Set LLS or HLS password.
						}
						break;
					case ObjectType.ActionSchedule:
						switch (index)
						{
							case 4:
								(obj as GXDLMSActionSchedule).ExecutionTime = (GXDateTime[])value;
								break;//Execution Time
						}
						break;
					case ObjectType.IecLocalPortSetup:
						switch (index)
						{
							case 2:
								(obj as GXDLMSIECLocalPortSetup).DefaultMode = (Gurux.DLMS.Objects.Enums.OpticalProtocolMode)value;
								break;
						}
						break;
					case ObjectType.HdlcSetup:
						switch (index)
						{
							case 2:
								(obj as GXDLMSHdlcSetup).CommunicationSpeed = (Gurux.DLMS.Objects.Enums.BaudRate)value;
								break;
							case 7:
								(obj as GXDLMSHdlcSetup).InterCharachterTimeout = Convert.ToInt32(value);
								break;
							case 8:
								(obj as GXDLMSHdlcSetup).InactivityTimeout = Convert.ToInt32(value);
								break;
							case 9:
								(obj as GXDLMSHdlcSetup).DeviceAddress = Convert.ToInt32(value);
								break;
						}
						break;
					case ObjectType.TcpUdpSetup:
						switch (index)
						{
							case 6:
								(obj as GXDLMSTcpUdpSetup).InactivityTimeout = Convert.ToInt32(value);
								break;
						}
						break;
					case ObjectType.ProfileGeneric:
						switch (index)
						{
							case 3:
								(obj as GXDLMSProfileGeneric).CaptureObjects = (List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>)value;
								break;
						}
						break;
					case ObjectType.PushSetup:
						switch (index)
						{
							case 2:
								(obj as GXDLMSPushSetup).PushObjectList = (List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>)value;
								break;
							case 3:
								(obj as GXDLMSPushSetup).Service = (Gurux.DLMS.Objects.Enums.ServiceType)value;
								break;
							case 4:
								(obj as GXDLMSPushSetup).CommunicationWindow = (List<KeyValuePair<GXDateTime, GXDateTime>>)value;
								break;
							case 5:
								(obj as GXDLMSPushSetup).RandomisationStartInterval = Convert.ToUInt16(value);
								break;
							case 6:
								(obj as GXDLMSPushSetup).NumberOfRetries = Convert.ToByte(value);
								break;
							// The two checks are independent: a value that parses as ushort sets
							// RepetitionDelay, and a GXRepetitionDelay instance sets
							// RepetitionDelay2.
							case 7:
								if (ushort.TryParse(value.ToString(), out var val))
								{
									(obj as GXDLMSPushSetup).RepetitionDelay = val;
								}
								if (value is GXRepetitionDelay repetitionDelay)
								{
									(obj as GXDLMSPushSetup).RepetitionDelay2 = repetitionDelay;
								}
								break;
							case 8:
								(obj as GXDLMSPushSetup).PortReference = (GXDLMSObject)value;
								break;
							case 9:
								// The value must parse as a signed byte, -128 to 127; anything
								// else is ignored and the write still goes ahead.
								if (sbyte.TryParse(value.ToString(), out var number)) (obj as GXDLMSPushSetup).PushClientSAP = number;
								break;
						}
						break;
					case ObjectType.Arbitrator:
						switch (index)
						{
							case 3:
								if (value is string[] permissionsTable) (obj as GXDLMSArbitrator).PermissionsTable = permissionsTable;
								break;
							case 4:
								if (value is ushort[][] weightingsTable) (obj as GXDLMSArbitrator).WeightingsTable = weightingsTable;
								break;
						}
						break;
					case ObjectType.DisconnectControl:
						switch (index)
						{
							case 2:
								// Text that does not parse as a boolean leaves OutputState
								// unchanged.
								if (value != null && bool.TryParse(value.ToString(), out bool boolValue)) (obj as GXDLMSDisconnectControl).OutputState = boolValue;
								break;
							case 3:
								if (value != null && Enum.TryParse(value.ToString(), out Gurux.DLMS.Objects.Enums.ControlState controlState)) (obj as GXDLMSDisconnectControl).ControlState = controlState;
								break;
							case 4:
								if ((value?.ToString()) is string controlModeStr)
								{
									// Enum.Parse throws on an unknown mode name, and nothing in
									// this method catches that exception.
									var controlMode = Enum.Parse<Gurux.DLMS.Objects.Enums.ControlMode>(controlModeStr);
									(obj as GXDLMSDisconnectControl).ControlMode = controlMode;
								}
								break;
						}
						break;
					case ObjectType.RegisterMonitor:
						switch (index)
						{
							case 2:
								(obj as GXDLMSRegisterMonitor).Thresholds = (object[])value;
								break;
						}
						break;
					case ObjectType.DemandRegister:
						switch (index)
						{
							case 8:
								if (uint.TryParse(value.ToString(), out uint number)) (obj as GXDLMSDemandRegister).Period = number;
								break;
						}
						break;
					case ObjectType.ScriptTable:
						switch (index)
						{
							case 2:
								if (value is List<GXDLMSScript> scripts) (obj as GXDLMSScriptTable).Scripts = scripts;
								break;
						}
						break;
					default:
						// For types not handled above, the value must itself be a GXDLMSObject; it
						// takes the target's logical name and is written in place of the resolved
						// object.
						GXDLMSObject? xobject = (GXDLMSObject)value;
						xobject.LogicalName = obj.LogicalName;
						return Client.Write(xobject, index);
				}
				return Client.Write(obj, index);
			}
			return null;
		}

		/// <summary>
		/// Resolves the object as Read does, so the parsed value lands on the same instance the
		/// request was built from.
		/// </summary>
		public object ParseReadResult(GXReplyData reply, string obis, ObjectType objectType, int attributeIndex, DataType? dataType)
		{
			GXDLMSObject? obj = Client.Objects.FindByLN(ObjectType.None, obis);
			if (obj == null)
			{
				obj = GetDlmsObject(objectType, obis);
			}
			// Records the reply's data type the first time an attribute is read, so later encoding
			// of that attribute knows its type; the optional UI type is set only then.
			if (obj.GetDataType(attributeIndex) == DataType.None)
			{
				obj.SetDataType(attributeIndex, reply.DataType);
				if (dataType != null) obj.SetUIDataType(attributeIndex, dataType.Value);
			}
			//profile generic буфера нужно очищать, иначе данные будут приплюсовываться
			if (obj.ObjectType == ObjectType.ProfileGeneric && obj is GXDLMSProfileGeneric profile)
			{
				profile.Buffer.Clear();
			}
			return Client.UpdateValue(obj, attributeIndex, reply.Value);
		}

		/// <summary>
		/// Parses a profile generic reply using the caller's capture object list. Each structure in
		/// the reply array is wrapped in a one-element array and parsed on its own, and a failing
		/// row is passed to the runtime's exception handler without stopping the loop. values holds
		/// whatever the last successful parse returned, and it stays empty when the reply is not a
		/// GXArray.
		/// </summary>
		public object[] UpdateValue(string obis, object captures, int attributeIndex, object replayValue)
		{
			// The cast throws when the logical name resolves to another type, and GetDlmsObject
			// returns null for a ProfileGeneric that is not loaded.
			var obj = (GXDLMSProfileGeneric)GetDlmsObject(ObjectType.ProfileGeneric, obis);

			//profile generic request one by one for Delta42 (бросает) and IEK301 (долго грузит)

			obj.Buffer.Clear();
			obj.CaptureObjects = (List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>)captures;
			object[] values = Array.Empty<object>();
			if (replayValue is GXArray arr)
			{
				for (int i = 0; i < arr.Count; ++i)
				{
					if (arr[i] is GXStructure gXStructure)
					{
						var gXArray = new GXArray();
						gXArray.Add(gXStructure);
						try
						{
							values = (object[])Client.UpdateValue(obj, attributeIndex, gXArray);
						}
						catch (Exception e)
						{
							_runtime.HandleException(e);
						}
					}

				}
			}
			return values;
		}
		/// <summary>
		/// Method invokes from RPC.
		/// </summary>
		/// <param name="methodIndex">Method index.</param>
		/// <param name="value">Method parameter</param>
		/// <returns>Response from the server.</returns>
		public object Method(string obis, int methodIndex, ObjectType objectType, object value, DataType dataType, string spodes)
		{
			//Invoke current value
			var obj = GetDlmsObject(objectType, obis);
			// Returns a Result whose CheckResult is true with frames to send, or false with a
			// short code in Description, such as MethodIsNotSupport when the object is unknown or
			// not invocable.
			if (obj != null && Client.CanInvoke(obj, methodIndex))
			{
				switch (obj.ObjectType)
				{
					case ObjectType.PushSetup:
						return MethodPackage(obis, methodIndex, objectType, value, dataType);

					case ObjectType.SecuritySetup:
						// With SPODES version "4.0", any SecuritySetup method is refused unless
						// both authentication and encryption are active.
						if (Client.Ciphering.Security != Security.AuthenticationEncryption && spodes == "4.0")
						{
							return CreateResult("ChangingSecurityProhibited"); //in spodes 4.0 encryption and authentication must be enabled
						}
						switch (methodIndex)
						{
							case 1:
								return MethodPackage(obis, methodIndex, objectType, value, dataType);
							case 2:
								// Global key transfer wraps the new key with the configured master
								// key, so an empty master key makes it impossible.
								if (_dlmsAuth.MasterKey.Length == 0)
								{
									return CreateResult("MasterKeyIsEmpty"); // для отправки ключей в конфигурации должен быть указан masterKey
								}
								// Expects an object array of exactly two items: a key type that
								// parses as a byte and a non-empty key. For example, { "0", 16 key
								// bytes } gives key type 0 with that key.
								if (value is object[] o && o.Length == 2
									&& o[0] != null && byte.TryParse(o[0].ToString(), out var keyType)
									&& o[1] is byte[] keyByte && keyByte.Any())
								{
									var keyData = new KeyValuePair<Gurux.DLMS.Objects.Enums.GlobalKeyType, byte[]>((Gurux.DLMS.Objects.Enums.GlobalKeyType)keyType, keyByte);
									var package = (obj as GXDLMSSecuritySetup).GlobalKeyTransfer(Client, _dlmsAuth.MasterKey, new List<KeyValuePair<Gurux.DLMS.Objects.Enums.GlobalKeyType, byte[]>> { keyData });
									if (package.Any())
									{
										return CreateResult(package);
									}
									else
									{
										return CreateResult("KeyTypeAndKeyIncorrect");
									}
								}
								return CreateResult("KeyTypeAndKeyIncorrect");
							default:
								return CreateResult("NotSupportMethodIndex");
						}
					case ObjectType.AssociationLogicalName:
						if (methodIndex == 2)
						{
							var password = value as byte[];
							var currentPassword = Client.Password;
							// The current password is the AES key for the new one, so an empty
							// password, or one not 16, 24 or 32 bytes long, cannot encrypt it.
							if (currentPassword == null || currentPassword.Length is not (16 or 24 or 32))
							{
								return CreateResult("CurrentConfiguratorPasswordIncorrect");
							}
							// Only a 16-byte new password is accepted. With zero padding it fills
							// exactly one AES block, so the encrypted result is 16 bytes as well.
							if (password != null && password.Length == 16)
							{
								var encriptPass = EncriptAes128(currentPassword, password);
								if (encriptPass.Length != 0)
								{
									return MethodPackage(obis, methodIndex, objectType, encriptPass, dataType);
								}
							}
							return CreateResult("NewConfiguratorPasswordIncorrect");
						}
						return CreateResult("NotSupportMethodIndex");
					default:
						return MethodPackage(obis, methodIndex, objectType, value, dataType);
				}
			}
			return CreateResult("MethodIsNotSupport");
		}

		/// <summary>
		/// Asks the client to encode the method call. An empty or non-array result gives
		/// MethodPackageEmptyArray, and an exception is logged and reported as
		/// MethodPackageReturnError instead of propagating.
		/// </summary>
		private Result MethodPackage(string obis, int methodIndex, ObjectType objectType, object value, DataType dataType)
		{
			try
			{
				var result = Client.Method(obis, objectType, methodIndex, value, dataType);
				if (result != null && result is byte[][] package && package.Any())
				{
					return CreateResult(package);
				}
				return CreateResult("MethodPackageEmptyArray");
			}
			catch (Exception e)
			{
				_runtime.LogError($"При попытке сформировать пакет для отправки метода {obis} - {methodIndex} возникла ошибка {e}");
				return CreateResult("MethodPackageReturnError");
			}
		}

		private Result CreateResult(byte[][] value)
		{
			return new Result(true, string.Empty, value);
		}

		/// <summary>
		/// A failed Result always carries an empty frame array, so callers can iterate ResultValue
		/// without a null check.
		/// </summary>
		private Result CreateResult(string desciption)
		{
			return new Result(false, desciption, new byte[0][]);
		}

		/// <summary>
		/// The key length picks the AES variant: 16, 24 or 32 bytes give AES-128, AES-192 or
		/// AES-256. ECB ignores the zero IV, and zero padding only pads a final partial block.
		/// </summary>
		private byte[] EncriptAes128(byte[] key, byte[] newPass)
		{
			byte[] plainBytes = newPass;
			byte[] byteKey = key;

			using (var aes = Aes.Create())
			{
				aes.Padding = PaddingMode.Zeros;
				aes.Mode = CipherMode.ECB;
				aes.Key = byteKey;
				aes.BlockSize = 128;
				aes.IV = new byte[16];
				using (MemoryStream encriptStream = new MemoryStream())
				{
					using (var transform = aes.CreateEncryptor())
					{
						// The CryptoStream must be disposed before ToArray, because disposing
						// flushes the final block; reading the MemoryStream earlier would return
						// too few bytes.
						using (var cryptoStream = new CryptoStream(encriptStream, transform, CryptoStreamMode.Write))
						{
							cryptoStream.Write(plainBytes, 0, plainBytes.Length);
						}
					}
					return encriptStream.ToArray();
				}
			}
		}

		/// <summary>
		/// Builds a fresh profile object with only the logical name instead of using the loaded
		/// one, so the request does not depend on the loaded capture list.
		/// </summary>
		public byte[][] ProfileGeneric(string obis, int attributeIndex)
		{
			var obj = new GXDLMSProfileGeneric { LogicalName = obis };
			return obj != null && Client.CanRead(obj, attributeIndex) == true ? Client.Read(obj, attributeIndex) : null;
		}

		/// <summary>
		/// captures must be the Gurux capture list type, or the cast throws; the client needs those
		/// columns to encode the selective read.
		/// </summary>
		public byte[][] ReadRowsByEntry(string obis, object captures, uint recordIndex, uint count)
		{
			var obj = new GXDLMSProfileGeneric { LogicalName = obis };
			obj.CaptureObjects = (List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>)captures;
			return Client.ReadRowsByEntry(obj, recordIndex, count);
		}

		public byte[][] ReadRowsByRange(string obis, object captures, DateTime dtStart, DateTime dtEnd)
		{
			var obj = new GXDLMSProfileGeneric { LogicalName = obis };
			obj.CaptureObjects = (List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>)captures;
			return Client.ReadRowsByRange(obj, dtStart, dtEnd);
		}

		/// <summary>
		/// Returns null when InitClient has not run, so a disconnect can be attempted after a
		/// failed setup.
		/// </summary>
		public byte[]? DisconnectRequest()
		{
			return Client?.DisconnectRequest();
		}

		public Gurux.DLMS.Objects.GXDLMSObjectCollection GetDlmsObjectsByType(ObjectType objectType)
		{
			return Client.Objects.GetObjects(objectType);
		}

		/// <summary>
		/// With update set, each Register or ExtendedRegister column of a profile takes its scaler
		/// and unit from the matching object in the full list, so that profile values can be
		/// scaled. Columns with no match keep their own values, and a null result means no object
		/// has that name.
		/// </summary>
		public GXDLMSObject GetDlmsObjectsByLnName(string lnName, bool update = false)
		{
			var xobject = Client.Objects.FindByLN(ObjectType.None, lnName);
			if (update && xobject is GXDLMSProfileGeneric profGeneric)
			{
				foreach (var captureObject in profGeneric.CaptureObjects.Where(w => w.Key.ObjectType == ObjectType.Register || w.Key.ObjectType == ObjectType.ExtendedRegister))
				{
					var obj = Client.Objects.FindByLN(ObjectType.None, captureObject.Key.LogicalName);
					if (obj != null)
					{
						((GXDLMSRegister)captureObject.Key).Scaler = ((GXDLMSRegister)obj).Scaler;
						((GXDLMSRegister)captureObject.Key).Unit = ((GXDLMSRegister)obj).Unit;
					}
				}
			}
			return xobject;
		}

		/// <summary>
		/// Prefers a loaded object of the given type. Otherwise only Data and
		/// AssociationLogicalName get a new bare object, and every other type returns null.
		/// </summary>
		private GXDLMSObject GetDlmsObject(ObjectType objectType, string obis)
		{
			GXDLMSObject? obj = Client.Objects.FindByLN(objectType, obis);
			if (obj != null)
			{
				return obj;
			}
			switch (objectType)
			{
				case ObjectType.Data:
					obj = new GXDLMSData { LogicalName = obis };
					break;
				case ObjectType.AssociationLogicalName:
					//Reqd for bytes key
					obj = new GXDLMSAssociationLogicalName { LogicalName = obis };
					break;
			}
			return obj;
		}

		#endregion

		#region Файлы объектов dlms
		/// <summary>
		/// Загрузка файла объектов dlms
		/// </summary>
		public bool LoadDlmsObjectsFromXml(string lib, string xmlPath, string runtimeFolder, string runtimeFullPathXml)
		{
			// The embedded map in the library is tried first; the saved runtime file is used only
			// when that map is missing, empty or fails to load.
			if (LoadFromLibXml(lib, xmlPath))
			{
				return true;
			}
			else if (LoadObjectsFromRuntimeXml(runtimeFolder, runtimeFullPathXml))
			{
				return true;
			}
			return false;
		}

		public bool LoadDlmsObjectsFromLastXml(string lib, string xmlNameFirst, string v0, string v0End, string xmlNameLast)
		{
			return LoadFromLibLastXml(lib, xmlNameFirst, v0, v0End, xmlNameLast);
		}

		/// <summary>
		/// Загрузка файла объектов dlms
		/// </summary>
		/// <param name="objects"> считанные объекты</param>
		public bool SendDlmsObjects(Gurux.DLMS.Objects.GXDLMSObjectCollection objects, string runtimeFolder, string runtimeFullPathXml)
		{
			// Merges objects read from the device into the loaded list before saving it. Registers
			// copy only unit and scaler onto a loaded object of the same name. A profile removes
			// the first loaded entry with its name that has no capture objects, while the device
			// copy itself is not added.
			foreach (var obj in objects)
			{
				switch (obj.ObjectType)
				{
					case ObjectType.Register:
						if (obj is GXDLMSRegister r)
						{
							var xobj = Client.Objects.FirstOrDefault(x => x.LogicalName == r.LogicalName) as GXDLMSRegister;
							if (xobj != null)
							{
								xobj.Unit = r.Unit;
								xobj.Scaler = r.Scaler;
							}
						}
						break;

					case ObjectType.ProfileGeneric:
						if (obj is GXDLMSProfileGeneric pg)
						{
							var FirstBaseObject = Client.Objects.FirstOrDefault(x => x.LogicalName == pg.LogicalName && !((GXDLMSProfileGeneric)x).CaptureObjects.Any());
							if (FirstBaseObject != null)
								Client.Objects.Remove(FirstBaseObject);
						}
						break;
				}
			}
			return SaveObjectsToXml(runtimeFolder, runtimeFullPathXml);
		}

		#region Чтение и запись в xml

		/// <summary>
		/// Загрузка объектов из библиотеки
		/// </summary>
		public bool LoadFromLibXml(string lib, string mapXml)
		{
			try
			{
				// Failures from loading the assembly, reading the resource or parsing it are
				// caught and logged, and the method returns false. Loaded objects are appended to
				// whatever is already in Client.Objects.
				var assembly = Assembly.LoadFrom(lib);
				using (Stream mapStream = assembly.GetManifestResourceStream(mapXml))
				{
					if (mapStream != null)
					{
						var objectsFromLib = Gurux.DLMS.Objects.GXDLMSObjectCollection.Load(mapStream);
						if (objectsFromLib != null && objectsFromLib.Any())
						{
							Client.Objects.AddRange(objectsFromLib);
							_runtime.LogDebug("Загружена карта объектов dlms " + mapXml);
							return true;
						}
					}
				}
			}
			catch (Exception e)
			{
				_runtime.LogError($"При загрузке файла объектов dlms {mapXml} возникла ошибка {e}");
			}
			_runtime.LogDebug("Файл объектов dlms " + mapXml + " не загружен");
			return false;
		}

		private bool LoadFromLibLastXml(string lib, string xmlNameFirst, string v0, string v0End, string xmlNameLast)
		{
			try
			{
				var assembly = Assembly.LoadFrom(lib);
				// Takes every embedded resource whose name begins with xmlNameFirst as a candidate
				// map.
				IEnumerable<string> mapXmlList = assembly.GetManifestResourceNames().Where(w => w.StartsWith(xmlNameFirst));
				List<string> gettedXmlList = new List<string>();

				foreach (var mapXml in mapXmlList)
				{
					// The version is the text after the prefix up to the first dot, and only
					// two-character versions count. For example, with prefix "Map_", the name
					// "Map_05.xml" gives "05", which is kept when v0 is "03" and v0End is empty or
					// at least "05". A name with no dot after the prefix makes Substring throw,
					// and the catch block below handles it.
					var versionString = mapXml.Replace(xmlNameFirst, "");
					var versionEnd = versionString.IndexOf('.');
					versionString = versionString.Substring(0, versionEnd);
					if (versionString.Length == 2)
					{
						if (string.IsNullOrEmpty(v0End))
						{
							if (string.Compare(versionString, v0) >= 0)
							{
								gettedXmlList.Add(mapXml);
							}
						}
						else
						if (string.Compare(versionString, v0) >= 0 && string.Compare(versionString, v0End) <= 0)
						{
							gettedXmlList.Add(mapXml);
						}
					}
				}

				// The candidate that the comparer built from the prefix and xmlNameLast ranks
				// highest comes first after the descending sort, and only that one map is loaded.
				gettedXmlList = gettedXmlList.OrderByDescending(w => w, new AssosiationFileNamesCompare(xmlNameFirst, xmlNameLast)).ToList();

				var nameXml = gettedXmlList.FirstOrDefault();
				if (nameXml != null)
				{
					using (Stream mapStream = assembly.GetManifestResourceStream(nameXml))
					{
						if (mapStream != null)
						{
							var objectsFromLib = Gurux.DLMS.Objects.GXDLMSObjectCollection.Load(mapStream);
							if (objectsFromLib != null && objectsFromLib.Any())
							{
								Client.Objects.AddRange(objectsFromLib);
								_runtime.LogInfo("Загружена последняя из списка карта объектов dlms " + nameXml);
								return true;
							}
						}
					}
				}
				// Reached when no candidate matched or the chosen map was missing or empty;
				// nameXml is null in the first case.
				_runtime.LogError("Файл с последней версией объектов dlms " + nameXml + " не загружен");
			}
			catch (Exception e)
			{
				_runtime.LogError($"При загрузке списка файлов с объектами dlms {lib} возникла ошибка {e}");
			}
			return false;
		}

		public bool SaveObjectsToXml(string runtimeFolder, string runtimeFullPathXml)
		{
			try
			{
				// Creates the folder if needed. File.Create replaces any existing file, so the
				// saved map always reflects the current object list.
				if (!Directory.Exists(runtimeFolder))
				{
					Directory.CreateDirectory(runtimeFolder);
				}
				using (FileStream mapStream = File.Create(runtimeFullPathXml))
				{
					Gurux.DLMS.Objects.GXDLMSObjectCollection objects = new Gurux.DLMS.Objects.GXDLMSObjectCollection();
					// AssociationLogicalName objects are left out of the saved map; attribute
					// values are kept, and default values are skipped.
					objects.AddRange(Client.Objects.Where(w => w.ObjectType != ObjectType.AssociationLogicalName));
					objects.Save(mapStream, new GXXmlWriterSettings { IgnoreDefaultValues = true, Values = true });
				}
			}
			catch (Exception e)
			{
				_runtime.LogError($"При сохранении считанных с устройства dlms объектов возникла ошибка {e}");
				return false;
			}
			_runtime.LogInfo("Создан файл " + runtimeFullPathXml);
			return true;
		}

		/// <summary>
		/// Загрузка объектов при скачанной карте
		/// </summary>
		public bool LoadObjectsFromRuntimeXml(string runtimeFolder, string runtimeFullPathXml)
		{
			try
			{
				// A missing file is not an error: the method logs at debug level and returns false
				// so the caller can fall back or read objects from the device.
				if (File.Exists(runtimeFullPathXml))
				{
					using (FileStream mapStream = File.OpenRead(runtimeFullPathXml))
					{
						var objectsFromFile = Gurux.DLMS.Objects.GXDLMSObjectCollection.Load(mapStream);
						if (objectsFromFile != null && objectsFromFile.Any())
						{
							Client.Objects.AddRange(objectsFromFile);
							_runtime.LogDebug("Файл объектов dlms загружен из runtime " + runtimeFullPathXml);
							return true;
						}
					}
				}
			}
			catch (Exception e)
			{
				_runtime.LogError($"При загрузке файла объектов dlms {runtimeFullPathXml} возникла ошибка {e}");
				return false;
			}
			_runtime.LogDebug("Файл объектов dlms " + runtimeFullPathXml + " не загружен");
			return false;
		}
		#endregion
		#endregion

		/// <summary>
		/// Holds exactly the four settings that IsReadInvocationCounter changes and RestoreProtocol
		/// puts back.
		/// </summary>
		private record ClientSettingsBackup(int ClientAddress, Authentication Authentication, Security Security, Signing Signing);
		/// <summary>
		/// The shape returned by Method: CheckResult is true with frames to send, or false with a
		/// code in Description.
		/// </summary>
		private record Result(bool CheckResult, string Description, byte[][] ResultValue);
		/// <summary>
		/// Generic form used by GetFrameCounterLn to return a value that is not a frame array.
		/// </summary>
		private record Result<T>(bool CheckResult, string Description, T ResultValue);
	}
}
