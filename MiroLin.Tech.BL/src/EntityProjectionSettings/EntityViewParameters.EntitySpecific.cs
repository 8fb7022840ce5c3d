using System.Linq;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>An entity-specific parameter of a view as the grid/form shows it.</summary>
    public class EntitySpecificParamForDisplay
    {
        public string Code { get; set; }
        public string LocalizedName { get; set; }
        public string Value { get; set; }
        public string DisplayValue { get; set; }
    }

    public partial class EntityViewParameters
    {
        /// <summary>The entity-specific parameters for display; view models with known parameters override it.</summary>
        public virtual EntitySpecificParamForDisplay[] GetEntitySpecificParams() =>
            (EntitySpecificParameters ?? new System.Collections.Generic.Dictionary<string, string>())
                .Select(p => new EntitySpecificParamForDisplay { Code = p.Key, LocalizedName = p.Key, Value = p.Value ?? "", DisplayValue = p.Value ?? "" }).ToArray();

        /// <summary>The paths (tree node values) of the view's columns that are fields of an unbound structure.</summary>
        public virtual string[] GetSelectedStructureTreeNodes() =>
            Columns.Where(c => c.GetPropertyPathInfo()?.StructureId != null).OrderBy(c => c.Order).Select(c => c.PropertyPath).ToArray();
    }
}
