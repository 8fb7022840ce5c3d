/*
 * Adds constructors and descriptive properties to the lookup field and parameter classes, so
 * lookups can declare them in one call.
 */
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport
{
    public partial class LookupDependentField
    {
        public LookupDependentField() { }

        /// <summary>useValueAsParameter: the field's value goes to the lookup as a parameter too.</summary>
        public LookupDependentField(PropertyPathInfo pathInfo, string description = null, bool isOptional = false, bool useValueAsParameter = false)
        {
            // The name is the path's string form through PropertyPathInfo's explicit conversion.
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
            // The default is kept as text, and ImportLookup's ConvertParam turns it back into the
            // parameter's Type when no value is given.
            DefaultValue = defaultValue?.ToString();
            Description = description;
        }
    }
}

namespace MiroLin.Tech.BL.ExportImport
{
    public partial class LookupGeneratedField
    {
        public LookupGeneratedField() { }

        /// <summary>Export/Import: whether the field is written to files and read from them; isMultiple: one value per detail row.</summary>
        public LookupGeneratedField(PropertyPathInfo pathInfo, string description = null, bool Export = true, bool Import = true, bool isMultiple = false)
        {
            Name = (string)pathInfo;
            Description = description;
            // The parameters share the properties' names, so this. is needed for the assignments
            // to reach the properties.
            this.Export = Export;
            this.Import = Import;
            IsMultiple = isMultiple;
        }

        public string Description { get; set; }
        /// <summary>
        /// Because these default to true, the parameterless constructor yields a field that is both
        /// exported and imported.
        /// </summary>
        public bool Export { get; set; } = true;
        public bool Import { get; set; } = true;
        public bool IsMultiple { get; set; }
    }
}
