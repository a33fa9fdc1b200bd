/*
 * Error categories carried by ParametrableExceptionHandler; the front service sets Network on
 * transport failures.
 */
namespace com.evrivo.lib.parametrages.Commons.Enum
{
    public enum EParameterExceptionType
    {
        Internal,
        Configuration,
        Intern,
        DatabaseMappingError,
        Network,
        BUSINESS,
        WrongConfiguration
    }
}
