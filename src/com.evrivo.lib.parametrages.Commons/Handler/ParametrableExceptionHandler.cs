/*
 * Error details as read from an error response body and carried by ParametrableFrontException.
 */
using com.evrivo.lib.parametrages.Commons.Enum;

namespace com.evrivo.lib.parametrages.Commons.Handler
{
    public class ParametrableExceptionHandler
    {
        public EParameterExceptionType Type { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }
}
