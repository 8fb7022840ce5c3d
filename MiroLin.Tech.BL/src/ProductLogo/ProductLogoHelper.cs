/*
 * Caches the product logo file record, found by role code with a fallback to the default logo, and
 * clears that cache after a committed transaction changes a logo record. A generation counter
 * guarded by _lck keeps a lookup that overlapped an invalidation from storing its result. The
 * before-commit hook requests an on-commit flush and registers the class so the after-commit hook
 * acts.
 */
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MiroLin.Tech.BL.ProductLogo
{
    public static partial class ProductLogoHelper
    {
        private static AttachedFileStore _logoFs;
        /// <summary>
        /// Incremented on every invalidation so in-flight lookups can tell their result may be
        /// stale.
        /// </summary>
        private static int _logoGen;

        public static AttachedFileStore GetProductLogo()
        {
            AttachedFileStore f = _logoFs;
            if (f != null)
                return f;
            int gen;
            // The generation is read before querying so the later check can detect an invalidation
            // that happened during the query.
            lock (_lck)
                gen = _logoGen;
            IRepository<AttachedFileStore, long> af = IocContainer.Get<IRepository<AttachedFileStore, long>>();
            f = af.Queryable.FirstOrDefault(a => a.Role != null && a.Role.Code == "PRODUCT_LOGO");
            if (f == null)
                f = af.Queryable.FirstOrDefault(a => a.Role != null && a.Role.Code == "DEFAULT_PRODUCT_LOGO");
            lock (_lck)
            {
                // Example: gen reads 3, a commit raises _logoGen to 4 mid-query; 3 differs from 4,
                // so the result is returned but not cached.
                if (_logoFs == null && gen == _logoGen)
                    _logoFs = f;
            }
            return f;
        }

        internal static void OnTransactionEndIsFlashNeeded(OnCommitBehaviorEventArgs args, IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities)
        {
            IReadOnlyCollection<ChangedEntityDescr> ce;
            if (!changedEntities.TryGetValue(typeof(AttachedFileStore), out ce))
                return;
            // Only NoOnCommit is upgraded; any other behavior already set is kept.
            if (args.FlushBehavior == OnCommitBehavior.NoOnCommit)
                args.FlushBehavior = OnCommitBehavior.OnCommit;
            args.ToCall.Add(nameof(ProductLogoHelper));
        }

        internal static void OnAfterTransactionCommit(OnCommitBehaviorEventArgs args, IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities)
        {
            // Nothing happens unless the before-commit hook registered this class for the
            // transaction.
            if (!args.ToCall.Contains(nameof(ProductLogoHelper)))
                return;
            IReadOnlyCollection<ChangedEntityDescr> ce;
            if (!changedEntities.TryGetValue(typeof(AttachedFileStore), out ce))
                return;
            foreach (var ed in ce)
            {
                AttachedFileStore block = (AttachedFileStore)ed.Ent;
                if (block.Role != null)
                {
                    if (block.Role.Code == "PRODUCT_LOGO" || block.Role.Code == "DEFAULT_PRODUCT_LOGO")
                    {
                        lock (_lck)
                        {
                            // Any changed record with either logo role clears the cache.
                            _logoFs = null;
                            _logoGen++;
                        }
                    }
                }
            }
        }

        public static byte[] LogoImgToBytes(Stream imageStream)
        {
            if (imageStream == null)
                throw new ArgumentNullException(nameof(imageStream));

            using (MemoryStream data = new MemoryStream())
            {
                // Copies from the stream's current position to its end; the caller still owns and
                // disposes imageStream.
                imageStream.CopyTo(data);
                return data.ToArray();
            }
        }
    }
}
