using System;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    using MiroLin.BL;
    using MiroLin.BL.Envers;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Envers;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Tools;
    using System.Collections.Generic;
    using MiroLin.BL.EntityUsage;
    using System.Linq;

    /// <summary>
    /// Генератор денежных потоков
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("CashFlowsGenerator", typeof(SR))]
    [ClassId("0117B607-3CC7-4A63-9886-B57041211B76")]
    [EntityCategory(typeof(UndefinedCategory))]
    public abstract class CashFlowsGenerator : EntityWithWarnAndXEye<long>, IModificationTimeStampsAndUser, IModificationTimeStampsAndUserBase<User>, IModificationTimeStamps
    {
        #region Properties

        /// <summary>
        /// Генерировать ли денежные потоки на основании входящих-исходящих сумм
        /// Если true то в методе можно использовать сгенерированные значения и выставять IsDetailsDirty
        /// </summary>
        public virtual bool GenerateCashFlows { get; set; } = true;

        /// <summary>
        /// Описание генератора
        /// </summary>
        public virtual string GeneratorDescription { get; set; }        

        /// <summary>
        /// Денежные потоки генератора
        /// </summary>
        public virtual ISet<CashFlow> CashFlows
        {
            // Adding a flow to this set points its Generator back at this generator, and removing
            // it clears Generator, so both sides of the relation stay consistent.
            get => EventedCollectionExtensions.ConfigureRelation<CashFlow, CashFlowsGenerator>(ref _cashFlows, ref _wrappedCashFlows, (x, _) => x.Generator = this, (x, _) => x.Generator = null);
            set => EventedCollectionExtensions.SetContainer(ref _cashFlows, ref _wrappedCashFlows, value, this);
        }
        private ISet<CashFlow> _cashFlows;
        private EventedSetWrapper<CashFlow> _wrappedCashFlows;

        /// <summary>
        /// Был ли изменен хоть один элемент CashFlow в процессе жизненного цикла
        /// </summary>
        public virtual bool IsDetailsDirty { get; set; }

        /// <summary>
        /// Фляг необходимости синхронизации денежных потоков в конце жизненного цикла сущности
        /// </summary>
        public virtual bool SyncCashFlows { get => GetSyncCashFlowsImpl(); set => SetSyncCashFlowsImpl(value); }
        /// <summary>
        /// Starts as true, so flows are synchronized unless a caller or an override turns it off.
        /// </summary>
        private bool _syncCashFlows = true;

        /// <summary>
        /// Флаг необходимости синхронизации денежных потоков в конце жизненного цикла сущности. Получить override
        /// </summary>
        protected virtual bool GetSyncCashFlowsImpl()
        {
            return this._syncCashFlows;
        }

        /// <summary>
        /// Флаг необходимости синхронизации денежных потоков в конце жизненного цикла сущности. Запись  override
        /// </summary>
        /// <param name="value"></param>
        protected virtual void SetSyncCashFlowsImpl(bool value)
        {
            this._syncCashFlows = value;
        }

        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }
        public virtual User ModifiedBy { get; set; }

        #endregion Properties

        #region Current debit and credit cash flows

        /// <summary>
        /// SingleOrDefault throws if more than one non-interco debit flow has a positive amount,
        /// and it returns null when there is none.
        /// </summary>
        public virtual CashFlow GetDebitRealCashFlow()
        {
            return CashFlows.SingleOrDefault(x => !x.Account.IsIntercoAccount() && x.IsDebit && x.Amount > 0);
        }

        /// <summary>
        /// Same rule as the debit lookup: at most one non-interco credit flow with a positive
        /// amount is allowed, or SingleOrDefault throws.
        /// </summary>
        public virtual CashFlow GetCreditRealCashFlow()
        {
            return CashFlows.SingleOrDefault(x => !x.Account.IsIntercoAccount() && !x.IsDebit && x.Amount > 0);
        }

        #endregion Current debit and credit cash flows
    }
}
