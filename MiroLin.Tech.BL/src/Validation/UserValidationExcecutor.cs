/*
 * Checks an entity against the active user-defined validators of its class and lazily yields one
 * result for each validator that applies to the call. Validators are loaded per class id through a
 * global cached function, which fetches their conditions, condition filters, target users and
 * target roles in the same query. Validate finds the class id from the unproxied entity type. It
 * keeps only validators whose behaviour matches the requested validation type and whose targeting
 * includes the current user. It then combines each validator's conditions with AND or OR and
 * compares the outcome with that validator's expected value.
 */
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.UserValidation;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Tech.BL.Validation
{
    /// <summary>
    /// Валидация пользовательских объектов.
    /// </summary>
    public class UserValidationExcecutor : IUserValidatorExcecutor
    {
        #region Private method
        /// <summary>A commit that changed validators, conditions, users or roles resets the cache.</summary>
        static UserValidationExcecutor()
        {
            TransactionEvents.OnCommitIsFlushNeeded += OnTransactionEndIsFlashNeeded;
        }

        /// <summary>
        /// Keyed by class id, each entry is the list of active validators for that class; the
        /// string names the cached function's entry.
        /// </summary>
        private static readonly CachedFunc<Guid, IReadOnlyList<UserValidator>> _userValidatorByClassId =
            CacheHelper.CachedFuncGlobal<Guid, IReadOnlyList<UserValidator>>(classId =>
                IocContainer.Get<IRepository<UserValidator, long>>().Queryable
                    .Where(x => x.ClassId == classId && x.Active)
                    .NCacheable()
                    .Select(x => x)
                    .FetchMany(x => x.Conds)
                        .ThenFetch(y => y.FilterParameters)
                        .ThenFetchMany(z => z.Filters)
                    .FetchMany(x => x.TargetUsers)
                    .FetchMany(x => x.TargetUserRoles)
                        .ThenFetch(y => y.Users)
                    .ToList(),
                $"{nameof(UserValidationExcecutor)}#{nameof(_userValidatorByClassId)}", true);

        internal static void OnTransactionEndIsFlashNeeded(OnCommitBehaviorEventArgs a, IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities)
        {
            // Commits that change none of these four types leave the cached lists untouched.
            if (
                    changedEntities.ContainsKey(typeof(UserValidator))
                    || changedEntities.ContainsKey(typeof(EntityCondition))
                    || changedEntities.ContainsKey(typeof(User))
                    || changedEntities.ContainsKey(typeof(UserRole))
                )
            {
                _userValidatorByClassId.Reset();
            }
        }
        #endregion Private method

        /// <summary>
        /// Валидация.
        /// </summary>
        /// <param name="ent">Объект для валидации.</param>
        /// <param name="type">Тип валидации.</param>
        /// <returns>Результат валидации.</returns>
        public IEnumerable<UserValidationResult> Validate(object ent, UserValidationType type)
        {
            // Non-entities and ICmpPsevdo entities produce an empty sequence rather than an error.
            if (!(ent is IEntity entt) || entt is ICmpPsevdo)
            {
                yield break;
            }

            // A type not registered in the class registry also yields nothing.
            if (!ClassesByIdRegistry.TryFindIdByTypeWithInheritance(entt.GetTypeUnproxied(), out var classId))
            {
                yield break;
            }

            var validators = _userValidatorByClassId.F(classId);

            if (validators.Count == 0)
            {
                yield break;
            }

            // A save asks for the CanSave validators, a delete for the CanDelete ones, the warnings for the Warning ones.
            var behaviorType = type == UserValidationType.Save ? BehaviourType.CanSave : type == UserValidationType.Delete ? BehaviourType.CanDelete : BehaviourType.Warning;

            // Read lazily and at most once per call, and only when some validator has targeting.
            int? curUserId = null;

            foreach (var validator in validators)
            {
                if (validator.Behaviour != behaviorType)
                {
                    continue;
                }

                // A validator with no target users, roles or property applies to every user.
                if ((validator.TargetUsers.Count > 0 || validator.TargetUserRoles.Count > 0 || validator.TargetUserProperty != null))
                {
                    if (curUserId == null)
                    {
                        // With no current user the id becomes 0.
                        curUserId = IocContainer.Get<IUserSession>().CurrentUser?.Entity.Id ?? 0;
                    }

                    // Collects direct users, users of the target roles and the user held by the
                    // target property; duplicates are harmless because the list is only searched
                    // with Contains.
                    var userIds = validator.TargetUsers.Select(x => x.Id).ToList();

                    if (validator.TargetUserRoles.Count > 0)
                    {
                        userIds.AddRange(validator.TargetUserRoles.SelectMany(x => x.Users).Select(x => x.Id).ToList());
                    }

                    if (!validator.TargetUserProperty.IsNullOrEmpty())
                    {
                        // The property path is read on the entity being validated; a null or
                        // non-User value adds nothing.
                        var user = new PropertyPathInfo(validator.TargetUserProperty).GetPropertyValueForEntityObject(ent, false) as User;

                        if (user != null)
                        {
                            userIds.Add(user.Id);
                        }
                    }

                    // If the list stays empty, for example when only a target property is set and
                    // it resolves to null, the validator still applies. Otherwise, with targets
                    // {5, 7} and current user 9, the validator is skipped.
                    if (userIds.Count != 0 && !userIds.Contains(curUserId.Value))
                    {
                        continue;
                    }
                }

                // With no conditions, AND gives true and OR gives false, because All and Any
                // behave that way on an empty sequence.
                var conditionResult = validator.LogicOp == ConditionsLogicOperation.AND
                   ? validator.Conds.All(c => c.IsTrueFor(ent, null))
                   : validator.Conds.Any(c => c.IsTrueFor(ent, null));

                // For example, ConditionResultValue true and conditions that hold give success,
                // and so does false with conditions that fail.
                var success = conditionResult == validator.ConditionResultValue;

                // A match becomes Warning for warning validators and Exception otherwise; a
                // non-match still yields NoException, so each applicable validator produces one
                // result.
                yield return new UserValidationResult()
                {
                    Message = validator.Message,
                    Status = success ? behaviorType == BehaviourType.Warning ? UserValidationStatus.Warning : UserValidationStatus.Exception : UserValidationStatus.NoException
                };
            }
        }
    }
}
