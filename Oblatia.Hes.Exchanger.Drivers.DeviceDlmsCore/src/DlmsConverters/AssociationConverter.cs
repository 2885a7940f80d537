/*
 * Converts the association object's passwords between platform strings and device bytes. Attribute
 * 7 is read back from ASCII bytes and written only as an 8-character ASCII secret, while method 2
 * takes a 16-character one. Other attributes pass through unchanged, and other methods yield null.
 * Invalid secrets raise UnsupportedDataException, with messages localized through the culture
 * given to the constructor.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Gurux.DLMS.Enums;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    /// <summary>
    /// Конвертер для Ассоциации с Клиентом
    /// </summary>
    internal class AssociationConverter :
        IDlmsStateConverterReaderWriter,
        IDlmsStateConverterMethod
    {
        /// <summary>
        /// Culture used for every resource lookup in GetLocalizedString.
        /// </summary>
        private readonly CultureInfo _cultureInfo;

        #region ctor
        public AssociationConverter(CultureInfo cultureInfo)
        {
            _cultureInfo = cultureInfo;
        }
        #endregion

        public string Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            if (index == 7)
            {
                // Attribute 7 input must be a byte[]; for any other type the cast throws
                // InvalidCastException.
                return Encoding.ASCII.GetString((byte[])input);
            }
            return input.ToString();
        }

        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            if (index == 7)
            {
                // Requires exactly eight characters from letters, digits and _ : ; , . @ & $ \ -.
                // The pattern is anchored at both ends, so longer or shorter text is rejected.
                var regex = new Regex(@"^([A-Za-z0-9_:;,.@&$\\-]{8,8})$");
                if (input is not string pass_str ||
                    !regex.IsMatch(pass_str))
                {
                    throw new UnsupportedDataException(string.Format(GetLocalizedString(Properties.Resources.Log_WriteValueInvalid), GetLocalizedString(Properties.Resources.Log_PasswordInvalid)), true);
                }
                return Encoding.ASCII.GetBytes(pass_str);
            }
            return input;
        }

        object IDlmsStateConverterMethod.Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            // Only method index 2 is handled; any other method produces null instead of an
            // argument.
            if (index == 2)
            {
                // Uses the same character set as attribute 7, but the length must be exactly
                // sixteen.
                var regex = new Regex(@"^([A-Za-z0-9_:;,.@&$\\-]{16,16})$");
                if (input is not string pass_str ||
                    !regex.IsMatch(pass_str))
                {
                    throw new UnsupportedDataException(string.Format(GetLocalizedString(Properties.Resources.Log_WriteValueInvalid), GetLocalizedString(Properties.Resources.Log_PasswordInvalid)), true);
                }
                return Encoding.ASCII.GetBytes(pass_str);
            }
            return null;
        }
        
        private string GetLocalizedString(string stringName)
        {
            // Returns the given text unchanged when the resource manager has no entry for it in
            // _cultureInfo.
            return Properties.Resources.ResourceManager.GetString(stringName, _cultureInfo) ?? stringName;
        }
    }
}
