/*
 * Contract for parametrable entities: only an integer Id is required.
 */
namespace com.evrivo.lib.parametrages.Commons.Interfaces
{
    public interface IParametrable
    {
        int Id { get; set; }
    }
}
