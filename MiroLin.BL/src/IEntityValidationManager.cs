/*
 * Validation contracts; EntityValidationManager implements the generic one. Its boolean flag is
 * named isExclusiveTags or isExcludedTags in different members, but it means the same there. When
 * true, only rules carrying the given tags run. When false, untagged rules run too, and in
 * Validate the optional rules from GetOptionalTags are added.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.BL
{
    public interface IEntityValidationManager : IDisposable
    {
        IReadOnlyCollection<IValidationResult> Validate(object entity, object[] tags, bool isExclusiveTags = false);

        IReadOnlyCollection<IValidationResult> ValidateWithoutChildren(object entity, object[] tags, bool isExcludedTags = false);

        void SetSkipOptionalValidation(bool isToSkip);

        /// <summary>
        /// Called with no tags by default.
        /// </summary>
        IList<object> GetOptionalTags(IReadOnlyCollection<object> tags = null);
    }

    public interface IEntityValidationManager<TEntity, TId> : IEntityValidationManager where TEntity : class, IEntity<TId>
    {
        IReadOnlyCollection<IValidationResult> Validate(IEntity entity, object[] tags, bool isExcludedTags = false);

        IReadOnlyCollection<IValidationResult> ValidateWithoutChildren(IEntity entity, object[] tags, bool isExclusiveTags = false);

        IReadOnlyCollection<IValidationResult> ValidateOptional(IEntity entity, object[] tags);

        IReadOnlyCollection<IValidationResult> OptionalValidation(IEntity entity, object[] optionalTags, IReadOnlyCollection<IValidationResult> validationResults);
    }
}
