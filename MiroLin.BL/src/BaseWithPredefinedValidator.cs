using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;

namespace MiroLin.BL
{
	public class BaseWithPredefinedValidator<T> : ValidationDefEx<T> where T : class, IHasPredefined
	{
		public BaseWithPredefinedValidator()
		{
			// Deletion of a predefined record fails unless the SkipOptionalValidation context
			// is active; while it is active this rule always passes.
			ValidateInstance
				.By((c, _) => IocContainer.Get<IOprnContext>().IsContextActive<EntityValidationContext>(EntityValidationContext.SkipOptionalValidation) || !c.IsPredefined)
				.WithMessage(SR.ErrorPredifinedCantBeDeleted)
				.WithTags(ValidationScope.Delete);
		}
	}
}
