/*
 * Column metadata for one entity type as returned by the header request: each column names a
 * display title, the property it binds and its EParameterType, plus required and form flags and
 * optional integer-keyed choices.
 */
using com.evrivo.lib.parametrages.Back.Enum;

namespace com.evrivo.lib.parametrages.Commons.ViewDatas
{
    public class ParameterHeaderData
    {
        public List<ParameterHeaderColumn> EntityHeaders { get; set; }
        public Dictionary<string, string> ChildsData { get; set; }

        public class ParameterHeaderColumn
        {
            public string Name { get; set; }
            public string PropertyName { get; set; }
            public EParameterType EParameterType { get; set; }
            public bool IsRequired { get; set; }
            public bool IsForCreateOrUpdate { get; set; }
            public Dictionary<int, string> Choices { get; set; }
        }
    }
}
