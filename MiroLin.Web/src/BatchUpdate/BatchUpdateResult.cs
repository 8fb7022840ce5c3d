/*
 * Collects per-entity outcomes of a batch change and registers the edit and batch-change card
 * actions for the identifier type those outcomes use. Each AddResult call appends an
 * EntityUpdateResult, and the first call also fixes IdType from its TId. The non-generic AddAction
 * later reads IdType to choose the type argument of the generic AddAction through reflection, so
 * results must be added before that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;

namespace MiroLin.Web.BatchUpdate
{
    /// <summary>
    /// Entity results of batch changing.
    /// </summary>
    public class BatchUpdateResult
    {
        private IList<EntityUpdateResult> _results;

        /// <summary>
        /// Null until the first AddResult call; later calls with a different TId leave it
        /// unchanged.
        /// </summary>
        public Type IdType { get; private set; }

        /// <summary>
        /// List of results.
        /// </summary>
        public IList<EntityUpdateResult> List => new List<EntityUpdateResult>(Results);

        /// <summary>
        /// Lazily creates the backing list on first access; List hands out a copy of it, so callers
        /// cannot add to it.
        /// </summary>
        private IList<EntityUpdateResult> Results => _results ?? (_results = new List<EntityUpdateResult>());

        /// <summary>
        /// Adds result.
        /// </summary>
        /// <param name="id">Id of object</param>
        /// <param name="validationResults">Validation results</param>
        public void AddResult<TId>(TId id, IDictionary<object, IReadOnlyCollection<IValidationResult>> validationResults = null)
        {
            IdType ??= typeof(TId);

            Results.Add(EntityUpdateResult.Create(id, validationResults));
        }

        public void AddResult<T, TId>(EntityWithExtenders<T, TId> entity, string identifierProperty, TId id, IDictionary<object, IReadOnlyCollection<IValidationResult>> validationResults = null)
            where T : class, IEntity<TId>
            where TId : System.IEquatable<TId>
        {
            IdType ??= typeof(TId);

            Results.Add(EntityUpdateResult.Create(entity, identifierProperty, id, validationResults));
        }


        /// <summary>
        /// Adds edit and batch change card actions.
        /// </summary>
        public static void AddAction<TId>(
            UserCardActionsModel model,
            string actionsControllerTypeName,
            string actionsControllerNamespace,
            string actionsControllerName)
            where TId : System.IEquatable<TId>
        {
            if (model == null) throw new ArgumentNullException(nameof(model));

            Expression<Func<IBaseEditController<TId>, ActionResult>> actionExpression;

            model.AddCardAction(
                    actionExpression = (c) => c.Edit((TId) default!),
                    actionsControllerTypeName,
                    actionsControllerNamespace,
                    actionsControllerName)
                .SetDisplayText(() => SR.Edit);

            // The batch-change action is marked to use POST, unlike the edit action.
            model.AddCardAction(actionExpression = (c) => c.ChangeByBatch(default!), actionsControllerTypeName, actionsControllerNamespace, actionsControllerName)
                 .SetDisplayText(() => SR.ChangeByBatch)
                 .SetUsePostMethod(true, false);
        }


        /// <summary>
        /// Calls the generic four-parameter AddAction with batchUpdateResult.IdType as its type
        /// argument, so callers need not know TId.
        /// </summary>
        public static void AddAction(BatchUpdateResult batchUpdateResult, UserCardActionsModel model, string actionsControllerTypeName,
            string actionsControllerNamespace, string actionsControllerName)
        {
            if (batchUpdateResult == null) throw new ArgumentNullException(nameof(batchUpdateResult));

            // Single throws unless exactly one overload matches the generic, static,
            // four-parameter, void signature, so adding another such overload would break this
            // lookup.
            var method = typeof(BatchUpdateResult).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .Single(m => m.Name == nameof(AddAction) && m.IsGenericMethodDefinition && m.IsStatic && m.GetGenericArguments().Length == 1
                             && m.GetParameters().Length == 4 && m.ReturnType == typeof(void)
                             && m.GetParameters()
                                 .Select(p => p.ParameterType)
                                 .SequenceEqual(new[] {typeof(UserCardActionsModel), typeof(string), typeof(string), typeof(string),}));

            // The expression describes a call to that overload closed over long with null
            // arguments; GenericTools.CallGenericStaticMethod receives it together with IdType and
            // the real arguments.
            Expression<Action> expr = Expression.Lambda<Action>(
                Expression.Call(
                    method.MakeGenericMethod(typeof(long)),
                    Expression.Constant(null, typeof(UserCardActionsModel)),
                    Expression.Constant(null, typeof(string)),
                    Expression.Constant(null, typeof(string)),
                    Expression.Constant(null, typeof(string))));

            GenericTools.CallGenericStaticMethod(typeof(BatchUpdateResult), expr, new[] { batchUpdateResult.IdType },
                new object[] { model, actionsControllerTypeName, actionsControllerNamespace, actionsControllerName });
        }
    }
}
