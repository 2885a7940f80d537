/*
 * Converts a key passed to SetNewValue between a byte-string form and ASCII text, and stores the
 * result in the inherited Value. Value is reset to null whenever the input is rejected or
 * conversion throws. The direction is fixed at construction: true (the default) decodes a byte
 * string to ASCII, false encodes ASCII text as a byte string.
 */
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
    public class KeySettingFormDecryption : SettingFormDecryption
    {

          bool _isAscii { get; }
        private string _valueAscii { get;  set; }
        private string _valueBytesString { get; set; }

        public string ValueAscii
        {
            get
            {
                return _valueAscii;
            }
        }

        public string ValueBytesString
        {
            get
            {
                return _valueBytesString;
            }
        }

        /// <summary>
        /// isAscii picks which branch of UpdateKeys runs on every later SetNewValue call, and
        /// nothing here changes it afterwards.
        /// </summary>
        public KeySettingFormDecryption(bool isAscii = true)
        {
            _isAscii = isAscii;
        }

        public void SetNewValue(string value)
        {
            UpdateKeys(value);

        }

        private void UpdateKeys(string value)
        {
            var errore = false;
            // Each branch either sets Value or resets it to null, so a rejected key never leaves
            // an earlier value in place.
            if (_isAscii)
            {
                if (!Utils.IsAsciiBytes(value))
                {
                    errore = true;
                }
                if (!errore)
                {
                    
                    try
                    {
                        byte[] newValueBytes = Utils.ConvertBytesStringToBytes(value);
                        this.Value = Utils.ConvertBytesToStringAsscii(newValueBytes);
                    }
                    catch
                    {
                        this.Value = null; // сброс
                    }
                    return;
                }
                else
                {
                    this.Value = null; // сброс
                    return;
                }
             
            }
            try
            {
                if (Utils.IsAsciiString(value))
                {
                    this.Value = Utils.ConvertStringToBytesString(value);
                }
                else
                {
                    this.Value = null; // сброс
                }
            }
            catch
            {
                this.Value = null; // сброс
            }

        }

        /// <summary>
        /// Accepts only bytes 0x21 to 0x7E, so space and control bytes fail. Null fails, while an
        /// empty array passes.
        /// </summary>
        private static bool CheckIsAscii(byte[] value)
        {
            if (value == null)
                return false;
            foreach (var b in value)
            {
                if (b < 0x21 || b > 0x7E)
                    return false;
            }
            return true;

        }
    }
}
