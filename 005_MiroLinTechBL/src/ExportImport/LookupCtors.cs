using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport
{
    public partial class LookupDependentField
    {
        public LookupDependentField() { }

        /// <summary>useValueAsParameter: the field's value goes to the lookup as a parameter too.</summary>
        public LookupDependentField(PropertyPathInfo pathInfo, string description = null, bool isOptional = false, bool useValueAsParameter = false)
        {
            Name = (string)pathInfo;
            Description = description;
            IsOptional = isOptional;
            UseValueAsParameter = useValueAsParameter;
        }

        public string Description { get; set; }
        public bool IsOptional { get; set; }
        public bool UseValueAsParameter { get; set; }
    }
}

namespace MiroLin.Tech.BL.ExportImport
{
    public partial class LookupParam
    {
        public LookupParam() { }

        public LookupParam(string name, System.Type type, object defaultValue, string description)
        {
            Name = name;
            Type = type;
            DefaultValue = defaultValue?.ToString();
            Description = description;
        }
    }
}
