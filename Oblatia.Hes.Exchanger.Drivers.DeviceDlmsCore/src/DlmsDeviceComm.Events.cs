/*
 * Turns the rows of a profile-generic event log into events that describe a communication module's
 * type and state. It first finds the capture objects whose map entries are formatted as module
 * type or module state, and it throws unless it finds one of each. It then scans each row that has
 * a timestamp column by column. The two module values go to a ModuleParser, and the parsed fields
 * become event parameters. Whether rich, description-style parameters are produced is decided
 * once, on the first row that reaches the parser, and that choice holds for every later row.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using System.Globalization;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {
        /// <summary>
        /// Each record lines up with captures by index, so record[j] holds the value of
        /// captures[j], and column 0 is the timestamp. Returns one event per row that yields both
        /// module values, dated with the row's time shifted by timeZone. Throws if the module
        /// captures cannot be found.
        /// </summary>
        private async Task<TimestampSequence<Event>> GetEventGsmModuleParameters(
        object[][] recordsData,
        GXDLMSObject[] captures,
        long timeZone,
        string profileGenericLogicalName,
        CancellationToken ct)
        {
            TimestampSequence<Event> events = new TimestampSequence<Event>();
            // Keeps only the captures whose map entry, looked up as "EP_SPODES_" plus the logical
            // name, carries a Format extension of module type or module state. Captures without a
            // map entry or without extensions are dropped.
            GXDLMSObject[] gsmInfo = captures.Where(w => { if (_mapPocess.GetDlmsBySymbolObject("EP_SPODES_" + w.LogicalName, out MapObject dp) && dp.Extended != null) { if (dp.Extended.ContainsKey(MapObject.ExtendedType.Format.ToString())) { return dp.Extended[MapObject.ExtendedType.Format.ToString()] == MapObject.Format.GsmModuleType.ToString() || dp.Extended[MapObject.ExtendedType.Format.ToString()] == MapObject.Format.GsmModuleState.ToString(); } } return false; }).ToArray();
            // Exactly two matches are needed; none, one or three fall through to the exception at
            // the end. Two matches of the same format also end there, because one of the two
            // lookups below then returns null.
            if (gsmInfo.Count() == 2)
            {
                // A single parser is reused for every row, and its Platform and State properties
                // are read after each GetModuleStates call.
                ModuleParser gsmModuleStateParser = new ModuleParser();
                // извлекаем объекты ModuleType и ModuleState и работаем только с ними
                GXDLMSObject gsmModuleTypeObj = gsmInfo.FirstOrDefault(w => _mapPocess.GetDlmsBySymbolObject("EP_SPODES_" + w.LogicalName, out MapObject ds) && ds.Extended != null && ds.Extended[MapObject.ExtendedType.Format.ToString()] == MapObject.Format.GsmModuleType.ToString());
                GXDLMSObject gsmModuleStateObj = gsmInfo.FirstOrDefault(w => _mapPocess.GetDlmsBySymbolObject("EP_SPODES_" + w.LogicalName, out MapObject @if) && @if.Extended != null && @if.Extended[MapObject.ExtendedType.Format.ToString()] == MapObject.Format.GsmModuleState.ToString());
                if (gsmModuleTypeObj != null && gsmModuleStateObj != null)
                {
                    // These are declared outside the row loop but are overwritten on each row that
                    // reaches the module columns. A null column value therefore makes that row be
                    // dropped rather than reusing an older value.
                    object? gsmModule = null;
                    object? gsmState = null;
                    // firstEntryAnalyzed makes the platform check and the warning happen once per
                    // call, and displayDescription then applies to every later row.
                    bool firstEntryAnalyzed = false;
                    bool displayDescription = false;
                    foreach (object[] record in recordsData)
                    {
                        GXDateTime? ts = (GXDateTime?)record[0]; // 0 - это всегда GXDateTime
                        // A row whose timestamp is null produces no event.
                        if (ts != null)
                        {
                            DateTimeOffset date = ts.Value;
                            Dictionary<string, string> eventParameters = new();
                            // Turns false when the row lacks either module value, so no event is
                            // built for it.
                            bool parametersProcessed = true;
                            for (int j = 1; j < record.Length; ++j)
                            {
                                // Cancellation is checked per column, so a long log can be stopped
                                // in the middle of a row; the exception discards all events
                                // gathered so far.
                                ct.ThrowIfCancellationRequested();
                                object captureValue = record[j];
                                GXDLMSObject capture = captures[j]; // объект был успешно прочитан, следовательно тут можно продолжать без проверок
                                // если это информационная панель, то обрабатываем их в первую очередь и далее анализируем
                                if (gsmInfo.Contains(capture))
                                {
                                    // Throws for a module capture that is a register without a
                                    // unit, which aborts the whole log rather than just this row.
                                    CheckCaptureScalerUnitReaded(capture);
                                }
                                if (capture.LogicalName == gsmModuleTypeObj.LogicalName)
                                {
                                    gsmModule = captureValue;
                                }
                                if (capture.LogicalName == gsmModuleStateObj.LogicalName)
                                {
                                    gsmState = captureValue;
                                }
                            }
                            if (gsmState != null && gsmModule != null)
                            {
                                Dictionary<string, string> moduleStates = new();
                                try
                                {
                                    // If GetModuleStates throws, moduleStates stays the empty
                                    // dictionary created above, and the row still gets parameters
                                    // from the parser's properties after the catch.
                                    moduleStates = gsmModuleStateParser.GetModuleStates(gsmState, gsmModule);
                                    if (!firstEntryAnalyzed)
                                    {
                                        // порядок проверки важен, следить за изменениями во внешних прибамбасах
                                        if (gsmModuleStateParser.PlatformExt.Contains("GS04") || gsmModuleStateParser.PlatformExt.Contains("Gx04"))
                                        {
                                            ulong spodesEventNumber = 0;
                                            // For these platforms the choice depends on attribute
                                            // 8 of the mapped object, read live from the meter.
                                            // Any nonzero number enables descriptions, and an
                                            // unmapped object leaves the number at zero, which
                                            // disables them.
                                            if (_mapPocess.GetDlmsBySymbolObject(@"ET_SPODES_0.0.99.98.164.255", out MapObject? dp))
                                            {
                                                 spodesEventNumber = Convert.ToUInt64(await _dlms.ReadStateDlms(dp.DlmsObjectInfo.LogicalName, 8, dp.DlmsObjectInfo.ObjectClass, dp.DlmsObjectInfo.DataType, ct));
                                            }
                                            displayDescription = spodesEventNumber != 0;
                                        }
                                        else if (gsmModuleStateParser.PlatformExt.Contains("NB02"))
                                        {
                                            // The firmware string is compared with 2 padded on the
                                            // left to two characters, and a missing ModuleFirmware
                                            // key disables descriptions. Platforms that match none
                                            // of the branches keep displayDescription false.
                                            displayDescription = moduleStates.ContainsKey("ModuleFirmware") && string.Compare(moduleStates["ModuleFirmware"], 2.ToString().PadLeft(2)) >= 0;
                                        }
                                        else if (gsmModuleStateParser.PlatformExt.Contains("RP04"))
                                        {
                                            displayDescription = true;
                                        }
                                        firstEntryAnalyzed = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure is logged only if no row has been analyzed yet,
                                    // and ex.Message is used as the format with the platform
                                    // number as its argument. Marking the first entry as done here
                                    // stops later rows from retrying the platform check.
                                    if (!firstEntryAnalyzed)
                                    {
                                        _runtime.LogWarning(GetLocalizedString(string.Format(ex.Message, gsmModuleStateParser.PlatformNumberExt)), "GetEventGsmModuleParameters");
                                    }
                                    firstEntryAnalyzed = true;
                                }
                                // With descriptions, the module-type parameter is a serialized map
                                // from the platform number to a symbol built from the type
                                // object's name and PlatformDescr. Without them, the plain
                                // platform number and state are stored under the two objects'
                                // names.
                                if (displayDescription)
                                    eventParameters.Add("EP_SPODES_" + gsmModuleTypeObj.LogicalName, GetProfileSelectorAdditionalInfoToString(new() { { gsmModuleStateParser.PlatformNumberExt.ToString(), "EP_SPODES_" + gsmModuleTypeObj.LogicalName + "_" + gsmModuleStateParser.PlatformDescr.ToString() } }));
                                else
                                {
                                    eventParameters.Add("EP_SPODES_" + gsmModuleTypeObj.LogicalName, gsmModuleStateParser.PlatformNumberExt.ToString());
                                    eventParameters.Add("EP_SPODES_" + gsmModuleStateObj.LogicalName, gsmModuleStateParser.StateExt.ToString());
                                }
                                var tmp = new Dictionary<string, string>();
                                if (displayDescription)
                                {
                                    // In description mode, the state and every field except the
                                    // signal level are nested under the state object's key, while
                                    // CurrentSignalLevel stays a separate top-level parameter.
                                    tmp.Add("EP_SPODES_" +gsmModuleStateObj.LogicalName + "_State", gsmModuleStateParser.StateExt.ToString());
                                    foreach (var ms in moduleStates)
                                    {
                                        if (ms.Key == "CurrentSignalLevel")
                                            eventParameters.Add("EP_SPODES_" + gsmModuleStateObj.LogicalName + "_" + ms.Key, ms.Value);
                                        else
                                        {
                                            string s;
                                            // Decimal values are normalized, so "007" becomes "7".
                                            // Values that parse only as hex keep their text with a
                                            // 0x prefix, so "1A" becomes "0x1A". Anything else
                                            // becomes a value symbol named after the field and its
                                            // text.
                                            if (uint.TryParse(ms.Value, out uint uintval))
                                            {
                                                s = uintval.ToString();
                                            }
                                            else if (uint.TryParse(ms.Value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uintval))
                                            {
                                                s = "0x" + ms.Value;
                                            }
                                            else
                                            {
                                                s = "EPV_SPODES_" + gsmModuleStateObj.LogicalName + "_" + ms.Key + "_" + ms.Value;
                                            }
                                            tmp.Add("EP_SPODES_" + gsmModuleStateObj.LogicalName + "_" + ms.Key, s);
                                        }
                                    }
                                    eventParameters.Add("EP_SPODES_" + gsmModuleStateObj.LogicalName, GetProfileSelectorAdditionalInfoToString(tmp));
                                }
                                else
                                {
                                    // Without descriptions, only the signal level is taken from
                                    // the parsed fields.
                                    foreach (var ms in moduleStates)
                                    {
                                        if (ms.Key == "CurrentSignalLevel")
                                            eventParameters.Add("EP_SPODES_" + gsmModuleStateObj.LogicalName + "_" + ms.Key, ms.Value);
                                    }
                                }
                            }
                            else
                            {
                                parametersProcessed = false;
                            }
                            // если требуемые записи не обработаны, удаляем запись события
                            if (eventParameters.Any() && parametersProcessed)
                            {
                                // The outer timestamp is the processing time in UTC, while FixDt
                                // carries the row's own time converted with timeZone.
                                events.Add(new TimestampData<Event>(DateTimeOffset.UtcNow, new Event()
                                {
                                    FixDt = ConvertDateTimeOffsetUsingOffset(date, timeZone),
                                    EventTypeSymbol = "ET_SPODES_" + profileGenericLogicalName,
                                    EventParameters = eventParameters
                                }));
                            }
                        }
                    }
                    return events;
                }
            }
            // Reached when the type and state captures were not both found; the message is built
            // from the profile name and an empty detail.
            throw new Exception(string.Format(GetLocalizedString("Log_EventLogProcessError"), profileGenericLogicalName, string.Empty));
        }


        /// <summary>
        /// Throws UnsupportedDataException when the capture is a register whose unit is None and
        /// the device model knows its logical name. Captures that are not registers, and names
        /// absent from the model, pass without error.
        /// </summary>
        private void CheckCaptureScalerUnitReaded(GXDLMSObject capture)
        {
            // проверяем, получены ли значения масштаба и единиц измерения в соответствии с поддерживаемыми на DLMS-сервере версиями DLMS UA
            if (capture is GXDLMSRegister rc && rc.Unit == Unit.None && _dlms.GetModelDlmsObject(capture.LogicalName) != null)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_EventsReadError"), string.Empty, string.Format(GetLocalizedString("Log_EventLogCaptureObjectNotRead"), capture.LogicalName)));
            }
        }


    }
}
