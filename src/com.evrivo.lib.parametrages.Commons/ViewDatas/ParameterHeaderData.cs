using com.evrivo.lib.parametrages.Back.Enum;

namespace com.evrivo.lib.parametrages.Commons.ViewDatas
{
    public class ParameterHeaderData
    {
        public List<ParameterHeaderColumn> EntityHeaders { get; set; }
        /// <summary>Child type's full name -> the child's property that holds the parent's Id.</summary>
        public Dictionary<string, string> ChildsData { get; set; }

        public class ParameterHeaderColumn
        {
            public string Name { get; set; }
            public string PropertyName { get; set; }
            public EParameterType EParameterType { get; set; }
            public bool IsRequired { get; set; }
            public bool IsForCreateOrUpdate { get; set; }
            /// <summary>For an Entity column: Id -> label of each row that the value may point to.</summary>
            public Dictionary<int, string> Choices { get; set; }
        }
    }
}
