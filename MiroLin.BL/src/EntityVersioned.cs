using MiroLin.BL.DB.Interceptors;
using Newtonsoft.Json;

namespace MiroLin.BL
{
    using System;

    [Serializable]
    public class EntityVersioned<TId> : Entity<TId>, IEntityVersioned, IPartiallyAuditedEntity where TId : IEquatable<TId>
    {
        [JsonIgnore]
        public virtual int Ver { get; set; }

        /// <summary>This overload is for enties which do not need FST values.</summary>
        /// <remarks>Used by DB interceptors to adjust Dirty checking mechanism before they actually are fired. </remarks>
        public virtual bool IsOnlyAuditExcludedPropertiesDirty()
        {
            // Returns the flag computed by the last SetOnlyAuditExcludedPropertiesDirty call;
            // false until that has run.
            return _isOnlyExcludedDirty;
        }

        /// <summary>This overload is for enties which do not need FST values.</summary>
        public virtual bool IsAuditFSTOREContentExcludedAtCreation()
        {
            // Returns false by default; override in types whose stored content should be left out
            // of the audit when created.
            return false;
        }

        /// <summary>
        /// This overload is for enties which do not need FST values.
        /// Used by DB interceptors to adjust Dirty checking mechanism before they actually are fired.
        /// </summary>
        public virtual void SetOnlyAuditExcludedPropertiesDirty(object[] currentState, object[] previousState, string[] propertyNames)
        {
            // Must be called with the state arrays before the flag is read, or the flag keeps its
            // last value.
            _isOnlyExcludedDirty = EntityDirtyStateHelper.IsOnlyAuditExcludedPropertiesDirtyCheck(this, currentState, previousState, propertyNames);
        }

        private bool _isOnlyExcludedDirty;
    }
}
