using Oblatia.AdminTools.DataModel;
using System;
using System.Net;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers
{
    public class IpHelpers
    {
        /// <summary>
        /// Форматирование IP адреса в строку, если IP нет - возвращает пустую строку
        /// </summary>
        /// <param name="ipAddress">ip адрес</param>
        /// <returns>Возвращает стринг IP адреса или пустую строку</returns>
        public static string GetIPOrEmpty(IPAddress? ipAddress)
        {
            if (ipAddress == null || ipAddress.Equals(IPAddress.Any))
                return string.Empty;
            return ipAddress.ToString();
        }

        /// <summary>
        /// Чтение с адреса в параметра стрингового представления этого ип 
        /// </summary>
        /// <param name="parameter">Параметр</param>
        /// <returns>Если параметр == null или строка == null или string.IsNullOrEmpty => null, иначе IPAddress( IP )</returns>
        /// <exception cref="Exception">Ошибка преобразования из строки в ип (на входе не ip )</exception>
        public static IPAddress? GetIPAddress(Parameter? parameter)
        {
            // A null parameter, or whitespace, gives null. Values[0] must exist when the parameter
            // is present.
            var ipString = Convert.ToString(parameter?.Values[0].Value);
            if (string.IsNullOrWhiteSpace(ipString))
            {
                return null; // Явное указание на отсутствие IP
            }

            // Попытка распарсить IP
            if (IPAddress.TryParse(ipString, out var ipAddress))
            {
                return ipAddress;
            }

            // Обработка ошибки парсинга
            parameter?.ExecState = ParameterExecutionState.Error;
            // The parameter is flagged Error before the throw, so the page shows which field
            // failed.
            throw new Exception(Main.GetString("ErrorInvalidParameterValue") + " " + parameter?.Caption);
        }
    }
}
