/*
 * Runs a driver call given as a delegate and turns protocol exceptions it throws into exceptions
 * with localized messages for the host. The four overloads (void, value, async and async value)
 * share one try/catch shape. Timeouts become TimeoutException. USPD errors are translated by
 * LocalizationHelper using the caller's methodName, logged through the runtime, and thrown in
 * place of the original. The overloads differ in which other types they map:
 * UserOperationCanceledException only in the value and plain async overloads, and
 * WrongCommandException and WrongAnswerSeedReqCounterException only in the async ones. Any other
 * exception, including cancellation, propagates unchanged.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using System;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.Localization
{
    /// <summary>
    /// Wraps driver calls and turns protocol exceptions into localized messages for the host.
    /// </summary>
    public class ExceptionInterceptorLocalizator
    {
        private readonly Func<Runtime> _runtimeGetter;


        /// <summary>
        /// The runtime is fetched on each use, so a runtime set after construction is still seen.
        /// </summary>
        private Runtime Runtime => _runtimeGetter.Invoke();

        /// <summary>
        /// The getter is only stored here; it is first invoked when a USPD error is logged.
        /// </summary>
        public ExceptionInterceptorLocalizator(Func<Runtime> runtimeGetter)
        {
            _runtimeGetter = runtimeGetter;
        }
        public void Execute(Action method, string methodName = "")
        {
            try
            {
                method.Invoke();
            }
            catch (DeviceResponseTimeOutException ex)
            {
                // Only the localized text, looked up by the exception's type name, is carried on;
                // the original exception is not passed on.
                throw new TimeoutException(LocalizationHelper.Get($"{nameof(DeviceResponseTimeOutException)}"));
            }
            catch (InnerUSPDErrorException ex)
            {
                // USPD errors are translated, logged, and then the translated exception is thrown
                // in place of the original.
                var result = LocalizationHelper.TranslateUspdException(ex, methodName);
                Runtime.LogWarning(result.message);
                
                // TranslateUspdException returns the exception that is thrown here. methodName,
                // empty by default, is passed to it to build the message.
                throw result;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // A bare throw rethrows with the original stack trace. OperationCanceledException
                // fails the filter, so it never enters this block and propagates untouched.
                throw;
            }
        }

        public T Execute<T>(Func<T> method, string methodName = "")
        {
            try
            {
                return method.Invoke();
            }
            catch (UserOperationCanceledException ex)
            {
                // Unlike the void overload, this one maps user cancellation to a plain Exception
                // carrying the localized text.
                throw new Exception(LocalizationHelper.Get($"{nameof(UserOperationCanceledException)}"));
            }
            catch (DeviceResponseTimeOutException ex)
            {
                throw new TimeoutException(LocalizationHelper.Get($"{nameof(DeviceResponseTimeOutException)}"));
            }
            catch (InnerUSPDErrorException ex)
            {
                var result = LocalizationHelper.TranslateUspdException(ex, methodName);
                Runtime.LogWarning(result.message);
                
                throw result;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                throw;
            }
        }

        public async Task ExecuteAsync(Func<Task> method, string methodName = "")
        {
            try
            {
                // Awaiting inside the try means a faulted returned task lands in these catch
                // blocks, as well as exceptions the delegate throws before returning its task.
                await method.Invoke();
            }
            catch (UserOperationCanceledException ex)
            {
                throw new Exception(LocalizationHelper.Get($"{nameof(UserOperationCanceledException)}"));
            }
            catch (DeviceResponseTimeOutException ex)
            {
                throw new TimeoutException(LocalizationHelper.Get($"{nameof(DeviceResponseTimeOutException)}"));
            }
            catch (WrongCommandException ex)
            {
                // Only the two async overloads map WrongCommandException and
                // WrongAnswerSeedReqCounterException. The synchronous ones let them reach the
                // final catch unchanged.
                throw new Exception(LocalizationHelper.Get($"{nameof(WrongCommandException)}"));
            }
            catch (WrongAnswerSeedReqCounterException ex)
            {
                throw new Exception(LocalizationHelper.Get($"{nameof(WrongAnswerSeedReqCounterException)}"));
            }
            catch (InnerUSPDErrorException ex)
            {
                var result = LocalizationHelper.TranslateUspdException(ex, methodName);
                Runtime.LogWarning(result.message);
                
                throw result;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                throw;
            }
        }

        public async Task<T> ExecuteAsync<T>(Func<Task<T>> method, string methodName = "")
        {
            try
            {
                // This overload does not map UserOperationCanceledException, so it reaches the
                // final catch and is rethrown as is.
                return await method.Invoke();
            }
            catch (DeviceResponseTimeOutException ex)
            {
                throw new TimeoutException(LocalizationHelper.Get($"{nameof(DeviceResponseTimeOutException)}"));
            }
            catch (WrongCommandException ex)
            {
                throw new Exception(LocalizationHelper.Get($"{nameof(WrongCommandException)}"));
            }
            catch (WrongAnswerSeedReqCounterException ex)
            {
                throw new Exception(LocalizationHelper.Get($"{nameof(WrongAnswerSeedReqCounterException)}"));
            }
            catch (InnerUSPDErrorException ex)
            {
                var result = LocalizationHelper.TranslateUspdException(ex, methodName);
                
                // This overload logs USPD errors as errors, while the others log them as warnings.
                Runtime.LogError(result.message);
                
                throw result;
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                throw;
            }
        }
    }
}
