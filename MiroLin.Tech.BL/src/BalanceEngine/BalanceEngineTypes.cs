using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.BalanceEngine
{

    /// <summary>An initial or correcting balance amount entered for an account.</summary>
    public class AccountBalanceBase<TAcc> : EntityVersioned<long>, IEntityWithWarnAndXEye where TAcc : IEntity<long>
    {
        public virtual bool HasWarnings { get; set; }
        public virtual MiroLin.BL.XEye.XEyeState XEyeState { get; set; }
        public virtual TAcc Acc { get; set; }
        public virtual BalRecordType BalTp { get; set; }
        public virtual decimal AmountI { get; set; }
        /// <summary>The amount is a debit (it lowers the balance).</summary>
        public virtual bool IsDebitI { get; set; }
        public virtual User User { get; set; }
        public virtual string Notes { get; set; }
        public virtual DateTime CreationDateTime { get; set; } = MiroLin.BL.Localization.DateTimeHelper.UtcNow;
    }

    /// <summary>Balances of an account at a date: bank and ledger sides, reconciled part and whether an initial balance exists.</summary>
    public class BalanceResult
    {
        public long AccId { get; set; }
        public DateTime Date { get; set; }
        public bool Inited { get; set; }
        public decimal CurrentBalance { get; set; }
        public decimal BankBalance { get; set; }
        public decimal GLBalance { get; set; }
        public decimal ReconciledBalance { get; set; }
        public decimal NonReconciledBalance { get; set; }
    }

    /// <summary>Balance of an account on one day of a period.</summary>
    public class BalanceResult1
    {
        public long AccId { get; set; }
        public DateTime Date { get; set; }
        public decimal Balance { get; set; }
    }
}
