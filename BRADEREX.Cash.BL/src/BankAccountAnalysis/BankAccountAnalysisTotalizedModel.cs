/*
 * Analysis result for several entities combined under one set of terms, keeping the entity
 * collection next to the shared statements and figures. The entities are handed to the detail
 * converter together with the combined statements.
 */
using MiroLin.Tools;
using Castle.Core.Internal;
using MiroLin.BL;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BankAccountAnalysisTotalizedModel : BankAccountAnalysisModelBase
    {
        /// <summary>
        /// Holds the collection reference passed to the constructor.
        /// </summary>
        public IEnumerable<ISelectByEntity> Entities { get; }

        /// <summary>
        /// The base constructor runs first, so bad statements, settings, indicators, commissions or
        /// reworking throw before the entities are checked.
        /// </summary>
        public BankAccountAnalysisTotalizedModel(IReadOnlyCollection<ISelectByEntity> entities,
            Statements stms,
            BalanceSettings balSet,
            BankContractIndicators ind,
            IReadOnlyList<CommissionResult> comm, Reworking rew)
            : base(stms, balSet, ind, comm, rew)
        {
            // A totalised model needs at least one entity; an empty collection throws the same
            // exception as null.
            if (entities.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(entities));
            }

            Entities = entities;
        }

        /// <summary>
        /// Supplies a default Reworking instance; the calculator's totalised path uses this
        /// overload and computes no reworking.
        /// </summary>
        public BankAccountAnalysisTotalizedModel(IReadOnlyCollection<ISelectByEntity> entities,
            Statements stms,
            BalanceSettings balSet,
            BankContractIndicators ind,
            IReadOnlyList<CommissionResult> comm)
            : this(entities, stms, balSet, ind, comm, new Reworking())
        { }

        public override IList<DetailedStatement> GetDetailedStatements(IDetailStatementsConverter converter)
        {
            if (converter == null)
            {
                throw new ArgumentNullException(nameof(converter));
            }

            // The converter gets every entity along with the combined statements.
            return converter.ConvertToDetailedStatements(Statements, Entities);
        }
    }
}
