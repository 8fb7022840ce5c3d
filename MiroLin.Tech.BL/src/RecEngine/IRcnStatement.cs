using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// The ClassId is a fixed identifier; changing it breaks anything keyed on it.
    /// </summary>
    [DisplayEntityName("StatementRelation", typeof(SR))]
    [ClassId("B1D3E4A4-2AE5-4292-9EAC-C48792E91B71")]
    public interface IRcnStatement : IEntity<Int64>, IAmountWithDirectionStatement
    {
        /// <summary>
        /// Amount in transaction currency, distinct from Amount of IAmountWithDirectionStatement.
        /// </summary>
        [Display(Name = SR.Keys_SR.TrnAmount, ResourceType = typeof(SR))]
        decimal TrnAmount { get; set; }
        /// <summary>
        /// Typed as object, so each implementation chooses its currency representation.
        /// </summary>
        object TrnCurrency { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Признак нахождения ответвления в сверенном состоянии
        /// </summary>
        [Display(Name = SR.Keys_SR.RecState, ResourceType = typeof(SR))]
        ReconciledEntityState RecState { get; set; }

        /// <summary>
        /// Признак того, что используется сумма по номиналу при работе баланса
        /// </summary>
        bool UseInBalanceVal { get; set; }

        /// <summary>
        /// Признак того, что используется сумма по номиналу при работе баланса
        /// </summary>
        bool UseInBalanceTrn { get; set; }

        /// <summary>
        /// Флаги отредактированности (?оригинала)
        /// </summary>
        OriginFlags OriginFlags { get; set; }
    }

    /// <summary>
    /// Self-referencing constraint: TEnt must be the statement type itself, and Results must link
    /// to that type.
    /// </summary>
    public interface IRcnStatement<TEnt, TId, TRes, TEntLink, TOriginEnum> : IRcnStatement
        where TEnt : EntityVersioned<TId>, IRcnStatement
        where TId : IEquatable<TId>
        where TRes : EntityVersioned<long>
        where TEntLink : Ent2Result<TEnt, TId, TRes>
        where TOriginEnum : IOrigin
    {
        TOriginEnum Origin { get; set; }
        /// <summary>
        /// Get-only; results are changed through the set, never by replacing it.
        /// </summary>
        ISet<TEntLink> Results { get; }
    }
}
