/*
 * Adds a rule at priority int.MaxValue, with an always-false term, covering Description and using
 * the predefined-update message on top of the base predefined rules.
 */
using MiroLin.BL.Validation.Editability;

namespace MiroLin.BL
{
    public abstract class BaseWithPredefinedDescrEditability<T> : BaseWithPredefinedEditability<T> where T : class, IHasPredefinedDescription
    {
        protected override IEntityEditabilityBuilderInitial<T> Configure()
            => base.Configure()
                .SetRule2BeReadOnly(Term(_ => false), int.MaxValue).ApplyAlways()
                .ForFields(t => t.Description).WithExplainMessage(SR.ErrorPredifinedCantBeUpdated);
    }
}
