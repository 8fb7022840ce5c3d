/*
 * Single-entity analysis model. It adds the required entity to the shared statements, settings,
 * indicators, commissions and reworking, and uses that entity when converting statements to
 * detailed statements.
 */
using MiroLin.BL;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BankAccountAnalysisModel : BankAccountAnalysisModelBase
    {
        public ISelectByEntity Entity { get; }

        public BankAccountAnalysisModel(ISelectByEntity entity,
            Statements stms,
            BalanceSettings balSet,
            BankContractIndicators ind,
            IReadOnlyList<CommissionResult> comm, Reworking rew)
            : base(stms, balSet, ind, comm, rew)
        {
            // Every model must name its entity, and all other constructors funnel through this
            // check.
            Entity = entity ?? throw new ArgumentNullException(nameof(entity));
        }

        /// <summary>
        /// Used for sub-period models, which carry an empty commission list and a Reworking with
        /// all amounts null.
        /// </summary>
        public BankAccountAnalysisModel(ISelectByEntity entity,
            Statements statements,
            BalanceSettings balSettings,
            BankContractIndicators indicators)
            : this(entity, statements, balSettings, indicators, new List<CommissionResult>(), new Reworking())
        { }


        public BankAccountAnalysisModel(ISelectByEntity entity,
            Statements statements,
            BalanceSettings balSettings)
            : this(entity, statements, balSettings, new BankContractIndicators(), new List<CommissionResult>(), new Reworking())
        { }

        /// <summary>
        /// Lets derived models such as the divided model be built from an existing model, passing
        /// on all of its values.
        /// </summary>
        protected BankAccountAnalysisModel(BankAccountAnalysisModel model) : this(model?.Entity, model?.Statements, model?.BalanceSettings, model?.Indicators, model?.Commissions, model?.Reworking)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
        }

        public override IList<DetailedStatement> GetDetailedStatements(IDetailStatementsConverter converter)
        {
            if (converter == null)
            {
                throw new ArgumentNullException(nameof(converter));
            }
            // The converter receives both the statements and the entity they belong to.
            return converter.ConvertToDetailedStatements(Statements, Entity);
        }
    }

}
