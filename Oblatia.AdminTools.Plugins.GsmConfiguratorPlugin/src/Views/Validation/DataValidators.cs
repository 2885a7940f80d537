using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation
{
    /// <summary>
    /// Валидаторы для проверки данных вводимых пользователем, аначится каждый метод для отдельного правила проверки.
    /// </summary>
    public static class DataValidators
    {
        /// <summary>
        /// Проверяет строку на корректность, строка не может быть пустой, в ней должны отсутствовать недопустимые
        /// символы, адреса без точек считаются не корректными за иеключением некоторых реквезитов,
        /// точка не может быть первым или последним символом.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns>Результат валидации.</returns>
        public static ValidationResult ValidationAddres(object input)
        {
            // A null or non-string input becomes null here and is reported as empty by the next
            // check, so nothing below ever indexes a null string.
            string inputString = input as string;
            Regex reg = new(@"[^A-z0-9\-\.\\\/\:]+");
            // Emptiness is checked first so that the later checks can read inputString[0] and the
            // last character without going out of range.
            if (string.IsNullOrEmpty(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateNotEmpty);
            }
            else if (reg.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateAddressRightSymbol);
            }
            else if (!inputString.Contains('.'))
            {
                return new ValidationResult(Resources.Lang_ValideteIpOrDnsPoint);
            }
            else if (inputString[0] == '.')
            {
                return new ValidationResult(Resources.Lang_ValidateWrongParam);
            }
            else if (inputString[inputString.Length - 1] == '.')
            {
                return new ValidationResult(Resources.Lang_ValidateWrongParam);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationApn(object input)
        {
            // Unlike the other validators, this method does no empty check, so an empty string
            // passes as valid.
            string inputString = Convert.ToString(input);

            Regex regNotRigthSymbol = new Regex(@"[^A-Za-z0-9\.\-]");
            if (regNotRigthSymbol.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateApn);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка не может быть пустой.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationEmpty(object input)
        {
            string inputString = input as string;

            if (inputString == null)
            {
                return new ValidationResult(Resources.Lang_ValidateNotEmpty);
            }
            else if (inputString.Length == 0)
            {
                return new ValidationResult(Resources.Lang_ValidateNotEmpty);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка не может быть пустой, отсутствовать недопустимые
        /// символы, число должно быть в диапозоне.
        /// </summary>
        /// <param name="input">Данные <see cref="int32"/>, для которых необходимо провести проверку.</param>
        /// <param name="minValue">Минимальное значение.</param>
        /// <param name="maxValue">Максимальное значение.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationInt(object input, int minValue, int maxValue)
        {
            // Convert.ToString turns a null object into an empty string, so null input is reported
            // by the emptiness check below rather than by the digit check.
            string inputString = Convert.ToString(input);

            // This runs before the parse, so a sign or space is reported as a wrong symbol. A
            // leading "-" can never reach the minimum check, and an empty string has no such
            // character to match.
            Regex regNotRigthSymbol = new Regex(@"[^0-9]");
            if (regNotRigthSymbol.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateNumbers);
            }

            int value = 0;
            // Once only digits remain, TryParse can fail only on overflow. For example,
            // "99999999999" exceeds int.MaxValue and is reported as being over the maximum.
            bool result = int.TryParse(inputString, out value);

            if (string.IsNullOrEmpty(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateNotEmpty);
            }
            else if (!result)
            {
                // The bound is appended straight after the resource text, so the localized string
                // has to end with its own separator. With maxValue 65535 the message ends in
                // "...65535".
                return new ValidationResult(Resources.Lang_ValidateMaximum + maxValue);
            }
            else if (value < minValue)
            {
                return new ValidationResult(Resources.Lang_ValidateMinimum + minValue);
            }
            else if (value > maxValue)
            {
                return new ValidationResult(Resources.Lang_ValidateMaximum + maxValue);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка не может быть пустой, в ней должны отсутствовать недопустимые
        /// символы, адреса без точек считаются не корректными, за иеключением некоторых реквезитов,
        /// точка не может быть первым или последним символом.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationIpOrDns(object input)
        {
            // As with the address check, null becomes an empty string reference here and is
            // reported as empty.
            string inputString = input as string;

            Regex regNotRigthSymbol = new Regex(@"[^A-Za-z0-9\.\-\\\/\:]");
            if (string.IsNullOrEmpty(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateNotEmpty);
            }
            else if (regNotRigthSymbol.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateWrongSymbol);
            }
            else if (inputString.Contains(':'))
            {
                if (ParseIP(inputString) == false)
                {
                    return new ValidationResult(Resources.Lang_ValideteWrongIp);
                }
            }
            else
            {
                if (!inputString.Contains('.'))
                {
                    return new ValidationResult(Resources.Lang_ValideteIpOrDnsPoint);
                }
                else if (inputString.Count(symbol => symbol == '.') == 3)
                {
                    if (ParseIP(inputString) == false)
                    {
                        return new ValidationResult(Resources.Lang_ValideteWrongIp);
                    }
                }
                else if (inputString[0] == '.')
                {
                    return new ValidationResult(Resources.Lang_ValidateWrongParam);
                }
                else if (inputString[inputString.Length - 1] == '.')
                {
                    return new ValidationResult(Resources.Lang_ValidateWrongParam);
                }
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет содержимое строки на соответствие правилам, в ней должны отсутствовать недопустимые
        /// символы, адреса без точек считаются не корректными, за иеключением некоторых реквезитов,
        /// точка не может быть первым или последним символом.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationIpOrDnsNullable(object input)
        {
            // This matches ValidationIpOrDns except for blank handling, where the two differ.
            string inputString = input as string;

            Regex regNotRigthSymbol = new Regex(@"[^A-Za-z0-9\.\-\\\/\:]");
            // IsNullOrWhiteSpace lets empty and all-space input count as "not set". Any other
            // space fails the symbol check below.
            if (string.IsNullOrWhiteSpace(inputString))
            {
                return ValidationResult.Success;
            }
            else if (regNotRigthSymbol.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateWrongSymbol);
            }
            else if (inputString.Contains(':'))
            {
                if (ParseIP(inputString) == false)
                {
                    return new ValidationResult(Resources.Lang_ValideteWrongIp);
                }
            }
            else
            {
                if (!inputString.Contains('.'))
                {
                    return new ValidationResult(Resources.Lang_ValideteIpOrDnsPoint);
                }
                else if (inputString.Count(symbol => symbol == '.') == 3)
                {
                    if (ParseIP(inputString) == false)
                    {
                        return new ValidationResult(Resources.Lang_ValideteWrongIp);
                    }
                }
                else if (inputString[0] == '.')
                {
                    return new ValidationResult(Resources.Lang_ValidateWrongParam);
                }
                else if (inputString[inputString.Length - 1] == '.')
                {
                    return new ValidationResult(Resources.Lang_ValidateWrongParam);
                }
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, ввод не должен быть пустым, число должно быть не меньше 5.
        /// </summary>
        /// <param name="input">Данные <see cref="int32"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationNtpRefresh(object input)
        {
            string inputString = Convert.ToString(input);

            // Empty, non-numeric and too-small values all return the same message, so the user
            // sees the minimum rule in every case.
            if (string.IsNullOrEmpty(inputString))
            {
                return new ValidationResult(Resources.NtpRefresTimeMin);
            }
            else if (int.TryParse(inputString, out int value))
            {
                if (value < 5)
                {
                    return new ValidationResult(Resources.NtpRefresTimeMin);
                }
            }
            else
            {
                return new ValidationResult(Resources.NtpRefresTimeMin);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка должна содержать только числовые значения.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationOnlyNum(object input)
        {
            // No emptiness check is made, so null or empty input passes as "only digits".
            string inputString = Convert.ToString(input);
            Regex regNotRigthSymbol = new Regex(@"[^0-9]");
            if (regNotRigthSymbol.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidationOnlyNum);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка не может быть пустой, должна содержать латинские символы и цифры.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationPassword(object input)
        {
            // Null becomes an empty string and is reported through the length message, just like
            // an empty password.
            string inputString = Convert.ToString(input);
            if (!string.IsNullOrEmpty(inputString))
            {
                if (inputString.Length < 1)
                {
                    return new ValidationResult(Resources.Lang_ValidatePasswordCount);
                }
                else
                {
                    // Only Latin letters and digits are allowed, so any punctuation, space or
                    // Cyrillic letter rejects the password.
                    Regex re = new Regex(@"[^A-Za-z0-9]+");
                    if (re.IsMatch(inputString))
                    {
                        return new ValidationResult(Resources.Lang_ValidatePass);
                    }
                }
            }
            else
            {
                return new ValidationResult(Resources.Lang_ValidatePasswordCount);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка должна содержать числовые данные, начинающиеся с символа "+".
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns>Результат валидации.</returns>
        public static ValidationResult ValidationPhoneNumberIntern(object input)
        {
            string inputString = Convert.ToString(input);
            // The pattern requires "+", a first digit of 1 to 9, and then 1 to 14 more digits,
            // giving 2 to 15 digits in all. For example, "+375291234567" has 12 digits and passes,
            // while "+0123" fails because of its leading zero.
            Regex regex = new Regex(@"^\+[1-9]\d{1,14}$");
            if (!string.IsNullOrEmpty(inputString))
            {
                if (!regex.IsMatch(inputString))
                {
                    // The offending input is put in front of the message so the user can see which
                    // number was rejected.
                    return new ValidationResult(inputString + " " + Resources.Lang_ValidatePhoneNumber);
                }
            }
            else
            {
                // Here the input is empty, so the message starts with a single space.
                return new ValidationResult(inputString + " " + Resources.Lang_ValidatePhoneNumber);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка должна содержать числовые данные, начинающиеся с символа "+", или быть пустой.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns>Результат валидации.</returns>
        public static ValidationResult ValidationPhoneNumberInternNullable(object input)
        {
            string inputString = Convert.ToString(input);
            Regex regex = new Regex(@"^\+[1-9]\d{1,14}$");
            // Empty input is accepted, and only non-empty input must match the same international
            // pattern.
            if (!string.IsNullOrEmpty(inputString) && !regex.IsMatch(inputString))
            {
                return new ValidationResult(inputString + " " + Resources.Lang_ValidatePhoneNumber);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка должна содержать числовые данные, которые могут начинаться с символа "+".
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationPhoneNumber(object input)
        {
            string inputString = Convert.ToString(input);
            // The "+" is optional here, so "375291234567" and "+375291234567" both pass. A leading
            // zero, as in "80291234567", still fails.
            Regex regex = new Regex(@"^\+?[1-9]\d{1,14}$");
            if (!string.IsNullOrEmpty(inputString))
            {
                if (!regex.IsMatch(inputString))
                {
                    return new ValidationResult(inputString + " " + Resources.Lang_ValidatePhoneNumber);
                }
            }
            else
            {
                return new ValidationResult(inputString + " " + Resources.Lang_ValidatePhoneNumber);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка должна содержать числовые данные не меньше 60 секунд.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationReconnectionTime(object input)
        {
            string inputString = Convert.ToString(input);
            if (string.IsNullOrEmpty(inputString))
            {
                // The three failure kinds use separate messages: empty input, a number below 60,
                // and text that is not an int. Any int from 60 upward, including very large
                // values, passes.
                return new ValidationResult(Resources.LangEmpty);
            }
            else if (int.TryParse(inputString, out int value))
            {
                if (value < 60)
                {
                    return new ValidationResult(Resources.Lang_ValidateReconnectionTime);
                }
            }
            else
            {
                return new ValidationResult(Resources.Lang_ValidateNumbers);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет содержимое строки на соответствие правилам, в ней должны отсутствовать недопустимые
        /// символы, ввод пустой строки недопустим.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationWrongSymbol(object input)
        {
            string inputString = Convert.ToString(input);
            // The forward slash is allowed, but the backslash and colon accepted by the address
            // validators are not.
            Regex regex = new(@"[^A-Za-z0-9\.\-\/]");

            if (string.IsNullOrEmpty(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateNotEmpty);
            }
            else if (regex.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateWrongSymbol);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет содержимое строки на соответствие правилам, в ней должны отсутствовать недопустимые
        /// символы, пустая строка является допустимой
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationApnLogin(object input)
        {
            string inputString = Convert.ToString(input);
            // The APN login and password allow the underscore in addition to the symbols of
            // ValidationWrongSymbol. An empty value passes because credentials are optional.
            Regex regex = new(@"[^A-Za-z0-9\.\-\/_]");

            if (string.IsNullOrEmpty(inputString))
            {
                return ValidationResult.Success;
            }
            else if (regex.IsMatch(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateWrongSymbolApnUserPass);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет содержимое строки на соответствие правилам, в ней должны отсутствовать недопустимые
        /// символы, пустая строка является допустимой.
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationApnPassword(object input)
        {
            string inputString = Convert.ToString(input);
            if (string.IsNullOrEmpty(inputString))
            {
                return ValidationResult.Success;
            }
            else
            {
                // The "+" quantifier has no effect on the outcome, since a single disallowed
                // character is already enough for a match.
                Regex regex = new(@"[^A-Za-z0-9\.\-\/_]+");
                if (regex.IsMatch(inputString))
                {
                    return new ValidationResult(Resources.Lang_ValidateWrongSymbolApnUserPass);
                }
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Проверяет строку на корректность, строка не может быть пустой, в ней должны быть символы "%f".
        /// </summary>
        /// <param name="input">Данные <see cref="string"/>, для которых необходимо провести проверку.</param>
        /// <returns> Результат валидации.</returns>
        public static ValidationResult ValidationBalacePattern(object input)
        {
            string inputString = Convert.ToString(input);
            if (string.IsNullOrEmpty(inputString))
            {
                return new ValidationResult(Resources.Lang_ValidateNotEmpty);
            }

            // The search is ordinal and case-sensitive, so "%F" does not satisfy it. The template
            // may contain other text around "%f", for example "Balance %f rub".
            if (!inputString.Contains("%f"))
            {
                return new ValidationResult(Resources.Lang_BalanceTamplateError_Regex);
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Разобрать строку.
        /// </summary>
        /// <param name="ip">Строка <see cref="string"/> для разбора.</param>
        /// <returns><see cref="bool"/>, true, если строку возможно распарсить, false в противном случае.</returns>
        private static bool ParseIP(string ip)
        {
            // The callers reach this only with non-empty strings, so IPAddress.Parse gets no null
            // and only a FormatException needs mapping to false.
            try
            {
                IPAddress.Parse(ip);
            }
            catch (FormatException)
            {
                return false;
            }

            return true;
        }
    }
}
