/*
 * Editability rules for records that can be predefined: a predefined record gets every field
 * read-only at priority 0, and IsPredefined is read-only at int.MaxValue whatever the record.
 */
using MiroLin.BL.Validation.Editability;

namespace MiroLin.BL
{
	public abstract class BaseWithPredefinedEditability<T> : EntityEditabilityBuilder<T> where T : class, IHasPredefined
	{
		protected override IEntityEditabilityBuilderInitial<T> Configure()
		{
			// Both rules always apply and share one message; the second term is always true.
			return SetRule2BeReadOnly(Term(t => t.IsPredefined), 0).ApplyAlways()
				.ForAllFields().WithExplainMessage(SR.ErrorPredifinedCantBeUpdated)

				.SetRule2BeReadOnly(Term(_ => true), int.MaxValue).ApplyAlways()
				.ForFields(t => t.IsPredefined).WithExplainMessage(SR.ErrorPredifinedCantBeUpdated);
		}
	}
}
