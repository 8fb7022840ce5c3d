/*
 * Registers a delete-scoped instance check that fails with the cannot-delete message only when the
 * record is predefined and EntityValidationContext.SkipOptionalValidation is active.
 */
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;

namespace MiroLin.BL
{
	public class BaseWithPredefinedValidator<T> : ValidationDefEx<T> where T : class, IHasPredefined
	{
		public BaseWithPredefinedValidator()
		{
			// Outside that context every delete passes this check, whether or not the record is
			// predefined.
			ValidateInstance
				.By((c, _) => !IocContainer.Get<IOprnContext>().IsContextActive<EntityValidationContext>(EntityValidationContext.SkipOptionalValidation) || !c.IsPredefined)
				.WithMessage(SR.ErrorPredifinedCantBeDeleted)
				.WithTags(ValidationScope.Delete);
		}
	}
}
