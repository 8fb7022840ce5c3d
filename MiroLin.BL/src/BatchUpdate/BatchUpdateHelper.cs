/*
 * Applies one set of changed property values to each entity in a batch and reports a per-id
 * outcome through the result callback. When no property is marked changed, every id gets the same
 * "nothing to change" result. Otherwise each id is handled in turn: its entity is loaded with its
 * details and first-level relations, the changed properties are copied from the template entity,
 * and the entity is updated in its own transaction. A missing entity, a validation failure or any
 * other exception is reported for that id. After the last two, the session is ended and the loop
 * goes on.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL.Exceptions;

namespace MiroLin.BL.BatchUpdate
{
  public static class BatchUpdateHelper<TEntity, TId> where TEntity : class, IEntity<TId>, new() where TId : IEquatable<TId>
  {
    public static void UpdateEntities(ISessionHelper sessionHelper, IRepository<TEntity, TId> repository,
      EntityWithExtenders<TEntity, TId> entity, BatchUpdate<TId> model, AddBatchUpdateResultAction<TEntity, TId> addResultAction)
    {
      // With no callback no result could be reported, so nothing is done, not even the argument
      // checks.
      if (addResultAction == null)
      {
        return;
      }

      if (sessionHelper == null)
      {
        throw new ArgumentNullException(nameof(sessionHelper));
      }

      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      if (model == null)
      {
        throw new ArgumentNullException(nameof(model));
      }

      if (model.ChangedProperties.Count == 0)
      {
        var validationResult = GetErroneousBatchUpdateResult(model, SR.NothingToChange);
        foreach (TId id in model.Ids)
        {
          addResultAction(id, validationResult, null);
        }

        return;
      }
      // Built once from the changed property names and reused for every id.
      var entityHelper = new EntityUpdateHelper<TEntity, TId>(model.ChangedProperties);
      for (int i = 0; i < model.Ids.Count; i++)
      {
        TId id = model.Ids[i];
        var entityToUpdate = repository.GetWithExtenders(id,
          EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
        if (entityToUpdate?.Entity == null)
        {
          addResultAction(id, GetErroneousBatchUpdateResult(model, SR.EntityNotExist), null);
          continue;
        }

        try
        {
          try
          {
            entityHelper.UpdateEntity(entityToUpdate, entity);
            
            sessionHelper.DoInTransaction(() => repository.Update(entityToUpdate));
            addResultAction(id, null, entityToUpdate);
          }
          catch (ValidationException e)
          {
            addResultAction(id, e.InvalidEntities, entityToUpdate);
            sessionHelper.EndSession();
          }
        }
        catch (Exception e)
        {
          // Unlike the other failures, this result is keyed by the single failing id.
          var validationResult = new Dictionary<object, IReadOnlyCollection<IValidationResult>>
          {
            {
              id, new List<IValidationResult>
              {
                new BatchUpdateValidationResult(e.GetMessageToDisplay(true), null, null)
              }
            }
          };
          addResultAction(id, validationResult, entityToUpdate);
          sessionHelper.EndSession();
        }
      }
    }

    private static Dictionary<object, IReadOnlyCollection<IValidationResult>> GetErroneousBatchUpdateResult(
      BatchUpdate<TId> model, string message)
    {
      // Keyed by the whole id list rather than by one id, so the same entry describes the batch
      // for each id it is reported for.
      return new Dictionary<object, IReadOnlyCollection<IValidationResult>> { { model.Ids, new List<IValidationResult> { new BatchUpdateValidationResult(message, null, null) } } };
    }
  }
}
