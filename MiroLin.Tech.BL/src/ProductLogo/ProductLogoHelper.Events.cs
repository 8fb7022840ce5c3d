using MiroLin.BL;

namespace MiroLin.Tech.BL.ProductLogo
{
    public static partial class ProductLogoHelper
    {
        private static readonly object _lck = new object();

        /// <summary>The cached logo is dropped after a commit that changed a logo file.</summary>
        static ProductLogoHelper()
        {
            TransactionEvents.OnCommitIsFlushNeeded += OnTransactionEndIsFlashNeeded;
            TransactionEvents.OnAfterCommit += OnAfterTransactionCommit;
        }
    }
}
