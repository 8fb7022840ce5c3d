/*
 * Configures a tree comparer for term transactions by arranging their properties into three sort
 * groups. Init fills a main-info group and a financial group through virtual methods and passes
 * each to AddBeforeOtherGroup, then passes a version and renegotiation group to
 * AddAfterOtherGroup. Subclasses can extend the first two groups by overriding those methods.
 */
using System;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Comparer for transaction tree.
    /// </summary>
    /// <typeparam name="TTrn">Type of transaction to compare.</typeparam>
    public abstract class BaseTermTransactionTreeComparer<TTrn, TSetup> : BaseTransactionDITreeComparer<TTrn>
        where TTrn : BaseTermTransaction<TTrn, TSetup>
        where TSetup : TermTransactionSetup, new()
    {
        /// <summary>
        /// Main info is passed to AddBeforeOtherGroup before financial info, so that is the order
        /// those two groups are registered in.
        /// </summary>
        protected override void Init()
        {
            var mainInfoGrp = new MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<TTrn>();
            AddPropsToMainInfoGrp(mainInfoGrp);
            AddBeforeOtherGroup(mainInfoGrp);

            var finInfoGrp = new MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<TTrn>();
            AddPropsToFinancialGrp(finInfoGrp);
            AddBeforeOtherGroup(finInfoGrp);

            var afterOthers = new MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<TTrn>();
            afterOthers.AddProperty(o => o.PrevVersion);
            afterOthers.AddProperty(o => o.RenegotiationType);
            afterOthers.AddProperty(o => o.RenegotiationGroup);
            afterOthers.AddProperty(o => o.RenegotiationDate);
            AddAfterOtherGroup(afterOthers);

            // Base initialization runs only after all three groups have been registered.
            base.Init();
        }

        /// <summary>
        /// An override that does not call this base method leaves out all seven default properties.
        /// </summary>
        protected virtual void AddPropsToMainInfoGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<TTrn> mainInfoGrp)
        {
            if (mainInfoGrp == null) throw new ArgumentNullException(nameof(mainInfoGrp));
            mainInfoGrp.AddProperty(o => o.GeneralInfo);
            mainInfoGrp.AddProperty(o => o.AdditionalInfo);
            mainInfoGrp.AddProperty(o => o.Participants);
            mainInfoGrp.AddProperty(o => o.Accounts);
            mainInfoGrp.AddProperty(o => o.Properties);
            mainInfoGrp.AddProperty(o => o.Setup);
            mainInfoGrp.AddProperty(o => o.FinancialLine);
        }

        /// <summary>
        /// An override can add more properties to the financial group or replace the two defaults.
        /// </summary>
        protected virtual void AddPropsToFinancialGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<TTrn> finInfoGrp)
        {
            if (finInfoGrp == null) throw new ArgumentNullException(nameof(finInfoGrp));
            finInfoGrp.AddProperty(o => o.Interests);
            finInfoGrp.AddProperty(o => o.RegulatedInterests);
        }
    }
}
