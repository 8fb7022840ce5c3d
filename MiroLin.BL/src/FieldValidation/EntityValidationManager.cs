using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using NHibernate.Validator.Cfg;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;

namespace MiroLin.BL.FieldValidation
{
	/// <summary>
	/// Validates entities of one type through <see cref="IValidator"/>. Exclusive tags (a delete's, a filter's) run only the rules carrying
	/// those tags; otherwise untagged rules run too, and optional (warning) rules on top; when skipped they are processed but not returned.
	/// </summary>
	public class EntityValidationManager<TEntity, TId> : IEntityValidationManager<TEntity, TId> where TEntity : class, IEntity<TId>
	{
		private bool _skipOptionalValidation;

		public EntityValidationManager(IValidator validator)
		{
			Validator = validator ?? throw new System.ArgumentNullException(nameof(validator));
		}

		protected IValidator Validator { get; }

		public IReadOnlyCollection<IValidationResult> Validate(object entity, object[] tags, bool isExclusiveTags = false)
			=> Validate((IEntity)entity, tags, isExclusiveTags);

		public IReadOnlyCollection<IValidationResult> ValidateWithoutChildren(object entity, object[] tags, bool isExcludedTags = false)
			=> ValidateWithoutChildren((IEntity)entity, tags, isExcludedTags);

		public IReadOnlyCollection<IValidationResult> Validate(IEntity entity, object[] tags, bool isExcludedTags = false)
		{
			var results = isExcludedTags ? Validator.ValidationResultsFor(entity, tags) : WithUntagged(Validator.ValidationResultsFor(entity), tags);
			return OnAfterValidate(entity, tags, isExcludedTags, isExcludedTags ? results : WithOptional(entity, tags, results));
		}

		public IReadOnlyCollection<IValidationResult> ValidateWithoutChildren(IEntity entity, object[] tags, bool isExclusiveTags = false)
		{
			var type = entity.GetType();
			var results = isExclusiveTags ? Validator.ValidateWithoutChildren(type, entity, tags) : WithUntagged(Validator.ValidateWithoutChildren(type, entity), tags);
			return OnAfterValidateWithoutChildren(entity, tags, isExclusiveTags, results);
		}

		public IReadOnlyCollection<IValidationResult> ValidateOptional(IEntity entity, object[] tags)
			=> WithOptional(entity, tags, new IValidationResult[0], true);

		public IReadOnlyCollection<IValidationResult> OptionalValidation(IEntity entity, object[] optionalTags, IReadOnlyCollection<IValidationResult> validationResults)
		{
			var results = validationResults.Concat(Validator.ValidationResultsFor(entity, optionalTags)).ToList();
			return ProcessOptionalValidationResults(entity, optionalTags, results);
		}

		public void SetSkipOptionalValidation(bool isToSkip) => _skipOptionalValidation = isToSkip;

		/// <summary> The tags of the optional rules run with the given tags; none by default. </summary>
		public virtual IList<object> GetOptionalTags(IReadOnlyCollection<object> tags) => null;

		protected virtual IReadOnlyCollection<IValidationResult> OnAfterValidate(IEntity entity, object[] tags, bool isExclusiveTags, IReadOnlyCollection<IValidationResult> validationResults)
			=> validationResults;

		protected virtual IReadOnlyCollection<IValidationResult> OnAfterValidateWithoutChildren(IEntity entity, object[] tags, bool isExclusiveTags, IReadOnlyCollection<IValidationResult> validationResults)
			=> validationResults;

		protected virtual IReadOnlyCollection<IValidationResult> ProcessOptionalValidationResults(IEntity entity, object[] tags, IReadOnlyCollection<IValidationResult> validationResults)
			=> validationResults;

		public virtual void Dispose() { }

		/// <summary> Keeps the results of untagged rules and of rules carrying one of the tags. </summary>
		private static IReadOnlyCollection<IValidationResult> WithUntagged(IReadOnlyCollection<IValidationResult> all, object[] tags)
			=> all.Where(r => r.MatchTags == null || r.MatchTags.Count == 0 || (tags != null && r.MatchTags.Any(t => tags.Contains(t)))).ToList();

		private IReadOnlyCollection<IValidationResult> WithOptional(IEntity entity, object[] tags, IReadOnlyCollection<IValidationResult> results, bool force = false)
		{
			var optionalTags = GetOptionalTags(tags);
			if (optionalTags == null || optionalTags.Count == 0)
				return results;
			// Skipped optional rules still run and are processed (the entity keeps them as warnings), but are not returned as errors.
			var all = OptionalValidation(entity, optionalTags.ToArray(), results);
			return _skipOptionalValidation && !force ? results : all;
		}
	}
}
