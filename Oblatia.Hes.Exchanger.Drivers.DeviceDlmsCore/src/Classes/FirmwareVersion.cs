/*
 * Splits a firmware string on dots into parts V0 to V5 or, when no firmware is given, builds a
 * one-part default from the SPODES version. Every property starts empty, so a part that is never
 * set reads as an empty string rather than null. V holds one part in the default case, six parts
 * when the string has five or more, and no parts otherwise.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes
{
    internal class FirmwareVersion
    {
        private const string _spodesMin = "2.0";

        internal string FirwareFull { get; }
        internal string FirwareShortcut { get; }
        internal string V0 { get; }
        internal string V1 { get; }
        internal string V2 { get; }
        internal string V3 { get; }
        internal string V4 { get; }
        internal string V5 { get; }
        internal string V0End { get; }
        internal string SpodesMin { get { return _spodesMin; } }
        internal string[] V { get { return _v; } }
        private string[] _v = System.Array.Empty<string>();
        /// <summary>
        /// Разбивает номер прошивки и штрих код на отдельные элементы
        /// </summary>
        /// <param name="firware">Очищенная, т.е уже не массив байт</param>
        internal FirmwareVersion(string spodes, string firware = null)
        {
            V0 = V1 = V2 = V3 = V4 = V5 = FirwareFull = FirwareShortcut = V0End = string.Empty;
            // A null firmware selects the default branch. An empty or whitespace string matches
            // neither branch, so every value stays empty and V has no parts.
            if (firware == null)
            {
                // A version other than "2.0" or "4.0" leaves V0 empty, but V still gets one empty
                // part.
                if (spodes == _spodesMin)
                {
                    V0 = "10";
                    V0End = V0;
                }
                else if (spodes == "4.0")
                {
                    V0 = "11";
                }
                FirwareFull = V0;
                _v = new string[] { V0 };
            }
            else if (!string.IsNullOrWhiteSpace(firware))
            {
                FirwareFull = firware;
                string[] firwareSplits = firware.Split('.');
                // With fewer than five parts only FirwareFull is set. "1.2.3.4.5.6.7" has seven
                // parts, so V5 stays empty and the seventh part is dropped.
                if (firwareSplits.Length >= 5)
                {
                    V0 = firwareSplits[0];
                    V1 = firwareSplits[1];
                    V2 = firwareSplits[2];
                    V3 = firwareSplits[3];
                    V4 = firwareSplits[4];
                    if (firwareSplits.Length == 6)
                    {
                        V5 = firwareSplits[5];
                    }
                    else
                    {
                        V5 = string.Empty;
                    }
                    FirwareShortcut = string.Join(".", V0, V1, V2, V3);
                    _v = new string[] { V0, V1, V2, V3, V4, V5 };
                }
            }
        }
        internal FirmwareVersion() : this(_spodesMin, null) { }
    }
}
