/*
 * Defines two calculated view columns for cash pooling terms, balance to retain and debit
 * tolerance, each computed from the term's Id. The constructor builds both column configs once,
 * and AllConfigs wraps them in a list the first time it is read. Each column reloads the term from
 * the repository taken from the IoC container and returns the stored amount. The exception is a
 * term whose debit amount comes from the authorization limit and whose balancing type is balance
 * to retain; there the value is today's authorization limit from the bank contract term
 * repository.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;

using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermFieldConfig 
        : BaseCalcFieldsConfig<AutomaticCashPoolingTerm,long,object>
    {
        #region Private members
        /// <summary>
        /// Filled on the first read of AllConfigs and reused afterwards.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        #endregion Private members
        #region Public methods

        public IEntityViewColumnConfig BalanceToRetainCalculated { get; private set; }

        public IEntityViewColumnConfig DebitToleranceCalculated { get; private set; }

        /// <summary>
        /// Because the constructor sets both properties before any caller can read this, the cached
        /// list never captures them unset.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs
        => _allConfigs
                        ?? (_allConfigs = new List<IEntityViewColumnConfig>
                        {
                            BalanceToRetainCalculated,
                            DebitToleranceCalculated
                        });

        #endregion Public methods

        #region Constructors
        public AutomaticCashPoolingTermFieldConfig()
        {
            InitFields();
        }
        #endregion Constructors

        #region Private methods
        private void InitFields()
        {
            // The sub-property config passes the entity Id to the lambda as p[0], and the second
            // lambda argument is ignored. The column reports its type as decimal under the
            // localized BalanceToRetain caption.
            BalanceToRetainCalculated = CalculatedColumnConfig<AutomaticCashPoolingTerm
                    , long, object>.Create(SubPropertyConfig<AutomaticCashPoolingTerm>.Single(entity => entity.Id), (p, _) =>
                    {
                        var autoCashPoolingTermId = (long)p[0];

                        var repo = IocContainer.Get<IRepositoryExtended<AutomaticCashPoolingTerm, long>>();
                        // The term is fetched again by Id, so each evaluated row costs one
                        // repository lookup.
                        var autoCashPoolingTerm = repo.Get(autoCashPoolingTermId);

                        var authLimit = autoCashPoolingTerm.BalanceToRetain;

                        if (autoCashPoolingTerm.DebitAmountProvider == DebitAmountProvider.AuthorizationLimit &&
                            autoCashPoolingTerm.BalancingType == BalancingType.BalanceToRetain)
                        {
                            var bankContractTermRepo = IocContainer.Get<IBankContractTermRepository>();                                                      

                            // The limit is negated for this column. For example, an authorization
                            // limit of 5000 gives a balance to retain of -5000, while the debit
                            // tolerance column returns +5000 for the same term. DateTime.Now.Date
                            // uses the local date, so the result can change from one day to the
                            // next.
                            authLimit = -bankContractTermRepo.GetAuthLimitByAutoCshPoolTerm(autoCashPoolingTerm, DateTime.Now.Date);
                        }

                        return authLimit;

                    }, nameof(BalanceToRetainCalculated), SR.BalanceToRetain, typeof(decimal));

            DebitToleranceCalculated = CalculatedColumnConfig<AutomaticCashPoolingTerm
                    , long, object>.Create(SubPropertyConfig<AutomaticCashPoolingTerm>.Single(entity => entity.Id), (p, _) =>
                    {
                        var autoCashPoolingTermId = (long)p[0];

                        var repo = IocContainer.Get<IRepositoryExtended<AutomaticCashPoolingTerm, long>>();
                        var autoCashPoolingTerm = repo.Get(autoCashPoolingTermId);

                        var authLimit = autoCashPoolingTerm.DebitTolerance;

                        // This is the same condition as the balance column, so both columns switch
                        // to the authorization limit together.
                        if (autoCashPoolingTerm.DebitAmountProvider == DebitAmountProvider.AuthorizationLimit &&
                                                autoCashPoolingTerm.BalancingType == BalancingType.BalanceToRetain)
                        {
                            var bankContractTermRepo = IocContainer.Get<IBankContractTermRepository>();

                            // No sign change is applied here, unlike the balance to retain column.
                            authLimit = bankContractTermRepo.GetAuthLimitByAutoCshPoolTerm(autoCashPoolingTerm, DateTime.Now.Date);
                        }

                        return authLimit;

                    }, nameof(DebitToleranceCalculated), SR.DebitTolerance, typeof(decimal));

        }
        #endregion Private methods

    }
}
