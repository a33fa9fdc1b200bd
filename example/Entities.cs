/*
 * Two example entity types that implement IParametrable, so each carries the integer Id the
 * library works with; their nullable properties may stay empty, and City holds a nullable
 * CountryId and PlanId.
 */
using com.evrivo.lib.parametrages.Commons.Interfaces;

namespace example
{
    public class Country : IParametrable
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? Population { get; set; }
        public string Color { get; set; }
    }

    public class City : IParametrable
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal? Area { get; set; }
        public int? CountryId { get; set; }
        public int? PlanId { get; set; }
    }
}
