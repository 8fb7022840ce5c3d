/*
 * Entity base types: an untyped marker and a generic entity that keeps its id both typed and
 * boxed, and hands validation to the container's IValidator. Equality and hashing rest on the id
 * and the unproxied type, so a lazy-load proxy matches its real entity. Transience and dirtiness
 * are asked of an ISessionHelper, which comes from the container unless the caller passes one in.
 */
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using NHibernate.Intercept;

namespace MiroLin.BL
{
    public abstract class Entity
    {
    }

    [Serializable]
    public class Entity<TId> : Entity, IEntity<TId>, IValidatable, IEquatable<Entity<TId>> where TId : IEquatable<TId>
    {
        protected TId _id;
        /// <summary>
        /// Boxed copy of _id for the untyped IEntity.Id. Setting the typed Id clears it, so it is
        /// rebuilt lazily on the next read.
        /// </summary>
        protected object _idBoxed;
        /// <summary>
        /// The setter casts the value to TId, so the value must be of that type.
        /// </summary>
        object IEntity.Id { get { return _idBoxed ?? (_idBoxed = Id); } set { _idBoxed = value; _id = (TId)value; } }
        public virtual TId Id { get { return _id; } set { _id = value; _idBoxed = null; } }

        public virtual bool IsValid()
        {
            return IocContainer.Get<IValidator>().IsValid(this);
        }

        public virtual IReadOnlyCollection<IValidationResult> ValidationResults()
        {
            return IocContainer.Get<IValidator>().ValidationResultsFor(this);
        }

        public virtual void BeforeSaveToDb()
        {
        }

        #region Equals / Hash
        public override bool Equals(object obj)
        {
            var other = obj as Entity<TId>;

            // Both unproxied types are compared so an entity equals its
            // lazy-load proxy with the same id.
            return other != null && (ReferenceEquals(this, other) || (GetTypeUnproxied() == other.GetTypeUnproxied() && EqualsImpl(other, false)));
        }

        /// <summary>Strongly-typed <see cref="Equals(object)"/>.</summary>
        public virtual bool Equals(Entity<TId> other)
        {
            return other != null && GetTypeUnproxied() == other.GetTypeUnproxied() && EqualsImpl(other, true);
        }

        /// <summary>
        /// Equal only when the ids match, the id is not default and neither entity is transient.
        /// Two unsaved instances are therefore never equal unless they are the same reference.
        /// needCheckRefs lets Equals(object) skip a reference test it has already done.
        /// </summary>
        private bool EqualsImpl(Entity<TId> compareTo, bool needCheckRefs)
        {
            if (compareTo == null)
            {
                return false;
            }
            if (needCheckRefs && ReferenceEquals(this, compareTo))
            {
                return true;
            }

            bool? currTransient = null, compTransient = null;
            var (currId, compId) = (Id, compareTo.Id);
            // The session helper is fetched at most once per comparison, and only if both id
            // checks pass, because && stops at the first false term.
            ISessionHelper ses = null;
            return _equalCmpr.Equals(currId, compId) &&
                !_equalCmpr.Equals(currId, default(TId)) &&
                !IsEntTransientHelper(ref currTransient, this, ref ses) &&
                !IsEntTransientHelper(ref compTransient, compareTo, ref ses);
        }

        /// <summary>
        /// Returns the flag cached in holder if it is set. Otherwise it asks the entity through the
        /// shared helper, resolving that helper on first need, and stores both for reuse.
        /// </summary>
        static bool IsEntTransientHelper(ref bool? holder, IEntity x, ref ISessionHelper ses)
        {
            if (holder.HasValue)
            {
                return holder.Value;
            }
            if (ses == null)
            {
                ses = IocContainer.Get<ISessionHelper>();
            }
            return (bool)(holder = x.IsTransient(ses));
        }

        private static readonly EqualityComparer<TId> _equalCmpr = EqualityComparer<TId>.Default;

        private const int HASH_MULTIPLIER = 31;

        /// <summary>
        /// Set on the first GetHashCode call and never reset, so the hash stays stable even if Id
        /// is assigned afterwards.
        /// </summary>
        private int? _cachedHashcode;

        public override int GetHashCode()
        {
            return _cachedHashcode ?? InitHashCode();
        }

        private int InitHashCode()
        {
            int cachedHashcode;
            // A default id falls back to the reference hash. Otherwise the result is the unproxied
            // type hash times 31, XOR the id hash: for Order with Id 7 it is hash(Order)*31 ^
            // 7.GetHashCode().
            if (EqualityComparer<TId>.Default.Equals(Id, default(TId)))
            {
                cachedHashcode = base.GetHashCode();
            }
            else
            {
                cachedHashcode = GetTypeUnproxied().GetHashCode() * HASH_MULTIPLIER ^ Id.GetHashCode();
            }
            return (int)(_cachedHashcode = cachedHashcode);
        }
        #endregion

        /// <param name="ses">If was already retreived outside - pass it here.</param>
        public virtual bool IsTransient(ISessionHelper ses = null)
        {
            if (ses == null)
            {
                ses = IocContainer.Get<ISessionHelper>();
            }
            return ses.IsEntityTransient(this);
        }

        /// <param name="ses">If was already retreived outside - pass it here.</param>
        public virtual bool IsDirty(ISessionHelper ses = null)
        {
            if (ses == null)
            {
                ses = IocContainer.Get<ISessionHelper>();
            }
            return ses.IsEntityDirty(this);
        }

        public virtual Type GetTypeUnproxied()
        {
            var result = GetType();
            // A type implementing IFieldInterceptorAccessor is treated as a proxy, and its direct
            // base type is reported; only one level is stepped.
            if (typeof(IFieldInterceptorAccessor).IsAssignableFrom(result))
            {
                result = result.BaseType;
            }
            return result;
        }

        public virtual object GetUnproxied()
        {
            return this;
        }
    }

}
