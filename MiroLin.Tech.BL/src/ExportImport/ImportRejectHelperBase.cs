/*
 * Gives reject handling for imports of T its defaults: no extender type, a no-op database hook,
 * and two loaders. One loader fetches the rejects with their extenders keyed by reject id; the
 * other orders a structure's fields. Subclasses supply ProcessReject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Reject handling for imports of T: loads the rejects with their extenders; subclasses fill the extenders in ProcessReject.</summary>
    public abstract class ImportRejectHelperBase<T> : IImportRejectHelper<T> where T : class, IEntity
    {
        public virtual Type ExtenderType => null;

        public abstract void ProcessReject(EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity, ImportContext context);

        /// <summary>
        /// An empty or null list returns an empty dictionary without resolving the repository; two
        /// results with the same Id would make ToDictionary throw.
        /// </summary>
        public virtual IDictionary<long, EntityWithExtenders<ImportReject, long>> LoadExtendersForRejects(IList<ImportReject> rejects) =>
            rejects == null || rejects.Count == 0 ? new Dictionary<long, EntityWithExtenders<ImportReject, long>>()
                : IocContainer.Get<IRepository<ImportReject, long>>().GetWithExtenders(rejects.Select(r => r.Id).ToList()).ToDictionary(r => r.Entity.Id);

        /// <summary>
        /// A null structure gives an empty list; fields with equal Order keep their collection
        /// order, as OrderBy is stable.
        /// </summary>
        public virtual IList<StructureRowField> GetOrderedStructureRowField(Structure strct) =>
            strct?.Fields.OrderBy(f => f.Order).ToList() ?? new List<StructureRowField>();

        public virtual void OnDBUpdate() { }
    }
}
