/*
 * Parses one meter answer of the form key(value*unit) into Name, Value and Scale, from either a
 * text line or a framed byte reply. Both parsing constructors match the text with IsParamKeyValue.
 * They then split the bracketed part at its first '*' using GetValue and GetUnitScale. Text that
 * does not match raises AnswerParseException.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Request;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Answer;

public record IecRequestAnswer
{
    public string RawAnswer => rawAnswer;
    public string Name
    {
        get { return name; }
        protected set { name= value; }
    }

    public string Value
    {
        get { return value; }
        protected set { this.value = value; }
    }

    public string Scale
    {
        get { return scale; }
        protected set { scale = value; }
    }

    readonly string  rawAnswer = "";
    string name ="";
    string value ="";
    /// <summary>
    /// Stays null after the parameterless constructor. When the value has no '*', it receives the
    /// whole bracketed text.
    /// </summary>
    string scale;

    public IecRequestAnswer()
    {

    }
    /// <summary>
    /// Example: "1.8.0(123.45*kWh)" gives Name "1.8.0", Value "123.45" and Scale "kWh", while
    /// "X(42)" sets both Value and Scale to "42".
    /// </summary>
    public IecRequestAnswer(string rawAnswer)
        :this()
    {
        this.rawAnswer = rawAnswer;
        if(IsParamKeyValue(rawAnswer, out (string key, string value) par))
        {
            Name = par.key;
            Scale = GetUnitScale(par.value);
            Value = GetValue(par.value);
        }
        else
        {
            throw new AnswerParseException();
        }
    }
    /// <summary>
    /// If the STX-first or ETX-next-to-last check fails, no exception is raised. RawAnswer then
    /// stays empty and the other properties keep their defaults.
    /// </summary>
    public IecRequestAnswer(byte[] bytes, IecRequestCommand reqCmd)
        :this()
    {
        var stxFirst = CheckerBytePosition.IsSTXFirst(bytes);
        if(stxFirst && CheckerBytePosition.IsETXPrelast(bytes))
        {
            // Drops the first byte and the last two, which leaves the text between STX and ETX.
            var msg = bytes[1..^2];
            var parStr = Encoding.ASCII.GetString(msg.ToArray());

            // Name comes from the request rather than the parsed key. Text shorter than CmdName
            // makes Substring throw ArgumentOutOfRangeException.
            if(parStr.Substring(0, reqCmd.CmdName.Length) == reqCmd.CmdName)
                Name = reqCmd.CmdName;
            else
                throw new AnswerParseException();

            if(IsParamKeyValue(parStr, out (string key, string value) par))
            {
                Scale = GetUnitScale(par.value);
                Value = GetValue(par.value);
            }
            else
            {
                throw new AnswerParseException();
            }
        }
    }
    public byte[] GetLikeBytes()
    {
        return Encoding.ASCII.GetBytes(RawAnswer);
    }
    public string GetUnitScale(string valueParantnnes)
    {
        int separatorLoc = valueParantnnes.IndexOf("*");
        if(separatorLoc != -1)
        {
            return valueParantnnes.Substring(separatorLoc + 1, valueParantnnes.Length - (separatorLoc + 1));
        }
        else
        {
            return valueParantnnes;
        }
    }
    public string GetValue(string valueParantnnes)
    {
        int separatorLoc = valueParantnnes.IndexOf("*");
        if(separatorLoc != -1)
        {
            return valueParantnnes.Substring(0, separatorLoc);
        }
        else
        {
            return valueParantnnes;
        }
    }
    /// <summary>
    /// Both patterns are anchored only at the start, so any text after the closing bracket is
    /// ignored.
    /// </summary>
    public static bool IsParamKeyValue(string str, out (string key, string value) parseResult)
    {

        const string pattern = @"^(\S+)\((\S*)\)";
        if(Regex.IsMatch(str, pattern))
        {
            var match = Regex.Match(str, pattern);
            var key = match.Groups[1].Value;
            var value = match.Groups[2].Value;

            parseResult = (key, value);
            return true;
        }

        // Reached when the brackets hold only whitespace, which then becomes the value.
        const string empyPattern = @"^(\S+)\((\s*)\)";
        if(Regex.IsMatch(str, empyPattern))
        {
            var match = Regex.Match(str, empyPattern);
            var key = match.Groups[1].Value;
            var value = match.Groups[2].Value;

            parseResult = (key, value);
            return true;
        }

        parseResult = ("", "");

        return false;
    }
}
