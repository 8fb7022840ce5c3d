using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Import hooks of entity type T that do nothing until a subclass overrides them; the untyped hooks pass on to the typed ones.</summary>
    public abstract class ImportHelperBase<T> : IImportHelper<T> where T : class, IEntity
    {
        public virtual string Name => GetType().Name;
        public virtual string Description => Name;
        public virtual Type EntityType => typeof(T);
        public virtual bool IsDefault => false;
        public virtual IEnumerable<PropertyPathInfo> RefPropsToIgnore => Array.Empty<PropertyPathInfo>();

        public virtual bool BeforeUpdateEntityInDB(IEntityWithExtenders<T> entity) => true;
        public virtual void BeforeEntityImport(IEntityWithExtenders<T> entity) { }
        bool IImportHelper.BeforeUpdateEntityInDB(IEntityWithExtenders entityExt) => !(entityExt is IEntityWithExtenders<T> e) || BeforeUpdateEntityInDB(e);
        void IImportHelper.BeforeEntityImport(IEntityWithExtenders entityExt) { if (entityExt is IEntityWithExtenders<T> e) BeforeEntityImport(e); }

        public virtual void AfterEntityImport(StructImportMetadataContainer importContainer, EngineConfigurator.StructImportContext importContext) { }
        /// <summary>Releases the entities TryLock locked for the batch.</summary>
        public virtual void AfterBatchDone()
        {
            foreach (var e in _locked) DatabaseLock.RedisLockManager.UnlockEntityGlobally(e);
            _locked.Clear();
        }

        private readonly List<IEntity> _locked = new List<IEntity>();

        /// <summary>Locks the entity (e.g. the account of an imported row) until the batch is done; false when another holds it. Nothing to lock is fine.</summary>
        protected bool TryLock(IEntity entity)
        {
            if (entity == null || _locked.Contains(entity)) return true;
            if (!DatabaseLock.RedisLockManager.LockEntityGlobally(entity)) return false;
            _locked.Add(entity);
            return true;
        }
        public virtual void UndoStructuredImport(IncomingFile file) { }
        public virtual bool CanUndoImport(IncomingFile file) => false;
        public virtual ModuleID CanUndoPosting(IncomingFile file) => default(ModuleID);
        public virtual bool CanUnreconcile(IncomingFile file) => false;
        /// <summary>Called for each entity that undoing an import removes.</summary>
        protected virtual void OnUndoImport(T entity) { }
        /// <summary>The statistics record of an import run, where the module keeps one.</summary>
        protected virtual MiroLin.Tech.BL.RecEngine.IRcnEngineStatistics CreateStatistics() => null;
        /// <summary>The calculators a module offers for its imported fields.</summary>
        protected IDictionary<PropertyPathInfo, List<IFieldCalculator>> AvailableCalculators { get; } = new Dictionary<PropertyPathInfo, List<IFieldCalculator>>();
        public virtual IReadOnlyCollection<IFieldCalculator> GetAvailableCalculatorsForField(PropertyPathInfo field) =>
            !(field is null) && AvailableCalculators.TryGetValue(field, out var calcs) ? calcs : Array.Empty<IFieldCalculator>();
        public virtual IFieldCalculator GetCalculator(string calculatorName) =>
            AvailableCalculators.Values.SelectMany(c => c).FirstOrDefault(c => c.Name == calculatorName);
        public virtual OperationRegistry UpdateOperationStatistics(OperationRegistry operation, OperationStatistics.OperationCodeEnum opCode, long doneCnt, long updCnt, long rejectedCnt, long ignoredCnt, string entityCode) => operation;
    }
}
