/*
 * Lets callers switch off chosen validators for chosen entity types within a disposable scope.
 * Every call pushes a new entry under an incrementing key into one lazily created
 * ValidatorDisablerImpl and gets that same object back as its IDisposable. Dispose removes the
 * newest entry. Queries merge all open entries by entity type, and the merged view is cached until
 * the next Disable or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.Validation
{
	public class ValidatorDisabler : IValidatorDisabler
	{
		private ValidatorDisablerImpl _disabler;

		private ValidatorDisablerImpl Disabler
		{
			// Created on first use and then kept for the lifetime of this instance, so all scopes
			// share one store.
			get { return _disabler ?? (_disabler = new ValidatorDisablerImpl(this)); }
		}

		public IDisposable TemporaryDisableValidator(IReadOnlyCollection<Type> entityTypes, params IValidatorDescriptor[] validators)
		{
			return Disabler.Disable(entityTypes, validators);
		}

		public IDisposable TemporaryDisableValidator<TEntity>(params IValidatorDescriptor[] validators)
		{
			return TemporaryDisableValidator(typeof(TEntity), validators);
		}

		public IDisposable TemporaryDisableValidator(Type entityType, params IValidatorDescriptor[] validators)
		{
			return Disabler.Disable(entityType, validators);
		}

		public bool IsValidatorDisabledFor(Type entityType, IValidatorDescriptor validator)
		{
			ValidatorDisablerDescr currentState = null;
			// Matches on exact Type equality, so disabling for a base type does not cover derived
			// types. The merged state holds at most one entry per type.
			foreach (var valState in Disabler.GetCurrentState())
			{
				if (valState.EntityType == entityType)
				{
					currentState = valState;
					break;
				}
			}

			if (currentState == null)
			{
				return false;
			}

			bool isDisabled = false;
			foreach (var currentStateDisabledValidator in currentState.DisabledValidators)
			{
				if (currentStateDisabledValidator.Equals(validator))
				{
					isDisabled = true;
					break;
				}
			}

			return isDisabled;
		}

		/// <summary>
		/// Check if validator is temporary disabled
		/// </summary>
		/// <typeparam name="TValidator">Validator type</typeparam>
		/// <param name="entityType">Entity type</param>
		/// <returns></returns>
		public bool IsValidatorDisabledFor<TValidator>(Type entityType) where TValidator : IValidatorDescriptor, new()
		{
			// A validator type with no descriptor registered in Descrs is never reported as
			// disabled.
			if (BaseValidatorDescriptorBase.Descrs.TryGetValue(typeof(TValidator), out IValidatorDescriptor validatorDescr) == false)
			{
				return false;
			}
			return IsValidatorDisabledFor(entityType, validatorDescr);
		}

		protected class ValidatorDisablerDescr
		{
			public ValidatorDisablerDescr(Type entityType, IReadOnlyCollection<IValidatorDescriptor> disabledValidators)
			{
				EntityType = entityType;
				DisabledValidators = disabledValidators;
			}

			public Type EntityType { get; }
			public IReadOnlyCollection<IValidatorDescriptor> DisabledValidators { get; }
		}

		protected sealed class ValidatorDisablerImpl : IDisposable
		{
			public ValidatorDisablerImpl(ValidatorDisabler _) { }

			/// <summary>
			/// Key of the most recently opened scope. Each Disable increments it and each Dispose
			/// decrements it.
			/// </summary>
			private int _currentKey;
			private IReadOnlyCollection<ValidatorDisablerDescr> _actualState;

			private void ResetActualState()
			{
				_actualState = null;
			}

			private readonly Dictionary<int, IEnumerable<ValidatorDisablerDescr>> _storedStructure = new Dictionary<int, IEnumerable<ValidatorDisablerDescr>>();

			/// <summary>
			/// Disables validators for specific type
			/// </summary>
			/// <param name="entityType">Type of entity</param>
			/// <param name="validators">Validators to disable</param>
			/// <returns></returns>
			internal IDisposable Disable(Type entityType, params IValidatorDescriptor[] validators)
			{
				return Disable(new[] { entityType }, validators);
			}

			internal IDisposable Disable(IReadOnlyCollection<Type> entitiesTypes, params IValidatorDescriptor[] validators)
			{
				if (entitiesTypes == null)
				{
					throw new ArgumentNullException(nameof(entitiesTypes));
				}

				// The same impl is returned every time, so every handle handed out is this one
				// object.
				_currentKey++;
				var descrs = new List<ValidatorDisablerDescr>(entitiesTypes.Count);
				foreach (var entityType in entitiesTypes)
				{
					descrs.Add(new ValidatorDisablerDescr(entityType, validators));
				}
				_storedStructure.Add(_currentKey, descrs);

				ResetActualState();
				return this;
			}

			internal IReadOnlyCollection<ValidatorDisablerDescr> GetCurrentState()
			{
				var res = _actualState;
				if (res == null)
				{
					// Flattens all open scopes and groups them by entity type, removing duplicate
					// validators. For example, two scopes disabling V1 and then V1 plus V2 for
					// Order give one Order entry with V1 and V2.
					res = _actualState =
						_storedStructure
							.Select(x => x.Value)
							.SelectMany(x => x)
							.GroupBy(x => x.EntityType)
							.Select(x => new ValidatorDisablerDescr(x.Key, x.SelectMany(q => q.DisabledValidators).Distinct().ToArray()))
							.ToList();
				}
				return res;
			}

			public void Dispose()
			{
				// Removes whichever key is newest, whichever handle is disposed, so scopes are
				// expected to be disposed in reverse order of opening, as nested using blocks do.
				_storedStructure.Remove(_currentKey);
				_currentKey--;

				ResetActualState();
			}
		}
	}
}
