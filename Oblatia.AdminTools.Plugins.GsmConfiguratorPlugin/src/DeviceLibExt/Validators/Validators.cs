/*
 * Static checks with the shape (object value, out string error) that ParValueBuilder wraps as
 * validation delegates. They return true for an acceptable value; on rejection they normally set a
 * localised message fetched by key through Main.GetString, while one balance-template path reads
 * Resources directly. Most cast the value to string first, so a non-string value behaves like
 * null. ValidateApn gathers every problem into one multi-line text. In the IP and DNS checks a
 * later failing test overwrites an earlier message, so only the last one is reported.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators
{
    public partial class Validators
    {
        public static bool ValidateApn(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            StringBuilder sb = new StringBuilder();
            bool result = true;
            string checkValue = value as string;
            // Whole-string, case-insensitive match on ASCII letters, digits, dots and hyphens; a
            // space or underscore fails it.
            Regex checkAllowed = new Regex(@"^[a-z0-9.-]+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);


            // Null or a non-string is accepted at once. An empty string continues and gets two
            // messages: the regex needs at least one character, and splitting "" yields one empty
            // part.
            if (checkValue == null)
            {
                return result;
            }

            // Problems are appended rather than returned, so one value can collect several lines
            // of errors.
            if (checkValue.Length > 100)
            {
                sb.AppendLine(Main.GetString("ValidateErrorApnMaxLength", ResourceSource.Plagin));
            }

            if (!checkAllowed.IsMatch(checkValue))
            {
                sb.AppendLine(Main.GetString("ValidateErrorApnWrongName", ResourceSource.Plagin));
            }


            #region новая
            // A leading, trailing or doubled dot becomes an empty part; "a..b" splits into "a",
            // "", "b". dotError makes sure this message appears once however many empty parts
            // occur. For example, "-ab..c" reports a hyphen error for "-ab" and then the dot
            // error.
            string[] parts = checkValue.Split('.');
            bool dotError = false;

            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];

                // Check for empty parts (consecutive dots)
                if (string.IsNullOrEmpty(part))
                {
                    if (!dotError)
                    {
                        sb.AppendLine(Main.GetString("ValidateErrorApnWrongDots", ResourceSource.Plagin));
                        dotError = true;
                    }
                }
                else
                {
                    // Check part length
                    if (part.Length > 63)
                    {
                        sb.AppendLine(Main.GetString("ValidateErrorApnPartMaxLength", ResourceSource.Plagin));
                    }

                    // Check hyphen rules
                    if (part.StartsWith("-") || part.EndsWith("-"))
                    {
                        sb.AppendLine(Main.GetString("ValidateErrorApnPartHyphen", ResourceSource.Plagin));
                    }
                }
            }
            #endregion

            // The error text is all collected messages joined together, each ending in a line
            // break.
            if (sb.Length > 0)
            {
                validationError = sb.ToString();
                result = false;
            }

            return result;

        }

        public static bool ValidateIpOrDns(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            bool result = true;
            string checkValue = value as string;
            // Negated class: IsMatch is true when any character other than a letter, digit, dot,
            // hyphen, backslash, slash or colon is present.
            Regex checkAllowed = new Regex(@"[^A-Za-z0-9\.\-\\\/\:]");


            // Unlike ValidateIpOrDnsNullable, null and empty are errors here. Whitespace-only text
            // is not empty and fails the character check instead.
            if (string.IsNullOrEmpty(checkValue))
            {
                validationError = Main.GetString("ValidateErrorFieldNotEmpty", ResourceSource.Plagin);
            }
            else if (checkAllowed.IsMatch(checkValue))
            {
                validationError = Main.GetString("ValidateErrorWrongSymbol", ResourceSource.Plagin);
            }
            else
            {
                // Any colon sends the whole text to IPAddress.Parse, so "::1" passes while a name
                // with a port such as "host:80" is rejected as a wrong IP.
                if (checkValue.Contains(':'))
                {
                    if (!Parse(checkValue))
                    {
                        validationError = Main.GetString("ValidateErrorWrongIp", ResourceSource.Plagin);
                    }
                }
                else
                {
                    // The checks below are not exclusive, and each failure overwrites
                    // validationError, so only the last failing test's message is kept.
                    if (!checkValue.Contains('.'))
                    {
                        validationError = Main.GetString("ValidateErrorIpDnsPoint", ResourceSource.Plagin);
                    }

                    if (checkValue.Count(f => f == '.') == 3 && !new Regex(@"[^0-9\.]").IsMatch(checkValue))
                    {
                        if (!Parse(checkValue))
                        {
                            validationError = Main.GetString("ValidateErrorWrongIp", ResourceSource.Plagin);
                        }
                    }

                    // Indexing the first and last character is safe because empty text was handled
                    // above.
                    if (checkValue[0] == '.')
                    {
                        validationError = Main.GetString("ValidateErrorWrongParam", ResourceSource.Plagin);
                    }

                    if (checkValue[checkValue.Length - 1] == '.') //symbol.
                    {
                        validationError = Main.GetString("ValidateErrorWrongParam", ResourceSource.Plagin);
                    }
                }

            }

            if (validationError != null)
            {
                result = false;
            }


            return result;
        }

        public static bool ValidateIpOrDnsNullable(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            bool result = true;
            string checkValue = value as string;
            Regex checkAllowed = new Regex(@"[^A-Za-z0-9\.\-\\\/\:]");

            // Null, empty or whitespace-only input is accepted; any other text goes through the
            // same checks as ValidateIpOrDns.
            if (string.IsNullOrWhiteSpace(checkValue))
            {
                return result;
            }

            if (checkAllowed.IsMatch(checkValue))
            {
                validationError = Main.GetString("ValidateErrorWrongSymbol", ResourceSource.Plagin);
            }
            else
            {
                if (checkValue.Contains(':'))
                {
                    if (!Parse(checkValue))
                    {
                        validationError = Main.GetString("ValidateErrorWrongIp", ResourceSource.Plagin);
                    }
                }
                else
                {
                    if (!checkValue.Contains('.'))
                    {
                        validationError = Main.GetString("ValidateErrorIpDnsPoint", ResourceSource.Plagin);
                    }

                    if (checkValue.Count(symbol => symbol == '.') == 3 && !new Regex(@"[^0-9\.]").IsMatch(checkValue))
                    {
                        if (!Parse(checkValue))
                        {
                            validationError = Main.GetString("ValidateErrorWrongIp", ResourceSource.Plagin);
                        }
                    }

                    if (checkValue[0] == '.')
                    {
                        validationError = Main.GetString("ValidateErrorWrongParam", ResourceSource.Plagin);
                    }

                    if (checkValue[checkValue.Length - 1] == '.') //symbol.
                    {
                        validationError = Main.GetString("ValidateErrorWrongParam", ResourceSource.Plagin);
                    }
                }

            }

            if (validationError != null)
            {
                result = false;
            }


            return result;
        }

        /// <summary>
        /// Callers pass only non-empty text, and a FormatException from IPAddress.Parse becomes
        /// false.
        /// </summary>
        static bool Parse(string ip)
        {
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

        public static bool ValidateIntZeroable(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            bool result = true;


            // Null is rejected before conversion with the same message used for out-of-range
            // numbers.
            if (value == null)
            {
                validationError = Main.GetString("ValidateErrorUnacceptableValues", ResourceSource.Plagin);
                result = false;
                return result;
            }

            // Convert.ToInt32 accepts numeric types and numeric strings; text that is not a number
            // throws instead of producing a validation message.
            int valueInt = Convert.ToInt32(value);
            // Zero is allowed on its own. Any other value must be from 5 to 1440 inclusive, so 4
            // and 1441 fail while 5 and 1440 pass.
            if (valueInt != 0)
            {
                if (valueInt < 5 || valueInt > 1440)
                {
                    validationError = Main.GetString("ValidateErrorUnacceptableValues", ResourceSource.Plagin);
                }
            }


            if (validationError != null)
            {
                result = false;
            }

            return result;
        }

        public static bool ValidatePassword(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            bool result = true;
            string checkValue = value as string;

            // Null, empty or non-string values get the count message. Non-empty text fails only
            // when the regex finds a character outside the A-z range and the digits.
            if (!string.IsNullOrEmpty(checkValue))
            {
                if (checkValue.Length < 1)
                {
                    validationError = Main.GetString("ValidateErrorPasswordCount", ResourceSource.Plagin);
                }

                Regex checkAllowed = new Regex("[^A-z0-9]+");
                if (checkAllowed.IsMatch(checkValue))
                {
                    validationError = Main.GetString("ValidateErrorPassword", ResourceSource.Plagin);
                }

            }
            else
            {
                validationError = Main.GetString("ValidateErrorPasswordCount", ResourceSource.Plagin);
            }

            if (validationError != null)
            {
                result = false;
            }

            return result;

        }

        public static bool ValidateApnUserAndPassword(object value, [NotNullWhen(false)] out string validationError)
        {
            // The length message is set first but can be overwritten by the format message below.
            // A 70-character alphanumeric value fails on length, and a 70-character value with a
            // bad character reports the format message instead.
            int length = 64;
            validationError = null;
            bool result = true;
            string checkValue = value as string;

            // Null or non-string input passes, and an empty string returns true straight away.
            if (checkValue != null)
            {
                if (checkValue.Length > length)
                {
                    validationError = Main.GetString("ValidateErrorPasswordLength", ResourceSource.Plagin);
                }

                if (checkValue.Length == 0)
                {
                    return true;
                }

                else if (!ApnUserNameAndPassRegex().IsMatch(checkValue))
                {
                    validationError = Main.GetString("ValidateErrorPassword", ResourceSource.Plagin);
                }
            }

            if (validationError != null)
            {
                result = false;
            }
            return result;

        }

        public static bool ValidateApnUserAndPasswordCtrl(object value, [NotNullWhen(false)] out string validationError)
        {
            int length = 64;
            validationError = null;
            bool result = true;
            string checkValue = value as string;

            if (checkValue != null)
            {
                if (checkValue.Length > length)
                {
                    validationError = Main.GetString("ValidateErrorPasswordLength", ResourceSource.Plagin);
                }

                // Unlike ValidateApnUserAndPassword, an empty string is rejected here with its own
                // message.
                if (checkValue.Length == 0)
                {
                    validationError = Main.GetString("ValidateErrorPasswordEmpty", ResourceSource.Plagin);

                    if (validationError != null)
                    {
                        return false;
                    }
                }

                else if (!ApnUserNameAndPassRegex().IsMatch(checkValue))
                {
                    validationError = Main.GetString("ValidateErrorPassword", ResourceSource.Plagin);
                }

            }

            if (validationError != null)
            {
                result = false;
            }

            return result;

        }

        /// <summary>
        /// Needs at least one character and allows letters and digits with at most one doubled
        /// quote pair, "" or '', anywhere between them. "ab''cd" and "abcd" match; "a'b" does not.
        /// </summary>
        [GeneratedRegex("^(?=.)[a-zA-Z0-9]*(?:\"\"|'')?[a-zA-Z0-9]*$")]
        private static partial Regex ApnUserNameAndPassRegex();

        public static bool ValidateDns(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            bool result = true;
            string checkValue = value as string;
            Regex checkAllowed = new Regex(@"[^A-z0-9\-\.\\\/\:]+");


            if (string.IsNullOrEmpty(checkValue))
            {
                validationError = Main.GetString("ValidateErrorFieldNotEmpty", ResourceSource.Plagin);
            }
            else if (checkAllowed.IsMatch(checkValue))
            {
                validationError = Main.GetString("ValidateErrorDnsWrongSymbol", ResourceSource.Plagin);
            }
            else
            {

                if (!checkValue.Contains('.'))
                {
                    validationError = Main.GetString("ValidateErrorIpDnsPoint", ResourceSource.Plagin);
                }

                if (checkValue[0] == '.')
                {
                    validationError = Main.GetString("ValidateErrorWrongParam", ResourceSource.Plagin);
                }

                if (checkValue[checkValue.Length - 1] == '.') //symbol.
                {
                    validationError = Main.GetString("ValidateErrorWrongParam", ResourceSource.Plagin);
                }
            }

            if (validationError != null)
            {
                result = false;
            }


            return result;

        }

        public static bool ValidateOnlyDigit(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            bool result = true;
            string checkValue = value as string;

            // Null, non-string and empty values pass. Any character outside 0-9, including a sign,
            // space or decimal point, fails.
            if (checkValue != null)
            {
                Regex checkAllowed = new Regex(@"[^0-9]");
                if (checkAllowed.IsMatch(checkValue))
                {
                    validationError = Main.GetString("ValidateErrorWrongSymbolOnlyDigit", ResourceSource.Plagin);
                }

                if (validationError != null)
                {
                    result = false;
                }
            }

            return result;

        }


        public static bool ValidationPhoneNumber(object value, [NotNullWhen(false)] out string validationError) //валидация здесь 
        {
            validationError = null;
            bool result = true;
            string checkValue = value as string;
            // E.164 form: a plus sign, a first digit from 1 to 9, then 1 to 14 more digits, which
            // makes 3 to 16 characters. "+12" passes; "+0123" and "123" fail.
            Regex checkAllowed = new Regex(@"^\+[1-9]\d{1,14}$");

            // Null or empty passes. The error message begins with the rejected value itself,
            // followed by a space.
            if (!string.IsNullOrEmpty(checkValue) && !(checkAllowed.IsMatch(checkValue)))
            {
                validationError = checkValue + " " + Main.GetString("ValidateErrorPhoneNumber", ResourceSource.Plagin);
            } // Основное условие.

            if (validationError != null)
            {
                result = false;
            }

            return result;

        }

        public static bool ValidateBalanceTeplatePlus(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            string checkValue = value as string;
            // Negated class of allowed characters: Cyrillic letters, numeric digits, the A-z
            // range, whitespace and the listed punctuation. IsMatch is true when anything else is
            // present.
            Regex checkAllowed = new Regex(@"[^\p{IsCyrillic}\p{N}A-z\s\$\>|<\~\%\.\:\!\'\#\&\*\(\)\?\;\}\{\@\/\""]");

            // Unlike ValidateBalanceTeplateMinus, empty or null input is an error here.
            if (string.IsNullOrEmpty(checkValue))
            {
                validationError = checkValue + " " + Main.GetString("ValidateErrorFieldNotEmpty", ResourceSource.Plagin);
            }
            else if (checkAllowed.IsMatch(checkValue))
            {
                // Собираем все неразрешенные символы
                StringBuilder invalidChars = new StringBuilder();
                foreach (Match match in checkAllowed.Matches(checkValue))
                {
                    invalidChars.Append($"\"{match.Value}\", ");
                }

                // Убираем последнюю запятую и пробел
                invalidChars.Remove(invalidChars.Length - 2, 2);

                validationError = checkValue + " " + Main.GetString("ValidateErrorWrongSymbol2", ResourceSource.Plagin);
            }
            else
            {
                // Once the characters pass, the template must contain "%f" somewhere. "Balance %f"
                // passes and "Balance %d" fails. This message comes from Resources rather than
                // Main.GetString.
                Regex checkMain = new Regex(@"(\%f)");
                if (!checkMain.IsMatch(checkValue))
                {
                    validationError = Resources.ValidateErrorBalanceTemplateError ?? "";
                }
            }

            return validationError == null;
        }

        public static bool ValidateBalanceTeplateMinus(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            string checkValue = value as string;
            Regex checkAllowed = new Regex(@"[^\p{IsCyrillic}\p{N}A-z\s\$\>|<\~\%\.\:\!\'\#\&\*\(\)\?\;\}\{\@\/\""]");


            // Empty or null input is accepted; otherwise the checks match
            // ValidateBalanceTeplatePlus.
            if (!string.IsNullOrEmpty(checkValue))
            {
                if (checkAllowed.IsMatch(checkValue))
                {
                    // Собираем все неразрешенные символы
                    StringBuilder invalidChars = new StringBuilder();
                    foreach (Match match in checkAllowed.Matches(checkValue))
                    {
                        invalidChars.Append($"\"{match.Value}\", ");
                    }

                    // Убираем последнюю запятую и пробел
                    invalidChars.Remove(invalidChars.Length - 2, 2);

                    validationError = checkValue + " " + Main.GetString("ValidateErrorWrongSymbol2", ResourceSource.Plagin);
                }
                else
                {
                    Regex checkMain = new Regex(@"(\%f)");
                    if (!checkMain.IsMatch(checkValue))
                    {
                        validationError = Resources.ValidateErrorBalanceTemplateError ?? "";
                    }
                }
            }

            return validationError == null;
        }

        public static bool ValidateFrimwareName(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            string testVal = Convert.ToString(value);
            if (string.IsNullOrWhiteSpace(testVal))
            {
                return false;
            }
            // The name must end in six dot-separated digit groups followed by ".bin", and the
            // third group may have only 1 to 4 digits. Anything may come before them, so
            // "fw_1.2.3.4.5.6.bin" matches.
            Regex pattern = new Regex(@"\d+\.\d+\.\d{1,4}\.\d+\.\d+\.\d+\.bin$");
            if (testVal != null)
            {
                // FileInfo.Name drops the directory part, so only the last path segment is tested
                // against the pattern.
                FileInfo fileInfo = new FileInfo(testVal);
                if (!pattern.IsMatch(fileInfo.Name))
                {
                    validationError = Main.GetString("UpdaterWrongFileName", ResourceSource.Plagin) ?? "";
                }
            }
            else
            {
                validationError = Main.GetString("UpdaterWrongFileName", ResourceSource.Plagin) ?? "";
            }
            return validationError == null;
        }

        public static bool ValidateFileName(object value, [NotNullWhen(false)] out string validationError)
        {
            validationError = null;
            bool result = true;

            if (value == null)
            {
                validationError = Main.GetString("Error_EmptyFileName", ResourceSource.Plagin) ?? "";
                return false;
            }

            string testVal = Convert.ToString(value);

            // Needs a run without slashes, backslashes, colon, wildcards, quotes, angle brackets,
            // pipe or spaces, then a dot and an alphanumeric extension at the end. "log.txt" and
            // "a.b.c" pass; "my file.txt" and "noext" fail.
            Regex invalidFileNameRegex = new Regex(@"^[^\\/:*?""<>| ]+\.[a-zA-Z0-9]+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            if (testVal != null)
            {
                // Text longer than 255 characters is rejected before the format is tested, so an
                // overlong name reports only the length message.
                if (testVal.Length > 255)
                {                   
                    validationError = Main.GetString("Error_LongFileName", ResourceSource.Plagin) ?? "";
                    return false;
                }

                if (!invalidFileNameRegex.IsMatch(testVal))
                {
                    validationError = Main.GetString("Error_InvalidFormatFileName", ResourceSource.Plagin) ?? "";
                    return false;
                }
            }

            if (validationError != null)
            {
                result = false;
            }

            return result;
        }
    }
}
