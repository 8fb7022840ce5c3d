/*
 * Binds models with NHibernate session flushing set to Never and restores the previous mode
 * afterwards. Models implementing IBatchUpdate are handed to BatchUpdateBinder. For the
 * batch-change confirm action, the entity type being bound is recorded in the per-thread
 * EntityTypes list for the duration of the base bind, so nested binds of that same type, like
 * non-entity models, take the plain base path.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.BatchUpdate;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web.BatchUpdate;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;

namespace MiroLin.Web.Binders
{
    public class ConfigurableModelBinder : BaseConfigurableModelBinder
    {
        public const string CONTAINER_ENTITY_KEY = "container";

        public string BatchMethodName { get; }

        // Per thread, as the bind in progress (BaseConfigurableModelBinder): the site binds every request with one binder.
        private readonly ThreadLocal<List<Type>> _entityTypes = new ThreadLocal<List<Type>>(() => new List<Type>());

        public List<Type> EntityTypes => _entityTypes.Value;

        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            if (controllerContext == null) throw new ArgumentNullException(nameof(controllerContext));
            if (bindingContext == null) throw new ArgumentNullException(nameof(bindingContext));


            var sessionHelper = BL.IocContainer.Get<ISessionHelper>();

            var prevFlushMode = sessionHelper.FlushMode;

            // Flushing is disabled so that loading or changing entities while binding does not
            // write them to the database; the outer finally restores the previous mode even when
            // binding throws.
            sessionHelper.FlushMode = FlushMode.Never;

            try
            {
                var modelType = bindingContext.ModelType;

                if (modelType.GetInterfaces().Contains(typeof(IBatchUpdate)))
                    return new BatchUpdateBinder().BindModel(controllerContext, bindingContext);

                var hasParents = IsToBindNonEntityModel(ref modelType);

                if (hasParents || !IsChangeByBatchAction(controllerContext))
                    return base.BindModel(controllerContext, bindingContext);

                // Recording the type makes IsToBindNonEntityModel report true for nested binds of
                // the same entity type during this bind; the finally empties the whole list, not
                // just this entry.
                EntityTypes.Add(modelType);

                try
                {
                    return base.BindModel(controllerContext, bindingContext);
                }
                finally
                {
                    EntityTypes.Clear();
                }
            }
            finally
            {
                sessionHelper.FlushMode = prevFlushMode;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool IsChangeByBatchAction(ControllerContext controllerContext)
        {
            // Matches when any route value's string form equals BatchMethodName under ordinal
            // comparison.
            return controllerContext.Controller.ControllerContext.RouteData.Values.Any(kv => string.CompareOrdinal(kv.Value.ToString(), BatchMethodName) == 0);
        }

        private bool IsToBindNonEntityModel(ref Type modelType)
        {
            Type? isWithExtenders = null;

            // For an Entity subclass the second test is short-circuited, so isWithExtenders stays
            // null; only types that are neither an Entity nor an EntityWithExtenders return true
            // here.
            if (!modelType.IsSubclassOf(typeof(Entity)) && (isWithExtenders = modelType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>))) == null)
                return true;

            // An EntityWithExtenders<T, TId> is reduced to T, so EntityTypes is checked against
            // the entity type.
            if (isWithExtenders != null)
                modelType = isWithExtenders.GetGenericArguments()[0];

            return EntityTypes.Count > 0 && EntityTypes.Contains(modelType);
        }

        public ConfigurableModelBinder() : base()
        {
            // The expression is only used to derive the action link name of ChangeByBatchConfirm,
            // which IsChangeByBatchAction compares against route values.
            Expression<Action<IEditController<Entity<int>, int>>>? action = c => c.ChangeByBatchConfirm(null, null);

            BatchMethodName = ControllerTools.GetControllerActionLink(action);
        }
    }
}
