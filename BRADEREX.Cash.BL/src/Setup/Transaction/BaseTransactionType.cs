using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
    /// <summary>
    /// Базовый класс вида транзакции.
    /// </summary>
    [EntityCategoryAttribute(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public abstract class BaseTransactionType : EntityVersioned<int>, IEntityWithCode
    {
        /// <inheritdoc />
        public virtual string Code { get; set; }

        /// <inheritdoc />
        public virtual string Description { get; set; }
    }
}
