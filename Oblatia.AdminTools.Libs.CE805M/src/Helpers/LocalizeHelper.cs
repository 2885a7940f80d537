using System.Linq;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers
{
    /// <summary>
    /// Keys that Main.GetString does not resolve still produce an entry, so the output has the same
    /// order and length as keys.
    /// </summary>
    public static class LocalizeHelper
    {
        /// <summary>
        /// Возвращаются массивы локализованных строк
        /// </summary>
        /// <param name="keys">Строковые ключи</param>
        public static string[] LocalizeStrings(this string[] keys) 
            => keys.Select(key => Main.GetString(key)).ToArray();
    }
}
