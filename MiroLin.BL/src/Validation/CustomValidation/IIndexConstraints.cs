/*
 * Declares fluent constraints for a property of TR: uniqueness alone, uniqueness together with the
 * property named by compositePropName, and custom predicates with or without the validator
 * context.
 */
using System;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;

namespace MiroLin.BL.Validation.CustomValidation.UniqueValidation
{
	public interface IIndexConstraints<TR, TPR> : IConstraints where TR : class
	{
		IChainableConstraint<IIndexConstraints<TR, TPR>> Unique();
		IChainableConstraint<IIndexConstraints<TR, TPR>> UniqueComposite(string compositePropName);
		IChainableConstraint<IIndexConstraints<TR, TPR>> Satisfy(Func<TPR, IConstraintValidatorContext, bool> isValidDelegate);
		IChainableConstraint<IIndexConstraints<TR, TPR>> Satisfy(Func<TPR, bool> isValidDelegate);
	}
}
