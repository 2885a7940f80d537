using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;
using System.Globalization;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes
{
    internal static class CommonUtils
    {
        /// <summary>
        /// Получаем перевод для имени объекта
        /// </summary>
        /// <param name="obj">имя интерфейса</param>
        /// <param name="cultureInfo">текущая культура</param>
        /// <returns>название интерфейса на выбранном языке</returns>
        internal static string GetObjectNameLocalization(string obj, CultureInfo cultureInfo)
        {
            // The resource key is the object name plus "_CAPTION". If no translation exists for
            // the culture, the raw object name is returned unchanged.
            return Resources.ResourceManager.GetString(obj + "_CAPTION", cultureInfo) ?? obj;
        }

        /// <summary>
        /// This overload looks nothing up and only returns the resource key. For example,
        /// "ST_FIRMWARE" gives "ST_FIRMWARE_CAPTION".
        /// </summary>
        internal static string GetObjectNameLocalization(string obj)
        {
            return obj + "_CAPTION";
        }
    }
}
