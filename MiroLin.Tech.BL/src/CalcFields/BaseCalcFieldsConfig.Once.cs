using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MiroLin.Tech.BL.CalcFields
{
    public abstract partial class BaseCalcFieldsConfig<TEntity, TId, TData>
    {
        private static readonly ConditionalWeakTable<object, HashSet<object>> _doneFlags = new ConditionalWeakTable<object, HashSet<object>>();

        /// <summary>Runs action once per data object and flag, so columns sharing a pre-fill query it once per page.</summary>
        protected static void ExecOncePerFlag<TFlag>(TFlag flag, object data, Action action)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            var done = _doneFlags.GetOrCreateValue(data);
            lock (done)
            {
                if (!done.Add(flag)) return;
            }
            action();
        }
    }
}

namespace MiroLin.Tech.BL.CalcFields
{
    public partial class SubPropertyConfig<TEntity>
    {
        /// <summary>The sub-property list of a column that reads one property.</summary>
        public static SubPropertyConfig<TEntity>[] Single(System.Linq.Expressions.Expression<Func<TEntity, object>> propertyExpression, bool autoFetch = true) =>
            new[] { new SubPropertyConfig<TEntity>(propertyExpression, autoFetch) };
    }
}
