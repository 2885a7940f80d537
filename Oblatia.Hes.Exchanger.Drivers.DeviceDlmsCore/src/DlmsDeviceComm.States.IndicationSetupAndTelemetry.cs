using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Cloud.Primitives.Exchange.Seal;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject.MeasTag;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
	public partial class DlmsDeviceComm
	{
		private async Task<bool> WriteIndicationSetupSpodes(MapObject MapObject, object? value, CancellationToken ct = default)
		{
			string _logStr = "";
			var tVal = value?.ToString();
			if (tVal != null)
			{
				_mapPocess.GetDlmsBySymbolObject(MapObject.Symbol, out MapObject objMap);
				List<(Dictionary<string, string[]>, Dictionary<string, string>)>? indicationAttributes = objMap.DlmsObjectInfo.AttributeAvailableValues as List<(Dictionary<string, string[]>, Dictionary<string, string>)>;
				var valIndications = System.Text.Json.JsonSerializer.Deserialize<string[]>(tVal);
				bool success = false;
				if (valIndications != null)
				{
					List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> captObj = new List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>();
					foreach (var tCapt in valIndications)
					{
						// One unresolved display entry stops the loop, and nothing is written.
						// Entries are not skipped on their own.
						success = false;
						if (Enum.TryParse<IndicationSetupSpodes>(tCapt, out IndicationSetupSpodes result))
						{
							MapObject? objInMap = null;
							// The symbol's prefix picks the lookup: PHT_ values are matched in the
							// capture map without regard to case, and ST_DIO_ values are matched
							// to the map entry with the _CONTROL_MODE suffix. All other values
							// need an exact match on the symbol object.
							if (result.ToString().Contains("PHT_"))
							{
								objInMap = _mapPocess.MapObjectsCaptures.FirstOrDefault(w => w.SymbolObject is MeasTag mTag && mTag != null && string.Compare(w.Symbol, result.ToString(), true) == 0);
							}
							else if (result.ToString().Contains("ST_DIO_"))
							{
								objInMap = _mapPocess.MapObjects.FirstOrDefault(w => w.SymbolObject is string state && state != null && state == result.ToString() + "_CONTROL_MODE");
							}
							else
							{
								objInMap = _mapPocess.MapObjects.FirstOrDefault(w => w.SymbolObject is string state && state != null && state == result.ToString());
							}
							if (objInMap != null)
							{
								GXDLMSObject? obj = null;
								switch (objInMap.DlmsObjectInfo.ObjectClass)
								{
									case ObjectType.Register:
										// For SPODES 2.0 a register's logical name can be replaced
										// by one from the attribute table entry whose version key
										// lists this device type. If none is found, the logical
										// name from the map is used.
										if (_version.Spodes == "2.0")
										{
											var dicKeyS = indicationAttributes?.Where(w => w.Item1.ContainsKey(_version.Spodes) && w.Item1[_version.Spodes].Contains(_version.DeviceType)).Select(s => s.Item2)?.FirstOrDefault();
											if (dicKeyS != null)
											{
												var find = dicKeyS.FirstOrDefault(w => w.Key == objInMap.Symbol);
												if (find.Value != null && Enum.TryParse<IndicationSetupSpodes>(find.Key, out IndicationSetupSpodes resultSpodes))
												{
													obj = new GXDLMSRegister(find.Value);
												}
											}
										}
										if (obj == null)
										{
											obj = new GXDLMSRegister(objInMap.DlmsObjectInfo.LogicalName);
										}
										break;
									case ObjectType.Data:
										obj = new GXDLMSData(objInMap.DlmsObjectInfo.LogicalName);
										break;
									case ObjectType.DisconnectControl:
										obj = new GXDLMSDisconnectControl(objInMap.DlmsObjectInfo.LogicalName);
										break;
									case ObjectType.HdlcSetup:
										obj = new GXDLMSHdlcSetup(objInMap.DlmsObjectInfo.LogicalName);
										break;
									case ObjectType.Clock:
										obj = new GXDLMSClock(objInMap.DlmsObjectInfo.LogicalName);
										break;
									case ObjectType.ActionSchedule:
										obj = new GXDLMSActionSchedule(objInMap.DlmsObjectInfo.LogicalName);
										break;
								}
								if (obj != null)
								{
									// Every entry is captured with data index 0, and the attribute
									// index comes from the map.
									captObj.Add(new GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>(obj, new GXDLMSCaptureObject(objInMap.DlmsObjectInfo.Index, 0)));
									success = true;
								}
							}
						}
						if (success == false)
						{
							_logStr = string.Format(GetLocalizedString("Log_WriteError"), MapObject.SymbolObject.ToString(), tCapt ?? "");
							break;
						}
					}
					if (success && captObj.Any())
					{
						// The display list holds at most 32 entries. A longer list is logged and
						// rejected, not cut short.
						if (captObj.Count <= 32)
						{
							return await _dlms.DlmsWrite(MapObject.DlmsObjectInfo.LogicalName, MapObject.DlmsObjectInfo.Index, MapObject.DlmsObjectInfo.ObjectClass, captObj, MapObject.DlmsObjectInfo.DataType, ct);
						}
						else
						{
							_logStr = string.Format(GetLocalizedString("Log_IndicationDisplayMaxNumber"), 32, captObj.Count);
						}
					}
				}
			}
			// The text built here is not used; the message logged and thrown is _logStr.
			string.Format(GetLocalizedString("Log_WriteError"), MapObject.SymbolObject.ToString(), _logStr);
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}

		/// <summary>
		/// Метод считывания режима телеметрии
		/// </summary>
		/// <param name="state">Имя объекта</param>
		/// <param name="ct">Параметр отмены операции</param>
		/// <param name="rawData">(false) - читать данные из буфера, (true) - с устройства</param>
		/// <returns></returns>
		private async Task<RelaySignalOperationDTO?> ReadTelemetryMode(string state, CancellationToken ct = default, bool rawData = false)
		{
			object? result = null;
			// rawData true reads from the device, and false reads the buffered value.
			if (rawData)
			{
				result = await ReadStateRaw(state, ct);
			}
			else
			{
				result = await ReadStateDlms(state, ct);
			}
			if (result != null)
			{
				if (Enum.TryParse(result.ToString(), out RelaySignalOperationModeEnum resultEnum))
				{
					RelaySignalOperation_Mode? mode = null;
					RelaySignalOperation_TelemetryType? telemetryType = null;
					switch (resultEnum)
					{
						case RelaySignalOperationModeEnum.Сonstant:
							mode = RelaySignalOperation_Mode.Сonstant;
							telemetryType = RelaySignalOperation_TelemetryType.None;
							break;
						case RelaySignalOperationModeEnum.RandomDelayUpTo60Sec:
							mode = RelaySignalOperation_Mode.Random;
							telemetryType = RelaySignalOperation_TelemetryType.None;
							break;
						case RelaySignalOperationModeEnum.ActPowerPhaseA:
						case RelaySignalOperationModeEnum.ActPowerPhaseB:
						case RelaySignalOperationModeEnum.ActPowerPhaseC:
						case RelaySignalOperationModeEnum.ActPowerTotal:
						case RelaySignalOperationModeEnum.VoltagePhaseA:
						case RelaySignalOperationModeEnum.VoltagePhaseB:
						case RelaySignalOperationModeEnum.VoltagePhaseC:
						case RelaySignalOperationModeEnum.CurrentPhaseA:
							// For telemetry modes the numeric value of the device enum is parsed
							// as a RelaySignalOperation_TelemetryType, so both enums must share
							// numbers for these members. If no member matches, mode stays null and
							// the method throws.
							int resultInt = (int)resultEnum;
							if (Enum.TryParse(resultInt.ToString(), out RelaySignalOperation_TelemetryType modeTelemetryType))
							{
								mode = RelaySignalOperation_Mode.Telemetry;
								telemetryType = modeTelemetryType;
							}
							break;
						case RelaySignalOperationModeEnum.TelemetryNotSpecified:
							// NotSpecified is returned straight away, paired with telemetry type
							// None.
							return new RelaySignalOperationDTO(RelaySignalOperation_Mode.NotSpecified, RelaySignalOperation_TelemetryType.None);
					}
					if (mode.HasValue && telemetryType.HasValue)
					{
						return new RelaySignalOperationDTO(mode.Value, telemetryType.Value);
					}
				}
			}
			string _logStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, result);
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}

		private async Task<bool> WriteTelemetryMode(string state, object? value, CancellationToken ct = default)
		{
			string reasonErrorInvalid = string.Empty;
			var tVal = value?.ToString();
			if (tVal != null)
			{
				var relayTelemetryMode = System.Text.Json.JsonSerializer.Deserialize<RelaySignalOperationDTO>(tVal);
				if (relayTelemetryMode != null)
				{
					// This reason text is set before any check, so any failed step below,
					// including a failed parse, reports the mode and type as incompatible.
					reasonErrorInvalid = $"режим: {relayTelemetryMode.Mode} и тип телеметрии: {relayTelemetryMode.TelemetryType} несовместимы";
					if (Enum.TryParse<RelaySignalOperation_Mode>(relayTelemetryMode.Mode.ToString(), out RelaySignalOperation_Mode e_Mode))
					{
						if (Enum.TryParse<RelaySignalOperation_TelemetryType>(relayTelemetryMode.TelemetryType.ToString(), out RelaySignalOperation_TelemetryType e_TelemetryType))
						{
							RelaySignalOperationModeEnum? relaySignalOperationModeEnum = null;
							// Only three pairs are accepted: Constant with None, Random with None,
							// and Telemetry with a type other than None. Every other pair leaves
							// the value null and ends in the error.
							if (e_Mode == RelaySignalOperation_Mode.Сonstant && e_TelemetryType == RelaySignalOperation_TelemetryType.None)
							{
								relaySignalOperationModeEnum = RelaySignalOperationModeEnum.Сonstant;
							}
							else if (e_Mode == RelaySignalOperation_Mode.Random && e_TelemetryType == RelaySignalOperation_TelemetryType.None)
							{
								relaySignalOperationModeEnum = RelaySignalOperationModeEnum.RandomDelayUpTo60Sec;
							}
							else if (e_Mode == RelaySignalOperation_Mode.Telemetry && e_TelemetryType != RelaySignalOperation_TelemetryType.None)
							{
								switch (e_Mode)
								{
									case RelaySignalOperation_Mode.Telemetry:
										// Mapping goes by member name, so a telemetry type is
										// written only if RelaySignalOperationModeEnum has a
										// member with the same name. The code written to the
										// device is that member's integer value.
										if (Enum.IsDefined(typeof(RelaySignalOperationModeEnum), e_TelemetryType.ToString()) && Enum.TryParse(e_TelemetryType.ToString(), out RelaySignalOperationModeEnum relaySignalOperation))
										{
											relaySignalOperationModeEnum = relaySignalOperation;
										}
										break;
								}
							}
							string? writeVal = relaySignalOperationModeEnum == null ? null : ((int)relaySignalOperationModeEnum.Value).ToString();
							if (writeVal != null)
							{
								return await WriteStateLocal(state, writeVal, ct);
							}
						}
					}
				}
			}
			string logStr = string.Format(GetLocalizedString("Log_WriteError"), state, string.Format(GetLocalizedString(Resources.Log_WriteValueInvalid), reasonErrorInvalid));
			_runtime.LogError(logStr);
			throw new UnsupportedDataException(logStr);
		}

		/// <summary>
		/// Метод чтения состояния контактов сигнальных реле
		/// </summary>
		/// <param name="state">Имя объекта</param>
		/// <param name="ct">Параметр отмены операции</param>
		/// <returns></returns>
		private async Task<SignalRelaysContactStateDTO?> ReadRelaySignalContactState(string state, CancellationToken ct = default)
		{
			var result = await ReadStateDlms(state, ct);
			if (result != null)
			{
				if (byte.TryParse(result.ToString(), out byte bInt))
				{
					int i0 = bInt & (1 << 0);
					int i1 = (bInt & (1 << 1)) >> 1;
					int i2 = (bInt & (1 << 2)) >> 2;
					int i3 = (bInt & (1 << 3)) >> 3;
					// Each relay gets a value only if CheckDio reports that relay present;
					// otherwise it is null, even when its bit is set. Bit 0 maps to SIGNALRELAY1
					// and bit 3 to SIGNALRELAY4, and any higher bits are ignored.
					return new SignalRelaysContactStateDTO((await CheckDio("SIGNALRELAY1", ct, false)).check ? (bool?)(i0 == 1) : null,
							(await CheckDio("SIGNALRELAY2", ct, false)).check ? (i1 == 1) : null,
							(await CheckDio("SIGNALRELAY3", ct, false)).check ? (i2 == 1) : null,
							(await CheckDio("SIGNALRELAY4", ct, false)).check ? (i3 == 1) : null);
				}
			}
			string _logStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, result);
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}

