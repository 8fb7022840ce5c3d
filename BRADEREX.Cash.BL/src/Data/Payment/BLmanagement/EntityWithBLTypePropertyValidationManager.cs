/*
 * Validation manager for entities of type T that, after the base validation hooks run, also
 * validates the objects reached through the paths declared by EntityWithBLTypePropertyAttribute on
 * T. Each nested result is rewritten as an InvalidValue whose property name is prefixed with the
 * declaring path, then appended to the entity's own results. Both the without-children and full
 * validation hooks use the same merge, differing only in the validator call made on each nested
 * value.
 */
using InvalidValue = NHibernate.Validator.Engine.InvalidValue;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tech.BL.Warnings;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BRADEREX.Cash.BL.Data.Payment.BLmanagement
{
	public class EntityWithBLTypePropertyValidationManager<T> : EntityWithWarningsValidationManager<T, long>
		where T : class, IEntity<long>
	{
		public EntityWithBLTypePropertyValidationManager(IValidator validator, Lazy<IEntityWarningsRepository> warningsRepository) : base(validator, warningsRepository)
		{
			// Null when T lacks the attribute; ValidateBLProperties then returns the results
			// unchanged.
			EntityWithBLTypePropertyAttribute = typeof(T).GetCustomAttribute<EntityWithBLTypePropertyAttribute>();
		}

		protected EntityWithBLTypePropertyAttribute EntityWithBLTypePropertyAttribute { get; }

		private IReadOnlyCollection<IValidationResult> ValidateBLProperties(IEntity entity, object[] tags,
			IReadOnlyCollection<IValidationResult> validationResults, IValidator validator, 
			Func<object, object[], IValidator, IReadOnlyCollection<IValidationResult>> getValidationResults)
		{
			if (EntityWithBLTypePropertyAttribute == null) return validationResults;
			// Created only when the first nested message is found, copying the incoming results,
			// so the input collection is returned as is when nothing is added.
			List<IValidationResult> newResults = null;
			foreach (var blProp in EntityWithBLTypePropertyAttribute.GetBLPropertiesVals(entity))
			{
				if (blProp == null) continue;
				// The runtime type is used for the lookup, falling back to a declared property type
				// that the value's type derives from.
				var type = blProp.GetType();
				if (!EntityWithBLTypePropertyAttribute.BLProperties.TryGetValue(type, out var propertyName))
				{
					// Example: a value whose type derives from a declared type misses the exact
					// lookup, finds that base type here and reports under its path and type; with
					// no match the name gets no prefix.
					var declared = EntityWithBLTypePropertyAttribute.BLProperties.FirstOrDefault(p => p.Key.IsAssignableFrom(type));
					propertyName = declared.Key == null ? string.Empty : declared.Value + ".";
					if (declared.Key != null) type = declared.Key;
				}
				else
					propertyName += ".";
				foreach (var result in getValidationResults(blProp, tags, validator))
				{
					if (string.IsNullOrWhiteSpace(result.Message)) continue;
					var invalidValue = new InvalidValue(result.Message, type, propertyName + result.PropertyName, result.CheckedValue, blProp, tags);
					(newResults ?? (newResults = new List<IValidationResult>(validationResults))).Add(new ValidationResult(invalidValue));
				}
			}

			return newResults ?? validationResults;
		}


		protected override IReadOnlyCollection<IValidationResult> OnAfterValidateWithoutChildren(IEntity entity, object[] tags, bool isExclusiveTags,
			IReadOnlyCollection<IValidationResult> validationResults)
		{
			if (validationResults == null) throw new ArgumentNullException(nameof(validationResults));
			// Nested values are validated by their own runtime type, without their children.
			validationResults = ValidateBLProperties(entity, tags?.ToArray(), validationResults, Validator, (p,t,v) => v.ValidateWithoutChildren(p.GetType(), p, t));
			return base.OnAfterValidateWithoutChildren(entity, tags, isExclusiveTags, validationResults);
		}

		protected override IReadOnlyCollection<IValidationResult> OnAfterValidate(IEntity entity, object[] tags, bool isExclusiveTags,
			IReadOnlyCollection<IValidationResult> validationResults)
		{
			if (validationResults == null) throw new ArgumentNullException(nameof(validationResults));
			validationResults = ValidateBLProperties(entity, tags?.ToArray(), validationResults, Validator, (p, t, v) => v.ValidationResultsFor(p, t));
			return base.OnAfterValidate(entity, tags, isExclusiveTags, validationResults);
		}
	}
}
