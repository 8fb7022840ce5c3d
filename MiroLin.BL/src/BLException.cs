using System;
using System.Collections.Generic;
using MiroLin.BL.Validation;

namespace MiroLin.BL
{
    /// <summary>
    /// Error of the business layer, its message is shown to the user.
    /// </summary>
    [Serializable]
    public class BLException : Exception
    {
        public BLException() { }
        public BLException(string message) : base(message) { }
        public BLException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Validation failed; InvalidEntities holds the results of each invalid entity (or extender, UDF).
    /// </summary>
    [Serializable]
    public class ValidationException : BLException
    {
        public ValidationException(string message) : base(message) { }

        public Dictionary<object, IReadOnlyCollection<IValidationResult>> InvalidEntities { get; set; } = new Dictionary<object, IReadOnlyCollection<IValidationResult>>();
    }

    /// <summary>No entity of EntityType has the given id (or none of the given ids).</summary>
    [Serializable]
    public class EntityNotFoundException : BLException
    {
        public EntityNotFoundException(object id, Type entityType)
            : base($"{entityType?.Name} not found: {(id is System.Collections.IEnumerable ids && !(id is string) ? string.Join(", ", System.Linq.Enumerable.Cast<object>(ids)) : id)}")
        {
            Id = id;
            EntityType = entityType;
        }

        /// <summary>With the caller's own message (the entity's type and id unknown).</summary>
        public EntityNotFoundException(string message) : base(message) { }

        public object Id { get; }
        public Type EntityType { get; }
    }

    /// <summary>A session was needed but none is open.</summary>
    [Serializable]
    public class NoSessionException : BLException
    {
        public NoSessionException() : base("No open session") { }
        public NoSessionException(string message) : base(message) { }
    }

    /// <summary>Commit or rollback without an active transaction.</summary>
    [Serializable]
    public class NoActiveTransactionException : BLException
    {
        public NoActiveTransactionException() : base("No active transaction") { }
    }

    /// <summary>The outer transaction cannot commit since a nested one was rolled back.</summary>
    [Serializable]
    public class NestedTransWasRollbackedException : BLException
    {
        public NestedTransWasRollbackedException() : base("A nested transaction was rolled back") { }
    }
}
