/*
 * Value kinds of a parameter column, serialized by name in the front service.
 */
namespace com.evrivo.lib.parametrages.Back.Enum
{
    public enum EParameterType
    {
        String,
        Int,
        Decimal,
        HexaColor,
        Entity,
        Document
    }
}