#if false // repeat of WriteRelaySignalContactState in DlmsDeviceComm.States.IndicationGroupsAndOtherWrites.cs (built: the DTO the UI writes)
		/// <summary>
		/// Метод записи состояния контактов сигнальных реле
		/// </summary>
		/// <param name="mapObject">Информация о объекте</param>
		/// <param name="value">Записываемое значение</param>
		/// <param name="ct">Параметр отмены операции</param>
		/// <returns></returns>
		private async Task<bool> WriteRelaySignalContactState(MapObject mapObject, object? value, CancellationToken ct = default)
		{ 
			var tVal = value?.ToString();
			if (tVal != null)
			{
				var relaySignalContactState = System.Text.Json.JsonSerializer.Deserialize<SignalRelaysContactStateDTO>(tVal);
				if (relaySignalContactState != null)
				{
					byte bInt = 0;
					// Every bit starts cleared, so a null relay state is written as open (0), not
					// left as it was on the device. Example: S1=true, S2=null, S3=true, S4=false
					// gives 0b0101 = 5.
					bInt = (relaySignalContactState.S1.HasValue && relaySignalContactState.S1.Value) ? (byte)(bInt | (1 << 0)) : (byte)(bInt & ~(1 << 0));
					bInt = (relaySignalContactState.S2.HasValue && relaySignalContactState.S2.Value) ? (byte)(bInt | (1 << 1)) : (byte)(bInt & ~(1 << 1));
					bInt = (relaySignalContactState.S3.HasValue && relaySignalContactState.S3.Value) ? (byte)(bInt | (1 << 2)) : (byte)(bInt & ~(1 << 2));
					bInt = (relaySignalContactState.S4.HasValue && relaySignalContactState.S4.Value) ? (byte)(bInt | (1 << 3)) : (byte)(bInt & ~(1 << 3));
					return await _dlms.DlmsWrite(mapObject.DlmsObjectInfo.LogicalName, mapObject.DlmsObjectInfo.Index, mapObject.DlmsObjectInfo.ObjectClass, bInt, mapObject.DlmsObjectInfo.DataType, ct);
				}
			}
			string _logStr = string.Format(GetLocalizedString("Log_WriteError"), mapObject.SymbolObject, string.Format(GetLocalizedString("Log_WriteValueInvalid"), value));
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}
#endif

