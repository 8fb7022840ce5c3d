/*
 * Declares how validators are switched off for entity types. Each TemporaryDisableValidator
 * overload returns an IDisposable, and IsValidatorDisabledFor checks a type against a descriptor
 * instance or a descriptor type with a parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.BL.Validation
{
	public interface IValidatorDisabler
	{
		IDisposable TemporaryDisableValidator(IReadOnlyCollection<Type> entityTypes, params IValidatorDescriptor[] descriptors);
		IDisposable TemporaryDisableValidator<TEntity>(params IValidatorDescriptor[] descriptors);
		IDisposable TemporaryDisableValidator(Type entityType, params IValidatorDescriptor[] descriptors);
		bool IsValidatorDisabledFor(Type entityType, IValidatorDescriptor validator);
		bool IsValidatorDisabledFor<TValidator>(Type entityType) where TValidator : IValidatorDescriptor, new();
	}
}
