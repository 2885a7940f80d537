/*
 * Converts DLMS security setup values between the device form and the string or object form the
 * exchanger uses. Reads handle only index 2, turning a SecurityPolicy flag combination into a
 * HighGmacLevelSecurePolicyDTO name. Method calls encode index 1 from such a name into a policy
 * byte, and index 2 from a key-type and key pair. Every rejection raises a critical
 * UnsupportedDataException whose message is localized with the culture given to the constructor.
 */
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Oblatia.Cloud.Primitives.Exchange.SecureSetup;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

internal class SecuritySetupConverter : IDlmsStateConverterReaderWriter, IDlmsStateConverterMethod
{
	private readonly System.Globalization.CultureInfo _cultureInfo;

	public SecuritySetupConverter(System.Globalization.CultureInfo cultureInfo)
	{
		_cultureInfo = cultureInfo;
	}

	public string Parse(object input, int index, DataType dataType)
	{
		ArgumentNullException.ThrowIfNull(input, "input");
		switch (index)
		{
		case 2:
			// Only these three exact flag combinations are accepted; any other combination, such
			// as authentication in one direction only, throws.
			switch ((SecurityPolicy)input)
			{
			case SecurityPolicy.AuthenticatedRequest | SecurityPolicy.AuthenticatedResponse:
				return HighGmacLevelSecurePolicyDTO.Authenticated.ToString();
			case SecurityPolicy.AuthenticatedRequest | SecurityPolicy.EncryptedRequest | SecurityPolicy.AuthenticatedResponse | SecurityPolicy.EncryptedResponse:
				return HighGmacLevelSecurePolicyDTO.Authenticated_encrypted.ToString();
			case SecurityPolicy.None:
				return HighGmacLevelSecurePolicyDTO.Nothing.ToString();
			default:
				throw new UnsupportedDataException(string.Format(GetLocalizedString(Resources.Log_UnknownValueReceived), "SecurityPolicy", input), isCritical: true);
			}
		default:
			return null;
		}
	}

	object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
	{
		ArgumentNullException.ThrowIfNull(input, "input");
		return null;
	}

	object IDlmsStateConverterMethod.Parse(object input, int index, DataType dataType)
	{
		ArgumentNullException.ThrowIfNull(input, "input");
		switch (index)
		{
		case 1:
		{
			string enumString = null;
			// The input is either a two-element array with the policy name second, or a value
			// whose text is the name. An array of another length is read as text, so it fails to
			// parse.
			if (input is object[] objArray && objArray.Length == 2)
			{
				enumString = objArray[1].ToString();
			}
			else
			{
				enumString = input.ToString();
			}
			HighGmacLevelSecurePolicyDTO enumValue;
			// Matching ignores case. Enum.TryParse also accepts numeric text, so a number equal to
			// one of the three members maps the same way, while any other number ends at the
			// exception.
			if (global::System.Enum.TryParse<HighGmacLevelSecurePolicyDTO>(enumString, ignoreCase: true, out enumValue))
			{
				switch (enumValue)
				{
				case HighGmacLevelSecurePolicyDTO.Nothing:
					return (byte)0;
				case HighGmacLevelSecurePolicyDTO.Authenticated:
					return (byte)(SecurityPolicy.AuthenticatedRequest | SecurityPolicy.AuthenticatedResponse);
				case HighGmacLevelSecurePolicyDTO.Authenticated_encrypted:
					return (byte)(SecurityPolicy.AuthenticatedRequest | SecurityPolicy.EncryptedRequest | SecurityPolicy.AuthenticatedResponse | SecurityPolicy.EncryptedResponse);
				}
			}
			throw new UnsupportedDataException(string.Format(GetLocalizedString(Resources.Log_WriteValueInvalid), input), isCritical: true);
		}
		case 2:
			if (input is object[] keyEntry && keyEntry.Length == 2)
			{
				// Keys must be exactly 16 letters, digits or listed punctuation characters, so
				// their ASCII encoding below is always 16 bytes.
				Regex hesKeyRegex = new Regex("^([A-Za-z0-9_:;,.@&$\\\\-]{16,16})$");
				string key = keyEntry[1] as string;
				if (key == null || !hesKeyRegex.IsMatch(key))
				{
					throw new UnsupportedDataException(string.Format(GetLocalizedString(Resources.Log_WriteValueInvalid), GetLocalizedString(Resources.Log_KeyInvalid)), isCritical: true);
				}
				int hesKeyType = 0;
				// The key is checked before the type, so an entry that is bad in both reports the
				// key. A null or non-numeric type, or one not defined in GlobalKeyType, is
				// rejected.
				if (!int.TryParse(keyEntry[0]?.ToString(), out hesKeyType) || !global::System.Enum.IsDefined(typeof(GlobalKeyType), (object)hesKeyType))
				{
					throw new UnsupportedDataException(string.Format(GetLocalizedString(Resources.Log_WriteValueInvalid), GetLocalizedString(Resources.Log_KeyTypeInvalid)), isCritical: true);
				}
				return new object[2]
				{
					hesKeyType,
					global::System.Text.Encoding.ASCII.GetBytes(key)
				};
			}
			throw new UnsupportedDataException(string.Format(GetLocalizedString(Resources.Log_WriteValueInvalid), input), isCritical: true);
		default:
			return null;
		}
	}

	private string GetLocalizedString(string stringName)
	{
		// Falls back to the resource name itself when no string exists for it, so the error
		// formatting still has text.
		return Resources.ResourceManager.GetString(stringName, _cultureInfo) ?? stringName;
	}
}
