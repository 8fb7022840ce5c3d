/*
 * Sets up how transaction entity trees are grouped when compared. Init builds one sort group
 * holding the four component properties, registers it ahead of other groups, and only then runs
 * the base initialization. Subclasses can change the group's contents by overriding
 * AddPropsToMainInfoGrp.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Tech.BL.EntityTree;
using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    public abstract class BaseTransactionTreeComparer<TTrn, TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTransType> : CashFlowsGeneratorTreeComparer<TTrn>
        where TTrn : BaseTransaction<TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTransType>
        where TGeneralInfo : TransactionGeneralInfo<TTransType>, new()
        where TParticipants : TransactionParticipants, new()
        where TProperties : TransactionProperties, new()
        where TAdditionalInfo : TransactionAdditionalInfo, new()
        where TTransType : BaseTransactionType
    {
        /// <summary>
        /// The group is filled and registered before base.Init runs.
        /// </summary>
        protected override void Init()
        {
            var mainInfoGrp = new EntityTreeSortGroup<TTrn>();
            AddPropsToMainInfoGrp(mainInfoGrp);
            AddBeforeOtherGroup(mainInfoGrp);
            base.Init();
        }

        /// <summary>
        /// Virtual so subclasses can add to or replace the group's properties; a null group throws
        /// ArgumentNullException.
        /// </summary>
        protected virtual void AddPropsToMainInfoGrp(EntityTreeSortGroup<TTrn> mainInfoGrp)
        {
            if (mainInfoGrp == null)
            {
                throw new ArgumentNullException("mainInfoGrp");
            }

            // The explicit cast fixes each lambda to an object-returning expression; properties
            // are added in the order GeneralInfo, AdditionalInfo, Properties, Participants, which
            // differs from their declaration order.
            mainInfoGrp.AddProperty((Expression<Func<TTrn, object>>)((e) => e.GeneralInfo));
            mainInfoGrp.AddProperty((Expression<Func<TTrn, object>>)((e) => e.AdditionalInfo));
            mainInfoGrp.AddProperty((Expression<Func<TTrn, object>>)((e) => e.Properties));
            mainInfoGrp.AddProperty((Expression<Func<TTrn, object>>)((e) => e.Participants));
        }
    }
}
