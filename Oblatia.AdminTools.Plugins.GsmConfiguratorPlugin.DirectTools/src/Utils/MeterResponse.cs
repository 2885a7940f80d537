/*
 * Parses a meter's text reply into an address, error code, password and status code, and renders
 * them as localized messages. The constructor stores the raw text and runs Process to split it
 * into lines and set IsCorrect. It then re-tests the text with line breaks removed, and several
 * markers force IsCorrect back to true. Report joins ErrorDescription and StatusDescription, and
 * ToString gives the stored text on one line.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;

public class MeterResponse
{
    private readonly string[] _separator = ["\r\n", "\r", "\n",];

    public MeterResponse(string response)
    {
        this.response = response;
        errorCode = string.Empty;
        statusCode = string.Empty;
        newPass = string.Empty;
        IsCorrect = true;
        Process();
        // This assigns the parameter, not the response property, so the checks below see the text
        // without CR and LF. The stored text changes only when ERR_ or EMP_ appears after position
        // 0.
        response = response.Replace("\r", "").Replace("\n", "");
        // Each check here only sets IsCorrect to true, which overrides Process. For
        // "12\r\nERR_03\r\n", Process sets false, then ERR_ at index 2 of "12ERR_03" sets it true
        // again.
        if (response.IndexOf("ERR_") > 0)
        {
            IsCorrect = true;
            this.response = response.Replace("\r", "").Replace("\n", " ");
        }

        if (response.IndexOf("EMP_") > 0)
        {
            IsCorrect = true;
            this.response = response.Replace("\r", "").Replace("\n", " ");
        }

        if (response.Contains("ERR_CCID"))
        {
            IsCorrect = true;
        }

        if (response.Length is 18 or 19 or 20)
        {
            IsCorrect = true;
        }

        if (response.Contains("CCID_") || response.Contains("ICCID_"))
        {
            IsCorrect = true;
        }

        if (response.Contains("OK"))
        {
            IsCorrect = true;
        }
    }

    public string SystemAddress { get; set; }

    public string State { get; set; }

    public string NewPassword { get; set; }

    public string Status { get; set; }

    public bool IsCorrect { get; set; }

    private string ErrorDescription(string code)
    {
        if (code.Length == 0)
        {
            return code;
        }

        return code switch
        {
            "01" => "- " + Resources.ERR_01,
            "02" => "- " + Resources.ERR_02,
            "03" => "- " + Resources.ERR_03,
            "04" => "- " + Resources.ERR_04,
            "05" => "- " + Resources.ERR_05,
            "06" => "- " + Resources.ERR_06,
            _ => "- " + Resources.ERR_XX,
        } + Environment.NewLine;
    }

    private void Process()
    {
        // Listing "\r\n" before "\r" makes Split treat CRLF as one break. StringSplitOptions.None
        // keeps empty entries, so "12\r\nOK\r\n" gives three lines and passes the count. With
        // fewer lines, SystemAddress stays null and IsCorrect is set false.
        string[] lines = response.Split(_separator, StringSplitOptions.None);
        if (lines.Length >= 3)
        {
            SystemAddress = lines[0];
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.IndexOf("OK") == 0)
                {
                    continue;
                }

                // Any ERR_ line marks the reply incorrect, but only the exact six-character form
                // "ERR_nn" records the two-character code used by Report.
                if (line.IndexOf("ERR_") == 0)
                {
                    if (line.Length == 6)
                    {
                        errorCode = line.Substring(4, 2);
                        IsCorrect = false;
                    }
                    else
                    {
                        IsCorrect = false;
                    }

                    continue;
                }

                // A line of up to 13 characters keeps at most eight characters after "PASS_" as
                // the new password. Longer lines mark the reply incorrect, while NewPassword still
                // holds the whole line.
                if (line.IndexOf("PASS_") == 0)
                {
                    NewPassword = line;
                    if (NewPassword.Length <= 13)
                    {
                        newPass = NewPassword.Substring(5);
                    }
                    else
                    {
                        IsCorrect = false;
                    }

                    continue;
                }

                if (line.IndexOf("STAT_") == 0)
                {
                    Status = line;
                    if (Status.Length == 7)
                    {
                        statusCode = Status.Substring(5, 2);
                    }
                    else
                    {
                        IsCorrect = false;
                    }
                }
            }

            return;
        }

        IsCorrect = false;
    }

    public string Report()
    {
        string text = ErrorDescription(errorCode);
        if (!(text != string.Empty))
        {
            return StatusDescription(statusCode);
        }

        return text + StatusDescription(statusCode);
    }

    private string StatusDescription(string code)
    {
        string text = string.Empty;
        byte statusBits = 0;
        if (code.Length == 0)
        {
            return code;
        }

        try
        {
            // The two status characters are read as hex. A parse failure returns the localized
            // message followed by the exception text instead of the bit lines.
            statusBits = byte.Parse(code, global::System.Globalization.NumberStyles.HexNumber);
        }
        catch (Exception ex)
        {
            text += string.Format(Resources.Lng_UnableToDetermineStatus + "\n{0}", ex.Message);
            return text;
        }

        // Bit 0 set reports no current connection and bit 1 set reports no last connection, so
        // "STAT_02" gives the StatusConnectionOK line, then the StatusLastNoConnection line.
        text = ((statusBits & 0x1) != 1 ? (text + "- " + Resources.StatusConnectionOK) : (text + "- " + Resources.StatusNoConnection));
        text += Environment.NewLine;
        text = ((statusBits & 0x2) != 2 ? (text + "- " + Resources.StatusLastConnectionOK) : (text + "- " + Resources.StatusLastNoConnection));
        return text;
    }

    private string response { get; set; }

    private string errorCode { get; set; }

    private string statusCode { get; set; }

    private string newPass { get; set; }

    public override string ToString()
    {
        // Only a break found after position 0 is replaced. CRLF is tried first so that it becomes
        // one space, and a lone CR is left in place.
        if (response.IndexOf("\r\n") > 0)
        {
            return response.Replace("\r\n", " ");
        }

        if (response.IndexOf("\n") > 0)
        {
            return response.Replace("\n", " ");
        }

        return response;
    }
}
