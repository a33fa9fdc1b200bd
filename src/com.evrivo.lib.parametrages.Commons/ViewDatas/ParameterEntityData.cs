/*
 * Pairs an entity with display labels for its foreign values and reads, formats and writes its
 * properties by name through reflection, so one generic view can serve any entity type.
 */
using System.Globalization;
using com.evrivo.lib.parametrages.Back.Enum;

namespace com.evrivo.lib.parametrages.Commons.ViewDatas
{
    public class ParameterEntityData<TEntity>
    {
        public TEntity Entity { get; set; }
        public Dictionary<string, string> ForeignData { get; set; } = new();

        public object GetPropertyValue(string name)
        {
            // An unknown property name makes GetProperty return null, so the call throws
            // NullReferenceException.
            return typeof(TEntity).GetProperty(name).GetValue(Entity);
        }

        public string GetPropertyValueFormat(string name, EParameterType type)
        {
            // Decimals get two places with a dot, so 12.5 shows as "12.50"; other kinds use plain
            // formatting, and a null value gives "".
            return string.Format(CultureInfo.InvariantCulture, type == EParameterType.Decimal ? "{0:0.00}" : "{0}", GetPropertyValue(name));
        }

        public void SetPropertyValue(string name, object value)
        {
            var property = typeof(TEntity).GetProperty(name);
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Null or "" clears the property; anything else is converted to the underlying type in
            // invariant culture, so "42" on an int? property stores 42 and "3.5" parses with a
            // dot.
            property.SetValue(Entity, value is null or "" ? null : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }
    }
}
