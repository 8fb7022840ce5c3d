using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.FieldValidation;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Validation
{
    /// <summary>
    /// Validation manager that keeps the results of the optional rules as the entity's warnings: each optional
    /// validation replaces the stored warnings (EntityWarning rows, HasWarnings) of a persistent entity; a new entity's are
    /// stored when it is (it has no id before).
    /// </summary>
    public class EntityWithWarningsValidationManager<T, TId> : EntityValidationManager<T, TId> where T : class, IEntity<TId>
    {
        public EntityWithWarningsValidationManager(IValidator validator, Lazy<IEntityWarningsRepository> warningsRepository) : base(validator)
        {
            WarningsRepository = warningsRepository;
        }

        protected Lazy<IEntityWarningsRepository> WarningsRepository { get; }

        /// <summary>The rules tagged as warnings are its optional ones (the card's warnings dialog reads them from each level).</summary>
        public override IList<object> GetOptionalTags(IReadOnlyCollection<object> tags) => new List<object> { ValidationContexts.WARNINGS };

        protected override IReadOnlyCollection<IValidationResult> ProcessOptionalValidationResults(IEntity entity, object[] tags, IReadOnlyCollection<IValidationResult> validationResults)
        {
            ClearWarnings(entity);
            SaveWarnings(entity, tags, validationResults);
            return base.ProcessOptionalValidationResults(entity, tags, validationResults);
        }

        protected virtual void ClearWarnings(IEntity entity)
        {
            if (entity is IEntityWithWarnings withWarnings)
                withWarnings.HasWarnings = false;
            NewEntitiesWarnings().Remove(entity);
            if (!entity.IsTransient())
                WarningsRepository.Value.Delete(StoredWarnings(entity).ToList());
        }

        /// <summary>The results of the rules tagged with one of <paramref name="tags"/> (the optional ones) become the warnings.</summary>
        protected virtual void SaveWarnings(IEntity entity, IReadOnlyCollection<object> tags, IReadOnlyCollection<IValidationResult> validationResults)
        {
            var warning = GetWarningsString(validationResults, r => tags != null && r.MatchTags != null && r.MatchTags.Any(tags.Contains));
            if (warning.Length == 0)
                return;
            if (entity is IEntityWithWarnings withWarnings)
                withWarnings.HasWarnings = true;
            if (!entity.IsTransient())
                WarningsRepository.Value.Update(new EntityWarning { EntityType = entity.GetTypeUnproxied(), EntityId = EntityIdStr(entity), Warning = warning });
            else
                NewEntitiesWarnings()[entity] = warning;
        }

        /// <summary>The warnings of the new entities validated in the session: each is stored when its entity is (it has no id before).</summary>
        private static Dictionary<IEntity, string> NewEntitiesWarnings()
        {
            var session = IocContainer.Get<ISessionHelper>();
            if (!(session.GetDataFromCache(typeof(EntityWithWarningsValidationManager<T, TId>).FullName) is Dictionary<IEntity, string> warnings))
                session.AddDataToCache(typeof(EntityWithWarningsValidationManager<T, TId>).FullName, warnings = new Dictionary<IEntity, string>());
            return warnings;
        }

        static EntityWithWarningsValidationManager()
        {
            TransactionEvents.OnInserted += entity =>
            {
                if (entity is T && NewEntitiesWarnings().TryGetValue(entity, out var warning))
                    IocContainer.Get<IEntityWarningsRepository>().Update(new EntityWarning { EntityType = entity.GetTypeUnproxied(), EntityId = EntityIdStr(entity), Warning = warning });
            };
        }

        protected static string GetWarningsString(IEnumerable<IValidationResult> validationResults, Func<IValidationResult, bool> filter)
            => string.Concat(validationResults.Where(filter).Select(r => r.Message + Environment.NewLine));

        private IQueryable<EntityWarning> StoredWarnings(IEntity entity)
        {
            var classId = ClassesByIdRegistry.IdByType.TryGetValue(entity.GetTypeUnproxied(), out var info) ? info.Id : Guid.Empty;
            var id = EntityIdStr(entity);
            return WarningsRepository.Value.Queryable.Where(w => w.ClassId == classId && w.EntityId == id);
        }

        private static string EntityIdStr(IEntity entity) => Convert.ToString(entity.Id, CultureInfo.InvariantCulture);
    }
}