#if false // older repeat of ReadSealsCurrentState in DlmsDeviceComm.States.EventFilterSealsAndInterface.cs (built: the SealsStateDTO of Oblatia.Cloud.Primitives.Exchange)
		/// <summary>
		/// Метод чтения состояния чеков
		/// </summary>
		/// <param name="ct">Параметр отмены операции</param>
		/// <param name="rawData">(false) - читать данные из буфера, (true) - с устройства</param>
		/// <returns></returns>
		private async Task<SealsStateDTO?> ReadSealsCurrentState(CancellationToken ct = default, bool rawData = false)
		{
			// The channel is opened only if it is closed, and then closed again afterwards, so a
			// session that was already open stays open for the caller.
			bool isCloseRs485 = false;
			if (!_dlms.IsOpen())
			{
				await _dlms.Open(ct);
				isCloseRs485 = true;
			}
			// Each seal state is expected as an enum value. Its name is then parsed into the
			// matching seal DTO enum, so the member names in both enums must match.
			var communicationDoorSealState = (await ReadStateDlms(_mapPocess.GetSymbol((definitionState("Печать прибора"), Attribute.Value)), ct)) as Enum;
			var programmingButtonSealState = (await ReadStateDlms(_mapPocess.GetSymbol((definitionState("Кнопка \"ПРОГ\""), Attribute.Value)), ct)) as Enum;
			var clampHolderSealState = (await ReadStateDlms(_mapPocess.GetSymbol((definitionState("Чек на крышке корпуса"), Attribute.Value)), ct)) as Enum;
			var terminalCoverSealState = (await ReadStateDlms(_mapPocess.GetSymbol((definitionState("Чек на крышке клеммника"), Attribute.Value)), ct)) as Enum;
			if (isCloseRs485 && _dlms.IsOpen())
				_dlms.Close();
			// If any of the four seal states is missing or not an enum, the method returns null
			// instead of throwing.
			if (communicationDoorSealState != null &&
				programmingButtonSealState != null &&
				clampHolderSealState != null &&
				terminalCoverSealState != null)
			{
				return new SealsStateDTO(
						(SealTypeCommunicationDoorEnum)Enum.Parse(typeof(SealTypeCommunicationDoorEnum), communicationDoorSealState.ToString()),
						(SealTypeProgrammingButtonEnum)Enum.Parse(typeof(SealTypeProgrammingButtonEnum), programmingButtonSealState.ToString()),
						(SealTypeClampHolderEnum)Enum.Parse(typeof(SealTypeClampHolderEnum), clampHolderSealState.ToString()),
						(SealTypeTerminalCoverEnum)Enum.Parse(typeof(SealTypeTerminalCoverEnum), terminalCoverSealState.ToString()));
			}
			return null;
		}
