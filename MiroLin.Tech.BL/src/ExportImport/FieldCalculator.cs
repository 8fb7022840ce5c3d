using MiroLin.BL;
using MiroLin.BL.Localization;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Base of the import field calculators: fills one field of the imported entity (Field) from its other values.</summary>
    public abstract class FieldCalculator : IFieldCalculator
    {
        protected FieldCalculator(PropertyPathInfo field)
        {
            Field = field;
        }

        public virtual string Name => GetType().Name;
        public virtual string Caption => LocalizationHelper.GetEntityCaption(GetType());
        public PropertyPathInfo Field { get; }

        public virtual void CalculateField(IEntityWithExtenders entity)
        {
        }
    }
}
