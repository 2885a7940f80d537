/*
 * Translates a raw DLMS message into simple XML with the Gurux translator, returning an empty
 * string on any exception or null result.
 */
using System;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;

namespace Oblatia.AdminTools.Plugins.PushListener.Parsers;

internal class XmlConverter
{
	public string Convert(byte[] data, InterfaceType interfaceType)
	{
		try
		{
			var translator = new GXDLMSTranslator(TranslatorOutputType.SimpleXml);
			GXByteBuffer bb = new();
			bb.Set(data);
			bb.Position = 0;
			GXDLMSTranslatorMessage ted = new GXDLMSTranslatorMessage();
			ted.Message = bb;
			ted.InterfaceType = interfaceType;
			translator.MessageToXml(ted);
			// The translator puts its result in the message's Xml property instead of returning
			// it.
			return ted.Xml ?? string.Empty;
		}
		catch (Exception)
		{
			return string.Empty;
		}
	}
}