#endif

		private async Task<double?> ReadRegister(string stateName, CancellationToken ct = default)
		{
			string _logStr;
			if (_mapPocess.GetDlmsBySymbolObject(stateName, out MapObject objMap))
			{
				DlmsObject dlms_Obj = objMap.DlmsObjectInfo;
				try
				{
					// The value is always read from the device, and any value that does not parse
					// as a double is reported as a read error.
					var result = await _dlms.ReadCapture(dlms_Obj.LogicalName, dlms_Obj.ObjectClass, dlms_Obj.Index, dlms_Obj.DataType, ct, true);
					if (double.TryParse(result?.ToString(), out double intVal))
					{
						return intVal;
					}
					else
					{
						_logStr = string.Format(GetLocalizedString("Log_ReadError"), stateName, string.Empty);
					}
				}
				catch (UnsupportedDataException)
				{
					throw;
				}
			}
			else
			{
				_logStr = string.Format(GetLocalizedString("Log_UnsupportedObject"), stateName);
			}
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}

		/// <summary>
		/// Чтение состояния блокировка записей в журналах событиях без нажатия кнопки ДЕО (ДСТП)
		/// </summary>
		/// <param name="ct"></param>
		/// <returns></returns>
		/// <exception cref="UnsupportedDataException"></exception>
		private async Task<BlockWritingWithoutPressingDstpButtonDTO?> ReadBlockWritingWithoutPressingDstpButton(CancellationToken ct = default)
		{
			string state = "ST_WRITE_WITHOUT_BUTTON_BLOCK";
			var res = await ReadStateDlms(state, ct);
			if (res != null)
			{
				if (byte.TryParse(res.ToString(), out byte bInt))
				{
					int i0 = bInt & (1 << 0);
					int i1 = (bInt & (1 << 1)) >> 1;
					int i2 = (bInt & (1 << 2)) >> 2;
					int i3 = (bInt & (1 << 3)) >> 3;
					// The device model is loaded lazily, because the port list it holds decides
					// which bits are reported. If it still cannot be obtained, the method throws
					// instead of returning a partial result.
					if (_deviceModel == null)
					{
						await ReadDeviceModel(ct, true);
					}
					if (_deviceModel != null)
					{
						// Обработка результата: маппинг битов на интерфейсы с проверкой доступности
						return new BlockWritingWithoutPressingDstpButtonDTO(
							_deviceModel.AvailablePorts.Contains(Port.DLT645_485) ? (i0 == 1) : null,
							_deviceModel.AvailablePorts.Contains(Port.DLMS_485) ? (i1 == 1) : null,
							_deviceModel.AvailablePorts.Contains(Port.DLMS_BT) ? (i2 == 1) : null,
							_deviceModel.AvailablePorts.Contains(Port.DLMS_USB) ? (i3 == 1) : null);
					}
				}
			}
			string _logStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, res);
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}

		/// <summary>
		/// Запись состояния блокировка записей в журналах событиях без нажатия кнопки ДЕО (ДСТП)
		/// </summary>
		/// <param name="mapObject"></param>
		/// <param name="value"></param>
		/// <param name="ct"></param>
		/// <returns></returns>
		/// <exception cref="UnsupportedDataException"></exception>
		private async Task<bool> WriteBlockWritingWithoutPressingDstpButton(MapObject mapObject, object? value, CancellationToken ct = default)
		{
			var res = value?.ToString();
			if (res != null)
			{
				var interfacePermission = System.Text.Json.JsonSerializer.Deserialize<BlockWritingWithoutPressingDstpButtonForInterfaceDTO>(res);
				if (interfacePermission != null)
				{
					// A port the meter does not report as available is rejected here and falls
					// through to the invalid-value error, with no write made.
					if (await CheckPort(interfacePermission.Port.ToString(), ct))
					{
						// The DTO port value is used directly as the bit index, so the enum's
						// numeric order must match the bit layout read in
						// ReadBlockWritingWithoutPressingDstpButton: 0 DLT645_485, 1 DLMS_485, 2
						// DLMS_BT, 3 DLMS_USB.
						byte interfaceBit = (byte)interfacePermission.Port; // Получаем индекс бита для интерфейса (0=DLT645_485, 1=DLMS_485, 2=DLMS_BT, 3=DLMS_USB)
						bool permission = interfacePermission.Permission;
						// The current byte is read from the device first so that only the chosen
						// port's bit changes and the other three ports keep their state. Example:
						// current 0b0101, Port DLMS_485 with permission true gives 0b0111; with
						// permission false the byte stays 0b0101.
						var curState = await _dlms.ReadState(mapObject.DlmsObjectInfo.LogicalName, mapObject.DlmsObjectInfo.Index, mapObject.DlmsObjectInfo.ObjectClass, mapObject.DlmsObjectInfo.DataType, ct);
						if (byte.TryParse(curState?.ToString(), out byte iBitCurState))
						{
							// Устанавливаем или сбрасываем бит в зависимости от значения permission
							iBitCurState = permission ? (byte)(iBitCurState | (1 << interfaceBit)) : (byte)(iBitCurState & ~(1 << interfaceBit));

							// Записываем значение обратно на устройство
							return await _dlms.DlmsWrite(mapObject.DlmsObjectInfo.LogicalName, mapObject.DlmsObjectInfo.Index, mapObject.DlmsObjectInfo.ObjectClass, iBitCurState, mapObject.DlmsObjectInfo.DataType, ct);
						}
					}
				}
			}
			var _logStr = string.Format(GetLocalizedString("Log_WriteError"), mapObject.SymbolObject, string.Format(GetLocalizedString("Log_WriteValueInvalid"), value));
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}

		/// <summary>
		/// Чтение настроек двухэлементного учета
		/// </summary>
		/// <param name="ct">Токен отмены операции</param>
		/// <returns>DTO с настройками двухэлементного учета</returns>
		/// <exception cref="UnsupportedDataException">При ошибке чтения или парсинга значения</exception>
		private async Task<TwoElementMeteringSettingsDTO?> ReadTwoElementMeteringSettings(CancellationToken ct = default)
		{
			var result = await ReadStateDlms("ST_TWO_ELEMENT_ACCOUNTING_SETTINGS", ct);
			if (result != null)
			{
				if (byte.TryParse(result.ToString(), out byte bInt))
				{
					// The byte's bit layout is decoded by ParseTwoElementMeteringSettings. Any
					// value that is not a single byte is treated as unknown and throws.
					return ParseTwoElementMeteringSettings(bInt);
				}
			}
			string _logStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_TWO_ELEMENT_ACCOUNTING_SETTINGS", result);
			_runtime.LogError(_logStr);
			throw new UnsupportedDataException(_logStr);
		}
	}
}
