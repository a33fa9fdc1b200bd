/*
 * Exception the front service throws on network failures and error responses, keeping the error
 * details in ExceptionHandler and their text as Message.
 */
using com.evrivo.lib.parametrages.Commons.Handler;

namespace com.evrivo.lib.parametrages.Commons.Exceptions
{
    public class ParametrableFrontException : Exception
    {
        public ParametrableExceptionHandler ExceptionHandler { get; }

        public ParametrableFrontException(ParametrableExceptionHandler exceptionHandler) : base(exceptionHandler.Message)
        {
            ExceptionHandler = exceptionHandler;
        }
    }
}
