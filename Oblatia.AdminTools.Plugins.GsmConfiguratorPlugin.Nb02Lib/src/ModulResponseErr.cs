namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
/// <summary>
/// Codes start at 1, so 0 matches no member. The rest follow in order up to 7;
/// ParamValueWriterErr is WrongParamValue.
/// </summary>
public enum ModulResponseErr
    {
        SmsFormatFail = 1,
        WrongPassword,
        UnknownCommandHeader,
        WrongByteCount,
        WrongParamValue,
        WrongCommand,
        CheckSumErr,
        ParamValueWriterErr = WrongParamValue
    }
}
