/*
 * Rejects a raw reply by throwing ResponseValidationException, which ExecuteWithRetryAsync catches
 * so it can try again. Replies to the map's EnterProgramMode and ExitProgramMode commands may be
 * empty or a NAK.
 */
using Oblatia.Hes.Exchanger.Drivers.CE901;
using Oblatia.Hes.Exchanger.Drivers.CE901.Constants;
using Oblatia.Hes.Exchanger.Drivers.CE901.Dictionaries;
using Oblatia.Hes.Exchanger.Drivers.CE901.Errors;
using Oblatia.Hes.Exchanger.Drivers.CE901.Services;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Validators;

/// <summary>
///     Валидатор для проверки полученных по протоколу ответов.
/// </summary>
public class ResponseValidator
{
    private readonly HashSet<string> _allowedEmptyResponseCommands;

    public ResponseValidator(DeviceCommandMap commandMap)
    {
        // Commands are matched by their exact text, so a command sent with a BCC appended no
        // longer matches these entries.
        _allowedEmptyResponseCommands = new HashSet<string>
        {
            commandMap.SessionCommands["EnterProgramMode"],
            commandMap.SessionCommands["ExitProgramMode"]
        };
    }

    /// <summary>
    ///     Осуществляет общую базовую валидацию полученного необработанного ответа.
    /// </summary>
    /// <param name="response">Ответ для валидации.</param>
    /// <param name="command">Отправленная команда.</param>
    /// <exception cref="ResponseValidationException">Выбрасывается при ошибке валидации ответа</exception>
    public void ValidateRawResponse(string? response, string command)
    {
        if (!_allowedEmptyResponseCommands.Contains(command) && string.IsNullOrEmpty(response))
        {
            throw new ResponseValidationException(LocalizationHelper.Get("Error_NoResponse"));
        }

        if (!_allowedEmptyResponseCommands.Contains(command))
        {
            // Only a reply made of a single NAK fails. A NAK followed by other characters passes.
            if (response == LibraryConstants.NAK.ToString())
            {
                throw new ResponseValidationException(LocalizationHelper.Get("Error_NAKReceived"));
            }
        }

        // This check runs for every command, the program-mode ones included.
        if (response == "No paried device / Program mode off")
        {
            throw new ResponseValidationException(LocalizationHelper.Get("Error_ProgramMode"));
        }
    }
}
